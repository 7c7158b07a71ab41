/*
 * Runs CheckData over the examinee data from TestSupport.FillExaminee, first unchanged and then
 * with one field replaced, and checks the returned count and the log lines.
 */
using generateHcCC;
using Xunit;

namespace generateHcCC.Tests
{
    public class DataCheckTests
    {
        [Fact]
        public void GoodReportData_HasNoError()
        {
            string log = TestSupport.OpenLog();
            HcPrnDataPack pack = new HcCDAHandler(TestSupport.TemplatePath).GetPrnDataPack();
            TestSupport.FillExaminee(pack, "1");

            Assert.Equal(0, pack.CheckData());
            Assert.Empty(TestSupport.CloseLog(log));
        }

        /// <summary>
        /// Each row breaks one field: a postal code without its hyphen, a name in hiragana, sex 3,
        /// 31 February, a seven-digit insurer number and month 13. Exactly one error line is
        /// expected, so every other field must stay valid.
        /// </summary>
        [Theory]
        [InlineData("postalCode", "1500001", "受診者の郵便番号形式が不正")]
        [InlineData("name", "やまだたろう", "受診者のカナ氏名形式が不正")]
        [InlineData("sex", "3", "受診者の性別が不正")]
        [InlineData("birth", "19700231", "受診者の生年月日形式が不正")]
        [InlineData("hokenNo", "0613999", "保険者番号形式が不正")]
        [InlineData("expiry", "20271332", "受診券の期限日付の形式が不正")]
        public void BadField_IsCountedAndLogged(string field, string bad, string message)
        {
            string log = TestSupport.OpenLog();
            HcPrnDataPack pack = new HcCDAHandler(TestSupport.TemplatePath).GetPrnDataPack();
            TestSupport.FillExaminee(pack, "1");
            // The insurer number and expiry have their own setters; every other field goes through
            // SetDemographics, which gets the bad value only in the tested slot.
            if (field == "hokenNo")
            {
                pack.SetHoken(bad, "１２３", "４５６７");
            }
            else if (field == "expiry")
            {
                pack.SetJushinken(bad, "12345678901");
            }
            else
            {
                pack.SetDemographics(field == "postalCode" ? bad : "150-0001", "東京都渋谷区神宮前１－２－３",
                    field == "name" ? bad : "ヤマダタロウ", field == "sex" ? bad : "1", field == "birth" ? bad : "19700401");
            }

            Assert.True(pack.CheckData() > 0);
            Assert.Equal(new[] { "E,P1,," + message }, TestSupport.CloseLog(log));
        }

        [Fact]
        public void NoTicketNumber_IsAWarningOnly()
        {
            string log = TestSupport.OpenLog();
            HcPrnDataPack pack = new HcCDAHandler(TestSupport.TemplatePath).GetPrnDataPack();
            TestSupport.FillExaminee(pack, "2");
            // Without a ticket number CheckData still returns 0; the gap is counted by GetWarning
            // and logged at level W.
            pack.SetJushinken("", "");

            Assert.Equal(0, pack.CheckData());
            Assert.Equal(1, pack.GetWarning());
            Assert.Equal(new[] { "W,P1,,受診券番号がない" }, TestSupport.CloseLog(log));
        }

        [Fact]
        public void CheckServiceDate_CountsAnUnrealDate()
        {
            HcPrnDataPack pack = new HcCDAHandler(TestSupport.TemplatePath).GetPrnDataPack();
            // 28 February is a real date; 30 February is not, and makes the count positive.
            pack.SetServiceDate("20270228");
            Assert.Equal(0, pack.CheckServiceDate());
            pack.SetServiceDate("20270230");
            Assert.True(pack.CheckServiceDate() > 0);
        }
    }
}
