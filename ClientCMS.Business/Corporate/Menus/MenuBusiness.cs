/*
 * Loads the live menu for a location and language code, with its live items sorted by Order.
 * Returns null when no menu matches.
 */
using System.Linq;
using ClientCMS.Data;
using ClientCMS.Data.Models.POCO;
using Microsoft.EntityFrameworkCore;

namespace ClientCMS.Business.Corporate.Menus
{
    public class MenuBusiness
    {
        private readonly EFGCMSContext _context;

        public MenuBusiness(EFGCMSContext context)
        {
            _context = context;
        }

        public Menu GetMenu(string location, string language)
        {
            // Joins Language to filter on its code. If several live menus match, FirstOrDefault
            // returns one of them without any ordering.
            return (from m in _context.Menu
                    join l in _context.Language on m.LanguageId equals l.Id
                    where m.IsDeleted == 0 && m.Location == location && l.Code == language
                    select m)
                .Include(m => m.MenuItems.Where(i => i.IsDeleted == 0).OrderBy(i => i.Order))
                .FirstOrDefault();
        }
    }
}
