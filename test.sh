#!/usr/bin/env bash
# 빌드와 테스트: 빠진 Debian 패키지를 설치하고 MariaDB 를 띄운 뒤 xvfb 아래에서 dotnet test
set -euo pipefail
cd "$(dirname "$0")"

PACKAGES="mono-devel libgdiplus xvfb xauth mariadb-server python3-pyftpdlib"
if ! dpkg -s $PACKAGES >/dev/null 2>&1; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $PACKAGES >/dev/null
fi

# SQL Server 대신 MariaDB: setting.xml 과 SMS 연결 문자열이 가리키는 DB, 사용자, 테이블
service mariadb start >/dev/null
for DB in MESSAGE SUREMSG; do
    mariadb -e "CREATE DATABASE IF NOT EXISTS $DB CHARACTER SET utf8mb4;
                CREATE USER IF NOT EXISTS '$DB'@'%' IDENTIFIED BY 'YOUR_PASSWORD';
                GRANT ALL ON $DB.* TO '$DB'@'%';"
    mariadb "$DB" < src/schema.sql
done

dotnet build example/Example.csproj
MONO_IOMAP=all xvfb-run -a dotnet test tests/Common.Tests/Common.Tests.csproj
