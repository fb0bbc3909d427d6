/*
 * One role's rights on one page, stored as integer flags where 1 grants and 0 denies. A permission
 * check reads the flag that PermessionsEnum selects.
 */
namespace ClientCMS.Data.Models.POCO
{
    public class RolePermession
    {
        public int Id { get; set; }
        public int RoleId { get; set; }
        public int PageId { get; set; }
        public Page Page { get; set; }
        public int CanView { get; set; }
        public int CanAdd { get; set; }
        public int CanEdit { get; set; }
        public int CanDelete { get; set; }
        public int IsDeleted { get; set; }
    }
}
