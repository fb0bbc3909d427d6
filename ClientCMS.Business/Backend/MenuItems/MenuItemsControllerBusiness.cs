/*
 * Manages the entries of a menu. GetAllPages pairs a menu's items with the pages of the menu's
 * language, Add places new items at the end of the menu's order, and UpdateMenuItemOrder rewrites
 * positions from an id list. String results are the affected title, or an empty string when the
 * target is missing.
 */
using ClientCMS.Data;
using ClientCMS.Data.Models.BackOfficeViewModel;
using ClientCMS.Data.Models.POCO;
using System.Collections.Generic;
using System.Linq;

namespace ClientCMS.Business.Backend.MenuItems
{
    public class MenuItemsControllerBusiness
    {
        private readonly EFGCMSContext _context;

        public MenuItemsControllerBusiness(EFGCMSContext context)
        {
            _context = context;
        }

        public MenuItemViewModel GetAllPages(int menuId)
        {
            // Returns null when the menu is missing or deleted; otherwise pages are limited to the
            // menu's language and both lists are sorted by Order.
            Menu menu = _context.Menu.FirstOrDefault(m => m.Id == menuId && m.IsDeleted == 0);
            if (menu == null)
            {
                return null;
            }
            return new MenuItemViewModel
            {
                MenuId = menu.Id,
                Pages = _context.Page.Where(p => p.LanguageId == menu.LanguageId && p.IsDeleted == 0).OrderBy(p => p.Order).ToList(),
                MenuItems = _context.MenuItem.Where(i => i.MenuId == menu.Id && i.IsDeleted == 0).OrderBy(i => i.Order).ToList()
            };
        }

        public string Add(MenuItem menuItem)
        {
            // Max runs over this menu's live items only. The int? cast yields null on an empty
            // menu, so the first item gets Order 1; with orders 1 to 4, the next item gets 5.
            int lastOrder = _context.MenuItem.Where(i => i.MenuId == menuItem.MenuId && i.IsDeleted == 0)
                .Select(i => (int?)i.Order).Max() ?? 0;
            menuItem.Order = lastOrder + 1;
            _context.MenuItem.Add(menuItem);
            _context.SaveChanges();
            return menuItem.Title;
        }

        public MenuItem GetById(int id)
        {
            return _context.MenuItem.FirstOrDefault(i => i.Id == id && i.IsDeleted == 0);
        }

        public string Edit(MenuItem menuItem)
        {
            MenuItem current = _context.MenuItem.FirstOrDefault(i => i.Id == menuItem.Id && i.IsDeleted == 0);
            if (current == null)
            {
                return "";
            }
            // MenuId and Order are kept, so an edit never moves an item to another menu or
            // position.
            current.Title = menuItem.Title;
            current.PageId = menuItem.PageId;
            current.Url = menuItem.Url;
            _context.SaveChanges();
            return current.Title;
        }

        public string Delete(int id)
        {
            MenuItem menuItem = _context.MenuItem.FirstOrDefault(i => i.Id == id && i.IsDeleted == 0);
            if (menuItem == null)
            {
                return "";
            }
            menuItem.IsDeleted = 1;
            _context.SaveChanges();
            return menuItem.Title;
        }

        public string UpdateMenuItemOrder(MenuItemOrederViewModel menuItemOrederViewModel)
        {
            Menu menu = _context.Menu.FirstOrDefault(m => m.Id == menuItemOrederViewModel.MenuId && m.IsDeleted == 0);
            if (menu == null)
            {
                return "";
            }
            // A null list becomes empty, so no item changes but the menu's title is still
            // returned.
            List<int> ids = menuItemOrederViewModel.Items ?? new List<int>();
            List<MenuItem> menuItems = _context.MenuItem
                .Where(i => i.MenuId == menu.Id && i.IsDeleted == 0 && ids.Contains(i.Id)).ToList();
            foreach (MenuItem menuItem in menuItems)
            {
                // Position in the list sets Order: for [7, 3, 9], item 7 gets 1, item 3 gets 2 and
                // item 9 gets 3. The query drops ids from other menus, items not listed keep their
                // Order, and a repeated id takes its first position.
                menuItem.Order = ids.IndexOf(menuItem.Id) + 1;
            }
            _context.SaveChanges();
            return menu.Title;
        }
    }
}
