// Stand-in for System.Data.OleDb, which Mono does not implement. Compiled into Common on builds
// other than Windows, where it wins over System.Data's types (CS0436). Only the members Common calls;
// the work is handed to MySqlConnector, with MariaDB standing in for the SQL Server behind SQLOLEDB.
using System.Collections.Generic;
using System.Data;
using MySqlConnector;

namespace System.Data.OleDb
{
    /// <summary>
    /// Carries the OleDb calls over to MySqlConnector: Open rewrites the SQLOLEDB-style string into
    /// a MySql one, and ExecuteNonQuery and Fill each build a fresh MySqlCommand whose parameters
    /// bind by position, with VarChar values cut to their size.
    /// </summary>
    public enum OleDbType
    {
        Integer,
        VarChar
    }

    public class OleDbConnection
    {
        internal MySqlConnection mConnection = new MySqlConnection();

        /// <summary>SQLOLEDB 형식 (Data Source=host[,port]; User ID; Password; Initial Catalog)</summary>
        public string ConnectionString { get; set; }

        public ConnectionState State
        {
            get { return mConnection.State; }
        }

        public void Open()
        {
            MySqlConnectionStringBuilder lBuilder = new MySqlConnectionStringBuilder();
            foreach (string lsPart in ConnectionString.Split(';'))
            {
                string[] lsPair = lsPart.Split(new[] { '=' }, 2);
                string lsValue = lsPair.Length == 2 ? lsPair[1].Trim() : "";
                switch (lsPair[0].Trim().ToUpperInvariant())
                {
                    case "DATA SOURCE":
                        string[] lsHost = lsValue.Split(',');
                        lBuilder.Server = lsHost[0];
                        if (lsHost.Length > 1) lBuilder.Port = uint.Parse(lsHost[1]);
                        break;
                    case "USER ID": lBuilder.UserID = lsValue; break;
                    case "PASSWORD": lBuilder.Password = lsValue; break;
                    case "INITIAL CATALOG": lBuilder.Database = lsValue; break;
                }
            }
            mConnection.ConnectionString = lBuilder.ConnectionString;
            mConnection.Open();
        }

        public void Close()
        {
            mConnection.Close();
        }
    }

    public class OleDbParameter
    {
        /// <summary>
        /// The name is dropped here, whereas OleDb keeps it as ParameterName, so only the order of
        /// Add calls ties a value to its placeholder.
        /// </summary>
        public OleDbParameter(string rsName, OleDbType rType, int riSize = 0)
        {
            Type = rType;
            Size = riSize;
        }

        internal OleDbType Type;
        internal int Size;

        public object Value { get; set; }

        /// <summary>OleDb 처럼 VarChar 는 Size 까지만 보낸다</summary>
        internal object SentValue
        {
            get
            {
                string lsValue = Value as string;
                return Type == OleDbType.VarChar && lsValue != null && Size > 0 && lsValue.Length > Size ? lsValue.Substring(0, Size) : Value;
            }
        }
    }

    public class OleDbParameterCollection : List<OleDbParameter>
    {
        public new OleDbParameter Add(OleDbParameter rParam)
        {
            base.Add(rParam);
            return rParam;
        }

        public OleDbParameter AddWithValue(string rsName, object rValue)
        {
            return Add(new OleDbParameter(rsName, OleDbType.VarChar) { Value = rValue });
        }
    }

    public class OleDbCommand
    {
        public OleDbConnection Connection { get; set; }
        public CommandType CommandType { get; set; } = CommandType.Text;
        public string CommandText { get; set; }
        public int CommandTimeout { get; set; } = 30;
        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        /// <summary>? 자리표시자는 추가한 순서대로 묶인다</summary>
        internal MySqlCommand ToMySqlCommand()
        {
            MySqlCommand lCommand = new MySqlCommand(CommandText, Connection.mConnection);
            lCommand.CommandType = CommandType;
            lCommand.CommandTimeout = CommandTimeout;
            foreach (OleDbParameter lParam in Parameters)
            {
                lCommand.Parameters.Add(new MySqlParameter { Value = lParam.SentValue ?? DBNull.Value });
            }
            return lCommand;
        }

        /// <summary>명령은 따로 쥔 자원이 없다 (MySqlCommand 는 실행마다 닫는다)</summary>
        public void Dispose()
        {
        }

        public int ExecuteNonQuery()
        {
            using (MySqlCommand lCommand = ToMySqlCommand())
            {
                return lCommand.ExecuteNonQuery();
            }
        }
    }

    public class OleDbDataAdapter
    {
        private readonly OleDbCommand mCommand;

        public OleDbDataAdapter(OleDbCommand rCommand)
        {
            mCommand = rCommand;
        }

        public int Fill(DataTable rTable)
        {
            using (MySqlCommand lCommand = mCommand.ToMySqlCommand())
            {
                return new MySqlDataAdapter(lCommand).Fill(rTable);
            }
        }
    }
}
