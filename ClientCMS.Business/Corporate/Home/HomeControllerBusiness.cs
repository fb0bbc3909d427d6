/*
 * Finds a live page by language, either the home page or a page by URL, and loads its whole
 * content tree in the same query. Single then picks one content record from that loaded tree by
 * its Url, without a further query.
 */
using System.Linq;
using ClientCMS.Data;
using ClientCMS.Data.Models;
using ClientCMS.Data.Models.POCO;
using Microsoft.EntityFrameworkCore;

namespace ClientCMS.Business.Corporate.Home
{
    public class HomeControllerBusiness
    {
        private readonly EFGCMSContext _context;

        public HomeControllerBusiness(EFGCMSContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Returns null when the language has no live home page. If several qualify, FirstOrDefault
        /// returns one of them without any ordering.
        /// </summary>
        public Page Index(string language)
        {
            return PagesWithContent()
                .FirstOrDefault(p => p.IsDeleted == 0 && p.IsHome == 1 && p.Language.Code == language);
        }

        public Page Pages(string url, string language)
        {
            return PagesWithContent()
                .FirstOrDefault(p => p.IsDeleted == 0 && p.Url == url && p.Language.Code == language);
        }

        /// <summary>
        /// A missing page gives both Page and Item null. A found page with no record at itemUrl
        /// gives Page set and Item null.
        /// </summary>
        public SingleReturnValue Single(string language, string pageUrl, string itemUrl)
        {
            Page page = Pages(pageUrl, language);
            SingleReturnValue result = new SingleReturnValue();
            result.Page = page;
            if (page != null)
            {
                // The loaded content already holds only active live records of live sections, with their live items.
                result.Item = page.Sections
                    .SelectMany(s => s.SectionDataCarriers)
                    .FirstOrDefault(d => d.Url == itemUrl);
            }
            return result;
        }

        private IQueryable<Page> PagesWithContent()
        {
            return WithContent(_context.Page);
        }

        /// <summary>Loads live sections by Order with their SectionType, and their active live records with live items.</summary>
        internal static IQueryable<Page> WithContent(IQueryable<Page> pages)
        {
            // Both Include chains repeat the same Sections filter and ordering. EF Core merges
            // identical filtered includes on one navigation, but a different filter on the second
            // chain would raise an error.
            return pages
                .Include(p => p.Sections.Where(s => s.IsDeleted == 0).OrderBy(s => s.Order))
                    .ThenInclude(s => s.SectionType)
                .Include(p => p.Sections.Where(s => s.IsDeleted == 0).OrderBy(s => s.Order))
                    .ThenInclude(s => s.SectionDataCarriers.Where(d => d.IsActive == 1 && d.IsDeleted == 0))
                    .ThenInclude(d => d.Items.Where(i => i.IsDeleted == 0));
        }
    }
}
