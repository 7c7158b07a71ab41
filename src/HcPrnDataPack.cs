/*
 * Holds a CDA handler and passes Clean and CheckData straight to the inherited SuperClean and
 * SuperCheckData.
 */
namespace generateHcCC
{
    public class HcPrnDataPack : HcgPrnCommonDataPack
    {
        private HcXmlItemInfo _hcXmlItemInfo;
        private HcCDAHandler _CDAHandler;

        public HcPrnDataPack(HcCDAHandler aHandler)
        {
            _CDAHandler = aHandler;
        }

        public void Clean()
        {
            SuperClean();
        }


        public int CheckData()
        {
            return SuperCheckData();
        }
    }
}
