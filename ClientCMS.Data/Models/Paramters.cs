/*
 * Request shapes for the corporate API, plus the reply of a single-item lookup. Most take a
 * Language, which is matched against a language's Code, along with a page or item URL, a menu
 * location, or news filters with paging.
 */
using ClientCMS.Data.Models.POCO;

namespace ClientCMS.Data.Models
{
    /// <summary>
    /// Year is optional. Page and PageSize cut the matching news into pages.
    /// </summary>
    public class CorpSearchNewsParamaters
    {
        public string Country { get; set; }
        public int? Year { get; set; }
        public string News { get; set; }
        public string Language { get; set; }
        public int SectiontypeId { get; set; }
        public int Page { get; set; }
        public int PageSize { get; set; }
    }

    public class HomeIndexParamter
    {
        public string Language { get; set; }
    }

    public class PagesParamter
    {
        public string Url { get; set; }
        public string Language { get; set; }
    }

    public class SingleParamters
    {
        public string Language { get; set; }
        public string PageUrl { get; set; }
        public string ItemUrl { get; set; }
    }

    /// <summary>
    /// The page found by PageUrl, paired with the record found by ItemUrl.
    /// </summary>
    public class SingleReturnValue
    {
        public Page Page { get; set; }
        public SectionDataCarrier Item { get; set; }
    }

    public class MenuParamters
    {
        public string Location { get; set; }
        public string Language { get; set; }
    }
}
