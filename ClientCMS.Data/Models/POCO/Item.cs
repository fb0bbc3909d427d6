/*
 * One field value of a content record: the record it belongs to, the section type field it fills,
 * and its text.
 */
namespace ClientCMS.Data.Models.POCO
{
    public class Item
    {
        public int Id { get; set; }
        public int SectionDataCarrierId { get; set; }
        public int SectionTypeItemId { get; set; }
        public string Value { get; set; }
        public int IsDeleted { get; set; }
    }
}
