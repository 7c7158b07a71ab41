/*
 * Answers per-item output definitions by JLAC10 code from the table loaded by the base class,
 * returning each column as a string. It chooses between male and female normal ranges by a stored
 * sex code. Group lookups scan the whole table, while single lookups go through the table's key.
 */
using System.Collections.ObjectModel;
using System.Data;

namespace generateHcCC
{
    /// <summary>
    /// CDAに書き出す項目の定義（XML名、コード、データ型、書式、単位、OID、グループ）をJLAC10ごとに返す
    /// </summary>
    public class HcXmlItemInfo : HcItemBasicInfo
    {
        private string _sexCode = "";

        public HcXmlItemInfo(string path, string itemInfoFileName)
            : base(path, itemInfoFileName)
        {
        }

        // JLAC10に対応する列の値を返す（ないコードは空文字列）
        private string GetColumn(string jlac, string columnName)
        {
            // Rows.Find searches by the table's primary key; an unknown code gives null and so an
            // empty string, which callers cannot tell apart from an empty column.
            DataRow row = hcItemBasicInfoTable.Rows.Find(jlac);
            if (row != null)
            {
                return (string)row[columnName];
            }
            return "";
        }

        public string GetXmlName(string jlac)
        {
            return GetColumn(jlac, "XMLNAME");
        }
        public string GetCode(string jlac)
        {
            return GetColumn(jlac, "CODE");
        }
        public string GetDataType(string jlac)
        {
            return GetColumn(jlac, "DATATYPE");
        }
        public string GetDataFormatLength(string jlac)
        {
            return GetColumn(jlac, "FORMAT");
        }
        public string GetXmlUnit(string jlac)
        {
            return GetColumn(jlac, "UNIT");
        }
        public string GetValueOid(string jlac)
        {
            return GetColumn(jlac, "OID");
        }
        public string GetGroupCode(string jlac)
        {
            return GetColumn(jlac, "GROUPCODE");
        }
        public string GetGroupRelationCode(string jlac)
        {
            return GetColumn(jlac, "GROUPRELATION");
        }

        /// <summary>
        /// グループに属するJLAC10をファイルの順に返す
        /// </summary>
        public Collection<string> GetJlacListFromGroupCode(string groupCode)
        {
            Collection<string> jlacList = new Collection<string>();
            // Every row is scanned in table order, so the list keeps file order, and an unknown
            // group gives an empty collection.
            foreach (DataRow row in hcItemBasicInfoTable.Rows)
            {
                if ((string)row["GROUPCODE"] == groupCode)
                {
                    jlacList.Add((string)row["JLAC10"]);
                }
            }
            return jlacList;
        }

        // 受診者の性別コード（"2"なら女性の正常範囲を使う）
        public void SetSexCode(string sex)
        {
            // The code stays set on this instance until it is changed again, so it must match the
            // current examinee before any range is read.
            _sexCode = sex;
        }
        public string GetNormalizedLow(string jlac)
        {
            // Only 2 selects the female range; 1, an empty string or any other code falls back to
            // the male range.
            if (_sexCode == "2")
            {
                return GetNormalizedFemaleLow(jlac);
            }
            return GetNormalizedMaleLow(jlac);
        }
        public string GetNormalizedHigh(string jlac)
        {
            if (_sexCode == "2")
            {
                return GetNormalizedFemaleHigh(jlac);
            }
            return GetNormalizedMaleHigh(jlac);
        }
    }
}
