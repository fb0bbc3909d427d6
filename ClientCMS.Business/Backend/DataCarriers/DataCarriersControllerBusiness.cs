/*
 * Stores and edits section data carriers and their child items, treating IsDeleted 1 as removed
 * and filtering such rows out of every read. Each write saves at once with SaveChanges. Update and
 * GetById load only live items through filtered Include, so child edits reach just those.
 * GetSectionTypeItemById and GetSectionById read the type metadata with its data types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ClientCMS.Data;
using ClientCMS.Data.Models.POCO;
using Microsoft.EntityFrameworkCore;

namespace ClientCMS.Business.Backend.DataCarriers
{
    public class DataCarriersControllerBusiness
    {
        private readonly EFGCMSContext _context;

        public DataCarriersControllerBusiness(EFGCMSContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Inserts the items exactly as given, with no defaults filled in, and returns true
        /// whenever SaveChanges does not throw.
        /// </summary>
        public bool AddItems(List<Item> items)
        {
            _context.Item.AddRange(items);
            _context.SaveChanges();
            return true;
        }

        public BasicParamtersString Add(SectionDataCarrier sectionDataCarrier)
        {
            // An unset CreatedDate still holds DateTime.MinValue, the default, so the current
            // local time is filled in; a date sent by the caller is kept.
            if (sectionDataCarrier.CreatedDate == default(DateTime))
            {
                sectionDataCarrier.CreatedDate = DateTime.Now;
            }
            _context.SectionDataCarrier.Add(sectionDataCarrier);
            _context.SaveChanges();
            // Id is read after SaveChanges, so it holds the key the database assigned to the new
            // row.
            return new BasicParamtersString
            {
                Id = sectionDataCarrier.Id,
                Value = sectionDataCarrier.Url
            };
        }

        public SectionDataCarrier GetById(int id)
        {
            // Returns null when the id is missing or soft-deleted; the carrier's Items collection
            // holds only live items.
            return _context.SectionDataCarrier
                .Include(d => d.Items.Where(i => i.IsDeleted == 0))
                .FirstOrDefault(d => d.Id == id && d.IsDeleted == 0);
        }

        public bool RemoveItems(List<int> items)
        {
            // Only live items among the given ids are marked deleted. Unknown or already deleted
            // ids are skipped, and the method still returns true.
            List<Item> toRemove = _context.Item
                .Where(i => i.IsDeleted == 0 && items.Contains(i.Id))
                .ToList();
            foreach (Item item in toRemove)
            {
                item.IsDeleted = 1;
            }
            _context.SaveChanges();
            return true;
        }

        public bool Update(SectionDataCarrier sectionDataCarrier)
        {
            // The filtered Include loads only live items. An incoming item whose id is deleted or
            // belongs to another carrier is therefore not found below and is ignored.
            SectionDataCarrier stored = _context.SectionDataCarrier
                .Include(d => d.Items.Where(i => i.IsDeleted == 0))
                .FirstOrDefault(d => d.Id == sectionDataCarrier.Id && d.IsDeleted == 0);
            if (stored == null)
            {
                return false;
            }
            stored.Title = sectionDataCarrier.Title;
            stored.Url = sectionDataCarrier.Url;
            stored.IsActive = sectionDataCarrier.IsActive;
            // With a null Items list only the carrier's own fields change. Stored items that are
            // absent from the incoming list are left untouched, not removed.
            if (sectionDataCarrier.Items != null)
            {
                foreach (Item item in sectionDataCarrier.Items)
                {
                    // Id 0 marks a new item. A fresh Item carrying only its type and value is
                    // added to the tracked collection, and SaveChanges links it to this carrier.
                    if (item.Id == 0)
                    {
                        stored.Items.Add(new Item
                        {
                            SectionTypeItemId = item.SectionTypeItemId,
                            Value = item.Value
                        });
                        continue;
                    }
                    Item storedItem = stored.Items.FirstOrDefault(i => i.Id == item.Id);
                    if (storedItem != null)
                    {
                        storedItem.Value = item.Value;
                    }
                }
            }
            _context.SaveChanges();
            return true;
        }

        /// <summary>
        /// Soft delete changes only the carrier's IsDeleted and leaves its items as they are;
        /// returns false when no live carrier has this id.
        /// </summary>
        public bool Delete(int id)
        {
            SectionDataCarrier stored = _context.SectionDataCarrier.FirstOrDefault(d => d.Id == id && d.IsDeleted == 0);
            if (stored == null)
            {
                return false;
            }
            stored.IsDeleted = 1;
            _context.SaveChanges();
            return true;
        }

        /// <summary>
        /// Sets IsActive to the given value rather than flipping it; returns false when the carrier
        /// is missing or deleted.
        /// </summary>
        public bool Toggle(ToggleParamters toggleParamters)
        {
            SectionDataCarrier stored = _context.SectionDataCarrier.FirstOrDefault(d => d.Id == toggleParamters.Id && d.IsDeleted == 0);
            if (stored == null)
            {
                return false;
            }
            stored.IsActive = toggleParamters.IsActive;
            _context.SaveChanges();
            return true;
        }

        public bool IsExist(int id)
        {
            return _context.SectionDataCarrier.Any(d => d.Id == id && d.IsDeleted == 0);
        }

        public SectionTypeItem GetSectionTypeItemById(int id)
        {
            return _context.SectionTypeItem
                .Include(t => t.DataType)
                .FirstOrDefault(t => t.Id == id && t.IsDeleted == 0);
        }

        public Section GetSectionById(int id)
        {
            // Loads the section's type and that type's live items, each with its data type;
            // returns null when the section is missing or deleted.
            return _context.Section
                .Include(s => s.SectionType)
                .ThenInclude(t => t.SectionTypeItems.Where(i => i.IsDeleted == 0))
                .ThenInclude(i => i.DataType)
                .FirstOrDefault(s => s.Id == id && s.IsDeleted == 0);
        }
    }
}
