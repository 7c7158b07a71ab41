/*
 * Collects the data for one health-checkup report and claim (examinee, insurer, voucher, authoring
 * and service organisations, prices, co-payments and card obligation info) and validates it field
 * by field. Setters store values either in string fields or in the helper objects CHPrnBasicInfo,
 * CHAuthorOrgInfo, CHPrnServiceInfo, CHServiceInfo and HcCardObligationInfo; the claim setters
 * also compare each value with the claim type already set and log any mismatch through
 * ErrorLogHandler. Check methods and validating setters share _errorCount and _warnCount, so a
 * failed check returns the running error total, and SuperCheckData runs a fixed subset of checks
 * and returns that total. Checkup items live in a DataTable keyed on XMLITEM_17CODE, and Sort
 * snapshots them in XMLITEM_SEQNO order for GetItemValue.
 */
using System;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Data;

namespace generateHcCC
{
    public class HcgPrnCommonDataPack
    {
        protected string _jisshiKubun;        // 2桁の報告区分
        protected string _jisshiJiten;        // 1桁の報告区分
        /// <summary>
        /// Written by SetKubun and read by GetJisshiKubun, GetJitenKubun, GetKubun and CheckKubun;
        /// it holds exactly two characters once SetKubun has run and "" before that.
        /// </summary>
        protected string _houkokuKubun;       // 前２つをまとめて３桁の報告区分

        /// <summary>
        /// Holds yyyyMMdd text from the SetDocFormalDate overloads; it is stored unchecked and only
        /// CheckDocFormatDate validates it.
        /// </summary>
        protected string _docDate;                              // 作成日付
        
        /// <summary>
        /// Positions match the order of _aDataTableColumnName, so (int)DataTableColumnIndex.VALUE
        /// can be passed as the column index j to GetItemValue or GetOrgItemValue.
        /// </summary>
        public enum DataTableColumnIndex
        {
            XMLITEM_CATNO = 0,
            XMLITEM_SEQNO = 1,
            XMLITEM_17CODE = 2,
            VALUE = 3,
            NI_REASON = 4,
            AUTHOR = 5,
            SECTION = 6,
        }

        /// <summary>
        /// Filled only by Sort and null until Sort runs; rows added later are missing from it,
        /// while rows that AddItem overwrites in place show their new values at their old sorted
        /// position, because the same DataRow objects are shared.
        /// </summary>
        private DataRow[] _sortedRows;          // XMLITEM_SEQNO 順に並べたアイテムの配列

        /// <summary>
        /// Both counters are shared by every Check method and every validating setter, and are
        /// reset only by the constructor and SuperClean.
        /// </summary>
        public int GetError()
        {
            return _errorCount;
        }
        public int GetWarning()
        {
            return _warnCount;
        }
        public void Sort() 
        { 
            // Sort must run before GetItemValue, and again after AddItem or SuperClean, because
            // GetItemValue reads only the array kept from the last call.
            string filter = "";             // 空文字列の場合、すべての行が配列に入る
            // The column is typed string, so the sort is textual: seqNo "10" comes before "2"
            // unless values are zero-padded to equal width.
            string sort = "XMLITEM_SEQNO";
            _sortedRows = _aDataTable.Select(filter, sort);
        }

        /// <summary>
        /// Column 0 holds a price and column 1 its item code, one row per added item up to
        /// _UnitPriceOtherListCount; the 100 rows match _maxUnitPriceOtherListCount, which
        /// AddUnitPriceOtherList uses as its capacity limit.
        /// </summary>
        protected string[,] _UnitPriceOtherList = new string[100,2];
        private int _maxUnitPriceOtherListCount = 100;

        /// <summary>
        /// Read by every claim-dependent setter below, so SetClaimType must run before them; until
        /// then it is "", which those setters treat like an unsupported claim type.
        /// </summary>
        protected string _claimType;                            // 請求区分
        protected string _CommissionType;                       // 委託料単価区分
        protected string _UnitPriceBasic;                       // 基本的な健診単価

        /// <summary>
        /// Four price/code pairs: pair 1 is required under claim types 2 and 4, pairs 2 to 4 are
        /// optional there, and all are forced to "" under other claim types.
        /// </summary>
        protected string _UnitPriceDetail1;                     // 詳細な健診単価_1
        protected string _UnitPriceDetailCode1;                 // 詳細な健診項目コード_1
        protected string _UnitPriceDetail2;                     // 詳細な健診単価_2
        protected string _UnitPriceDetailCode2;                 // 詳細な健診項目コード_2
        protected string _UnitPriceDetail3;                     // 詳細な健診単価_3
        protected string _UnitPriceDetailCode3;                 // 詳細な健診項目コード_3
        protected string _UnitPriceDetail4;                     // 詳細な健診単価_4
        protected string _UnitPriceDetailCode4;                 // 詳細な健診項目コード_4

        /// <summary>
        /// Number of filled rows in _UnitPriceOtherList; AddUnitPriceOtherList writes the next
        /// entry at this index and then increments it.
        /// </summary>
        protected int _UnitPriceOtherListCount;          // 追加健診の数

        /// <summary>
        /// The three per-category co-payments are stored as given and reformatted to six digits by
        /// their getters; the four totals below are stored raw, and their Int getters give 0 for
        /// empty or non-numeric text.
        /// </summary>
        protected string _PaymentForBasic;                      // 窓口負担金額（基本的な健診）
        protected string _PaymentForDetail;                     // 窓口負担金額（詳細な健診）
        protected string _PaymentForOther;                      // 窓口負担金額（追加健診）
        protected string _UnitAmount;                           // 単価（合計）
        protected string _PaymentAmount;                        // 窓口負担金額（合計）
        protected string _PaymentByOtherProgram;                // 他の健診による負担金額
        protected string _ClaimAmount;                          // 請求金額

        // カードタイプ
        protected HcCardObligationInfo _aHcCardBasic;           // カード負担情報_基本的な健診
        /// <summary>
        /// Each card object is filled by its SetCheckupCard* method according to the claim type
        /// passed in; when that type does not apply, the object receives five empty strings.
        /// </summary>
        protected HcCardObligationInfo _aHcCardDetail;          // カード負担情報_詳細な健診
        protected HcCardObligationInfo _aHcCardOther;           // カード負担情報_追加健診
        protected HcCardObligationInfo _aHcCardHumanDock;       // カード負担情報_人間ドック

        /// <summary>
        /// Each name's index equals its DataTableColumnIndex value; the constructor and SuperClean
        /// create the columns in this order, so reordering this array changes what every numeric
        /// column index reads.
        /// </summary>
        public string[] _aDataTableColumnName = new string[7] { "XMLITEM_CATNO", "XMLITEM_SEQNO", 
            "XMLITEM_17CODE", "VALUE", "NI_REASON", 
            "AUTHOR", "SECTION" };

        /// <summary>
        /// All seven columns are strings and XMLITEM_17CODE is the primary key, so Rows.Find can
        /// look up an item by that code.
        /// </summary>
        protected DataTable _aDataTable;

        /// <summary>
        /// _aCHPrnBasicInfo carries insurer, insured-person, reference-number and demographic data;
        /// _aCHAuthorOrgInfo also carries the file generation date; _aCHServiceInfo also carries
        /// the service date and service code.
        /// </summary>
        protected CHPrnBasicInfo _aCHPrnBasicInfo;              // 受診者情報
        protected CHAuthorOrgInfo _aCHAuthorOrgInfo;            // 報告書作成医療機関情報
        protected CHPrnServiceInfo _aCHPrnJushinken;            // 受診券情報
        protected CHServiceInfo _aCHServiceInfo;                // 検査機関情報
        /// <summary>
        /// A failed check returns the value after the increment, so it reports the total so far:
        /// e.g. 3 when two earlier checks have already failed.
        /// </summary>
        protected int _errorCount;                              // エラーの数
        protected int _warnCount;                               // 警告の数

