/*
 * Reads share price data from price_history and runs paged searches over corporate news and jobs.
 * The price methods return a daily close series, the intraday close and volume series of the
 * newest day as text pairs, and the single newest price row. Each search builds one filtered
 * query, counts it for TotalCount and then reads one page of it, so the count and the page always
 * share the same filters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ClientCMS.Business.Models;
using ClientCMS.Data;
using ClientCMS.Data.Models.POCO;
using Microsoft.EntityFrameworkCore;

namespace ClientCMS.Business.Corporate.Account
{
    public class AccountControllerBusiness
    {
        private readonly EFGCMSContext _context;

        public AccountControllerBusiness(EFGCMSContext context)
        {
            _context = context;
        }

        public List<ChartsDataModel> GetChartsData()
        {
            // Loads the whole table untracked and groups it in memory by calendar day. Each day's
            // Close comes from its latest row, with Id breaking ties at the same time. For rows at
            // 09:00 with close 10 and 16:00 with close 12 on one day, that day gets Close 12. Days
            // come out oldest first.
            return _context.price_history
                .AsNoTracking()
                .ToList()
                .GroupBy(p => p.Date.Date)
                .OrderBy(g => g.Key)
                .Select(g => new ChartsDataModel
                {
                    Date = g.Key,
                    Close = g.OrderBy(p => p.Date).ThenBy(p => p.Id).Last().Close
                })
                .ToList();
        }

        public List<string[,]> GetDailyChartsData()
        {
            List<price_history> rows = new List<price_history>();
            // Finds the newest timestamp first. An empty table leaves rows empty, and both arrays
            // then have zero rows.
            DateTime? latest = _context.price_history
                .OrderByDescending(p => p.Date)
                .Select(p => (DateTime?)p.Date)
                .FirstOrDefault();
            if (latest.HasValue)
            {
                // The window runs from midnight of the newest timestamp up to, but not including,
                // the next midnight. A newest row at 14:35 therefore selects every row of that
                // date.
                DateTime dayStart = latest.Value.Date;
                DateTime dayEnd = dayStart.AddDays(1);
                rows = _context.price_history
                    .AsNoTracking()
                    .Where(p => p.Date >= dayStart && p.Date < dayEnd)
                    .OrderBy(p => p.Date)
                    .ThenBy(p => p.Id)
                    .ToList();
            }

            // Each array has one row per price row: column 0 holds the time as HH:mm, and column 1
            // holds the close or the volume. Both are formatted with the invariant culture, so
            // decimals use a dot.
            string[,] closeSeries = new string[rows.Count, 2];
            string[,] volumeSeries = new string[rows.Count, 2];
            for (int i = 0; i < rows.Count; i++)
            {
                string time = rows[i].Date.ToString("HH:mm", CultureInfo.InvariantCulture);
                closeSeries[i, 0] = time;
                closeSeries[i, 1] = rows[i].Close.ToString(CultureInfo.InvariantCulture);
                volumeSeries[i, 0] = time;
                volumeSeries[i, 1] = rows[i].Volume.ToString(CultureInfo.InvariantCulture);
            }
            // Index 0 is the close series and index 1 the volume series.
            return new List<string[,]> { closeSeries, volumeSeries };
        }

        public price_history GetShareDetailsData()
        {
            // Returns the newest row by Date, with Id breaking ties, or null when the table is
            // empty.
            return _context.price_history
                .OrderByDescending(p => p.Date)
                .ThenByDescending(p => p.Id)
                .FirstOrDefault();
        }

        public CorporateNewsSearchResultViewModel SearchCorporateNews(string country, int? year, string news, string language, int sectiontypeId, int page, int pageSize)
        {
            // Starts from active, live content records whose section is live and of the requested
            // type, on a live page whose language code matches.
            IQueryable<SectionDataCarrier> query =
                from d in _context.SectionDataCarrier
                join s in _context.Section on d.SectionId equals s.Id
                join p in _context.Page on s.PageId equals p.Id
                where d.IsActive == 1 && d.IsDeleted == 0
                    && s.IsDeleted == 0 && s.SectionTypeId == sectiontypeId
                    && p.IsDeleted == 0 && p.Language.Code == language
                select d;

            if (year.HasValue)
            {
                int yearValue = year.Value;
                query = query.Where(d => d.CreatedDate.Year == yearValue);
            }
            if (!string.IsNullOrEmpty(news))
            {
                // Lowering both sides makes the title match case-insensitive, so "Report" finds
                // "Annual report".
                query = query.Where(d => d.Title.ToLower().Contains(news.ToLower()));
            }
            if (!string.IsNullOrEmpty(country))
            {
                // A record matches the country when any of its live items holds exactly that
                // value, whichever field the item belongs to.
                query = query.Where(d => d.Items.Any(i => i.IsDeleted == 0 && i.Value == country));
            }

            CorporateNewsSearchResultViewModel result = new CorporateNewsSearchResultViewModel();
            // The count is taken before paging, so TotalCount covers all matches. Pages are
            // 1-based: page 2 with pageSize 10 skips 10 records and takes the next 10. Sorting is
            // newest first, with Id as a tie-break, so page boundaries stay stable.
            result.TotalCount = query.Count();
            result.News = query
                .Include(d => d.Items.Where(i => i.IsDeleted == 0))
                .OrderByDescending(d => d.CreatedDate)
                .ThenByDescending(d => d.Id)
                .Skip((page - 1) * pageSize)
                .Take(pageSize)
                .ToList();
            return result;
        }

        public JobSearchViewModel SearchJobs(string keyword, int page, int size)
        {
            // Only jobs whose ExpiryDate is today or later are listed, and DateTime.Today is the
            // server's local date at midnight.
            DateTime today = DateTime.Today;
            IQueryable<Job> query = _context.Job
                .Where(j => j.IsDeleted == 0 && j.ExpiryDate >= today);
            if (!string.IsNullOrEmpty(keyword))
            {
                // The keyword matches either the title or the description, case-insensitively
                // through ToLower on both sides.
                query = query.Where(j => j.Title.ToLower().Contains(keyword.ToLower()) || j.Description.ToLower().Contains(keyword.ToLower()));
            }

            JobSearchViewModel result = new JobSearchViewModel();
            // TotalCount counts every match before paging. The page is then read 1-based with size
            // rows, ordered by Order and then Id.
            result.TotalCount = query.Count();
            result.Jobs = query
                .OrderBy(j => j.Order)
                .ThenBy(j => j.Id)
                .Skip((page - 1) * size)
                .Take(size)
                .ToList();
            return result;
        }

        public Job SingleJob(int id)
        {
            // ExpiryDate is not checked here, so an expired job can still be fetched by id.
            // Returns null for unknown or deleted ids.
            return _context.Job.FirstOrDefault(j => j.Id == id && j.IsDeleted == 0);
        }
    }
}
