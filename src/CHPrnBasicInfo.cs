namespace generateHcCC
{
    /// <summary>
    /// 印刷対象データのうち、CDAヘッダ要素格納用のクラス
    /// </summary>
    public class CHPrnBasicInfo
    {
        /// <summary>
        /// Plain holder of insurance and demographic values; no field is checked or converted here,
        /// and each stays null until its setter is called.
        /// </summary>
        private string _hkNo;
        private string _hhKigo;
        private string _hhNo;
        /// <summary>
        /// The two reference numbers are set and read separately from the insurance card details.
        /// </summary>
        private string _seiriNo1;
        private string _seiriNo2;

        private string _postalCode;
        private string _postalAddr;
        private string _kanaName;
        private string _sexCode;
        private string _birthDate;

        /// <summary>
        /// 保険証情報を記録する
        /// </summary>
        /// <param name="hkNo"></param>
        /// <param name="hhKigo"></param>
        /// <param name="hhNo"></param>
        public void SetHoken( string hkNo , string hhKigo , string hhNo )
        {
            _hkNo = hkNo;
            _hhKigo = hhKigo;
            _hhNo = hhNo;
        }

        /// <summary>
        /// 整理番号1を記録する
        /// </summary>
        /// <param name="s"></param>
        public void SetSeiriNo1( string s )
        {
            _seiriNo1 = s;
        }
        /// <summary>
        /// 整理番号2を記録する
        /// </summary>
        /// <param name="s"></param>
        public void SetSeiriNo2( string s )
        {
            _seiriNo2 = s;
        }

        /// <summary>
        /// 保険者番号を返す
        /// </summary>
        /// <returns></returns>
        public string GetHKNo()
        {
            return _hkNo;
        }
        /// <summary>
        /// 被保険者記号を返す
        /// </summary>
        /// <returns></returns>
        public string GetHHKigo()
        {
            return _hhKigo;
        }
        /// <summary>
        /// 被保険者番号を返す
        /// </summary>
        /// <returns></returns>
        public string GetHHNo()
        {
            return _hhNo;
        }

        /// <summary>
        /// 整理番号1を返す
        /// </summary>
        /// <returns></returns>
        public string GetSeiriNo1()
        {
            return _seiriNo1;
        }
        /// <summary>
        /// 整理番号2を返す
        /// </summary>
        /// <returns></returns>
        public string GetSeiriNo2()
        {
            return _seiriNo2;
        }

        /// <summary>
        /// 受診者の情報を記録する
        /// </summary>
        /// <param name="postalCode"></param>
        /// <param name="postalAddr"></param>
        /// <param name="name"></param>
        /// <param name="sex"></param>
        /// <param name="birth"></param>
        public void SetDemographic( string postalCode, string postalAddr, string name, string sex, string birth)
        {
            // The name is stored as the kana name, and GetKanaName returns this same value.
            _postalCode = postalCode;
            _postalAddr = postalAddr;
            _kanaName = name;
            _sexCode = sex;
            _birthDate = birth;
        }

        /// <summary>
        /// 郵便番号を返す
        /// </summary>
        /// <returns></returns>
        public string GetPostalCode()
        {
            return _postalCode;
        }
        /// <summary>
        /// 住所を返す
        /// </summary>
        /// <returns></returns>
        public string GetPostalAddr()
        {
            return _postalAddr;
        }
        /// <summary>
        /// 名称を返す
        /// </summary>
        /// <returns></returns>
        public string GetKanaName()
        {
            return _kanaName;
        }
        /// <summary>
        /// 性別コードを返す
        /// </summary>
        /// <returns></returns>
        public string GetSexCode()
        {
            return _sexCode;
        } 
        /// <summary>
        /// 生年月日を返す
        /// </summary>
        /// <returns></returns>
        public string GetBirthDate()
        {
            return _birthDate;
        } 
    }
}
