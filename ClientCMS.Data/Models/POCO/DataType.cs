/*
 * A named data type within one DataTypeGroup, where seeded Text is 1 and Media is 2. IsDeleted
 * hides it.
 */
namespace ClientCMS.Data.Models.POCO
{
    public class DataType
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int DataTypeGroupId { get; set; }
        public DataTypeGroup DataTypeGroup { get; set; }
        public int IsDeleted { get; set; }
    }
}
