/*
 * A fixed group of data types. The context seeds Text as 1 and Media as 2.
 */
namespace ClientCMS.Data.Models.POCO
{
    public class DataTypeGroup
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
