/*
 * xUnit tests of header output through the handler. Each test starts from a male examinee and sets
 * payment and claim values on the pack. It then calls write into a new directory and reads header
 * values back by name or by XPath. They cover that every value lands in both the document and the
 * saved file, the expiry rule, the output level, the order of extra unit prices, removal of the
 * human-dock block, and the section list.
 */
using System.IO;
using System.Xml;
using generateHcCC;
using Xunit;

namespace generateHcCC.Tests
{
    public class CDAHeaderTests
    {
        HcCDAHandler _handler = new HcCDAHandler(TestSupport.TemplatePath);
        CDADocument _document;
        HcPrnDataPack _pack;
        /// <summary>
        /// The trailing separator matters because the tests build file paths as _dir plus the name,
        /// the same form write is given.
        /// </summary>
        string _dir = TestSupport.NewDirectory() + Path.DirectorySeparatorChar;

        public CDAHeaderTests()
        {
            _document = new CDADocument(_handler.GetTemplate());
            _handler.SetTargetDocument(_document);
            _pack = _handler.GetPrnDataPack();
            TestSupport.FillExaminee(_pack, "1");
        }

        XmlNodeList Select(string xpath)
        {
            return _document.GetDocument().SelectNodes(xpath, _handler.GetTemplate().GetNameSpaceManager());
        }

        [Fact]
        public void Write_SavesEveryHeaderValue()
        {
            string log = TestSupport.OpenLog();
            // From the expected table, the second argument is read back as the category, the third
            // as the amount and the fourth as the rate.
            _pack.SetCheckupCardBasic("4", "1", "1000", "");
            _pack.SetCheckupCardDetail("4", "2", "", "10");
            _pack.SetCheckupCardOther("4", "3", "300", "");
            _pack.SetClaimType("4");
            _pack.SetCommissionType("2");
            _pack.SetUnitPriceBasic("8000");
            _pack.SetUnitPriceDetail1("1500", "2A030000001930101");
            _pack.SetUnitPriceDetail2("1600", "2A020000001930101");
            _pack.SetUnitPriceDetail3("1700", "5C070000002306201");
            _pack.SetUnitPriceDetail4("1800", "9A110160700000011");
            // These payments are expected back padded to six digits (001000, 000200, 000300),
            // while the totals below keep their plain form.
            _pack.SetPaymentForBasic("1000");
            _pack.SetPaymentForDetail("200");
            _pack.SetPaymentForOther("300");
            _pack.SetUnitAmount("14600");
            _pack.SetPaymentAmount("1500");
            _pack.SetPaymentByOtherProgram("100");
            _pack.SetClaimAmount("13000");

            // OutputOnlyWhenErrorNonexistence is used here, so the file being there to load also
            // shows that no error was found.
            _handler.write(_dir, "P1", CDAErrorLevelManager.OutputLevel.OutputOnlyWhenErrorNonexistence);
            Assert.Empty(TestSupport.CloseLog(log));

            string[,] expected = {
                { "実施区分", "1" }, { "健診機関番号", "1312345678" }, { "受診者保険者番号", "06139999" },
                { "受診者被保険者証記号", "１２３" }, { "受診者被保険者証番号", "４５６７" }, { "受診者氏名", "ヤマダタロウ" },
                { "受診者生年月日", "19700401" }, { "受診者性別", "1" }, { "受診者郵便番号", "150-0001" },
                { "受診者住所", "東京都渋谷区神宮前１－２－３" }, { "受診券整理番号", "12345678901" }, { "受診券有効期限", "20271231" },
                { "窓口負担区分基本的な健診", "1" }, { "窓口負担額基本的な健診", "1000" }, { "窓口負担率詳細な健診", "10" },
                { "窓口負担区分追加健診", "3" }, { "窓口負担額追加健診", "300" }, { "請求区分", "4" }, { "委託料単価区分", "2" },
                { "基本的な健診単価", "8000" }, { "詳細な健診単価_1", "1500" }, { "詳細健診コード_1", "2A030000001930101" },
                { "詳細な健診単価_4", "1800" }, { "詳細健診コード_4", "9A110160700000011" },
                { "窓口負担金額基本的な健診", "001000" }, { "窓口負担金額詳細な健診", "000200" }, { "窓口負担金額追加健診", "000300" },
                { "単価合計", "14600" }, { "窓口負担金額合計", "1500" }, { "他健診負担金額", "100" }, { "請求金額", "13000" } };
            for (int i = 0; i < expected.GetLength(0); i++)
            {
                Assert.Equal(expected[i, 1], _handler.GetCDAHeaderData(expected[i, 0]));
            }
            XmlDocument saved = new XmlDocument();
            saved.Load(_dir + "P1.xml");
            // Matching OuterXml shows the saved file equals the in-memory document, and the
            // raw-text check shows the katakana name is stored as is.
            Assert.Equal(_document.GetDocument().OuterXml, saved.OuterXml);
            Assert.Contains("ヤマダタロウ", File.ReadAllText(_dir + "P1.xml"));
        }

