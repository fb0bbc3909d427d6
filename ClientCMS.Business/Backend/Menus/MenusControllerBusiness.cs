/*
 * Manages menus with soft delete, along with checks a caller can run before saving one: whether a
 * title is taken and whether a language and location pair is free.
 */
using ClientCMS.Data;
using ClientCMS.Data.Models.POCO;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;

namespace ClientCMS.Business.Backend.Menus
{
    public class MenusControllerBusiness
    {
        private readonly EFGCMSContext _context;

        public MenusControllerBusiness(EFGCMSContext context)
        {
            _context = context;
        }

        public List<Menu> GetListOfMenu()
        {
            return _context.Menu.Where(m => m.IsDeleted == 0).ToList();
        }

        public bool Add(Menu menu)
        {
            _context.Menu.Add(menu);
            _context.SaveChanges();
            return true;
        }

        public Menu GetById(int id)
        {
            // The filtered Include loads only live menu items, sorted by Order; returns null when
            // the menu is missing or deleted.
            return _context.Menu
                .Include(m => m.MenuItems.Where(i => i.IsDeleted == 0).OrderBy(i => i.Order))
                .FirstOrDefault(m => m.Id == id && m.IsDeleted == 0);
        }

        public bool Update(Menu menu)
        {
            Menu current = _context.Menu.FirstOrDefault(m => m.Id == menu.Id && m.IsDeleted == 0);
            if (current == null)
            {
                return false;
            }
            // Only Title, LanguageId and Location are replaced; items are not loaded or changed.
            current.Title = menu.Title;
            current.LanguageId = menu.LanguageId;
            current.Location = menu.Location;
            _context.SaveChanges();
            return true;
        }

        public bool IsExist(int id)
        {
            return _context.Menu.Any(m => m.Id == id && m.IsDeleted == 0);
        }

        public bool MenuTitleIsExist(string title)
        {
            return _context.Menu.Any(m => m.Title == title && m.IsDeleted == 0);
        }

        public bool MenuTitleIsExist(string title, int id)
        {
            // Same check with the menu's own id excluded, so keeping a menu's current title does
            // not count as a clash.
            return _context.Menu.Any(m => m.Title == title && m.Id != id && m.IsDeleted == 0);
        }

        public bool MenuIsVaild(int languageId, string location)
        {
            // Returns true when no live menu already holds this language and location, so deleted
            // menus do not block the pair.
            return !_context.Menu.Any(m => m.LanguageId == languageId && m.Location == location && m.IsDeleted == 0);
        }

        public bool Delete(int id)
        {
            // Soft-deletes the menu row only; its items keep their own IsDeleted.
            Menu menu = _context.Menu.FirstOrDefault(m => m.Id == id && m.IsDeleted == 0);
            if (menu == null)
            {
                return false;
            }
            menu.IsDeleted = 1;
            _context.SaveChanges();
            return true;
        }
    }
}