        // -------------------------------------------------------
        // コンストラクタ
        // -------------------------------------------------------
        protected HcgPrnCommonDataPack() {
            // Same reset sequence as SuperClean. Only slot 0 of _UnitPriceOtherList is set to "";
            // the other slots stay null until AddUnitPriceOtherList fills them.
            _jisshiKubun = "";
            _jisshiJiten = "";
            _houkokuKubun = "";
            _docDate = "";
            _errorCount = 0;
            _warnCount = 0;

            _aCHPrnBasicInfo = new CHPrnBasicInfo();
            _aCHAuthorOrgInfo = new CHAuthorOrgInfo();                // 報告作成医療機関情報
            _aCHPrnJushinken = new CHPrnServiceInfo();
            _aCHServiceInfo = new CHServiceInfo();

            _aHcCardBasic = new HcCardObligationInfo();
            _aHcCardDetail = new HcCardObligationInfo();
            _aHcCardOther = new HcCardObligationInfo();
            _aHcCardHumanDock = new HcCardObligationInfo();

            _claimType = "";
            _CommissionType = "";
            _UnitPriceBasic = "";
            _UnitPriceDetail1 = "";
            _UnitPriceDetailCode1 = "";
            _UnitPriceDetail2 = "";
            _UnitPriceDetailCode2 = "";
            _UnitPriceDetail3 = "";
            _UnitPriceDetailCode3 = "";
            _UnitPriceDetail4 = "";
            _UnitPriceDetailCode4 = "";
            _UnitPriceOtherList[0, 0] = "";
            _UnitPriceOtherList[0, 1] = "";
            _UnitPriceOtherListCount = 0;

            _PaymentForBasic = "";
            _PaymentForDetail = "";
            _PaymentForOther = "";
            _UnitAmount = "";
            _PaymentAmount = "";
            _PaymentByOtherProgram = "";
            _ClaimAmount = "";

            _aDataTable = new DataTable();
            DataColumn aColumn;
            for (int i = 0; i < _aDataTableColumnName.Length; i++)
            {
                aColumn = new DataColumn();
                // String typing lets GetItemValue and GetOrgItemValue cast stored values to
                // string, and it makes Sort order the rows by text.
                aColumn.DataType = System.Type.GetType("System.String");
                aColumn.ColumnName = _aDataTableColumnName[i];
                aColumn.AutoIncrement = false;
                aColumn.ReadOnly = false;
                aColumn.Unique = false;
                _aDataTable.Columns.Add(aColumn);
            }
            // XMLITEM_17CODE ベースの検索をできるようにする。
            DataColumn[] PrimaryKeyColumns = new DataColumn[1];
            // A primary-key column is also unique, so adding a second row with the same code would
            // throw a ConstraintException; AddItem avoids this by calling Rows.Find first and
            // overwriting the existing row.
            PrimaryKeyColumns[0] = _aDataTable.Columns["XMLITEM_17CODE"];
            _aDataTable.PrimaryKey = PrimaryKeyColumns;
        }

        /// <summary>
        /// Returns the pack to its just-constructed state for reuse by replacing the helper objects
        /// and the table. _sortedRows is left alone and keeps rows of the discarded table until
        /// Sort runs again; slots of _UnitPriceOtherList beyond 0 also keep old values, hidden
        /// behind the zeroed count.
        /// </summary>
        protected void SuperClean()
        {
            _jisshiKubun = "";
            _jisshiJiten = "";
            _houkokuKubun = "";
            _docDate = "";
            _errorCount = 0;
            _warnCount = 0;

            _aCHPrnBasicInfo = new CHPrnBasicInfo();
            _aCHAuthorOrgInfo = new CHAuthorOrgInfo();                // 報告作成医療機関情報
            _aCHPrnJushinken = new CHPrnServiceInfo();
            _aCHServiceInfo = new CHServiceInfo();

            _aHcCardBasic = new HcCardObligationInfo();
            _aHcCardDetail = new HcCardObligationInfo();
            _aHcCardOther = new HcCardObligationInfo();
            _aHcCardHumanDock = new HcCardObligationInfo();

            _claimType = "";
            _CommissionType = "";
            _UnitPriceBasic = "";
            _UnitPriceDetail1 = "";
            _UnitPriceDetailCode1 = "";
            _UnitPriceDetail2 = "";
            _UnitPriceDetailCode2 = "";
            _UnitPriceDetail3 = "";
            _UnitPriceDetailCode3 = "";
            _UnitPriceDetail4 = "";
            _UnitPriceDetailCode4 = "";
            _UnitPriceOtherList[0, 0] = "";
            _UnitPriceOtherList[0, 1] = "";
            _UnitPriceOtherListCount = 0;

            _PaymentForBasic = "";
            _PaymentForDetail = "";
            _PaymentForOther = "";
            _UnitAmount = "";
            _PaymentAmount = "";
            _PaymentByOtherProgram = "";
            _ClaimAmount = "";

            // The table is rebuilt rather than cleared, so any DataRow obtained earlier through
            // GetStoredRow belongs to the old table afterwards.
            _aDataTable = new DataTable();
            DataColumn aColumn;
            for (int i = 0; i < _aDataTableColumnName.Length; i++)
            {
                aColumn = new DataColumn();
                aColumn.DataType = System.Type.GetType("System.String");
                aColumn.ColumnName = _aDataTableColumnName[i];
                aColumn.AutoIncrement = false;
                aColumn.ReadOnly = false;
                aColumn.Unique = false;
                _aDataTable.Columns.Add(aColumn);
            }
            // XMLITEM_17CODE ベースの検索をできるようにする。
            DataColumn[] PrimaryKeyColumns = new DataColumn[1];
            PrimaryKeyColumns[0] = _aDataTable.Columns["XMLITEM_17CODE"];
            _aDataTable.PrimaryKey = PrimaryKeyColumns;
        }

        // 帳票の持つ情報が問題なかチェックする
        protected int SuperCheckData()
        {
            // Runs the report-type, insurer, insured-person, examinee and voucher checks in a
            // fixed order and logs one message per failure; each check counts its own failure. The
            // author-organisation, service-organisation, date and service-code checks are not part
            // of this run.
            if (CheckKubun() > 0)
            {
                // 報告区分
                ErrorLogHandler.SetErrorMsg("報告区分が不正");
                // Every log entry in this class sets the message and the level before calling
                // OutLog; "E" goes with counted errors and "W" with the missing-voucher warning.
                ErrorLogHandler.SetErrorLevel("E");
                ErrorLogHandler.OutLog();
            }
            // 受診者情報
            if (CheckHokenNo() > 0)
            {
                // 保険者番号
                ErrorLogHandler.SetErrorMsg("保険者番号形式が不正");
                ErrorLogHandler.SetErrorLevel("E");
                ErrorLogHandler.OutLog();
            }
            if (CheckHiHokenKgNo() > 0)
            {
                // 被保険者記号・番号
                ErrorLogHandler.SetErrorMsg("被保険者記号または番号形式が不正");
                ErrorLogHandler.SetErrorLevel("E");
                ErrorLogHandler.OutLog();
            }
            if (CheckPrnPostalCode() > 0)
            {
                // 受診者郵便番号
                ErrorLogHandler.SetErrorMsg("受診者の郵便番号形式が不正");
                ErrorLogHandler.SetErrorLevel("E");
                ErrorLogHandler.OutLog();
            }
            if (CheckPrnPostalAddr() > 0)
            {
                // 受診者住所
                ErrorLogHandler.SetErrorMsg("受診者の住所形式が不正");
                ErrorLogHandler.SetErrorLevel("E");
                ErrorLogHandler.OutLog();
            }
            if (CheckPrnKanaName() > 0)
            {
                // 受診者カナ氏名
                ErrorLogHandler.SetErrorMsg("受診者のカナ氏名形式が不正");
                ErrorLogHandler.SetErrorLevel("E");
                ErrorLogHandler.OutLog();
            }
            if (CheckPrnSexCode() > 0)
            {
                // 受診者性別
                ErrorLogHandler.SetErrorMsg("受診者の性別が不正");
                ErrorLogHandler.SetErrorLevel("E");
                ErrorLogHandler.OutLog();
            }
            if (CheckPrnBirthDate() > 0)
            {
                // 受診者生年月日
                ErrorLogHandler.SetErrorMsg("受診者の生年月日形式が不正");
                ErrorLogHandler.SetErrorLevel("E");
                ErrorLogHandler.OutLog();
            }
            // CheckJushinkenNo has three outcomes: -1 when the number is empty (a warning is
            // counted), 0 for exactly 11 digits, and the positive error total otherwise.
            int chk = CheckJushinkenNo();
            if(chk < 0){
                // 受診券番号がない場合、警告がでる
                ErrorLogHandler.SetErrorMsg("受診券番号がない");
                ErrorLogHandler.SetErrorLevel("W");
                ErrorLogHandler.OutLog();
            }
            if (chk > 0)
            {
                // 受診券番号
                ErrorLogHandler.SetErrorMsg("受診券の番号形式が不正");
                ErrorLogHandler.SetErrorLevel("E");
                ErrorLogHandler.OutLog();
            }
            // Only the empty-number case (-1) skips the expiry-date check, so a malformed voucher
            // number still has its date checked and can add a second error.
            if ((chk >= 0) && (CheckJushinkenHighDate() > 0))
            {
                // 受診券番号が 受診券番号がない場合 ヌル,スペースでない場合は、
                // 受診券番号の有効桁の中身も調べる
                // 受診券番号
                ErrorLogHandler.SetErrorMsg("受診券の期限日付の形式が不正");
                ErrorLogHandler.SetErrorLevel("E");
                ErrorLogHandler.OutLog();
            }
            // The total is cumulative and includes errors that setters such as SetClaimType and
            // SetJushinken counted earlier, not only those found in this run.
            return _errorCount;
        }

