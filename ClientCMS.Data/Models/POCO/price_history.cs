/*
 * One dated row of open, high, low and close prices with traded volume. ChartsDataModel carries
 * only the Date and Close.
 */
using System;

namespace ClientCMS.Data.Models.POCO
{
    public class price_history
    {
        public int Id { get; set; }
        public DateTime Date { get; set; }
        public double Open { get; set; }
        public double High { get; set; }
        public double Low { get; set; }
        public double Close { get; set; }
        public long Volume { get; set; }
    }
}
