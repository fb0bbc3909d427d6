/*
 * One field of a section type, typed by a DataType. Item rows refer to it through
 * SectionTypeItemId.
 */
namespace ClientCMS.Data.Models.POCO
{
    public class SectionTypeItem
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int SectionTypeId { get; set; }
        public int DataTypeId { get; set; }
        public DataType DataType { get; set; }
        public int IsDeleted { get; set; }
    }
}
