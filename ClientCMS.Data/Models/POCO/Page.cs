/*
 * A content page in one language. It holds its sections and the per-role and per-user permission
 * rows that guard it. Order sets its place in page lists, and IsHome is an integer flag. IsDeleted
 * hides the page until RecoverManager restores it.
 */
using System.Collections.Generic;

namespace ClientCMS.Data.Models.POCO
{
    public class Page
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public string Url { get; set; }
        public int LanguageId { get; set; }
        public Language Language { get; set; }
        public int Order { get; set; }
        public int IsHome { get; set; }
        public int IsDeleted { get; set; }
        public List<Section> Sections { get; set; }
        public List<RolePermession> RolePermessions { get; set; }
        public List<UserPermession> UserPermessions { get; set; }
    }
}
