/*
 * Replaces text inside the Value of every live Item in one pass, and saves only when at least one
 * value changed.
 */
using System.Collections.Generic;
using System.Linq;
using ClientCMS.Data;
using ClientCMS.Data.Models.BackOfficeViewModel;
using ClientCMS.Data.Models.POCO;

namespace ClientCMS.Business.Backend.SearchReplaces
{
    public class SearchReplaceControllerBusiness
    {
        private readonly EFGCMSContext _context;

        public SearchReplaceControllerBusiness(EFGCMSContext context)
        {
            _context = context;
        }

        public bool SearchAndReplace(SearchAndReplace search)
        {
            // The Contains filter runs in the database, while Replace runs in memory with ordinal,
            // case-sensitive matching. A row matched under a case-insensitive collation may
            // therefore come back unchanged and is skipped. An empty SearchText makes
            // string.Replace throw ArgumentException for any loaded item.
            List<Item> items = _context.Item
                .Where(i => i.IsDeleted == 0 && i.Value != null && i.Value.Contains(search.SearchText))
                .ToList();
            bool changed = false;
            foreach (Item item in items)
            {
                string value = item.Value.Replace(search.SearchText, search.ReplaceText);
                if (value != item.Value)
                {
                    item.Value = value;
                    changed = true;
                }
            }
            if (changed)
            {
                _context.SaveChanges();
            }
            // True means at least one Value changed and was saved.
            return changed;
        }
    }
}
