/*
 * Exercises the claim setters of HcPrnDataPack. Each test builds a fresh pack from the template,
 * opens an error log, sets a claim type and then prices, payments or window charges. It then
 * checks three things together: the count from GetError, what the getters hand back (cleared,
 * padded or kept), and the exact log lines. The error count runs over a pack's whole life, so each
 * assertion counts every earlier failure too.
 */
using generateHcCC;
using Xunit;

namespace generateHcCC.Tests
{
    public class ClaimTests
    {
        static HcPrnDataPack NewPack()
        {
            return new HcCDAHandler(TestSupport.TemplatePath).GetPrnDataPack();
        }

        [Fact]
        public void ConsistentClaim_HasNoError()
        {
            // The log is opened before the pack is filled, so every message raised by the setters
            // lands in the file that CloseLog reads back.
            string log = TestSupport.OpenLog();
            HcPrnDataPack pack = NewPack();
            pack.SetClaimType("4");
            pack.SetCommissionType("1");
            pack.SetUnitPriceBasic("8000");
            pack.SetUnitPriceDetail1("1500", "2A030000001930101");
            pack.SetUnitPriceDetail2("", "");
            pack.AddUnitPriceOtherList("600", "1A020000000190111");
            pack.SetPaymentForBasic("1000");
            pack.SetPaymentForDetail("0");
            pack.SetPaymentForOther("0");
            // The totals agree: unit amount 10100 minus window payment 1000 minus the other
            // program's 100 is exactly the claim amount 9000, so none of these setters adds an
            // error.
            pack.SetUnitAmount("10100");
            pack.SetPaymentAmount("1000");
            pack.SetPaymentByOtherProgram("100");
            pack.SetClaimAmount("9000");

            Assert.Equal(0, pack.GetError());
            Assert.Empty(TestSupport.CloseLog(log));
            // Payment getters return the value zero padded to six digits, so "1000" reads back as
            // "001000", while unit prices come back as given.
            Assert.Equal("001000", pack.GetPaymentForBasic());
            Assert.Equal("1500", pack.GetUnitPriceDetail1());
            Assert.Equal("1A020000000190111", pack.GetUnitPriceOtherCode(0));
        }

        [Fact]
        public void ClaimType_MustBeOneToFive()
        {
            string log = TestSupport.OpenLog();
            HcPrnDataPack pack = NewPack();
            pack.SetClaimType("6");
            Assert.Equal(1, pack.GetError());
            // An empty claim type is logged twice, as missing and again as outside 1 to 5, so the
            // count jumps from 1 to 3.
            pack.SetClaimType("");
            Assert.Equal(3, pack.GetError());
            Assert.Equal(new[] { "E,P1,,請求区分が１～５以外", "E,P1,,請求区分がない", "E,P1,,請求区分が１～５以外" }, TestSupport.CloseLog(log));
        }

        [Fact]
        public void UnitPrices_MustMatchTheClaimType()
        {
            string log = TestSupport.OpenLog();
            // Claim type 1 needs a basic price, so an empty one is an error.
            HcPrnDataPack basicMissing = NewPack();
            basicMissing.SetClaimType("1");
            basicMissing.SetUnitPriceBasic("");
            Assert.Equal(1, basicMissing.GetError());

            // Claim type 5 may not carry a basic price: the value is rejected and the getter
            // afterwards returns an empty string.
            HcPrnDataPack basicForHumanDock = NewPack();
            basicForHumanDock.SetClaimType("5");
            basicForHumanDock.SetUnitPriceBasic("8000");
            Assert.Equal(1, basicForHumanDock.GetError());
            Assert.Equal("", basicForHumanDock.GetUnitPriceBasic());

            // Claim type 2 needs a detail price with its code; a price with an empty code fails.
            HcPrnDataPack detailMissing = NewPack();
            detailMissing.SetClaimType("2");
            detailMissing.SetUnitPriceDetail1("1500", "");
            Assert.Equal(1, detailMissing.GetError());

            // Claim type 1 forbids detail prices, so the third slot is both logged and left empty.
            HcPrnDataPack detailNotClaimed = NewPack();
            detailNotClaimed.SetClaimType("1");
            detailNotClaimed.SetUnitPriceDetail3("1500", "2A030000001930101");
            Assert.Equal(1, detailNotClaimed.GetError());
            Assert.Equal("", detailNotClaimed.GetUnitPriceDetail3());

            Assert.Equal(new[] {
                "E,P1,,請求区分上必要な 基本的な健診単価がない",
                "E,P1,,請求区分と 基本的な健診単価とが不整合",
                "E,P1,,請求区分上必要な詳細な健診単価/コードが存在しない",
                "E,P1,,請求区分上あってはならない 詳細な健診単価/コードが存在する" }, TestSupport.CloseLog(log));
        }

