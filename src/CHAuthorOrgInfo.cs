/*
 * Holds an organization's number, name, phone, postal code, address and authoring date. Every
 * field starts as an empty string, so the getters return null only if null was stored.
 */
namespace generateHcCC
{
    /// <summary>
    /// 報告書作成医療機関の情報を格納するクラス
    /// </summary>
    public class CHAuthorOrgInfo
    {
        private string _no = "";
        private string _name = "";
        private string _telno = "";
        private string _postalCode = "";
        private string _postalAddr = "";
        private string _authoringDate = "";

        /// <summary>
        /// 機関の情報を記録する
        /// </summary>
        public void SetOrgInfo(string no, string name, string telno, string postalCode, string postalAddr)
        {
            // All five fields are replaced together here, but the authoring date is left alone
            // because it has its own setter.
            _no = no;
            _name = name;
            _telno = telno;
            _postalCode = postalCode;
            _postalAddr = postalAddr;
        }
        public string GetNo()
        {
            return _no;
        }
        public string GetName()
        {
            return _name;
        }
        /// <summary>
        /// 電話番号を返す（prefix が true なら CDA の telecom 形式 "tel:" を前に付ける）
        /// </summary>
        public string GetTelno(bool prefix)
        {
            // With 0312345678 stored, GetTelno(true) gives tel:0312345678; an empty number still
            // yields tel:.
            if (prefix)
            {
                return "tel:" + _telno;
            }
            return _telno;
        }
        public string GetPostalCode()
        {
            return _postalCode;
        }
        public string GetPostalAddr()
        {
            return _postalAddr;
        }
        public void SetAuthoringDate(string ds)
        {
            _authoringDate = ds;
        }
        public string GetAuthoringDate()
        {
            return _authoringDate;
        }
    }
}
