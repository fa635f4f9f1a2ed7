namespace CommonVB
{
    public class clsCommonVB
    {
        /// <summary>
        /// 한글(ANSI 코드페이지) 기준 바이트 길이: 0x7F 이하 1, 그 외 2
        /// </summary>
        public static int LengthH(string rsVal)
        {
            int liLen = 0;
            foreach (char lcChar in rsVal)
            {
                liLen += lcChar <= 0x7F ? 1 : 2;
            }
            return liLen;
        }
    }
}
