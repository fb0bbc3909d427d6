/*
 * Integration tests for the corporate CMS HTTP API, all sharing one ApiFactory fixture. Each test
 * seeds entity graphs through the fixture's Seed method, then calls endpoints with Post or Send
 * and checks the returned JSON tokens. Because xUnit shares one class fixture across every test in
 * the class, seeded rows persist between tests. Distinct language codes per test ("en-p", "en-m",
 * "en-n") keep one test's data out of another's queries. Several tests also check that posting
 * with no body makes the endpoint answer 500.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using ClientCMS.CorprateHandlerAPI;
using ClientCMS.Data.Models.POCO;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ClientCMS.Tests
{
    public class CorporateApiTests : IClassFixture<ApiFactory<Program>>
    {
        private readonly ApiFactory<Program> _api;

        public CorporateApiTests(ApiFactory<Program> api)
        {
            _api = api;
        }

        /// <summary>
        /// Builds a section record whose Url is the lower-cased title, so Record("Shown", ...) gets
        /// Url "shown", which the Single lookup later uses as ItemUrl. Each string in values
        /// becomes one Item.
        /// </summary>
        private static SectionDataCarrier Record(string title, int isActive = 1, int isDeleted = 0, params string[] values)
        {
            return new SectionDataCarrier { Title = title, Url = title.ToLower(), IsActive = isActive, IsDeleted = isDeleted, CreatedDate = DateTime.Now,
                Items = values.Select(v => new Item { Value = v }).ToList() };
        }

        [Fact]
        public async Task PagesOfALanguageCarryOnlyLiveSectionsAndActiveRecords()
        {
            var type = new SectionType { Name = "Text" };
            var en = new Language { Name = "English", Code = "en-p" };
            // Latest holds three records: one active and live, one inactive (IsActive 0) and one
            // deleted (IsDeleted 1). Only "Shown" is expected to survive the filtering.
            var latest = new Section { Name = "Latest", SectionType = type, Order = 2, SectionDataCarriers = new List<SectionDataCarrier>
                { Record("Shown", 1, 0, "v"), Record("Off", 0), Record("Gone", 1, 1) } };
            // A deleted item is added next to "v", so the single-item assertion checks that
            // deleted items are filtered out of a record.
            latest.SectionDataCarriers[0].Items.Add(new Item { Value = "old", IsDeleted = 1 });
            var home = new Page { Name = "Home", Url = "home", Language = en, IsHome = 1, Sections = new List<Section>
                { latest, new Section { Name = "Top", SectionType = type, Order = 1 }, new Section { Name = "Removed", SectionType = type, IsDeleted = 1 } } };
            // Same Url "home" under another language, so the lookups must match on the language
            // code as well as the Url.
            var arabicHome = new Page { Name = "Home", Url = "home", IsHome = 1, Language = new Language { Name = "Arabic", Code = "ar-p" } };
            _api.Seed(home, arabicHome, new Page { Name = "About", Url = "about", Language = en }, new Page { Name = "Old", Url = "old", Language = en, IsDeleted = 1 });

            var index = await _api.Post("api/Home/Index", new { Language = "en-p" });
            Assert.Equal(home.Id, (int)index["id"]);
            // Top (Order 1) comes before Latest (Order 2) even though Latest was added first; the
            // deleted "Removed" section is absent.
            Assert.Equal(new[] { "Top", "Latest" }, index["sections"].Select(s => (string)s["name"]));
            var record = Assert.Single(index["sections"][1]["sectionDataCarriers"]);
            Assert.Equal("Shown", (string)record["title"]);
            Assert.Equal("v", (string)Assert.Single(record["items"])["value"]);

            Assert.Equal("About", (string)(await _api.Post("api/Home/Pages", new { Url = "about", Language = "en-p" }))["name"]);
            Assert.Equal(arabicHome.Id, (int)(await _api.Post("api/Home/Pages", new { Url = "home", Language = "ar-p" }))["id"]);
            // A deleted page comes back as a JSON null body rather than an error status.
            Assert.Equal(JTokenType.Null, (await _api.Post("api/Home/Pages", new { Url = "old", Language = "en-p" })).Type);

            var single = await _api.Post("api/Home/Single", new { Language = "en-p", PageUrl = "home", ItemUrl = "shown" });
            Assert.Equal("Shown", (string)single["item"]["title"]);
            Assert.Equal(home.Id, (int)single["page"]["id"]);
            var inactive = await _api.Post("api/Home/Single", new { Language = "en-p", PageUrl = "home", ItemUrl = "off" });
            // The inactive record's Url "off" resolves to a null item while the page is still
            // returned.
            Assert.Equal(JTokenType.Null, inactive["item"].Type);
            // StatusOf sends no body, and these endpoints are expected to fail with 500 in that
            // case.
            Assert.Equal(500, await _api.StatusOf("POST", "api/Home/Index"));
            Assert.Equal(500, await _api.StatusOf("POST", "api/Home/Pages"));
            Assert.Equal(500, await _api.StatusOf("POST", "api/Home/Single"));
        }

        [Fact]
        public async Task MenuOfALocationAndLanguageListsLiveItemsInOrder()
        {
            var en = new Language { Name = "English", Code = "en-m" };
            // The language is seeded on its own first so en.Id is assigned before the menus refer
            // to it by LanguageId.
            _api.Seed(en);
            _api.Seed(new Menu { Title = "Main", Location = "header", LanguageId = en.Id, MenuItems = new List<MenuItem> {
                new MenuItem { Title = "Second", Order = 2 }, new MenuItem { Title = "First", Order = 1 }, new MenuItem { Title = "Gone", IsDeleted = 1 } } },
                new Menu { Title = "Foot", Location = "footer", LanguageId = en.Id });

            var menu = await _api.Post("api/Menu/GetMenu", new { Location = "header", Language = "en-m" });
            Assert.Equal("Main", (string)menu["title"]);
            // Items come back sorted by Order, and the deleted "Gone" item is dropped.
            Assert.Equal(new[] { "First", "Second" }, menu["menuItems"].Select(i => (string)i["title"]));
            Assert.Equal(JTokenType.Null, (await _api.Post("api/Menu/GetMenu", new { Location = "header", Language = "fr" })).Type);
        }

        [Fact]
        public async Task SharePricesGiveOnePointADayAndTheLatestDay()
        {
            // Two readings per day at different times. Per the assertions, Mar 1 resolves to the
            // 15:30 close of 11, and Mar 2 resolves to the 14:05 close of 12.5, not the earlier
            // 09:45 row. Insertion order differs from time order on Mar 2.
            _api.Seed(
                new price_history { Date = new DateTime(2026, 3, 1, 10, 0, 0), Close = 10, Volume = 100 },
                new price_history { Date = new DateTime(2026, 3, 1, 15, 30, 0), Close = 11, Volume = 200 },
                new price_history { Date = new DateTime(2026, 3, 2, 14, 5, 0), Close = 12.5, Volume = 300 },
                new price_history { Date = new DateTime(2026, 3, 2, 9, 45, 0), Close = 12, Volume = 400 });
            var request = new HttpRequestMessage(HttpMethod.Get, "api/Account/GetChartsData");
            // An Origin header is sent so the response carries the CORS header checked below.
            request.Headers.Add("Origin", "http://example.test");
            var response = await _api.CreateClient().SendAsync(request);

            Assert.Equal("*", response.Headers.GetValues("Access-Control-Allow-Origin").Single());
            var points = JToken.Parse(await response.Content.ReadAsStringAsync());
            // One point per day, taking the last reading by time of day: 11.0 for Mar 1 and 12.5
            // for Mar 2.
            Assert.Equal(new[] { 11.0, 12.5 }, points.Select(p => (double)p["close"]));

            var daily = await _api.Send(HttpMethod.Get, "api/Account/GetDailyChartsData");
            // The daily data is two series of [time, value] pairs for the latest day only, sorted
            // by time. Series 0 holds the closes (09:45→12, 14:05→12.5).
            Assert.Equal(new[] { "09:45", "12", "14:05", "12.5" }, daily[0].SelectMany(p => p).Select(v => (string)v));
            // Series 1 holds the volumes for the same times (09:45→400, 14:05→300).
            Assert.Equal(new[] { "09:45", "400", "14:05", "300" }, daily[1].SelectMany(p => p).Select(v => (string)v));
            // 300 is the volume of the most recent reading, Mar 2 at 14:05.
            Assert.Equal(300, (long)(await _api.Send(HttpMethod.Get, "api/Account/GetShareDetailsData"))["volume"]);
        }

        [Fact]
        public async Task NewsSearchFiltersByYearKeywordCountryAndPages()
        {
            var type = new SectionType { Name = "News" };
            // Of five records, "Draft" is inactive and "Removed" is deleted, leaving three
            // countable results. Each record's single item value stands for its country.
            var records = new List<SectionDataCarrier> { Record("Results Q1", 1, 0, "Egypt"), Record("Results Q2", 1, 0, "Oman"),
                Record("Board", 1, 0, "Egypt"), Record("Draft", 0, 0, "Egypt"), Record("Removed", 1, 1, "Egypt") };
            // Back-dating Results Q1 to 2024 makes it the oldest record. It lands on page 2 and is
            // the only one matching Year 2024.
            records[0].CreatedDate = new DateTime(2024, 5, 1);
            _api.Seed(new Page { Name = "News", Url = "news", Language = new Language { Name = "English", Code = "en-n" },
                Sections = new List<Section> { new Section { Name = "News", SectionType = type, SectionDataCarriers = records } } });
            Func<object, Task<JToken>> search = body => _api.Post("api/Account/SearchCorporateNews", body);

            var all = await search(new { Language = "en-n", SectiontypeId = type.Id, Page = 1, PageSize = 2 });
            Assert.Equal(3, (int)all["totalCount"]);
            // Page 1 of size 2 lists the newest records first. Board was created after Results Q2,
            // and Results Q1 is the 2024 record.
            Assert.Equal(new[] { "Board", "Results Q2" }, all["news"].Select(n => (string)n["title"]));
            Assert.Equal("Results Q1", (string)Assert.Single((await search(new { Language = "en-n", SectiontypeId = type.Id, Page = 2, PageSize = 2 }))["news"])["title"]);
            Assert.Equal(1, (int)(await search(new { Language = "en-n", SectiontypeId = type.Id, Year = 2024, Page = 1, PageSize = 9 }))["totalCount"]);
            // The keyword is matched without regard to case: "rESULTS" finds both Results titles.
            Assert.Equal(2, (int)(await search(new { Language = "en-n", SectiontypeId = type.Id, News = "rESULTS", Page = 1, PageSize = 9 }))["totalCount"]);
            // Egypt is the value of Results Q1 and Board. The Egypt items on the inactive and
            // deleted records are not counted.
            Assert.Equal(2, (int)(await search(new { Language = "en-n", SectiontypeId = type.Id, Country = "Egypt", Page = 1, PageSize = 9 }))["totalCount"]);
            // An unknown section type id gives zero results rather than an error.
            Assert.Equal(0, (int)(await search(new { Language = "en-n", SectiontypeId = type.Id + 1, Page = 1, PageSize = 9 }))["totalCount"]);
            Assert.Equal(500, await _api.StatusOf("POST", "api/Account/SearchCorporateNews"));
        }

        [Fact]
        public async Task JobSearchSkipsExpiredAndDeletedJobs()
        {
            // Analyst expires in five days. Engineer expires today and must still be listed. Clerk
            // expired yesterday. Auditor is deleted.
            var analyst = new Job { Title = "Analyst", Description = "Finance", ExpiryDate = DateTime.Today.AddDays(5), Order = 2 };
            _api.Seed(analyst, new Job { Title = "Engineer", Description = "Finance systems", ExpiryDate = DateTime.Today, Order = 1 },
                new Job { Title = "Clerk", Description = "Finance", ExpiryDate = DateTime.Today.AddDays(-1) },
                new Job { Title = "Auditor", Description = "Finance", ExpiryDate = DateTime.Today.AddDays(5), IsDeleted = 1 });

            var found = await _api.Post("api/Account/SearchJobs", new { searchKeyword = "fINANCE", Page = 1, PageSize = 1 });
            // "fINANCE" matches the descriptions of Analyst and Engineer without regard to case,
            // so totalCount is 2 even though the page size is 1.
            Assert.Equal(2, (int)found["totalCount"]);
            // Engineer is shown first because its Order 1 sorts ahead of Analyst's Order 2.
            Assert.Equal("Engineer", (string)Assert.Single(found["jobs"])["title"]);
            // The keyword also matches job titles, as "aNALYST" finds Analyst.
            var secondPage = await _api.Post("api/Account/SearchJobs", new { searchKeyword = "aNALYST", Page = 1, PageSize = 5 });
            Assert.Equal("Analyst", (string)Assert.Single(secondPage["jobs"])["title"]);
            Assert.Equal("Analyst", (string)(await _api.Post("api/Account/SingleJob", new { Id = analyst.Id }))["title"]);
            Assert.Equal(500, await _api.StatusOf("POST", "api/Account/SearchJobs"));
            Assert.Equal(500, await _api.StatusOf("POST", "api/Account/SingleJob"));
        }

        [Fact]
        public async Task FixedListsAnswer()
        {
            var markets = await _api.Send(HttpMethod.Get, "api/Home/GetMarketList");
            Assert.Equal(3, markets.Count());
            Assert.Equal(11.36, (double)markets[0]["value"]);
            // api/values answers with two fixed strings.
            Assert.Equal(new[] { "value1", "value2" }, (await _api.Send(HttpMethod.Get, "api/values")).Select(v => (string)v));
        }
    }
}