        //| -------------------------------------------------------------
        //| 各項目のアクセスメソッド設定
        //| -------------------------------------------------------------

        //-----------------------------------------
        // 報告区分
        //-----------------------------------------
        public void SetKubun(string jisshi)
        {
            // The empty second part is turned into "0" by the two-argument overload, so
            // SetKubun("1") stores "10".
            SetKubun(jisshi, "");
        }
        public void SetKubun(string jisshi, string jiten)
        {
            // Joins the two parts and keeps the first two characters, e.g. ("1", "") gives "10"
            // and ("10", "5") gives "10"; a joined length under two makes Substring throw
            // ArgumentOutOfRangeException.
            if (jiten == "")
            {
                jiten = "0";
            }
            _houkokuKubun = (jisshi + jiten).Substring(0, 2);
        }
        public string GetJisshiKubun()
        {
            // Requires SetKubun first, because Substring throws on the initial empty
            // _houkokuKubun.
            return _houkokuKubun.Substring(0, 1);
        }
        /// <summary>
        /// A second character of "0" maps to empty text, so "10" yields "" and "12" yields "2";
        /// like GetJisshiKubun, this throws before SetKubun has run.
        /// </summary>
        public string GetJitenKubun()
        {
            // 地点区分は、通常0 となる
            if (_houkokuKubun.Substring(1, 1) == "0")
            {
                return "";
            }
            else
            {
                return _houkokuKubun.Substring(1, 1);
            }
        }
        public string GetKubun()
        {
            return _houkokuKubun;
        }
        public int CheckKubun()
        {
            // Only "10" passes, which is what SetKubun("1") produces; every other value, including
            // the initial "", counts an error.
            switch (_houkokuKubun)
            {
                case "10":  // 健診実施機関が作成する三原票
                    return 0;
                default:
                    _errorCount++;
                    return _errorCount;
            }
        }

        //-----------------------------------------
        // 作成日付
        //-----------------------------------------
        public void SetDocFormalDateToday()
        {
            // The invariant culture keeps the output in Gregorian yyyyMMdd form whatever calendar
            // the current culture uses.
            _docDate = System.DateTime.Today.ToString("yyyyMMdd", DateTimeFormatInfo.InvariantInfo);
        }
        public void SetDocFormalDate(string ds)
        {
            _docDate = ds;
        }
        public void SetDocFormalDate(string y, string m, string d)
        {
            // Pads month and day to two digits by prefixing "00" and keeping the last two
            // characters: m "3" becomes "03" and "12" stays "12". y must have at least four
            // characters, and only its first four are used.
            string mstr = "00" + m;
            string dstr = "00" + d;
            mstr = mstr.Substring(mstr.Length - 2, 2);
            dstr = dstr.Substring(dstr.Length - 2, 2);
            _docDate = y.Substring(0, 4) + mstr + dstr;
        }
        public int CheckDocFormatDate()
        {
            // Validation goes through Checker.DateFormatCheck, unlike CheckServiceDate and
            // CheckJushinkenHighDate, which parse with DateTime.ParseExact.
            if (Checker.DateFormatCheck(_docDate) == true)
            {
                return 0;
            }
            else
            {
                _errorCount++;
                return _errorCount;
            }
        }

        //-----------------------------------------
        // ファイル生成日付
        //-----------------------------------------
        public void SetFileGenerationDateToday()
        {
            // The generation date is stored in the authoring-organisation object, not in _docDate,
            // so GetDocumentDate does not return it.
            _aCHAuthorOrgInfo.SetAuthoringDate(System.DateTime.Today.ToString("yyyyMMdd", DateTimeFormatInfo.InvariantInfo));
        }
        public void SetFileGenerationDate(string ds)
        {
            _aCHAuthorOrgInfo.SetAuthoringDate(ds);
        }
        public string GetFileGenerationDate()
        {
            return _aCHAuthorOrgInfo.GetAuthoringDate();
        }
        public int CheckAuthoringDate()
        {
            if (Checker.DateFormatCheck(_aCHAuthorOrgInfo.GetAuthoringDate()) == true)
            {
                return 0;
            }
            else
            {
                _errorCount++;
                return _errorCount;
            }
        }

        //-----------------------------------------
        // 作成日付とファイル生成日付
        // （両者を同じ値で設定する集合操作）
        //-----------------------------------------
        public void SetDocumentDate(string ds)
        {
            // Writes the same string to both places; GetDocumentDate returns the _docDate copy and
            // GetFileGenerationDate returns the other.
            SetFileGenerationDate(ds);
            SetDocFormalDate(ds);
        }
        public void SetDocumentDateToday()
        {
            SetFileGenerationDateToday();
            SetDocFormalDateToday();
        }
        public string GetDocumentDate()
        {
            return _docDate;
        }
        //-----------------------------------------
        // サービス実施機関の報告日付
        //-----------------------------------------
        public void SetServiceDate(string ds)
        {
            _aCHServiceInfo.SetServiceDate(ds);
        }
        public void SetServiceDate(string y, string m, string d)
        {
            // Same padding as SetDocFormalDate(y, m, d): month and day become two digits and only
            // the first four characters of y are used.
            string mstr = "00" + m;
            string dstr = "00" + d;
            mstr = mstr.Substring(mstr.Length - 2, 2);
            dstr = dstr.Substring(dstr.Length - 2, 2);
            _aCHServiceInfo.SetServiceDate(y.Substring(0, 4) + mstr + dstr);
        }
        public string GetServiceDate()
        {
            return _aCHServiceInfo.GetServiceDate();
        }
        // サービス実施機関からの報告日付
        public int CheckServiceDate()
        {
            try
            {
                // ParseExact with the invariant culture and no styles accepts only text in
                // yyyyMMdd form that is a real date, so "20150230" or "2015-02-25" fail; null also
                // throws, and the catch counts every failure as one error.
                DateTime.ParseExact(_aCHServiceInfo.GetServiceDate(), "yyyyMMdd", DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None);
                return 0;
            }
            catch
            {
                _errorCount++;
                return _errorCount;
            }
        }

