/*
 * Plain data records for card transactions: a write record, an approval record and a cancellation
 * record, with overlapping field names. The records carry no behavior. Every string field starts
 * as an empty string and every numeric field as zero, so a record that was never filled yields
 * empty values rather than null. CARD exposes one static write record that any code in the process
 * can fill and read as shared state.
 */
namespace Common
{
    public class CARD
    {
        /// <summary>
        /// There is a single static instance, created when CARD is first used and shared by every
        /// caller. Values written by one part of the program stay visible to the next reader until
        /// they are overwritten.
        /// </summary>
        public static STU_CardWriteInfo CADRWRITE_INFO = new STU_CardWriteInfo();   
    }

    public class STU_CardWriteInfo
    {
        public string CARDNO = "";
        public string ACNO = "";
        public string ACDATE = "";
        public string GUBN = "";
        public int SEQ = 0;
        public string ACCNTCD = "";
        public string ACTIME = "";
        public double AMOUNT = 0;
        public string CARNUM = "";
        public string CUCD = "";
        public string DEPT = "";
        public string TEXT = "";
        public string PBYN = "";
        public string TRAVELYN = "";
    }

    /// <summary>
    /// This record is independent of CADRWRITE_INFO. Code that needs approval data must create and
    /// fill its own instance.
    /// </summary>
    public class STU_CardApprovalInfo
    {
        public string CARDNO = "";
        public string ACNO = "";
        public string ACDATE = "";
        public string GUBN = "";
        public int SEQ = 0;
        public string GUBUN = "";
        public string NEXTID = "";
        public string STATUS = "";
        public int SORT = 0;
        public string PBYN = "";
        public string CUCD = "";
        public string ACCNTCD = "";        
        public string TEXT = "";
    }

    public class STU_CardCancelInfo
    {
        /// <summary>
        /// 취소일자
        /// </summary>
        public string ACDATE = "";
        /// <summary>
        /// 취소시간
        /// </summary>
        public string ACTIME = "";
        /// <summary>
        /// 기표번호
        /// </summary>
        public string ACNO = "";
        /// <summary>
        /// 업체명
        /// </summary>
        public string MCNAME = "";
        /// <summary>
        /// 업체코드
        /// </summary>
        public string MCCNM = "";
        /// <summary>
        /// 취소금액
        /// </summary>
        public double AMOUNT = 0;
        /// <summary>
        /// 취소자명
        /// </summary>
        public string USER = "";
        /// <summary>
        /// 부서명
        /// </summary>
        public string DEPT = "";
    }
}