        [Fact]
        public void OtherUnitPrices_FollowTheClaimType()
        {
            string log = TestSupport.OpenLog();
            // Under claim type 1 other prices are dropped without an error or a log line; the
            // three lines checked at the end all come from the later packs.
            HcPrnDataPack notClaimed = NewPack();
            notClaimed.SetClaimType("1");
            notClaimed.AddUnitPriceOtherList("600", "1A020000000190111");
            Assert.Equal(0, notClaimed.GetUnitPriceOtherCount());

            HcPrnDataPack other = NewPack();
            other.SetClaimType("3");
            other.AddUnitPriceOtherList("600", "");
            Assert.Equal(1, other.GetError());
            // The same code twice is kept as two entries in order, yet the second raises the error
            // count and is logged at level w.
            other.AddUnitPriceOtherList("600", "1A020000000190111");
            other.AddUnitPriceOtherList("700", "1A020000000190111");
            Assert.Equal(2, other.GetUnitPriceOtherCount());
            Assert.Equal("700", other.GetUnitPriceOther(1));
            Assert.Equal(2, other.GetError());

            HcPrnDataPack humanDock = NewPack();
            humanDock.SetClaimType("5");
            // Claim type 5 rejects an other-price code outright: it is logged as an error and
            // index 0 reads back empty.
            humanDock.AddUnitPriceOtherList("600", "1A020000000190111");
            Assert.Equal(1, humanDock.GetError());
            Assert.Equal("", humanDock.GetUnitPriceOtherCode(0));

            string[] lines = TestSupport.CloseLog(log);
            Assert.Equal(3, lines.Length);
            Assert.StartsWith("w,P1,,追加健診項目コード1A020000000190111 にダブりあり", lines[1]);
            Assert.Equal("E,P1,,人間ドックでは指定しないはずの追加健診JLAC10コードがある", lines[2]);
        }

        [Fact]
        public void Payments_FollowTheClaimType()
        {
            string log = TestSupport.OpenLog();
            HcPrnDataPack pack = NewPack();
            // Under claim type 5 a zero basic payment causes no error but is stored as empty,
            // while the other payment is kept and padded to 000500.
            pack.SetClaimType("5");
            pack.SetPaymentForBasic("0");
            pack.SetPaymentForOther("500");
            Assert.Equal(0, pack.GetError());
            Assert.Equal("", pack.GetPaymentForBasic());
            Assert.Equal("000500", pack.GetPaymentForOther());

            // Nonzero basic and detail payments are each an error for claim type 5, giving two
            // errors and two log lines.
            pack.SetPaymentForBasic("500");
            pack.SetPaymentForDetail("500");
            Assert.Equal(2, pack.GetError());
            Assert.Equal(2, TestSupport.CloseLog(log).Length);
        }

        [Fact]
        public void Totals_MustBeNumbers_AndClaimAmountTheirDifference()
        {
            string log = TestSupport.OpenLog();
            HcPrnDataPack pack = NewPack();
            // An empty unit amount, the comma in "1,000" and the letter x are each rejected, three
            // errors in all; the empty unit amount is logged first.
            pack.SetUnitAmount("");
            pack.SetPaymentAmount("1,000");
            pack.SetPaymentByOtherProgram("x");
            Assert.Equal(3, pack.GetError());

            pack.SetUnitAmount("8000");
            pack.SetPaymentAmount("1000");
            // Here an empty other-program amount passes, and 8000 − 1000 − 0 = 7000 matches the
            // claim, so the count stays at 3; claiming 8000 breaks the difference and raises it to
            // 4.
            pack.SetPaymentByOtherProgram("");
            pack.SetClaimAmount("7000");
            Assert.Equal(3, pack.GetError());
            pack.SetClaimAmount("8000");
            Assert.Equal(4, pack.GetError());

            string[] lines = TestSupport.CloseLog(log);
            Assert.Equal("E,P1,,単価(合計）空欄", lines[0]);
            Assert.StartsWith("E,P1,,請求金額が、「単価合計金額－窓口負担金額", lines[3]);
        }

        [Fact]
        public void WindowPayments_FollowTheClaimType()
        {
            HcPrnDataPack pack = NewPack();
            // Claim type 5 clears the basic card data and claim type 3 the detail amount, while
            // the other charge under claim type 3 keeps its rate of 30 and reports 0 for its empty
            // amount.
            pack.SetCheckupCardBasic("5", "1", "1000", "");
            pack.SetCheckupCardDetail("3", "1", "1000", "");
            pack.SetCheckupCardOther("3", "2", "", "30");
            Assert.Equal("", pack.GetCheckupCardBasicKubun());
            Assert.Equal("", pack.GetCheckupCardDetailAmount());
            Assert.Equal("30", pack.GetCheckupCardOtherRate());
            Assert.Equal(0, pack.GetCheckupCardOtherAmountInt());
        }

        /// <summary>
        /// Each row is claim type, category and maximum amount, then the expected category, amount,
        /// maximum code and maximum amount. Under claim type 5, categories 1 and 2 keep the 1000
        /// amount, 4 keeps only the maximum with code 4, 3 keeps both, and 9 clears everything;
        /// claim type 1 clears everything.
        /// </summary>
        [Theory]
        [InlineData("5", "4", "5000", "", "", "4", "5000")]
        [InlineData("5", "1", "5000", "1", "1000", "", "")]
        [InlineData("5", "2", "", "2", "1000", "", "")]
        [InlineData("5", "3", "5000", "3", "1000", "4", "5000")]
        [InlineData("5", "9", "5000", "", "", "", "")]
        [InlineData("1", "1", "5000", "", "", "", "")]
        public void HumanDock_TakesTheCategoryRules(string claim, string kubun, string maxAmount,
            string kubunOut, string amountOut, string maxCodeOut, string maxAmountOut)
        {
            HcPrnDataPack pack = NewPack();
            pack.SetCheckupCardHumanDock(claim, kubun, "1000", "", maxAmount);
            Assert.Equal(kubunOut, pack.GetCheckupCardHumanDockKubun());
            Assert.Equal(amountOut, pack.GetCheckupCardHumanDockAmount());
            Assert.Equal(maxCodeOut, pack.GetCheckupCardHumanDockMaxCode());
            Assert.Equal(maxAmountOut, pack.GetCheckupCardHumanDockMaxAmount());
        }
    }
}