        //-------------------------------------
        // 保険者番号
        //-------------------------------------
        public void SetHoken(string hkNo, string hhKigo, string hhNo)
        {
            // The insurer number stored here is read again by SetJushinken(highDate, kenNo), so
            // this call must come first.
            _aCHPrnBasicInfo.SetHoken(hkNo, hhKigo, hhNo);
        }
        public string GetHokenNo()
        {
            return _aCHPrnBasicInfo.GetHKNo();
        }
        public int CheckHokenNo()
        {
            string chk = _aCHPrnBasicInfo.GetHKNo();
            // The number must be exactly eight ASCII digits; letters, hyphens or seven digits
            // fail.
            Regex re = new Regex("^[0-9]{8}$");
            if (re.IsMatch(chk) == false)
            {
                _errorCount++;
                return _errorCount;
            }
            return 0;
        }
        //-------------------------------------
        // 被保険者記号、被保険者番号
        //-------------------------------------
        public string GetHiHokenNo()
        {
            return _aCHPrnBasicInfo.GetHHNo();
        }
        public string GetHiHokenKigo()
        {
            return _aCHPrnBasicInfo.GetHHKigo();
        }
        public int CheckHiHokenKgNo()
        {
            string chk;
            // The symbol is checked first and the method returns at the first failure, so each
            // call counts at most one error. The symbol must pass Checker.IsHankaku or
            // Checker.IsZenkaku and have a Checker.GetByteLength of 40 or less; the number gets
            // the same character test with no length limit.
            chk = _aCHPrnBasicInfo.GetHHKigo();
            if (chk == null)
            {
                return _errorCount = _errorCount + 1;
            }
            if ((Checker.IsHankaku(chk) == false) &&
                (Checker.IsZenkaku(chk) == false))
            {
                return _errorCount = _errorCount + 1;
            }
            if (Checker.GetByteLength(chk) > 40)
            {
                return _errorCount = _errorCount + 1;
            }
            chk = _aCHPrnBasicInfo.GetHHNo();
            if (chk == null)
            {
                return _errorCount = _errorCount + 1;
            }
            if ((Checker.IsHankaku(chk) == false) &&
                (Checker.IsZenkaku(chk) == false))
            {
                return _errorCount = _errorCount + 1;
            }

            return 0;
        }
        //-------------------------------------------
        // 整理番号
        //-------------------------------------------
        public void SetSeiriNo1(string s)
        {
            // Pass-through to the basic info object; nothing in this class validates these
            // numbers.
            _aCHPrnBasicInfo.SetSeiriNo1(s);
        }
        public void SetSeiriNo2(string s)
        {
            _aCHPrnBasicInfo.SetSeiriNo2(s);
        }
        public string GetSeiriNo1()
        {
            return _aCHPrnBasicInfo.GetSeiriNo1();
        }
        public string GetSeiriNo2()
        {
            return _aCHPrnBasicInfo.GetSeiriNo2();
        }
        //-------------------------------------------
        // 受診者情報
        //-------------------------------------------
        public void SetDemographics(string postalCode, string postalAddr,
                                   string name, string sex, string birth)
        {
            // Stored as given; only the CheckPrn* methods, which SuperCheckData calls, validate
            // the five values.
            _aCHPrnBasicInfo.SetDemographic(postalCode, postalAddr, name, sex, birth);
        }
        public string GetPrnPostalCode()
        {
            return _aCHPrnBasicInfo.GetPostalCode();
        }
        public string GetPrnPostalAddr()
        {
            return _aCHPrnBasicInfo.GetPostalAddr();
        }
        public string GetPrnKanaName()
        {
            return _aCHPrnBasicInfo.GetKanaName();
        }
        public string GetPrnSexCode()
        {
            return _aCHPrnBasicInfo.GetSexCode();
        }
        public string GetPrnBirthDate()
        {
            return _aCHPrnBasicInfo.GetBirthDate();
        }
        // 郵便番号
        public int CheckPrnPostalCode()
        {
            string chk = _aCHPrnBasicInfo.GetPostalCode();
            if (chk == null)
            {
                _errorCount++;
                return _errorCount;
            }
            // Requires the form "NNN-NNNN" with ASCII digits: "123-4567" passes, while "1234567"
            // fails.
            Regex re = new Regex("^[0-9]{3}[-][0-9]{4}$");
            if (re.IsMatch(chk) == false)
            {
                return _errorCount = _errorCount + 1;
            }
            return 0;
        }
        // 住所 全角80字以内
        public int CheckPrnPostalAddr()
        {
            string chk = _aCHPrnBasicInfo.GetPostalAddr();
            if (chk == null)
            {
                _errorCount++;
                return _errorCount;
            }
            // Both conditions must hold: the text must pass Checker.IsZenkaku and its
            // Checker.GetByteLength must not exceed 80.
            if ((Checker.IsZenkaku(chk) == false) ||
                (Checker.GetByteLength(chk) > 80))
            {
                _errorCount++;
                return _errorCount;
            }
            return 0;
        }
        // カナ氏名 [20150122] 文字を選別する正規表現では、必ず「+」記号つける
        // 今回は、文字列全体が「空白」以外の文字でできていることが頭をかすめて
        // その正規表現を書いたが、逆に空白を巻き込まないことを頭から忘れている
        public int CheckPrnKanaName()
        {
            string chk = _aCHPrnBasicInfo.GetKanaName();
            if (chk == null)
            {
                _errorCount++;
                return _errorCount;
            }
            // 文字列中に半角と全角に空白文字が入っていないことを確かめる
            Regex re = new Regex("\\s");
            if (re.IsMatch(chk))
            {
                _errorCount++;
                return _errorCount;
            }
            re = null;              // 上で別の正規表現をした変数
            // With whitespace already ruled out, every character must lie in the range ァ to ヴ or
            // be one of '!', 'ー', '゛', '゜'. The + makes an empty name fail; "ヤマダタロウ" passes, while
            // half-width ｶﾅ or hiragana fail.
            re = new Regex("^[ァ-ヴ!ー゛゜]+$");
            if (re.IsMatch(chk) == false)
            {
                _errorCount++;
                return _errorCount;
            }
            return 0;
        }
        // 性別
        public int CheckPrnSexCode()
        {
            string chk = _aCHPrnBasicInfo.GetSexCode();
            // Only the exact strings "1" and "2" pass; null or padded values such as " 1" count an
            // error.
            if ((chk == "1") || (chk == "2"))
            {
                return 0;
            }
            _errorCount++;
            return _errorCount;
        }
        // 生年月日
        public int CheckPrnBirthDate()
        {
            string chk = _aCHPrnBasicInfo.GetBirthDate();
            // Delegates the format test to Checker.DateFormatCheck, the same helper used for the
            // document date.
            if (Checker.DateFormatCheck(chk) == true)
            {
                return 0;
            }
            _errorCount++;
            return _errorCount;
        }
        //-------------------------------------------
        // 報告書作成医療機関情報
        //-------------------------------------------
        public void SetAuthorOrgInfo(string no, string name, string telno,
            string postalCode, string postalAddr)
        {
            // Fills only the authoring organisation; SetOrgInfo fills both the authoring and the
            // service organisation.
            _aCHAuthorOrgInfo.SetOrgInfo(no, name, telno, postalCode,
                postalAddr);
        }
        // 報告書作成機関番号
        public string GetAuthorOrgNo()
        {
            return _aCHAuthorOrgInfo.GetNo();
        }
        public int CheckAuthorOrgNo()
        {
            string chk = _aCHAuthorOrgInfo.GetNo();
            // The number must be exactly ten ASCII digits.
            Regex re = new Regex("^[0-9]{10}$");
            if (re.IsMatch(chk) == false)
            {
                return _errorCount = _errorCount + 1;
            }
            return 0;
        }
        // 報告書作成機関名称
        public string GetAuthorName()
        {
            return _aCHAuthorOrgInfo.GetName();
        }
        public int CheckAuthorName()
        {
            string chk = _aCHAuthorOrgInfo.GetName();
            if (chk == null)
            {
                _errorCount++;
                return _errorCount;
            }
            // Only a minimum length of two characters is enforced; no character-class test is
            // made.
            if (chk.Length < 2)
            {
                _errorCount++;
                return _errorCount;
            }
            return 0;
        }
        // 報告書作成機関電話
        public string GetAuthorTel( bool prefix)
        {
            return _aCHAuthorOrgInfo.GetTelno(prefix);
        }
        public int CheckAuthorTel()
        {
            string chk = _aCHAuthorOrgInfo.GetTelno(false);
            if (chk == null)
            {
                _errorCount++;
                return _errorCount;
            }
            // The text returned for prefix false must consist only of ASCII digits, at least four
            // of them.
            Regex re = new Regex("^[0-9]{4,}$");
            if (re.IsMatch(chk) == false)
            {
                return _errorCount = _errorCount + 1;
            }
            return 0;
        }
        // 報告書作成機関郵便番号
        public string GetAuthorPostalCode()
        {
            return _aCHAuthorOrgInfo.GetPostalCode();
        }
        public int CheckAuthorPostalCode()
        {
            string chk = _aCHAuthorOrgInfo.GetPostalCode();
            if (chk == null)
            {
                _errorCount++;
                return _errorCount;
            }
            // The length test rejects short values early; the pattern then requires exactly
            // "NNN-NNNN".
            if (chk.Length < 8)
            {
                _errorCount++;
                return _errorCount;
            }
            Regex re = new Regex("^[0-9]{3}[-][0-9]{4}$");
            if (re.IsMatch(chk) == false)
            {
                return _errorCount = _errorCount + 1;
            }
            return 0;
        }
        // 報告書作成機関住所
        public string GetAuthorPostalAddr()
        {
            return _aCHAuthorOrgInfo.GetPostalAddr();
        }
        public int CheckAuthorPostalAddr()
        {
            string chk = _aCHAuthorOrgInfo.GetPostalAddr();
            if (chk == null)
            {
                _errorCount++;
                return _errorCount;
            }
            if ((Checker.IsZenkaku(chk) == false) ||
                (Checker.GetByteLength(chk) > 80))
            {
                _errorCount++;
                return _errorCount;
            }
            return 0;
        }

        //-------------------------------------------
        // 報告交付対象者の受診券情報
        //-------------------------------------------

