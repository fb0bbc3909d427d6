/*
 * A named user role. IsDeleted hides it, and deleting it frees its name.
 */
namespace ClientCMS.Data.Models.POCO
{
    public class Role
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int IsDeleted { get; set; }
    }
}
