/*
 * A template for sections. Its SectionTypeItems are the fields each record of such a section can
 * fill, and only live fields are listed.
 */
using System.Collections.Generic;

namespace ClientCMS.Data.Models.POCO
{
    public class SectionType
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int IsDeleted { get; set; }
        public List<SectionTypeItem> SectionTypeItems { get; set; }
    }
}