        //-------------------------------------------
        // 受診券
        //-------------------------------------------
        public void SetJushinken(string hkNo, string highDate, string kenNo)
        {
            // Both overloads pass "1" as the voucher code, so GetJushinkenCode returns whatever
            // SetKen stores for "1".
            _aCHPrnJushinken.SetKen(hkNo, "1", highDate, kenNo);
        }
        /// <summary>
        /// The insurer number comes from _aCHPrnBasicInfo, so SetHoken must have run before this
        /// overload.
        /// </summary>
        public void SetJushinken(string highDate, string kenNo)
        {
            // An expiry date without a voucher number is an error: the date is dropped, the error
            // is logged and counted, and the voucher is still stored with both fields empty.
            if ((kenNo == "") && (highDate != ""))
            {
                highDate = "";
                ErrorLogHandler.SetErrorMsg("診券番号がないのに有効期限がある");
                ErrorLogHandler.SetErrorLevel("E");
                ErrorLogHandler.OutLog();
                _errorCount++;
            }

            // 保険者番号は受診者情報に設定済みのものを用いる。
            _aCHPrnJushinken.SetKen(GetHokenNo(), "1", highDate, kenNo);
        }
        // 受診券コード
        public string GetJushinkenCode()
        {
            return _aCHPrnJushinken.GetKenCode();
        }
        // 受診券番号
        public string GetJushinkenNo()
        {
            return _aCHPrnJushinken.GetKenNo();
        }
        public int CheckJushinkenNo()
        {
            // 受診券番号がない場合は、ヌルやスペースをつめた0桁の長さの文字列になっている
            string chk = _aCHPrnJushinken.GetKenNo();
            // An empty number counts as a warning, not an error, and returns -1 so that
            // SuperCheckData can tell it apart from the positive error total.
            if (chk.Length == 0)
            {
                _warnCount++;
                return -1;
            }
            // The number must be exactly eleven ASCII digits.
            Regex re = new Regex("^[0-9]{11}$");
            if (re.IsMatch(chk) == false)
            {
                return _errorCount = _errorCount + 1;
            }
            return 0;
        }
        // 受診券交付有効期限
        public string GetJushinkenHighDate()
        {
            return _aCHPrnJushinken.GetHighDate();
        }
        public int CheckJushinkenHighDate()
        {
            string chk = _aCHPrnJushinken.GetHighDate();
            try
            {
                // Same rule as CheckServiceDate: a real date in yyyyMMdd form. An empty date fails
                // here, which is why SuperCheckData skips this check when the number is empty.
                DateTime.ParseExact(chk, "yyyyMMdd", DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None);
                return 0;
            }
            catch
            {
                _errorCount++;
                return _errorCount;
            }
        }
        // 受診券の保険者番号
        public string GetJushinkenHkNo()
        {
            return _aCHPrnJushinken.GetHkNo();
        }
        public int CheckJushinkenHkNo()
        {
            string chk = _aCHPrnJushinken.GetHkNo();
            try
            {
                // long.Parse only proves that the text is an integer; the character count must
                // then be 8, so "06123456" passes and "6123456" fails. Both failures, and null,
                // reach the catch and count one error.
                long.Parse(chk);
                if (chk.Length != 8)
                {
                    throw new System.Exception();
                }
                return 0;
            }
            catch
            {
                _errorCount++;
                return _errorCount;
            }
        }

        //-------------------------------------------
        // 検査機関情報
        //-------------------------------------------
        public void SetServiceOrgInfo(string no, string name, string telno,
            string postalCode, string postalAddr)
        {
            _aCHServiceInfo.SetOrgInfo(no, name, telno, postalCode,
                postalAddr);
        }
        /// <summary>
        /// Copies the same five values into both the authoring and the service organisation
        /// objects, so the Author* and Org* getters return the same values afterwards.
        /// </summary>
        public void SetOrgInfo(string no, string name, string telno,
            string postalCode, string postalAddr)
        {
            _aCHAuthorOrgInfo.SetOrgInfo(no, name, telno, postalCode, postalAddr);
            _aCHServiceInfo.SetOrgInfo(no, name, telno, postalCode,
                postalAddr);
        }
        // 検査機関番号
        public string GetOrgNo()
        {
            return _aCHServiceInfo.GetNo();
        }
        public int CheckOrgNo()
        {
            string chk = _aCHServiceInfo.GetNo();
            try
            {
                // Same pattern as CheckJushinkenHkNo, but the text must be ten characters long.
                long.Parse(chk);
                if (chk.Length != 10)
                {
                    throw new System.Exception();
                }
                return 0;
            }
            catch
            {
                _errorCount++;
                return _errorCount;
            }
        }
        // 検査機関名称
        public string GetOrgName()
        {
            return _aCHServiceInfo.GetName();
        }
        public int CheckOrgName()
        {
            string chk = _aCHServiceInfo.GetName();
            if (chk == null)
            {
                _errorCount++;
                return _errorCount;
            }
            // The name must pass Checker.IsZenkaku and stay within 40 by Checker.GetByteLength,
            // half the limit used for addresses.
            if ((Checker.IsZenkaku(chk) == false) ||
                (Checker.GetByteLength(chk) > 40))
            {
                _errorCount++;
                return _errorCount;
            }
            return 0;
        }
        // 検査機関電話
        public string GetOrgTel(bool prefix)
        {
            return _aCHServiceInfo.GetTelno(prefix);
        }
        public int CheckOrgTel()
        {
            string chk = _aCHServiceInfo.GetTelno(false);
            if (chk == null)
            {
                _errorCount++;
                return _errorCount;
            }
            // The text needs at least four characters and must then parse as a 64-bit integer;
            // very long digit strings overflow long and are counted as errors through the catch.
            if (chk.Length < 4)
            {
                _errorCount++;
                return _errorCount;
            }
            try
            {
                long.Parse(chk);
                return 0;
            }
            catch
            {
                _errorCount++;
                return _errorCount;
            }
        }
        // 検査機関郵便番号
        public string GetOrgPostalCode()
        {
            return _aCHServiceInfo.GetPostalCode();
        }
        public int CheckOrgPostalCode()
        {
            string chk = _aCHServiceInfo.GetPostalCode();
            if (chk == null)
            {
                _errorCount++;
                return _errorCount;
            }
            // Same early length test and "NNN-NNNN" pattern as CheckAuthorPostalCode.
            if (chk.Length < 8)
            {
                _errorCount++;
                return _errorCount;
            }
            Regex re = new Regex("^[0-9]{3}[-][0-9]{4}$");
            if (re.IsMatch(chk) == false)
            {
                return _errorCount = _errorCount + 1;
            }
            return 0;
        }
        // 検査機関住所
        public string GetOrgPostalAddr()
        {
            return _aCHServiceInfo.GetPostalAddr();
        }
        public int CheckOrgPostalAddr()
        {
            string chk = _aCHServiceInfo.GetPostalAddr();
            if (chk == null)
            {
                _errorCount++;
                return _errorCount;
            }
            // Same rule as the examinee and authoring-organisation addresses: Checker.IsZenkaku
            // must pass and Checker.GetByteLength must be at most 80.
            if ((Checker.IsZenkaku(chk) == false) ||
                (Checker.GetByteLength(chk) > 80))
            {
                _errorCount++;
                return _errorCount;
            }
            return 0;
        }

        // -------------------------------------------
        // 請求情報
        //  -------------------------------------------

        //-------------------------------------------
        // カードタイプ
        //-------------------------------------------

        //-------------------------------------------
        // カード負担情報_基本的な健診
        //-------------------------------------------
        // if 請求区分が１，２，３，４　then ◯ else （何も設定しない）
        public void SetCheckupCardBasic(string seikyuKubun, string kubun, string amount, string rate)
        {
            // Claim types 1 to 4 store kubun, amount and rate, with the last two slots empty; any
            // other claim type, including "5", stores five empty strings and drops the values
            // passed in without logging.
            if ((seikyuKubun == "1") ||
                (seikyuKubun == "2") ||
                (seikyuKubun == "3") ||
                (seikyuKubun == "4"))
            {
                _aHcCardBasic.SetOblInfo(kubun, amount, rate, "", "");
            }
            else
            {
                _aHcCardBasic.SetOblInfo("", "", "", "", "");
            }
        }
        public string GetCheckupCardBasicKubun()
        {
            return _aHcCardBasic.GetOblInfoKubun();
        }
        public string GetCheckupCardBasicAmount()
        {
            return _aHcCardBasic.GetOblInfoAmount();
        }
        public int GetCheckupCardBasicAmountInt()
        {
            return _aHcCardBasic.GetOblInfoAmountInt();
        }
        public string GetCheckupCardBasicRate()
        {
            return _aHcCardBasic.GetOblInfoRate();
        }

        //-------------------------------------------
        // カード負担情報_詳細な健診
        //-------------------------------------------
        // if 請求区分が２‥高確法全般に同じ請求。４＝高確法と人間ドック。　then ◯ else （何も設定しない）
        public void SetCheckupCardDetail(string seikyuKubun, string kubun, string amount, string rate)
        {
            // Only claim types 2 and 4 store the values; every other type stores five empty
            // strings.
            if ((seikyuKubun == "2") ||
                (seikyuKubun == "4"))
            {
                _aHcCardDetail.SetOblInfo(kubun, amount, rate, "", "");
            }
            else
            {
                _aHcCardDetail.SetOblInfo("", "", "", "", "");
            }
        }
        public string GetCheckupCardDetailKubun()
        {
            return _aHcCardDetail.GetOblInfoKubun();
        }
        public string GetCheckupCardDetailAmount()
        {
            return _aHcCardDetail.GetOblInfoAmount();
        }
        public int GetCheckupCardDetailAmountInt()
        {
            return _aHcCardDetail.GetOblInfoAmountInt();
        }
        public string GetCheckupCardDetailRate()
        {
            return _aHcCardDetail.GetOblInfoRate();
        }

