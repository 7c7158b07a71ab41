/*
 * Checks the format of strings, counting bytes in Shift_JIS so that width rules follow that
 * encoding.
 */
using System.Globalization;
using System.Text;

namespace generateHcCC
{
    /// <summary>
    /// 文字列の形式を調べるクラス（バイト長は Shift_JIS で数える）
    /// </summary>
    static public class Checker
    {
        static Encoding _sjis;

        static Checker()
        {
            // On .NET Core, shift_jis can only be obtained after this provider is registered; the
            // static constructor does it once, before first use.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            _sjis = Encoding.GetEncoding("shift_jis");
        }

        /// <summary>
        /// Shift_JIS でのバイト長を返す（全角は2、ASCIIと半角カナは1）
        /// </summary>
        public static int GetByteLength(string s)
        {
            return _sjis.GetByteCount(s);
        }

        /// <summary>
        /// すべての文字が1バイト文字か
        /// </summary>
        public static bool IsHankaku(string s)
        {
            // For example, ABC is 3 bytes for 3 characters and counts as half-width, while a
            // full-width ア is 2 bytes for 1 character and counts as full-width. Mixed text passes
            // neither check, and an empty string passes both.
            return GetByteLength(s) == s.Length;
        }

        /// <summary>
        /// すべての文字が2バイト文字か
        /// </summary>
        public static bool IsZenkaku(string s)
        {
            return GetByteLength(s) == s.Length * 2;
        }

        /// <summary>
        /// yyyyMMdd 形式の実在する日付か
        /// </summary>
        public static bool DateFormatCheck(string s)
        {
            System.DateTime d;
            // The parse is exact and uses the invariant culture, so a day that does not exist,
            // such as the 30th of month 02, fails, as do separators or any length other than eight
            // digits.
            return System.DateTime.TryParseExact(s, "yyyyMMdd", DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out d);
        }
    }
}
