/*
 * Reply shapes for the corporate site: one date and closing price per chart point, and a list of
 * news records or jobs returned with a total count.
 */
using System;
using System.Collections.Generic;
using ClientCMS.Data.Models.POCO;

namespace ClientCMS.Business.Models
{
    public class ChartsDataModel
    {
        public DateTime Date { get; set; }
        public double Close { get; set; }
    }

    public class CorporateNewsSearchResultViewModel
    {
        public List<SectionDataCarrier> News { get; set; }
        public int TotalCount { get; set; }
    }

    public class JobSearchViewModel
    {
        public List<Job> Jobs { get; set; }
        public int TotalCount { get; set; }
    }
}
