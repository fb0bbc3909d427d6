/*
 * Manages page sections: soft deletion, ordering within a page, and loading a section with its
 * content. Order is a 1-based position within a page. Add appends a section after the page's
 * highest live Order, and UpdateSectionOrder renumbers sections from a list of ids. Delete removes
 * a content record by handing off to DataCarriersControllerBusiness on this same context, while
 * DeleteSection flags the section itself.
 */
using System.Collections.Generic;
using System.Linq;
using ClientCMS.Business.Backend.DataCarriers;
using ClientCMS.Data;
using ClientCMS.Data.Models.BackOfficeViewModel;
using ClientCMS.Data.Models.POCO;
using Microsoft.EntityFrameworkCore;

namespace ClientCMS.Business.Backend.Sections
{
    public class SectionControllerBusiness
    {
        private readonly EFGCMSContext _context;

        public SectionControllerBusiness(EFGCMSContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Sorts by page and then by Order, so each page's sections come out in position order.
        /// </summary>
        public List<Section> AllSection()
        {
            return _context.Section
                .Include(s => s.Page)
                .Include(s => s.SectionType)
                .Where(s => s.IsDeleted == 0)
                .OrderBy(s => s.PageId)
                .ThenBy(s => s.Order)
                .ToList();
        }

        // Deletes the content record (SectionDataCarrier) with that id.
        public bool Delete(int id)
        {
            // The carrier business object is given this same context, so its changes go through
            // the same unit of work.
            return new DataCarriersControllerBusiness(_context).Delete(id);
        }

        public bool DeleteSection(int id)
        {
            Section stored = _context.Section.FirstOrDefault(s => s.Id == id && s.IsDeleted == 0);
            if (stored == null)
            {
                return false;
            }
            stored.IsDeleted = 1;
            _context.SaveChanges();
            return true;
        }

        /// <summary>
        /// The position in the list sets Order. For [7, 3, 9], section 7 gets 1, section 3 gets 2
        /// and section 9 gets 3. Unknown or deleted ids are skipped without error but still use up
        /// their position. A repeated id gets the position of its first appearance.
        /// </summary>
        public bool UpdateSectionOrder(List<int> items)
        {
            List<Section> sections = _context.Section
                .Where(s => s.IsDeleted == 0 && items.Contains(s.Id))
                .ToList();
            foreach (Section section in sections)
            {
                section.Order = items.IndexOf(section.Id) + 1;
            }
            _context.SaveChanges();
            return true;
        }

        public bool Add(SectionViewModel sectionViewModel)
        {
            // Casting to int? makes Max return null instead of throwing when the page has no live
            // sections, and ?? 0 then gives the first section Order 1. With live orders 1, 2 and
            // 5, the new section gets 6.
            int lastOrder = _context.Section
                .Where(s => s.IsDeleted == 0 && s.PageId == sectionViewModel.PageId)
                .Select(s => (int?)s.Order)
                .Max() ?? 0;
            _context.Section.Add(new Section
            {
                Name = sectionViewModel.Name,
                PageId = sectionViewModel.PageId,
                SectionTypeId = sectionViewModel.SectionTypeId,
                Order = lastOrder + 1
            });
            _context.SaveChanges();
            return true;
        }

        public Section GetById(int id)
        {
            // Filtered includes keep only live content records and, inside them, only live items,
            // and the SectionType is loaded too.
            return _context.Section
                .Include(s => s.SectionType)
                .Include(s => s.SectionDataCarriers.Where(d => d.IsDeleted == 0))
                .ThenInclude(d => d.Items.Where(i => i.IsDeleted == 0))
                .FirstOrDefault(s => s.Id == id && s.IsDeleted == 0);
        }

        public bool IsExist(int id)
        {
            return _context.Section.Any(s => s.Id == id && s.IsDeleted == 0);
        }

        /// <summary>
        /// Order is left unchanged even when PageId changes; only UpdateSectionOrder renumbers
        /// sections.
        /// </summary>
        public bool Edit(SectionViewModel sectionViewModel)
        {
            Section stored = _context.Section.FirstOrDefault(s => s.Id == sectionViewModel.Id && s.IsDeleted == 0);
            if (stored == null)
            {
                return false;
            }
            stored.Name = sectionViewModel.Name;
            stored.PageId = sectionViewModel.PageId;
            stored.SectionTypeId = sectionViewModel.SectionTypeId;
            _context.SaveChanges();
            return true;
        }
    }
}
