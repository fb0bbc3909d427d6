/*
 * A content language. Pages and menus refer to it by id, and the corporate API refers to it by
 * Code.
 */
namespace ClientCMS.Data.Models.POCO
{
    public class Language
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public int IsDeleted { get; set; }
    }
}
