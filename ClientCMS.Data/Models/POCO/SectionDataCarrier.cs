/*
 * A content record in a section, with a title, a URL and field values in Items. IsActive 0 hides
 * it from the corporate site but keeps it in the back office.
 */
using System;
using System.Collections.Generic;

namespace ClientCMS.Data.Models.POCO
{
    public class SectionDataCarrier
    {
        public int Id { get; set; }
        public int SectionId { get; set; }
        public string Title { get; set; }
        public string Url { get; set; }
        public DateTime CreatedDate { get; set; }
        public int IsActive { get; set; }
        public int IsDeleted { get; set; }
        public List<Item> Items { get; set; }
    }
}
