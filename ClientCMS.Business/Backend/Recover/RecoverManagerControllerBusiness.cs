/*
 * Lists soft-deleted pages, sections and section data carriers and restores single rows by setting
 * IsDeleted to 0. Each kind is restored on its own: recovering a page or a section changes only
 * that row.
 */
using System.Collections.Generic;
using System.Linq;
using ClientCMS.Data;
using ClientCMS.Data.Models.POCO;

namespace ClientCMS.Business.Backend.Recover
{
    public class RecoverManagerControllerBusiness
    {
        private readonly EFGCMSContext _context;

        public RecoverManagerControllerBusiness(EFGCMSContext context)
        {
            _context = context;
        }

        public List<Page> GetDeletedPages()
        {
            return _context.Page.Where(p => p.IsDeleted == 1).ToList();
        }

        public bool RecoverPage(int id)
        {
            // Matches only deleted rows, so a live or unknown id returns false.
            var page = _context.Page.FirstOrDefault(p => p.Id == id && p.IsDeleted == 1);
            if (page == null)
            {
                return false;
            }

            page.IsDeleted = 0;
            _context.SaveChanges();
            return true;
        }

        public List<Section> GetDeletedSections()
        {
            return _context.Section.Where(s => s.IsDeleted == 1).ToList();
        }

        public bool RecoverSections(int id)
        {
            var section = _context.Section.FirstOrDefault(s => s.Id == id && s.IsDeleted == 1);
            if (section == null)
            {
                return false;
            }

            section.IsDeleted = 0;
            _context.SaveChanges();
            return true;
        }

        public List<SectionDataCarrier> GetDeletedItems()
        {
            // The Items methods work on section data carriers, not on the Item table.
            return _context.SectionDataCarrier.Where(c => c.IsDeleted == 1).ToList();
        }

        public bool RecoverItems(int id)
        {
            var carrier = _context.SectionDataCarrier.FirstOrDefault(c => c.Id == id && c.IsDeleted == 1);
            if (carrier == null)
            {
                return false;
            }

            carrier.IsDeleted = 0;
            _context.SaveChanges();
            return true;
        }
    }
}
