/*
 * Extends the organization holder with a service code and a service date. Both start empty and are
 * set separately from SetOrgInfo, so an instance carries all the base fields plus these two.
 */
namespace generateHcCC
{
    /// <summary>
    /// 検査機関の情報を格納するクラス（機関の情報に検査機関コードと報告日付を加える）
    /// </summary>
    public class CHServiceInfo : CHAuthorOrgInfo
    {
        private string _serviceCode = "";
        private string _serviceDate = "";

        public void SetServiceCode(string code)
        {
            _serviceCode = code;
        }
        public string GetServiceCode()
        {
            return _serviceCode;
        }
        public void SetServiceDate(string ds)
        {
            _serviceDate = ds;
        }
        public string GetServiceDate()
        {
            return _serviceDate;
        }
    }
}
