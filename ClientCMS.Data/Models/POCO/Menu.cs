/*
 * A navigation menu for one language at a named location. The API allows one live menu per
 * language and location, and MenuItems holds its links.
 */
using System.Collections.Generic;

namespace ClientCMS.Data.Models.POCO
{
    public class Menu
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public int LanguageId { get; set; }
        public string Location { get; set; }
        public int IsDeleted { get; set; }
        public List<MenuItem> MenuItems { get; set; }
    }
}