        //-------------------------------------------
        // カード負担情報_追加健診
        //-------------------------------------------
        // if 請求区分が３‥高確法その他項目。４＝高確法と人間ドック。　then ◯ else （何も設定しない）
        public void SetCheckupCardOther(string seikyuKubun, string kubun, string amount, string rate)
        {
            // Only claim types 3 and 4 store the values; unlike AddUnitPriceOtherList, type 5 is
            // not accepted here and clears the card.
            if ((seikyuKubun == "3") ||
                (seikyuKubun == "4"))
            {
                _aHcCardOther.SetOblInfo(kubun, amount, rate, "", "");
            }
            else
            {
                _aHcCardOther.SetOblInfo("", "", "", "", "");
            }
        }
        public string GetCheckupCardOtherKubun()
        {
            return _aHcCardOther.GetOblInfoKubun();
        }
        public string GetCheckupCardOtherAmount()
        {
            return _aHcCardOther.GetOblInfoAmount();
        }
        public int GetCheckupCardOtherAmountInt()
        {
            return _aHcCardOther.GetOblInfoAmountInt();
        }
        public string GetCheckupCardOtherRate()
        {
            return _aHcCardOther.GetOblInfoRate();
        }
        //-------------------------------------------
        // カード負担情報_人間ドック
        //-------------------------------------------
        // if 請求区分が５「人間ドック」　then ◯ else （何も設定しない）
        // maxAmount はnull あることがある
        public void SetCheckupCardHumanDock(string seikyuKubun, string kubun, string amount, string rate, string maxAmount)
        {
            // Null becomes "" so the Length tests below cannot throw.
            if (maxAmount == null)
            {
                maxAmount = "";
            }
            // Only claim type 5 stores anything. kubun "4" keeps just "4" and maxAmount in the
            // last two slots; "1" stores kubun, amount and rate and ignores maxAmount; "2" or "3"
            // also store "4" and maxAmount when maxAmount is non-empty, so
            // ("5","2","8000","30","20000") gives ("2","8000","30","4","20000"). Any other kubun
            // clears everything.
            if (seikyuKubun == "5")
            {
                if (kubun == "4") // 契約書取り交わしがないタイプだけのケース
                {
                    _aHcCardHumanDock.SetOblInfo("", "", "", "4", maxAmount);
                }
                else if (kubun == "1")
                {
                    _aHcCardHumanDock.SetOblInfo(kubun, amount, rate, "", "");
                }
                else if ((kubun == "2" || kubun == "3") && (maxAmount.Length == 0))   // maxAmount の値がないとき
                {
                    _aHcCardHumanDock.SetOblInfo(kubun, amount, rate, "", "");
                }
                else if ((kubun == "2" || kubun == "3") && (maxAmount.Length > 0))    // maxAmount の値があるとき
                {
                    _aHcCardHumanDock.SetOblInfo(kubun, amount, rate, "4", maxAmount);
                }
                else
                {
                    _aHcCardHumanDock.SetOblInfo("", "", "", "", "");
                }
            }
            else
            {
                _aHcCardHumanDock.SetOblInfo("", "", "", "", "");
            }
        }
        public string GetCheckupCardHumanDockKubun()
        {
            return _aHcCardHumanDock.GetOblInfoKubun();
        }
        public string GetCheckupCardHumanDockAmount()
        {
            return _aHcCardHumanDock.GetOblInfoAmount();
        }
        public int GetCheckupCardHumanDockAmountInt()
        {
            return _aHcCardHumanDock.GetOblInfoAmountInt();
        }
        public string GetCheckupCardHumanDockRate()
        {
            return _aHcCardHumanDock.GetOblInfoRate();
        }
        public string GetCheckupCardHumanDockMaxCode()
        {
            return _aHcCardHumanDock.GetOblInfoMaxCode();
        }
        public string GetCheckupCardHumanDockMaxAmount()
        {
            return _aHcCardHumanDock.GetOblInfoMaxAmount();
        }
        public int GetCheckupCardHumanDockMaxAmountInt()
        {
            return _aHcCardHumanDock.GetOblInfoMaxAmountInt();
        }

        //-------------------------------------------
        // 請求区分
        //-------------------------------------------
        public void SetClaimType(string s)
        {

            // Empty input fails both tests, so it logs two messages and adds 2 to _errorCount. The
            // value is stored even when it is invalid, and the later claim-dependent setters
            // compare against it.
            if (s == "")
            {
                ErrorLogHandler.SetErrorMsg("請求区分がない");
                ErrorLogHandler.SetErrorLevel("E");
                ErrorLogHandler.OutLog();
                _errorCount++;
            }

            _claimType = s;
            if ((_claimType != "1") &&
                (_claimType != "2") &&
                (_claimType != "3") &&
                (_claimType != "4") &&
                (_claimType != "5"))
            {
                ErrorLogHandler.SetErrorMsg("請求区分が１～５以外");
                ErrorLogHandler.SetErrorLevel("E");
                ErrorLogHandler.OutLog();
                _errorCount++;
            }
        }
        public string GetClaimType()
        {
            return _claimType;
        }

        //-------------------------------------------
        // 委託料単価区分
        //-------------------------------------------
        public void SetCommissionType(string s)
        {
            // Only emptiness is checked, and the value is stored either way.
            if (s == "")
            {
                ErrorLogHandler.SetErrorMsg("請求区分上必要な 委託料単価区分がない");
                ErrorLogHandler.SetErrorLevel("E");
                ErrorLogHandler.OutLog();
                _errorCount++;
            }
            _CommissionType = s;
        }
        public string GetCommissionType()
        {
            return _CommissionType;
        }

        //-------------------------------------------
        // 基本的な健診単価
        //-------------------------------------------
        public void SetUnitPriceBasic(string s)
        {
            // Under claim types 1 to 4 the price is required and stored, even when empty. Under
            // any other type, including an unset "", a non-empty price is an error and "" is
            // stored.
            if ((_claimType == "1") ||
                (_claimType == "2") ||
                (_claimType == "3") ||
                (_claimType == "4"))
            {
                if (s == "")
                {
                    ErrorLogHandler.SetErrorMsg("請求区分上必要な 基本的な健診単価がない");
                    ErrorLogHandler.SetErrorLevel("E");
                    ErrorLogHandler.OutLog();
                    _errorCount++;
                }
                _UnitPriceBasic = s;
            }
            else
            {
                if (s != "")
                {
                    ErrorLogHandler.SetErrorMsg("請求区分と 基本的な健診単価とが不整合");
                    ErrorLogHandler.SetErrorLevel("E");
                    ErrorLogHandler.OutLog();
                    _errorCount++;
                }
                _UnitPriceBasic = "";
            }
        }
        public string GetUnitPriceBasic()
        {
            return _UnitPriceBasic;
        }

        //-------------------------------------------
        // 詳細な健診単価_1,2
        //-------------------------------------------
        public void SetUnitPriceDetail1(string s1, string s2)
        {
            if ((_claimType == "2") ||
                (_claimType == "4"))
            {
                // Under claim types 2 and 4, pair 1 needs both price and code; a missing one is
                // counted but both values are still stored.
                if ((s1 == "") || (s2 == ""))
                {
                    ErrorLogHandler.SetErrorMsg("請求区分上必要な詳細な健診単価/コードが存在しない");
                    ErrorLogHandler.SetErrorLevel("E");
                    ErrorLogHandler.OutLog();
                    _errorCount++;
                }
                _UnitPriceDetail1 = s1;
                _UnitPriceDetailCode1 = s2;
            }
            else
            {
                if ((s1 != "") || (s2 != ""))
                {
                    ErrorLogHandler.SetErrorMsg("請求区分上あってはならない 詳細な健診単価/コードが存在する");
                    ErrorLogHandler.SetErrorLevel("E");
                    ErrorLogHandler.OutLog();
                    _errorCount++;
                }
                _UnitPriceDetail1 = "";
                _UnitPriceDetailCode1 = "";
            }
        }
        public void SetUnitPriceDetail2(string s1, string s2)
        {
            // Unlike pair 1, pairs 2 to 4 are optional under claim types 2 and 4, so empty values
            // pass without error; under other types any non-empty value is an error and both
            // fields are cleared.
            if ((_claimType == "2") ||
                (_claimType == "4"))
            {
                _UnitPriceDetail2 = s1;
                _UnitPriceDetailCode2 = s2;
            }
            else
            {
                if ((s1 != "") || (s2 != ""))
                {
                    ErrorLogHandler.SetErrorMsg("請求区分上あってはならない 詳細な健診単価/コードが存在する");
                    ErrorLogHandler.SetErrorLevel("E");
                    ErrorLogHandler.OutLog();
                    _errorCount++;
                }
                _UnitPriceDetail2 = "";
                _UnitPriceDetailCode2 = "";
            }
        }
        public void SetUnitPriceDetail3(string s1, string s2)
        {
            if ((_claimType == "2") ||
                (_claimType == "4"))
            {
                _UnitPriceDetail3 = s1;
                _UnitPriceDetailCode3 = s2;
            }
            else
            {
                if ((s1 != "") || (s2 != ""))
                {
                    ErrorLogHandler.SetErrorMsg("請求区分上あってはならない 詳細な健診単価/コードが存在する");
                    ErrorLogHandler.SetErrorLevel("E");
                    ErrorLogHandler.OutLog();
                    _errorCount++;
                }
                _UnitPriceDetail3 = "";
                _UnitPriceDetailCode3 = "";
            }
        }
        public void SetUnitPriceDetail4(string s1, string s2)
        {
            if ((_claimType == "2") ||
                (_claimType == "4"))
            {
                _UnitPriceDetail4 = s1;
                _UnitPriceDetailCode4 = s2;
            }
            else
            {
                if ((s1 != "") || (s2 != ""))
                {
                    ErrorLogHandler.SetErrorMsg("請求区分上あってはならない 詳細な健診単価/コードが存在する");
                    ErrorLogHandler.SetErrorLevel("E");
                    ErrorLogHandler.OutLog();
                    _errorCount++;
                }
                _UnitPriceDetail4 = "";
                _UnitPriceDetailCode4 = "";
            }
        }
        public string GetUnitPriceDetail1()
        {
            return _UnitPriceDetail1;
        }
        public string GetUnitPriceDetailCode1()
        {
            return _UnitPriceDetailCode1;
        }
        public string GetUnitPriceDetail2()
        {
            return _UnitPriceDetail2;
        }
        public string GetUnitPriceDetailCode2()
        {
            return _UnitPriceDetailCode2;
        }
        public string GetUnitPriceDetail3()
        {
            return _UnitPriceDetail3;
        }
        public string GetUnitPriceDetailCode3()
        {
            return _UnitPriceDetailCode3;
        }
        public string GetUnitPriceDetail4()
        {
            return _UnitPriceDetail4;
        }
        public string GetUnitPriceDetailCode4()
        {
            return _UnitPriceDetailCode4;
        }

