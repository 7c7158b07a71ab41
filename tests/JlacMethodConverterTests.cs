/*
 * Feeds JlacMethodConverter a method table written to a temporary CSV and looks up code and method
 * pairs.
 */
using System.IO;
using HcCSV2XML;
using Xunit;

namespace generateHcCC.Tests
{
    public class JlacMethodConverterTests
    {
        [Fact]
        public void GetJalcMethod_ExactMatch_WildcardFirst_ElseNull()
        {
            string path = Path.Combine(TestSupport.NewDirectory(), "method.csv");
            File.WriteAllLines(path, new[] {
                "測定法変換表",
                "JLAC_MATCHED,LOCAL_METHOD,JLAC_METHOD",
                "JLAC10,院内の測定法,JLAC10の測定法",
                "3F015000002327101,A1,271",
                "# 3F070000002327101,A1,999",
                "3F070000002327101,B2,272",
                "ZZZZZZZZZZZZZZZZZ,B2,900",
                "",
            });
            // The row marked with # is ignored, so 3F070000002327101 with A1 finds nothing and
            // returns null; for B2 the all-Z row is taken over the exact 272 row, and the trailing
            // empty line is tolerated.
            JlacMethodConverter converter = new JlacMethodConverter(path);

            Assert.Equal("271", converter.GetJalcMethod("3F015000002327101", "A1"));
            Assert.Equal("900", converter.GetJalcMethod("3F070000002327101", "B2"));
            Assert.Null(converter.GetJalcMethod("3F070000002327101", "A1"));
        }
    }
}
