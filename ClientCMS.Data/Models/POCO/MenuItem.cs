/*
 * A link in a menu, pointing either to a page through the nullable PageId or to a free Url. Order
 * sets its place within the menu.
 */
namespace ClientCMS.Data.Models.POCO
{
    public class MenuItem
    {
        public int Id { get; set; }
        public int MenuId { get; set; }
        public string Title { get; set; }
        public int? PageId { get; set; }
        public Page Page { get; set; }
        public string Url { get; set; }
        public int Order { get; set; }
        public int IsDeleted { get; set; }
    }
}