        //-------------------------------------------
        // 追加健診数
        //-------------------------------------------
        public void AddUnitPriceOtherList(string s1, string s2)
        {
            // Calls under claim types other than 3, 4 and 5 are ignored without logging or
            // counting.
            if ((_claimType == "3") ||
                (_claimType == "4") ||
                (_claimType == "5"))
            {
                //人間ドックが指定できるコードは、国へ対策用JLAC10コードリストでは５８３個。
                //人間ドック特定健診実施マニュアル１刷りｐ８では、５３３個
                //人間ドックのアイテングのリストを作成すると５５６個ADDがかけられた。（２０１５年２月２５日現在）
                //但し、このリストの残り３３個はコードリスト公開パブコメを反映し子供用のコードであるので削除した。
                //よって、いずれにしても、人間ドックでは、前述のコードが指定されているはずである。
                //この場合、特定健診に対する助成、それに基づいた請求が確立しているので「追加健診項目」が指定される
                //追加健診はそもそもない。
                if (_claimType == "5") //人間ドック(標準報酬補助金申請)
                {
                    // Under claim type 5 a code is an error and is cleared, so claim-5 entries are
                    // always stored with an empty code.
                    if (s2 != "") //あってはならない
                    {
                        ErrorLogHandler.SetErrorMsg("人間ドックでは指定しないはずの追加健診JLAC10コードがある");
                        ErrorLogHandler.SetErrorLevel("E");
                        ErrorLogHandler.OutLog();
                        _errorCount++;
                    }
                    s2 = "";
                }
                else if ((s1 != "") && (s2 == ""))
                {
                    // Under claim types 3 and 4 a price without a code is counted as an error but
                    // is still appended below, with an empty code.
                    ErrorLogHandler.SetErrorMsg("請求区分３または４なのに追加健診JLAC10コードがない。（HcPrnCommonDataKack）");
                    ErrorLogHandler.SetErrorLevel("E");
                    ErrorLogHandler.OutLog();
                    _errorCount++;
                }
                // An empty price is never stored under any claim type.
                if (s1 == "")
                {
                    return;
                }

                // Duplicates are found by non-empty code: a repeated code replaces the earlier
                // price in place, so ("3000","A") then ("3500","A") leaves one entry priced
                // "3500". The log level is "w" but the count goes to _errorCount. Empty codes
                // never match, so every claim-5 entry is appended.
                for (int i = 0; i < _UnitPriceOtherListCount; i++)
                {
                    if ((_UnitPriceOtherList[i, 1] == s2) && (s2 != ""))
                    {
                        _UnitPriceOtherList[i, 0] = s1;
                        ErrorLogHandler.SetErrorMsg("追加健診項目コード" + s2 + " にダブりあり上書きされた。（HcPrnCommonDataKack）");
                        ErrorLogHandler.SetErrorLevel("w");
                        ErrorLogHandler.OutLog();
                        _errorCount++;
                        return;
                    }
                }
                // Once 100 entries are stored, every new distinct entry is rejected with a counted
                // error and nothing is overwritten.
                if (_UnitPriceOtherListCount < _maxUnitPriceOtherListCount)
                {
                    _UnitPriceOtherList[_UnitPriceOtherListCount, 0] = s1;
                    _UnitPriceOtherList[_UnitPriceOtherListCount, 1] = s2;
                    _UnitPriceOtherListCount++;
                }
                else
                {
                    ErrorLogHandler.SetErrorMsg("追加健診項目が多すぎる。１００以上登録できない。（HcPrnCommonDataKack）");
                    ErrorLogHandler.SetErrorLevel("E");
                    ErrorLogHandler.OutLog();
                    _errorCount++;
                }
            }
        }
        public int GetUnitPriceOtherCount()
        {
            return _UnitPriceOtherListCount;
        }

        //-------------------------------------------
        // 追加健診単価
        //-------------------------------------------
        public string GetUnitPriceOther(int index)
        {
            // The index is not checked against the count, so callers must stay within 0 to
            // GetUnitPriceOtherCount() - 1. An index of 100 or more throws
            // IndexOutOfRangeException, and unused slots may hold null or values left from before
            // SuperClean.
            return _UnitPriceOtherList[index, 0];
        }
        public string GetUnitPriceOtherCode(int index)
        {
            return _UnitPriceOtherList[index, 1];
        }

        //-------------------------------------------
        // 窓口負担金額（基本的な健診）
        //-------------------------------------------
        // if 1,2,3,4 then ◯ else（まったく設定しない）
        public void SetPaymentForBasic(string s)
        {
            // Outside claim types 1 to 4, "" and "0" are accepted silently as no payment; anything
            // else is an error, and "" is stored in both cases.
            if ((_claimType == "1") ||
                (_claimType == "2") ||
                (_claimType == "3") ||
                (_claimType == "4"))
            {
                _PaymentForBasic = s;
            }
            else
            {
                if ((s != "") && (s != "0"))
                {
                    ErrorLogHandler.SetErrorMsg("請求区分と 窓口負担金額（基本的な健診）とが不整合");
                    ErrorLogHandler.SetErrorLevel("E");
                    ErrorLogHandler.OutLog();
                    _errorCount++;
                }
                _PaymentForBasic = "";
            }
        }
        public string GetPaymentForBasic()
        {
            int v;
            string ret;
            // Empty or non-numeric text gives ""; numbers are zero-padded to at least six digits,
            // so "1500" becomes "001500" and "1234567" stays "1234567".
            if (int.TryParse(_PaymentForBasic, out v))
            {
                ret = v.ToString("000000");
            }
            else
            {
                ret = "";
            }

            return ret;
        }

        //-------------------------------------------
        // 窓口負担金額（詳細な健診）
        //-------------------------------------------
        // if 2,4 then ◯ else（まったく設定しない）
        public void SetPaymentForDetail(string s)
        {
            // Same rule as SetPaymentForBasic, but only claim types 2 and 4 keep the value.
            if ((_claimType == "2") ||
                (_claimType == "4"))
            {
                _PaymentForDetail = s;
            }
            else
            {
                if ((s != "") && (s != "0"))
                {
                    ErrorLogHandler.SetErrorMsg("請求区分と 窓口負担金額（詳細な健診）とが不整合");
                    ErrorLogHandler.SetErrorLevel("E");
                    ErrorLogHandler.OutLog();
                    _errorCount++;
                }
                _PaymentForDetail = "";
            }
        }
        public string GetPaymentForDetail()
        {
            int v;
            string ret;
            // Same six-digit formatting as GetPaymentForBasic.
            if (int.TryParse(_PaymentForDetail, out v))
            { ret = v.ToString("000000"); }
            else
            { ret = ""; }

            return ret;
        }

