/*
 * Checks how HcPrnDataPack stores result items, orders them and empties them.
 */
using generateHcCC;
using Xunit;

namespace generateHcCC.Tests
{
    public class ItemListTests
    {
        [Fact]
        public void AddItem_SortsBySeqNo_OverwritesACode_AndCleanEmptiesTheList()
        {
            HcPrnDataPack pack = new HcCDAHandler(TestSupport.TemplatePath).GetPrnDataPack();
            TestSupport.FillExaminee(pack, "1");
            int code = (int)HcgPrnCommonDataPack.DataTableColumnIndex.XMLITEM_17CODE;
            int value = (int)HcgPrnCommonDataPack.DataTableColumnIndex.VALUE;
            // Two items share a code, so the later one replaces the earlier and two rows remain;
            // Sort orders by the second argument, putting the 0010 item first and the replaced
            // row, carrying 190, second.
            pack.AddItem("1", "0030", "3F015000002327101", "180", "", "", "01010");
            pack.AddItem("1", "0010", "9N016160100000001", "92.3", "", "", "01010");
            pack.AddItem("1", "0020", "3F015000002327101", "190", "", "", "01010");
            pack.Sort();

            Assert.Equal(2, pack.GetItemCount());
            Assert.Equal("9N016160100000001", pack.GetItemValue(0, code));
            Assert.Equal("190", pack.GetItemValue(1, value));
            // GetOrgItemValue still shows insertion order, where the shared code came first, and
            // GetStoredRow finds that row by code with its new value.
            Assert.Equal("3F015000002327101", pack.GetOrgItemValue(0, code));
            Assert.Equal("190", (string)pack.GetStoredRow("3F015000002327101")["VALUE"]);

            // Clean empties the items and the lookup by code and also drops the examinee data, so
            // the kana name reads null.
            pack.Clean();
            Assert.Equal(0, pack.GetItemCount());
            Assert.Null(pack.GetStoredRow("3F015000002327101"));
            Assert.Null(pack.GetPrnKanaName());
        }
    }
}
