/*
 * A plain row holding a market's names and type in two forms each, a numeric value and the time of
 * its last update.
 */
using System;

namespace ClientCMS.Business
{
    public class MarketList
    {
        public string NameEn { get; set; }
        public string NameAr { get; set; }
        public string MarketTypeEn { get; set; }
        public string MarketTypeAr { get; set; }
        public double Value { get; set; }
        public DateTime LastUpdateDate { get; set; }
    }
}
