/*
 * Lists, reads, adds, edits and soft-deletes single Item rows; reads and edits see only rows whose
 * IsDeleted is 0.
 */
using System.Collections.Generic;
using System.Linq;
using ClientCMS.Data;
using ClientCMS.Data.Models.POCO;

namespace ClientCMS.Business.Backend.Items
{
    public class ItemsControllerBusiness
    {
        private readonly EFGCMSContext _context;

        public ItemsControllerBusiness(EFGCMSContext context)
        {
            _context = context;
        }

        public List<Item> GetListOfItems()
        {
            return _context.Item.Where(i => i.IsDeleted == 0).ToList();
        }

        public bool Add(Item item)
        {
            // The item is saved as given, so the caller's IsDeleted and links are stored
            // unchanged; returns true unless SaveChanges throws.
            _context.Item.Add(item);
            _context.SaveChanges();
            return true;
        }

        public Item GetById(int id)
        {
            return _context.Item.FirstOrDefault(i => i.Id == id && i.IsDeleted == 0);
        }

        public bool Update(Item item)
        {
            Item stored = _context.Item.FirstOrDefault(i => i.Id == item.Id && i.IsDeleted == 0);
            if (stored == null)
            {
                return false;
            }
            // Only Value is updated; returns false when no live item has this id.
            stored.Value = item.Value;
            _context.SaveChanges();
            return true;
        }

        public bool IsExist(int id)
        {
            return _context.Item.Any(i => i.Id == id && i.IsDeleted == 0);
        }

        public bool Delete(int id)
        {
            Item stored = _context.Item.FirstOrDefault(i => i.Id == id && i.IsDeleted == 0);
            if (stored == null)
            {
                return false;
            }
            // Soft delete: IsDeleted becomes 1, so later reads here skip the row.
            stored.IsDeleted = 1;
            _context.SaveChanges();
            return true;
        }
    }
}
