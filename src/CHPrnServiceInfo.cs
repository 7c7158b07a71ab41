/*
 * Keeps four ticket fields as strings that SetKen sets together and the getters read back one by
 * one; a never-filled instance reads as empty strings.
 */
namespace generateHcCC
{
    /// <summary>
    /// 受診券の情報を格納するクラス
    /// </summary>
    public class CHPrnServiceInfo
    {
        private string _hkNo = "";
        private string _kenCode = "";
        private string _highDate = "";
        private string _kenNo = "";

        /// <summary>
        /// 受診券を記録する
        /// </summary>
        public void SetKen(string hkNo, string kenCode, string highDate, string kenNo)
        {
            // No format or date check happens here; the values are kept exactly as passed.
            _hkNo = hkNo;
            _kenCode = kenCode;
            _highDate = highDate;
            _kenNo = kenNo;
        }
        public string GetHkNo()
        {
            return _hkNo;
        }
        public string GetKenCode()
        {
            return _kenCode;
        }
        public string GetHighDate()
        {
            return _highDate;
        }
        public string GetKenNo()
        {
            return _kenNo;
        }
    }
}