        [Fact]
        public void Write_LeavesTheExpiryEmptyWithoutATicketNumber()
        {
            string log = TestSupport.OpenLog();
            // This overload takes three values; the test expects the expiry to stay empty when the
            // ticket number is empty, even though an expiry was passed.
            _pack.SetJushinken("06139999", "20271231", "");
            _handler.write(_dir, "P1", CDAErrorLevelManager.OutputLevel.AlwaysOutput);
            TestSupport.CloseLog(log);

            Assert.Equal("", _handler.GetCDAHeaderData("受診券有効期限"));
        }

        [Fact]
        public void OutputLevel_DecidesWhetherADocumentWithErrorsIsWritten()
        {
            string log = TestSupport.OpenLog();
            // Sex code 9 is rejected with a logged error, so the first write should produce no
            // file and the second, with AlwaysOutput, should.
            _pack.SetDemographics("150-0001", "東京都渋谷区神宮前１－２－３", "ヤマダタロウ", "9", "19700401");

            _handler.write(_dir, "P1", CDAErrorLevelManager.OutputLevel.OutputOnlyWhenErrorNonexistence);
            Assert.False(File.Exists(_dir + "P1.xml"));
            _handler.write(_dir, "P1", CDAErrorLevelManager.OutputLevel.AlwaysOutput);
            Assert.True(File.Exists(_dir + "P1.xml"));
            Assert.Contains("E,P1,,受診者の性別が不正", TestSupport.CloseLog(log));
        }

        [Fact]
        public void OtherUnitPrices_StandBeforeTheBasicPayment()
        {
            string log = TestSupport.OpenLog();
            _pack.SetClaimType("3");
            // The two extra prices are expected as amount elements just before paymentForBasic, in
            // the order added. If paymentForBasic sits at index k, then k-2 holds 600 for 1A020…
            // and k-1 holds 700.
            _pack.AddUnitPriceOtherList("600", "1A020000000190111");
            _pack.AddUnitPriceOtherList("700", "1A010000000190111");
            _pack.SetPaymentForBasic("1000");
            _handler.write(_dir, "P1", CDAErrorLevelManager.OutputLevel.AlwaysOutput);
            TestSupport.CloseLog(log);

            XmlNodeList amounts = Select("/hl7:ClinicalDocument/hl7:claim/hl7:amount");
            int basic = 0;
            while (((XmlElement)amounts[basic]).GetAttribute("code") != "paymentForBasic")
            {
                basic++;
            }
            Assert.Equal("1A020000000190111", ((XmlElement)amounts[basic - 2]).GetAttribute("code"));
            Assert.Equal("600", ((XmlElement)amounts[basic - 2]).GetAttribute("value"));
            Assert.Equal("700", ((XmlElement)amounts[basic - 1]).GetAttribute("value"));
            Assert.Equal("001000", ((XmlElement)amounts[basic]).GetAttribute("value"));
        }

        [Fact]
        public void HumanDock_IsRemovedOnlyWithoutCategoryAndCapCode()
        {
            string log = TestSupport.OpenLog();
            string humanDock = "//hl7:windowPayment[@type='humanDock']";
            // With no human-dock card data, the humanDock windowPayment block is expected to be
            // removed.
            _handler.write(_dir, "P1", CDAErrorLevelManager.OutputLevel.AlwaysOutput);
            Assert.Equal(0, Select(humanDock).Count);

            // A new document is needed because the block is already gone from the previous one.
            // The cap code 4 is expected although 4 was never passed, so the handler derives it.
            _document = new CDADocument(_handler.GetTemplate());
            _handler.SetTargetDocument(_document);
            _pack.SetCheckupCardHumanDock("5", "3", "2000", "", "5000");
            _handler.write(_dir, "P2", CDAErrorLevelManager.OutputLevel.AlwaysOutput);
            TestSupport.CloseLog(log);
            Assert.Equal(1, Select(humanDock).Count);
            Assert.Equal("3", _handler.GetCDAHeaderData("窓口負担区分人間ドック"));
            Assert.Equal("4", _handler.GetCDAHeaderData("窓口負担上限コード人間ドック"));
            Assert.Equal("5000", _handler.GetCDAHeaderData("窓口負担上限額人間ドック"));
        }

        [Fact]
        public void SetSectionIndex_GivesTheSectionCodes()
        {
            // By default the list starts with 01010 and 01020, followed by null slots.
            Assert.Equal(new[] { "01010", "01020", null }, _handler.GetSectionList()[0..3]);

            // Slots are filled in order; END gives null rather than GetSectionCode's empty string,
            // and the TOKUTEI after it still lands in slot 2.
            _handler.SetSectionIndex(new[] { CHSectionInfo.SectionType.TSUIKA, CHSectionInfo.SectionType.END, CHSectionInfo.SectionType.TOKUTEI });
            Assert.Equal(new[] { "01020", null, "01010", null }, _handler.GetSectionList()[0..4]);

            // An array of eleven default values (all TOKUTEI) is expected to leave the list
            // exactly as it was.
            _handler.SetSectionIndex(new CHSectionInfo.SectionType[11]);
            Assert.Equal(new[] { "01020", null, "01010", null }, _handler.GetSectionList()[0..4]);
        }
    }
}
