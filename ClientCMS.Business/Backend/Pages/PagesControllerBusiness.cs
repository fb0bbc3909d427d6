/*
 * Serves page administration: listing, paging, creating, editing, soft-deleting and reordering
 * pages, loading them with permission rows, and building unsaved previews. Order is one sequence
 * across all live pages, set on Add and rewritten by UpdateOrder. Edit and Preview share
 * CopyFields, so both apply the same fields. Preview works on an untracked copy, so its changes do
 * not reach the database.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using ClientCMS.Data;
using ClientCMS.Data.Models.BackOfficeViewModel;
using ClientCMS.Data.Models.POCO;
using Microsoft.EntityFrameworkCore;

namespace ClientCMS.Business.Backend.Pages
{
    public class PagesControllerBusiness
    {
        private readonly EFGCMSContext _context;

        public PagesControllerBusiness(EFGCMSContext context)
        {
            _context = context;
        }

        public List<Page> GetListOfDistinctPages()
        {
            // The first query keeps the lowest Id for each distinct Name among live pages: with
            // two pages named About at Ids 4 and 9, only 4 remains.
            var ids = _context.Page
                .Where(p => p.IsDeleted == 0)
                .GroupBy(p => p.Name)
                .Select(g => g.Min(p => p.Id))
                .ToList();

            // The second query loads those full rows in Id order.
            return _context.Page
                .Where(p => ids.Contains(p.Id))
                .OrderBy(p => p.Id)
                .ToList();
        }

        public List<PageViewModelForJT> GetPages(int langId, string name, int start, int size, string sorting)
        {
            var query = _context.Page.Where(p => p.IsDeleted == 0);

            // A langId of 0 skips the language filter and lists every language.
            if (langId != 0)
            {
                query = query.Where(p => p.LanguageId == langId);
            }
            if (!string.IsNullOrEmpty(name))
            {
                query = query.Where(p => p.Name.ToLower().Contains(name.ToLower()));
            }

            // LanguageName is read through the Language navigation inside the query, so no
            // separate load is needed.
            var projected = query.Select(p => new PageViewModelForJT
            {
                Id = p.Id,
                Name = p.Name,
                Title = p.Title,
                Url = p.Url,
                LanguageName = p.Language.Name,
                Order = p.Order
            });

            // Rows are sorted before paging, so Skip and Take cut from the sorted result.
            return JtableSorting.Sort(projected, sorting)
                .Skip(start)
                .Take(size)
                .ToList();
        }

        public Page GetById(int id)
        {
            return _context.Page.FirstOrDefault(p => p.Id == id && p.IsDeleted == 0);
        }

        public BasicParamtersString Add(PageViewModel pageViewModel)
        {
            var livePages = _context.Page.Where(p => p.IsDeleted == 0);
            // Order counts all live pages regardless of language, and the Any check avoids calling
            // Max on an empty set. With live orders up to 12 the new page gets 13, and the first
            // page ever gets 1.
            int order = livePages.Any() ? livePages.Max(p => p.Order) + 1 : 1;

            var page = new Page
            {
                Name = pageViewModel.Name,
                Title = pageViewModel.Title,
                Url = pageViewModel.Url,
                LanguageId = pageViewModel.LanguageId,
                IsHome = pageViewModel.IsHome,
                Order = order,
                IsDeleted = 0
            };
            _context.Page.Add(page);
            _context.SaveChanges();

            // Id is read after SaveChanges, so it is the key the database assigned.
            return new BasicParamtersString { Id = page.Id, Value = page.Url };
        }

        public bool Edit(PageViewModel pageViewModel)
        {
            var page = _context.Page.FirstOrDefault(p => p.Id == pageViewModel.Id && p.IsDeleted == 0);
            if (page == null)
            {
                return false;
            }

            // Order and IsDeleted are not part of the copy, so an edit keeps the page's position.
            CopyFields(pageViewModel, page);
            _context.SaveChanges();
            return true;
        }

        public string Delete(int id)
        {
            var page = _context.Page.FirstOrDefault(p => p.Id == id && p.IsDeleted == 0);
            if (page == null)
            {
                return "";
            }

            page.IsDeleted = 1;
            _context.SaveChanges();
            // A page without a Name still yields an empty string, the same result as when no live
            // page matched.
            return page.Name ?? "";
        }

        public bool UpdateOrder(List<int> items)
        {
            var pages = _context.Page
                .Where(p => items.Contains(p.Id) && p.IsDeleted == 0)
                .ToList();

            // Position in the list sets Order, and unknown ids still use up a position: for [5,
            // 99, 7] with 99 unknown, page 5 gets 1 and page 7 gets 3.
            for (int i = 0; i < items.Count; i++)
            {
                var page = pages.FirstOrDefault(p => p.Id == items[i]);
                if (page != null)
                {
                    page.Order = i + 1;
                }
            }
            _context.SaveChanges();
            return true;
        }

        public bool IsExist(int id)
        {
            return _context.Page.Any(p => p.Id == id && p.IsDeleted == 0);
        }

        public Page Preview(int pageId, string modelString, string objectPar)
        {
            // AsNoTracking keeps the edits below in memory only, so they are not saved even if
            // SaveChanges later runs on the same context.
            var page = Corporate.Home.HomeControllerBusiness.WithContent(_context.Page.AsNoTracking())
                .FirstOrDefault(p => p.Id == pageId && p.IsDeleted == 0);

            if (page == null)
            {
                return null;
            }

            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };

            // objectPar decides how modelString is read; any other value returns the loaded page
            // unchanged.
            if (objectPar == "Page")
            {
                var pageViewModel = JsonSerializer.Deserialize<PageViewModel>(modelString, options);
                CopyFields(pageViewModel, page);
            }
            else if (objectPar == "SectionDataCarrier")
            {
                var carrier = JsonSerializer.Deserialize<SectionDataCarrier>(modelString, options);
                // Only sections already loaded on the page are searched, and a carrier for an
                // unknown section is dropped.
                var section = page.Sections.FirstOrDefault(s => s.Id == carrier.SectionId);
                if (section != null)
                {
                    // Id 0 marks a new carrier, which is appended. Otherwise the carrier replaces
                    // the one with the same Id in its slot, and an unmatched Id changes nothing.
                    if (carrier.Id == 0)
                    {
                        section.SectionDataCarriers.Add(carrier);
                    }
                    else
                    {
                        int index = section.SectionDataCarriers.FindIndex(c => c.Id == carrier.Id);
                        if (index >= 0)
                        {
                            section.SectionDataCarriers[index] = carrier;
                        }
                    }
                }
            }

            return page;
        }

        public List<Page> GetPagesWithRolePermession(int roleId, bool isEditMode)
        {
            var query = _context.Page.Where(p => p.IsDeleted == 0);

            // Outside edit mode, pages come without permissions. In edit mode, only this role's
            // live permission rows are loaded into each page's collection.
            if (isEditMode)
            {
                query = query.Include(p => p.RolePermessions.Where(r => r.RoleId == roleId && r.IsDeleted == 0));
            }

            return query.ToList();
        }

        public List<Page> GetPagesWithUserPermession(int userId, bool isEditMode)
        {
            var query = _context.Page.Where(p => p.IsDeleted == 0);

            // Same as the role version, but loads only this user's live permission rows in edit
            // mode.
            if (isEditMode)
            {
                query = query.Include(p => p.UserPermessions.Where(u => u.UserId == userId && u.IsDeleted == 0));
            }

            return query.ToList();
        }

        public List<Page> AllPage()
        {
            return _context.Page.Where(p => p.IsDeleted == 0).ToList();
        }

        /// <summary>
        /// Copies the five editable fields; Id, Order and IsDeleted stay as they are on the target.
        /// </summary>
        private static void CopyFields(PageViewModel source, Page target)
        {
            target.Name = source.Name;
            target.Title = source.Title;
            target.Url = source.Url;
            target.LanguageId = source.LanguageId;
            target.IsHome = source.IsHome;
        }
    }
}
