/*
 * Holds one set of payment-share values as strings: category, amount, rate, cap code and cap
 * amount. They are set all at once and read back either raw or, for the two amounts, as integers.
 */
namespace generateHcCC
{
    /// <summary>
    /// 窓口負担の情報を格納するクラス
    /// </summary>
    public class HcCardObligationInfo
    {
        private string _kubun = "";
        private string _amount = "";
        private string _rate = "";
        private string _maxCode = "";
        private string _maxAmount = "";

        /// <summary>
        /// 窓口負担を記録する
        /// </summary>
        public void SetOblInfo(string kubun, string amount, string rate, string maxCode, string maxAmount)
        {
            _kubun = kubun;
            _amount = amount;
            _rate = rate;
            _maxCode = maxCode;
            _maxAmount = maxAmount;
        }
        public string GetOblInfoKubun()
        {
            return _kubun;
        }
        public string GetOblInfoAmount()
        {
            return _amount;
        }
        /// <summary>
        /// 負担額を数値で返す（数値でなければ0）
        /// </summary>
        public int GetOblInfoAmountInt()
        {
            // For example, 1000 gives 1000, but an empty string, 10.5 or a number beyond int range
            // fails TryParse and gives 0, so zero and missing look the same.
            int v;
            if (int.TryParse(_amount, out v))
            { return v; }
            else
            { return 0; }
        }
        public string GetOblInfoRate()
        {
            return _rate;
        }
        public string GetOblInfoMaxCode()
        {
            return _maxCode;
        }
        public string GetOblInfoMaxAmount()
        {
            return _maxAmount;
        }
        /// <summary>
        /// 上限額を数値で返す（数値でなければ0）
        /// </summary>
        public int GetOblInfoMaxAmountInt()
        {
            // The same rule applies as for the amount: 5000 gives 5000, and empty or non-numeric
            // text gives 0.
            int v;
            if (int.TryParse(_maxAmount, out v))
            { return v; }
            else
            { return 0; }
        }
    }
}
