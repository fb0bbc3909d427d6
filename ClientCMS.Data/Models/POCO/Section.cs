/*
 * A block on a page whose SectionType defines its fields. SectionDataCarriers are its content
 * records. UpdateSectionOrder sets Order from 1 upwards in the order of the ids it is given.
 */
using System.Collections.Generic;

namespace ClientCMS.Data.Models.POCO
{
    public class Section
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int PageId { get; set; }
        public Page Page { get; set; }
        public int SectionTypeId { get; set; }
        public SectionType SectionType { get; set; }
        public int Order { get; set; }
        public int IsDeleted { get; set; }
        public List<SectionDataCarrier> SectionDataCarriers { get; set; }
    }
}
