/*
 * Maps section kinds to five-digit codes and codes back to display names; only TOKUTEI (01010) and
 * TSUIKA (01020) are known, and anything else gives an empty string.
 */
namespace generateHcCC
{
    /// <summary>
    /// CDAのセクションの種類とコード、名称
    /// </summary>
    static public class CHSectionInfo
    {
        public enum SectionType
        {
            TOKUTEI,
            TSUIKA,
            END,
        }

        /// <summary>
        /// セクションの種類からセクションコードを返す（END は空文字列）
        /// </summary>
        public static string GetSectionCode(SectionType type)
        {
            switch (type)
            {
                case SectionType.TOKUTEI:
                    return "01010";
                case SectionType.TSUIKA:
                    return "01020";
                // Any other value falls here, including a number cast to SectionType.
                default:
                    return "";
            }
        }

        /// <summary>
        /// セクションコードからセクション名を返す（見付からなければ空文字列）
        /// </summary>
        public static string FindSectinoName(string code)
        {
            switch (code)
            {
                case "01010":
                    return "特定健診情報";
                case "01020":
                    return "追加健診情報";
                // Unknown codes such as 09999 give an empty name; the body tests expect a section
                // with such a code to be written without a displayName.
                default:
                    return "";
            }
        }
    }
}