        //-------------------------------------------
        // 窓口負担金額（追加健診）
        //-------------------------------------------
        // if 3,4,5 then ◯ else（まったく設定しない）
        public void SetPaymentForOther(string s)
        {
            // Same rule as SetPaymentForBasic, but claim types 3, 4 and 5 keep the value.
            if ((_claimType == "3") ||
                (_claimType == "4") ||
                (_claimType == "5"))
            {
                _PaymentForOther = s;
            }
            else
            {
                if ((s != "") && (s != "0"))
                {
                    ErrorLogHandler.SetErrorMsg("請求区分と窓口負担金額（追加健診）とが不整合");
                    ErrorLogHandler.SetErrorLevel("E");
                    ErrorLogHandler.OutLog();
                    _errorCount++;
                }
                _PaymentForOther = "";
            }
        }
        public string GetPaymentForOther()
        {
            int v;
            string ret;
            if (int.TryParse(_PaymentForOther, out v))
            { ret = v.ToString("000000"); }
            else
            { ret = ""; }

            return ret;
        }

        //-------------------------------------------
        // 単価（合計）
        //-------------------------------------------
        public void SetUnitAmount(string s)
        {
            // The value is stored before it is validated, so invalid text is kept and
            // GetUnitAmountInt later reads it as 0; int.TryParse here accepts surrounding
            // whitespace and a leading sign.
            _UnitAmount = s;
            if (s == "")
            {
                ErrorLogHandler.SetErrorMsg("単価(合計）空欄");
                ErrorLogHandler.SetErrorLevel("E");
                ErrorLogHandler.OutLog();
                _errorCount++;
            }
            else
            {
                int v;
                if (int.TryParse(s, out v))
                {
                }
                else
                {
                    ErrorLogHandler.SetErrorMsg("単価(合計）に不正文字あり");
                    ErrorLogHandler.SetErrorLevel("E");
                    ErrorLogHandler.OutLog();
                    _errorCount++;
                }
            }
        }
        public string GetUnitAmount()
        {
            return _UnitAmount;
        }
        public int GetUnitAmountInt()
        {
            int v;
            // Returns 0 for empty or non-numeric text, which is the value SetClaimAmount then uses
            // in its comparison.
            if (int.TryParse(_UnitAmount, out v))
            { return v; }
            else
            { return 0; }
        }

        //-------------------------------------------
        // 負担金額（合計）
        //-------------------------------------------
        // （合計）単価－負担金額（合計）－他事業負担－請求金額　＝　０
        public void SetPaymentAmount(string s)
        {
            // Same pattern as SetUnitAmount: an empty value is an error, and any value is stored
            // before it is checked.
            _PaymentAmount = s;
            if (s == "")
            {
                ErrorLogHandler.SetErrorMsg("窓口負担金額（合計）空欄");
                ErrorLogHandler.SetErrorLevel("E");
                ErrorLogHandler.OutLog();
                _errorCount++;
            }
            else
            {
                int v;
                if (int.TryParse(s, out v))
                {
                }
                else
                {
                    ErrorLogHandler.SetErrorMsg("窓口負担金額（合計）に不正文字あり");
                    ErrorLogHandler.SetErrorLevel("E");
                    ErrorLogHandler.OutLog();
                    _errorCount++;
                }
            }
        }
        public string GetPaymentAmount()
        {
            return _PaymentAmount;
        }
        public int GetPaymentAmountInt()
        {
            int v;
            if (int.TryParse(_PaymentAmount, out v))
            { return v; }
            else
            { return 0; }
        }
        //-------------------------------------------
        // 他の健診による負担金額
        //-------------------------------------------
        // （合計）単価－負担金額（合計）－他事業負担－請求金額　＝　０
        public void SetPaymentByOtherProgram(string s)
        {
            // Unlike the other totals, empty text is allowed here;
            // GetPaymentPaymentByOtherProgramInt reads it as 0.
            _PaymentByOtherProgram = s;
            if(s == "")
            {
                return;
            }
            else
            {
                int v;
                if (int.TryParse(s, out v))
                {
                }
                else
                {
                    ErrorLogHandler.SetErrorMsg("他の健診負担金額に不正文字あり");
                    ErrorLogHandler.SetErrorLevel("E");
                    ErrorLogHandler.OutLog();
                    _errorCount++;
                }
            }
        }
        public string GetPaymentByOtherProgram()
        {
            return _PaymentByOtherProgram;
        }
        public int GetPaymentPaymentByOtherProgramInt()
        {
            int v;
            if (int.TryParse(_PaymentByOtherProgram, out v))
            { return v; }
            else
            { return 0; }
        }
        //-------------------------------------------
        // 請求金額
        //-------------------------------------------
        public void SetClaimAmount(string s)
        {
            // Must be called after SetUnitAmount, SetPaymentAmount and SetPaymentByOtherProgram,
            // because it compares against the values they have stored at this moment.
            _ClaimAmount = s;
            if (s == "")
            {
                ErrorLogHandler.SetErrorMsg("請求金額が空欄");
                ErrorLogHandler.SetErrorLevel("E");
                ErrorLogHandler.OutLog();
                _errorCount++;
            }
            else
            {
                int v;
                if (int.TryParse(s, out v))
                {
                    // Example: unit 8000, payment 1000 and other "" (read as 0) require a claim of
                    // 7000; a total that is invalid or was never set counts as 0 here.
                    if ((GetUnitAmountInt() -
                        GetPaymentAmountInt() - GetPaymentPaymentByOtherProgramInt()) != v)
                    {
                        ErrorLogHandler.SetErrorMsg("請求金額が、「単価合計金額－窓口負担金額 －他の検診による負担金額」と一致しない");
                        ErrorLogHandler.SetErrorLevel("E");
                        ErrorLogHandler.OutLog();
                        _errorCount++;
                    }
                }
                else
                {
                    ErrorLogHandler.SetErrorMsg("請求金額に不正文字あり");
                    ErrorLogHandler.SetErrorLevel("E");
                    ErrorLogHandler.OutLog();
                    _errorCount++;
                }
            }
        }
        public string GetClaimAmount()
        {
            return _ClaimAmount;
        }
        public int GetClaimAmountInt()
        {
            int v;
            if (int.TryParse(_ClaimAmount, out v))
            { return v; }
            else
            { return 0; }
        }
        //-------------------------------------------
        // 検査機関コード
        //-------------------------------------------
        public void SetServiceCode(string code)
        {
            _aCHServiceInfo.SetServiceCode(code);
        }
        public string GetServiceCode()
        {
            return _aCHServiceInfo.GetServiceCode();
        }
        public int CheckServiceCode()
        {
            string chk = _aCHServiceInfo.GetServiceCode();
            // Accepts exactly the nine listed three-character codes; "", "10" or any other value
            // counts an error.
            switch (chk)
            {
                case "010":
                case "020":
                case "030":
                case "040":
                case "050":
                case "060":
                case "070":
                case "990":
                case "100":
                    return 0;
                default:
                    _errorCount++;
                    return _errorCount;
            }
        }

        //-------------------------------------------
        // 受診情報リスト項目数
        //-------------------------------------------
        public int GetItemCount()
        {
            // Because AddItem overwrites rows with the same code, this equals the number of
            // distinct codes added.
            return _aDataTable.Rows.Count;
        }
        //-------------------------------------------
        // 元受診情報リスト
        //-------------------------------------------
        public string GetOrgItemValue(int i, int j)
        {
            // Reads the table itself in insertion order, not the sorted snapshot; j is a column
            // position as given by DataTableColumnIndex.
            return (string)_aDataTable.Rows[i][j];
        }
        //-------------------------------------------
        // 受診情報リスト
        //-------------------------------------------
        public string GetItemValue(int i, int j)
        { 
            // Requires Sort to have run; i indexes the snapshot, which can be shorter than
            // GetItemCount if rows were added after the last Sort.
            return (string) _sortedRows[i][j]; 
        }

        //-------------------------------------------
        // 受診情報リストに項目を加える（同じJLAC10コードの行は上書きする）
        //-------------------------------------------
        public void AddItem(string catNo, string seqNo, string code17, string value, string niReason, string author, string section)
        {
            // Values follow the column order of _aDataTableColumnName. An existing row for code17
            // is overwritten as a whole, including its seqNo, so the last call for a code wins.
            object[] values = new object[] { catNo, seqNo, code17, value, niReason, author, section };
            DataRow row = _aDataTable.Rows.Find(code17);
            if (row == null)
            {
                _aDataTable.Rows.Add(values);
            }
            else
            {
                row.ItemArray = values;
            }
        }

        // 最後に入力したXMLアイテムをJLAC10をキーにして引き出す
        public DataRow GetStoredRow(string jlac)
        {
            // Returns the row held in the table, not a copy, so changes to it alter the table;
            // returns null when no row has that code.
            return _aDataTable.Rows.Find(jlac);
        }
    }
}
