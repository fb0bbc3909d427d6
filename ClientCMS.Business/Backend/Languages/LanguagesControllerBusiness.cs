/*
 * Manages languages with soft delete. GetListOfLanguageDistinct narrows the list to languages that
 * have live pages.
 */
using ClientCMS.Data;
using ClientCMS.Data.Models.POCO;
using System.Collections.Generic;
using System.Linq;

namespace ClientCMS.Business.Backend.Languages
{
    public class LanguagesControllerBusiness
    {
        private readonly EFGCMSContext _context;

        public LanguagesControllerBusiness(EFGCMSContext context)
        {
            _context = context;
        }

        public List<Language> GetListOfLanguage()
        {
            return _context.Language.Where(l => l.IsDeleted == 0).ToList();
        }

        public List<Language> GetListOfLanguageDistinct()
        {
            // The page test runs as a subquery, so each live language appears once when at least
            // one live page uses it, however many pages it has.
            return _context.Language
                .Where(l => l.IsDeleted == 0 && _context.Page.Any(p => p.IsDeleted == 0 && p.LanguageId == l.Id))
                .ToList();
        }

        public bool Add(Language language)
        {
            // The language is stored exactly as given; returns true unless SaveChanges throws.
            _context.Language.Add(language);
            _context.SaveChanges();
            return true;
        }

        public Language GetById(int id)
        {
            return _context.Language.FirstOrDefault(l => l.Id == id && l.IsDeleted == 0);
        }

        public bool Update(Language language)
        {
            Language current = _context.Language.FirstOrDefault(l => l.Id == language.Id && l.IsDeleted == 0);
            if (current == null)
            {
                return false;
            }
            // Only Name and Code change; returns false when no live language has this id.
            current.Name = language.Name;
            current.Code = language.Code;
            _context.SaveChanges();
            return true;
        }

        public bool IsExist(int id)
        {
            return _context.Language.Any(l => l.Id == id && l.IsDeleted == 0);
        }

        public string Delete(int id)
        {
            // Returns the deleted language's Name, or an empty string when no live language
            // matched.
            Language language = _context.Language.FirstOrDefault(l => l.Id == id && l.IsDeleted == 0);
            if (language == null)
            {
                return "";
            }
            language.IsDeleted = 1;
            _context.SaveChanges();
            return language.Name;
        }
    }
}
