/*
 * Runs the back-office API end to end through an in-memory host. Every test in the class shares
 * one SQLite file, so each test checks only rows it made itself, either by unique names or by
 * counts taken before and after. Helpers send JSON to api/ routes, cast the replies, and build the
 * chain of language, page, section type, field and section that content records hang on. One test
 * also starts the corporate program on the same database to see what the site shows. Deletes are
 * soft: rows stay hidden until the recovery routes restore them.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Testing;
using Newtonsoft.Json.Linq;
using Xunit;
using BackOffice = ClientCMS.BackendCMSHandlerAPI;
using Corporate = ClientCMS.CorprateHandlerAPI;

namespace ClientCMS.Tests
{
    public class BackOfficeApiTests : IClassFixture<ApiFactory<BackOffice.Program>>
    {
        private readonly ApiFactory<BackOffice.Program> _api;

        public BackOfficeApiTests(ApiFactory<BackOffice.Program> api)
        {
            _api = api;
        }

        /// <summary>
        /// Every route gets the api/ prefix, and Send asserts a 200 status, so a failing call stops
        /// the test at that point.
        /// </summary>
        private Task<JToken> Api(string route, object body = null, string method = "POST")
        {
            return _api.Send(new HttpMethod(method), "api/" + route, body);
        }

        /// <summary>
        /// For routes that answer a bare true or false.
        /// </summary>
        private async Task<bool> Is(string route, object body, string method = "POST")
        {
            return (bool)await Api(route, body, method);
        }

        /// <summary>
        /// Deletes send the id in a JSON body with the DELETE verb, not in the path.
        /// </summary>
        private Task<JToken> Delete(string controller, int id, string action = "Delete")
        {
            return Api(controller + "/" + action, new { Id = id }, "DELETE");
        }

        /// <summary>
        /// Single throws when no row matches or when several do. Because the database is shared,
        /// every name a test looks up must be unique across the whole class.
        /// </summary>
        private async Task<int> IdOf(string listRoute, string field, string value)
        {
            return (int)(await Api(listRoute)).Single(row => (string)row[field] == value)["id"];
        }

        /// <summary>
        /// The code also forms the name, so each test must use a code no other test uses.
        /// </summary>
        private async Task<int> AddLanguage(string code)
        {
            Assert.True(await Is("Language/Add", new { Name = "Lang " + code, Code = code }));
            return await IdOf("Language/GetListOfLanguage", "code", code);
        }

        private async Task<int> AddRole(string name)
        {
            Assert.True(await Is("RoleManager/Add", new { Name = name }));
            return await IdOf("RoleManager/GetRoles", "name", name);
        }

        private async Task<int> AddPage(string name, int languageId)
        {
            // Url is the lowercased name, which is what the corporate page lookup matches.
            return (int)(await Api("Pages/Add", new { Name = name, Title = name, Url = name.ToLower(), LanguageId = languageId }))["id"];
        }

        /// <summary>A page of a new language with one section of a new type that has one field.</summary>
        private async Task<(int Page, int Section, int Field)> AddSection(string name)
        {
            // Each call makes its own language named after the section, so a name can be used only
            // once per class.
            var page = await AddPage(name, await AddLanguage(name));
            var type = (int)(await Api("SectionType/Add", new { Name = name + " type" }))["id"];
            // DataTypeGroupId 1 is the seeded Text group.
            var dataType = (int)(await Api("DataTypes/Add", new { Name = name + " text", DataTypeGroupId = 1 }))["id"];
            await Api("SectionTypeItem/Add", new { Name = name + " field", SectionTypeId = type, DataTypeId = dataType });
            await Api("Section/Add", new { Name = name, PageId = page, SectionTypeId = type });
            // The replies of Section/Add and SectionTypeItem/Add are not read, so the section and
            // field ids are looked up by name.
            return (page, await IdOf("Section/GelAll", "name", name), await IdOf("SectionTypeItem/GelAll", "name", name + " field"));
        }

        private async Task<int> AddRecord(int section, int field, string title, string value)
        {
            // Adds a record with one value for the given field and answers the id from the reply.
            return (int)(await Api("DataCarrier/Add", new { SectionId = section, Title = title, Url = title.ToLower(), IsActive = 1,
                Items = new[] { new { SectionTypeItemId = field, Value = value } } }))["id"];
        }

        [Fact]
        public async Task SignInFindsALiveUserByNameAndPassword()
        {
            await Api("UserManager/Add", new { UserName = "sara", Email = "sara@test", Password = "pw1", RoleId = await AddRole("Signing") });
            Assert.Equal("sara", (string)(await Api("Account/AuthenticateUser", new { Username = "sara", Password = "pw1" }))["userName"]);
            // The password match is case-sensitive: "PW1" gets a null reply instead of the user.
            Assert.Equal(JTokenType.Null, (await Api("Account/AuthenticateUser", new { Username = "sara", Password = "PW1" })).Type);
            await Delete("UserManager", await IdOf("UserManager/GetUsers", "userName", "sara"));
            // A deleted user can no longer sign in.
            Assert.Equal(JTokenType.Null, (await Api("Account/AuthenticateUser", new { Username = "sara", Password = "pw1" })).Type);
            // An empty JSON body leaves the model null, and the action then fails with status 500.
            Assert.Equal(500, await _api.StatusOf("POST", "api/Account/AuthenticateUser"));
        }

        [Fact]
        public async Task DashboardsCountLiveRowsAndExpiredJobs()
        {
            // Counts are taken before and after because the other tests add rows to the same
            // database.
            var before = await Api("Home/GetDashBoardStatics");
            var hrBefore = await Api("Home/HRDashBoard");
            var section = await AddSection("Dash");
            await AddRecord(section.Section, section.Field, "Dash record", "x");
            // Yesterday's job counts as expired and tomorrow's does not. Both add to the job
            // count.
            await Api("Job/Add", new { Title = "Dash old", ExpiryDate = DateTime.Today.AddDays(-1) });
            await Api("Job/Add", new { Title = "Dash new", ExpiryDate = DateTime.Today.AddDays(1) });

            var after = await Api("Home/GetDashBoardStatics");
            var hrAfter = await Api("Home/HRDashBoard");
            Assert.Equal((int)before["pagesCount"] + 1, (int)after["pagesCount"]);
            Assert.Equal((int)before["sectionsCount"] + 1, (int)after["sectionsCount"]);
            Assert.Equal((int)before["itemsCount"] + 1, (int)after["itemsCount"]);
            Assert.Equal((int)hrBefore["jobsCount"] + 2, (int)hrAfter["jobsCount"]);
            Assert.Equal((int)hrBefore["expiredJobsCount"] + 1, (int)hrAfter["expiredJobsCount"]);
        }

        [Fact]
        public async Task DataTypesAreAddedEditedAndDeletedByName()
        {
            // The two seeded groups come back as Text, then Media.
            Assert.Equal(new[] { "Text", "Media" }, (await Api("DataTypes/GetListOfDataTypeGroup")).Select(g => (string)g["name"]));
            var id = (int)(await Api("DataTypes/Add", new { Name = "Rich text", DataTypeGroupId = 1 }))["id"];
            Assert.True(await Is("DataTypes/Edit", new { Id = id, Name = "Long text", DataTypeGroupId = 1 }, "PUT"));
            Assert.Contains("Long text", (await Api("DataTypes/GetListOfDataTypes")).Select(d => (string)d["name"]));

            // Delete answers the deleted name, and an empty string when the row is already gone.
            // Editing a deleted type then answers false.
            Assert.Equal("Long text", (string)await Delete("DataTypes", id));
            Assert.Equal("", (string)await Delete("DataTypes", id));
            Assert.False(await Is("DataTypes/Edit", new { Id = id, Name = "Again", DataTypeGroupId = 1 }, "PUT"));
            Assert.Equal(500, await _api.StatusOf("DELETE", "api/DataTypes/Delete"));
        }

        [Fact]
        public async Task FieldValuesAreKeptAndSoftDeleted()
        {
            var section = await AddSection("Values");
            var record = await AddRecord(section.Section, section.Field, "Values", "first value");
            // Items/Add answers true rather than the new row, so the id is found afterwards by its
            // value.
            Assert.True(await Is("Items/Add", new { SectionDataCarrierId = record, SectionTypeItemId = section.Field, Value = "loose value" }));
            var id = (int)(await Api("Items/GetListOfItems")).Single(i => (string)i["value"] == "loose value")["id"];
            Assert.True(await Is("Items/Edit", new { Id = id, Value = "edited value" }, "PUT"));
            // GetById takes the bare id as its JSON body.
            Assert.Equal("edited value", (string)(await Api("Items/GetById", id))["value"]);

            // A second delete answers false, and GetById then answers null, because deleted items
            // are hidden.
            Assert.True((bool)await Delete("Items", id));
            Assert.False((bool)await Delete("Items", id));
            Assert.Equal(JTokenType.Null, (await Api("Items/GetById", id)).Type);
        }

        [Fact]
        public async Task ContentRecordsCarryTheirItemsAndReachTheCorporateSite()
        {
            var section = await AddSection("Records");
            // Two values for the same field. The reply's value is the record's Url.
            var added = await Api("DataCarrier/Add", new { SectionId = section.Section, Title = "Launch", Url = "launch", IsActive = 1,
                Items = new[] { new { SectionTypeItemId = section.Field, Value = "Egypt" }, new { SectionTypeItemId = section.Field, Value = "old" } } });
            var id = (int)added["id"];
            Assert.Equal("launch", (string)added["value"]);
            // AddItems takes a bare array of item rows.
            Assert.True(await Is("DataCarrier/AddItems", new[] { new { SectionDataCarrierId = id, SectionTypeItemId = section.Field, Value = "Oman" } }));

            var items = (await Api("DataCarrier/GetById", new { Id = id }))["items"];
            // Removes the second stored value, "old", by its id.
            Assert.True(await Is("DataCarrier/RemoveItemList", new { Items = new[] { (int)items[1]["id"] } }, "DELETE"));
            // Update changes only the listed item, from Egypt to Kuwait, and leaves the value
            // added through AddItems, Oman, in place.
            Assert.True(await Is("DataCarrier/Update", new { Id = id, SectionId = section.Section, Title = "Launch day", Url = "launch", IsActive = 1,
                Items = new[] { new { Id = (int)items[0]["id"], Value = "Kuwait" } } }, "PUT"));
            var record = await Api("DataCarrier/GetById", new { Id = id });
            Assert.Equal("Launch day", (string)record["title"]);
            Assert.Equal(new[] { "Kuwait", "Oman" }, record["items"].Select(i => (string)i["value"]));
            Assert.Equal("Records field", (string)(await Api("DataCarrier/GetSectionById", new { Id = section.Section }))["sectionType"]["sectionTypeItems"][0]["name"]);
            Assert.Equal("Records field", (string)(await Api("DataCarrier/GetSectionTypeItemById", new { Id = section.Field }))["name"]);

            // The environment still names this class's database, so the corporate program reads what was written here.
            using (var corporate = new WebApplicationFactory<Corporate.Program>())
            {
                // The corporate page is found by its lowercased Url and by the language Code. It
                // lists only active records.
                Func<Task<JToken>> page = () => _api.Send(HttpMethod.Post, "api/Home/Pages", new { Url = "records", Language = "Records" }, corporate.CreateClient());
                Assert.Equal("Launch day", (string)(await page())["sections"][0]["sectionDataCarriers"][0]["title"]);
                // Setting IsActive to 0 empties the record list that the corporate site shows.
                Assert.True(await Is("DataCarrier/Toggle", new { Id = id, IsActive = 0 }));
                Assert.Empty((await page())["sections"][0]["sectionDataCarriers"]);
            }
            Assert.True((bool)await Delete("DataCarrier", id));
            // After deletion, IsExist answers false.
            Assert.False(await Is("DataCarrier/IsExist", new { Id = id }));
        }

        [Fact]
        public async Task JobsArePagedSortedReorderedAndRecovered()
        {
            foreach (var title in new[] { "Job B", "Job C", "Job A" })
            {
                // Job C expired two days ago, and the other two expire in nine days.
                Assert.True(await Is("Job/Add", new { Title = title, Description = "d", ExpiryDate = DateTime.Today.AddDays(title == "Job C" ? -2 : 9) }));
            }
            // Sorted "Title DESC", the three jobs read C, B, A. Skipping one and taking two leaves
            // B and A.
            var page = await Api("Job/GetJobs", new { Jobname = "jOB ", jtStartIndex = 1, jtPageSize = 2, jtSorting = "Title DESC" });
            Assert.Equal(new[] { "Job B", "Job A" }, page.Select(j => (string)j["title"]));
            // Only Job C is expired. The title prefix filters out expired jobs left by other
            // tests.
            Assert.Equal(new[] { "Job C" }, (await Api("Job/GetListOfExpJob")).Select(j => (string)j["title"]).Where(t => t.StartsWith("Job ")));

            var id = await IdOf("Job/GetListOfJob", "title", "Job A");
            Assert.True(await Is("Job/Edit", new { Id = id, Title = "Job A1", Description = "d", ExpiryDate = DateTime.Today.AddDays(3) }, "PUT"));
            Assert.Equal("Job A1", (string)(await Api("Job/GetById", id))["title"]);
            // UpdateJobOrderBySort rewrites every job's Order from the given sort, after which the
            // plain list reads in ordinal title order.
            Assert.True(await Is("Job/UpdateJobOrderBySort", new { SortType = "Title ASC" }, "DELETE"));
            var titles = (await Api("Job/GetListOfJob")).Select(j => (string)j["title"]).ToList();
            Assert.Equal(titles.OrderBy(t => t, StringComparer.Ordinal), titles);

            // A deleted job leaves the list. RecoverJob brings it back once and answers false when
            // asked a second time.
            Assert.True((bool)await Delete("Job", id));
            Assert.DoesNotContain("Job A1", (await Api("Job/GetListOfJob")).Select(j => (string)j["title"]));
            Assert.True(await Is("Job/RecoverJob", new { Id = id }));
            Assert.False(await Is("Job/RecoverJob", new { Id = id }));
            Assert.Contains("Job A1", (await Api("Job/GetListOfJob")).Select(j => (string)j["title"]));
        }

        [Fact]
        public async Task LanguagesInUseAreListedOnce()
        {
            // One language gets two pages and the other gets none.
            var used = await AddLanguage("lu");
            var unused = await AddLanguage("ln");
            await AddPage("Lang page one", used);
            await AddPage("Lang page two", used);
            // Each language that some page uses is listed exactly once, and unused languages are
            // left out.
            var distinct = (await Api("Language/GetListOfLanguageDistinct")).Select(l => (int)l["id"]).ToList();
            Assert.Single(distinct, used);
            Assert.DoesNotContain(unused, distinct);

            Assert.True(await Is("Language/Edit", new { Id = unused, Name = "Unused", Code = "ln" }, "PUT"));
            Assert.Equal("Unused", (string)(await Api("Language/GetById", new { Id = unused }))["name"]);
            // Deleting a language answers its name.
            Assert.Equal("Unused", (string)await Delete("Language", unused));
            Assert.False(await Is("Language/IsExist", new { Id = unused }));
        }

        [Fact]
        public async Task MediaAreFoundByFileNameAndType()
        {
            // MediaTypeId 1 is the seeded Image type.
            var medium = await Api("Media/Add", new { FileName = "logo.png", Path = "/m/logo.png", MediaTypeId = 1 });
            var image = await Api("Media/GetImageMediaType");
            Assert.Equal("Image", (string)image["name"]);
            Assert.True(await Is("Media/IsExistMediaType", new { Id = (int)image["id"] }));
            // Id 99 is not the seeded type, so the check answers false.
            Assert.False(await Is("Media/IsExistMediaType", new { Id = 99 }));

            var edited = await Api("Media/Edit", new { Id = (int)medium["id"], FileName = "logo2.png", Path = "/m/logo2.png", MediaTypeId = 1 }, "PUT");
            Assert.Equal("/m/logo2.png", (string)edited["path"]);
            // Lookup by file name matches the current name only. The old name answers null.
            Assert.Equal((int)medium["id"], (int)(await Api("Media/GetByFilename", new { Value = "logo2.png" }))["id"]);
            Assert.Equal(JTokenType.Null, (await Api("Media/GetByFilename", new { Value = "logo.png" })).Type);
            // Editing an unknown id answers null.
            Assert.Equal(JTokenType.Null, (await Api("Media/Edit", new { Id = 999, FileName = "x" }, "PUT")).Type);
            Assert.True(await Is("Media/IsExist", new { Id = (int)medium["id"] }));
            // Add and Edit both fail with 500 when the body is empty.
            Assert.Equal(500, await _api.StatusOf("POST", "api/Media/Add"));
            Assert.Equal(500, await _api.StatusOf("PUT", "api/Media/Edit"));
        }

        [Fact]
        public async Task MenusAreUniquePerLanguageAndLocationAndTitle()
        {
            var language = await AddLanguage("mn");
            // MenuIsVaild answers true while the language has no live menu at that location.
            Assert.True(await Is("Menu/MenuIsVaild", new { LanguageId = language, Location = "top" }));
            Assert.True(await Is("Menu/Add", new { Title = "Top menu", LanguageId = language, Location = "top" }));
            Assert.True(await Is("Menu/Add", new { Title = "Side menu", LanguageId = language, Location = "side" }));
            var id = await IdOf("Menu/GetListOfMenu", "title", "Top menu");
            Assert.False(await Is("Menu/MenuIsVaild", new { LanguageId = language, Location = "top" }));
            Assert.True(await Is("Menu/MenuTitleIsExist", new { Value = "Side menu" }));
            // The ForEdit check skips the menu's own row, so its own title counts as free while
            // another menu's title counts as taken.
            Assert.False(await Is("Menu/MenuTitleIsExistForEdit", new { Id = id, Value = "Top menu" }));
            Assert.True(await Is("Menu/MenuTitleIsExistForEdit", new { Id = id, Value = "Side menu" }));

            Assert.True(await Is("Menu/Edit", new { Id = id, Title = "Header", LanguageId = language, Location = "top" }, "PUT"));
            Assert.Equal("Header", (string)(await Api("Menu/GetById", new { Id = id }))["title"]);
            Assert.True((bool)await Delete("Menu", id));
            Assert.False(await Is("Menu/IsExist", new { Id = id }));
            // Once the menu is deleted, its location is free again.
            Assert.True(await Is("Menu/MenuIsVaild", new { LanguageId = language, Location = "top" }));
        }

        [Fact]
        public async Task MenuItemsAreOfferedTheMenuLanguagePagesAndReordered()
        {
            var language = await AddLanguage("mi");
            var page = await AddPage("Menu page", language);
            // A page in another language must not be offered for this menu.
            await AddPage("Other language page", await AddLanguage("mo"));
            await Api("Menu/Add", new { Title = "Items menu", LanguageId = language, Location = "top" });
            var menu = await IdOf("Menu/GetListOfMenu", "title", "Items menu");
            // MenuItems/Add answers the new item's title. An item links either to a page or to a
            // Url.
            Assert.Equal("First", (string)await Api("MenuItems/Add", new { MenuId = menu, Title = "First", PageId = page }));
            Assert.Equal("Second", (string)await Api("MenuItems/Add", new { MenuId = menu, Title = "Second", Url = "/second" }));

            var all = await Api("MenuItems/GetAllPages", new { Id = menu });
            Assert.Equal(new[] { "Menu page" }, all["pages"].Select(p => (string)p["name"]));
            var ids = all["menuItems"].Select(i => (int)i["id"]).ToArray();
            // UpdateOrder answers the menu title. Reversing the ids reverses the listed order.
            Assert.Equal("Items menu", (string)await Api("MenuItems/UpdateOrder", new { MenuId = menu, Items = ids.Reverse() }, "PUT"));
            Assert.Equal(new[] { "Second", "First" }, (await Api("MenuItems/GetAllPages", new { Id = menu }))["menuItems"].Select(i => (string)i["title"]));

            Assert.Equal("Second item", (string)await Api("MenuItems/Edit", new { Id = ids[1], Title = "Second item", Url = "/2" }, "PUT"));
            Assert.Equal("/2", (string)(await Api("MenuItems/GetById", new { Id = ids[1] }))["url"]);
            Assert.Equal("Second item", (string)await Delete("MenuItems", ids[1]));
            // Deleting the same item again answers an empty string.
            Assert.Equal("", (string)await Delete("MenuItems", ids[1]));
        }

        [Fact]
        public async Task PagesAreFilteredSortedPagedAndReordered()
        {
            var language = await AddLanguage("pg");
            // The pages are added out of name order, and a fourth page in another language shares
            // a name.
            var ids = new[] { await AddPage("Pg b", language), await AddPage("Pg a", language), await AddPage("Pg c", language) };
            await AddPage("Pg a", await AddLanguage("pz"));
            Func<object, Task<string[]>> names = async body => (await Api("Pages/GetPages", body)).Select(p => (string)p["name"]).ToArray();

            // The filter "pG" ignores case. Name DESC gives c, b, a, and a page of two gives c, b.
            Assert.Equal(new[] { "Pg c", "Pg b" }, await names(new { LangId = language, Pagename = "pG", jtStartIndex = 0, jtPageSize = 2, jtSorting = "Name DESC" }));
            // Skipping two rows of the ascending list a, b, c leaves only c.
            Assert.Equal(new[] { "Pg c" }, await names(new { LangId = language, Pagename = "Pg", jtStartIndex = 2, jtPageSize = 2, jtSorting = "Name ASC" }));
            // LangId 0 spans all languages, so all four pages match "Pg ".
            Assert.Equal(4, (await names(new { LangId = 0, Pagename = "Pg ", jtStartIndex = 0, jtPageSize = 10 })).Length);
            // The distinct list collapses the two pages named "Pg a" into one.
            Assert.Single(await Api("Pages/GetListOfDistinctPages"), p => (string)p["name"] == "Pg a");

            // ids holds b, a, c. Reversed, they set Order so that ascending Order reads c, a, b.
            Assert.True(await Is("Pages/UpdateOrder", new { Items = ids.Reverse() }, "PUT"));
            Assert.Equal(new[] { "Pg c", "Pg a", "Pg b" }, await names(new { LangId = language, Pagename = "Pg", jtStartIndex = 0, jtPageSize = 9, jtSorting = "Order ASC" }));
            Assert.True(await Is("Pages/Edit", new { Id = ids[0], Name = "Pg b2", Title = "t", Url = "pg-b", LanguageId = language }, "PUT"));
            Assert.Equal("Pg b2", (string)(await Api("Pages/GetById", new { Id = ids[0] }))["name"]);
            Assert.Equal("Pg b2", (string)await Delete("Pages", ids[0]));
            Assert.Equal("", (string)await Delete("Pages", ids[0]));
            Assert.DoesNotContain(ids[0], (await Api("Pages/AllPage")).Select(p => (int)p["id"]));
            // Each of these actions fails with 500 when the body is empty.
            Assert.Equal(500, await _api.StatusOf("POST", "api/Pages/Add"));
            Assert.Equal(500, await _api.StatusOf("PUT", "api/Pages/Edit"));
            Assert.Equal(500, await _api.StatusOf("PUT", "api/Pages/UpdateOrder"));
            Assert.Equal(500, await _api.StatusOf("POST", "api/Pages/IsExist"));
            Assert.Equal(500, await _api.StatusOf("POST", "api/Pages/GetById"));
        }

        [Fact]
        public async Task PreviewLaysTheModelOverThePageAndStoresNothing()
        {
            var section = await AddSection("Preview");
            var record = await AddRecord(section.Section, section.Field, "Stored", "v");
            // With objectPar "Page", the JSON is laid over the stored page and the whole page is
            // answered.
            var page = await Api("Pages/Preview", new { PageId = section.Page, objectPar = "Page",
                previewModelstring = "{\"Name\":\"Preview\",\"Title\":\"Draft title\",\"Url\":\"preview\",\"LanguageId\":1}" });
            Assert.Equal("Draft title", (string)page["title"]);
            // A record JSON with a stored Id replaces that record in the preview.
            var replaced = await Api("Pages/Preview", new { PageId = section.Page, objectPar = "SectionDataCarrier",
                previewModelstring = "{\"Id\":" + record + ",\"SectionId\":" + section.Section + ",\"Title\":\"Changed\",\"IsActive\":1}" });
            Assert.Equal("Changed", (string)replaced["sections"][0]["sectionDataCarriers"][0]["title"]);
            // An Id of 0 adds the record after the stored ones.
            var added = await Api("Pages/Preview", new { PageId = section.Page, objectPar = "SectionDataCarrier",
                previewModelstring = "{\"Id\":0,\"SectionId\":" + section.Section + ",\"Title\":\"New\",\"IsActive\":1}" });
            Assert.Equal(new[] { "Stored", "New" }, added["sections"][0]["sectionDataCarriers"].Select(r => (string)r["title"]));

            // The stored page, record and section are unchanged afterwards.
            Assert.Equal("Preview", (string)(await Api("Pages/GetById", new { Id = section.Page }))["title"]);
            Assert.Equal("Stored", (string)(await Api("DataCarrier/GetById", new { Id = record }))["title"]);
            Assert.Single((await Api("Section/GetById", new { Id = section.Section }))["sectionDataCarriers"]);
        }

        [Fact]
        public async Task DeletedPagesSectionsAndRecordsAreHiddenUntilRecovered()
        {
            var section = await AddSection("Recover");
            var record = await AddRecord(section.Section, section.Field, "Recover me", "v");
            await Delete("Pages", section.Page);
            // Section/DeleteSection takes a section id, while Section/Delete takes a record id.
            await Delete("Section", section.Section, "DeleteSection");
            await Delete("Section", record);
            Assert.False(await Is("Pages/IsExist", new { Id = section.Page }));
            Assert.Contains(section.Page, (await Api("RecoverManager/GetDeletedPages")).Select(p => (int)p["id"]));
            Assert.Contains(section.Section, (await Api("RecoverManager/GetDeletedSections")).Select(s => (int)s["id"]));
            Assert.Contains(record, (await Api("RecoverManager/GetDeletedItems")).Select(r => (int)r["id"]));

            // Each Recover route answers true once, and false when there is nothing left to
            // recover.
            Assert.True(await Is("RecoverManager/RecoverPage", new { Id = section.Page }, "PUT"));
            Assert.True(await Is("RecoverManager/RecoverSections", new { Id = section.Section }, "PUT"));
            Assert.True(await Is("RecoverManager/RecoverItems", new { Id = record }, "PUT"));
            Assert.False(await Is("RecoverManager/RecoverItems", new { Id = record }, "PUT"));
            Assert.True(await Is("Pages/IsExist", new { Id = section.Page }));
            Assert.True(await Is("DataCarrier/IsExist", new { Id = record }));
        }

        [Fact]
        public async Task RoleNamesAreCheckedAndRolesDeletedByName()
        {
            Assert.True(await Is("RoleManager/Add", new { Name = "Writer" }));
            Assert.True(await Is("RoleManager/Add", new { Name = "Checker" }));
            var id = await IdOf("RoleManager/GetRoles", "name", "Writer");
            // The ForEdit check ignores the role's own row.
            Assert.True(await Is("RoleManager/RoleNameIsExist", new { Value = "Checker" }));
            Assert.False(await Is("RoleManager/RoleNameIsExistForEdit", new { Id = id, Value = "Writer" }));
            Assert.True(await Is("RoleManager/RoleNameIsExistForEdit", new { Id = id, Value = "Checker" }));
            Assert.True(await Is("RoleManager/Edit", new { Id = id, Name = "Author" }, "PUT"));
            Assert.Equal("Author", (string)(await Api("RoleManager/GetById", new { Id = id }))["name"]);
            Assert.Equal("Author", (string)await Delete("RoleManager", id));
            // A deleted role's name is free again.
            Assert.False(await Is("RoleManager/RoleNameIsExist", new { Value = "Author" }));
        }

        [Fact]
        public async Task ARoleFlagDecidesItsPermission()
        {
            var page = await AddPage("Guarded", await AddLanguage("rp"));
            var role = await AddRole("Flagged");
            // In non-edit mode, every page gets a blank row with all flags 0.
            var blank = (await Api("RolePermessionManager/GetRolePermessions", new { Id = role, IsEditMode = false }))["rolePermessions"];
            Assert.Contains(page, blank.Select(r => (int)r["pageId"]));
            Assert.All(blank, r => Assert.Equal(0, (int)r["canView"]));

            Assert.True(await Is("RolePermessionManager/Add", new { RoleId = role, RolePermessions = new[] { new { PageId = page, CanView = 1, CanEdit = 0 } } }));
            // The Permession number follows PermessionsEnum order: 0 is CanView and 3 is CandEdit.
            Func<int, Task<bool>> check = async flag => await Is("RolePermessionManager/CheckRolePermession", new { PageIdPar = page, Permession = flag, RoleId = role });
            Assert.True(await check(0));
            Assert.False(await check(3));
            // Edit replaces the role's flags for the page, so the earlier answers swap.
            Assert.True(await Is("RolePermessionManager/Edit", new { RoleId = role, RolePermessions = new[] { new { PageId = page, CanView = 0, CanEdit = 1 } } }, "PUT"));
            Assert.False(await check(0));
            Assert.True(await check(3));
            // In edit mode only the stored rows come back.
            Assert.Single((await Api("RolePermessionManager/GetRolePermessions", new { Id = role, IsEditMode = true }))["rolePermessions"]);
            // GetPagesWithPermessions attaches each page's rows for the given role.
            var pages = await Api("Pages/GetPagesWithPermessions", new { Id = role, IsEditMode = true });
            Assert.Equal(1, (int)pages.Single(p => (int)p["id"] == page)["rolePermessions"][0]["canEdit"]);
        }

        [Fact]
        public async Task SearchAndReplaceChangesLiveItemValues()
        {
            var section = await AddSection("Replace");
            var record = await AddRecord(section.Section, section.Field, "Replace me", "Old brand news");
            // Replaces the text inside item values and answers whether anything changed. A second
            // run finds nothing and answers false.
            Assert.True(await Is("SearchReplace/SearchAndReplace", new { SearchText = "Old brand", ReplaceText = "New brand" }));
            Assert.Equal("New brand news", (string)(await Api("DataCarrier/GetById", new { Id = record }))["items"][0]["value"]);
            Assert.False(await Is("SearchReplace/SearchAndReplace", new { SearchText = "Old brand", ReplaceText = "x" }));
        }

        [Fact]
        public async Task SectionsAreAddedEditedReorderedAndDeleted()
        {
            var section = await AddSection("Sec one");
            var type = (int)(await Api("Section/GetById", new { Id = section.Section }))["sectionTypeId"];
            await Api("Section/Add", new { Name = "Sec two", PageId = section.Page, SectionTypeId = type });
            var second = await IdOf("Section/GelAll", "name", "Sec two");
            // UpdateSectionOrder numbers the sections from 1 in the order given.
            Assert.True(await Is("Section/UpdateSectionOrder", new { Items = new[] { second, section.Section } }));
            Assert.Equal(1, (int)(await Api("Section/GetById", new { Id = second }))["order"]);
            Assert.Equal(2, (int)(await Api("Section/GetById", new { Id = section.Section }))["order"]);
            Assert.True(await Is("Section/Edit", new { Id = second, Name = "Sec 2", PageId = section.Page, SectionTypeId = type }, "PUT"));
            Assert.True(await Is("Section/IsExist", new { Id = second }));
            // The first delete answers true, and a second delete answers false.
            Assert.True((bool)await Delete("Section", second, "DeleteSection"));
            Assert.False((bool)await Delete("Section", second, "DeleteSection"));
            Assert.DoesNotContain("Sec 2", (await Api("Section/GelAll")).Select(s => (string)s["name"]));
        }

        [Fact]
        public async Task SectionTypesListTheirLiveFields()
        {
            // Each group comes back as a text and value pair, in seeded order.
            Assert.Equal(new[] { "Text:1", "Media:2" }, (await Api("SectionType/GetDataGrpouList")).Select(g => (string)g["text"] + ":" + (string)g["value"]));
            var section = await AddSection("Types");
            var type = (int)(await Api("DataCarrier/GetSectionById", new { Id = section.Section }))["sectionTypeId"];
            var dataType = (int)(await Api("SectionTypeItem/GetById", new { Id = section.Field }))["dataTypeId"];
            await Api("SectionTypeItem/Add", new { Name = "Types extra", SectionTypeId = type, DataTypeId = dataType });
            // After the original field is deleted, GetById lists only the live field.
            await Delete("SectionTypeItem", section.Field);
            Assert.Equal(new[] { "Types extra" }, (await Api("SectionType/GetById", new { Id = type }))["sectionTypeItems"].Select(i => (string)i["name"]));

            // Edit answers the renamed type, or null for an unknown id.
            Assert.Equal("Renamed", (string)(await Api("SectionType/Edit", new { Id = type, Name = "Renamed" }, "PUT"))["name"]);
            Assert.Equal(JTokenType.Null, (await Api("SectionType/Edit", new { Id = 999, Name = "x" }, "PUT")).Type);
            Assert.Contains("Renamed", (await Api("SectionType/GetSectionTypes")).Select(t => (string)t["name"]));
            Assert.Equal("Renamed", (string)await Delete("SectionType", type));
            Assert.False(await Is("SectionType/IsExist", new { Id = type }));
        }

        [Fact]
        public async Task SectionTypeFieldsAreEditedAndDeleted()
        {
            var section = await AddSection("Fields");
            var field = await Api("SectionTypeItem/GetById", new { Id = section.Field });
            // Edit takes the full field, including its section type and data type.
            Assert.True(await Is("SectionTypeItem/Edit", new { Id = section.Field, Name = "Fields renamed", SectionTypeId = (int)field["sectionTypeId"], DataTypeId = (int)field["dataTypeId"] }, "PUT"));
            Assert.Equal("Fields renamed", (string)(await Api("SectionTypeItem/GetById", new { Id = section.Field }))["name"]);
            // The first delete answers true, and a second delete answers false.
            Assert.True((bool)await Delete("SectionTypeItem", section.Field));
            Assert.False((bool)await Delete("SectionTypeItem", section.Field));
            Assert.False(await Is("SectionTypeItem/IsExist", new { Id = section.Field }));
            Assert.DoesNotContain("Fields renamed", (await Api("SectionTypeItem/GelAll")).Select(i => (string)i["name"]));
        }

        [Fact]
        public async Task UsersKeepUniqueNamesAndEmails()
        {
            var role = await AddRole("Users");
            await Api("UserManager/Add", new { UserName = "nour", Email = "nour@test", Password = "pw", RoleId = role });
            await Api("UserManager/Add", new { UserName = "adam", Email = "adam@test", Password = "pw", RoleId = role });
            var id = await IdOf("UserManager/GetUsers", "userName", "nour");
            Assert.True(await Is("UserManager/UserNameIsExist", new { Value = "adam" }));
            Assert.False(await Is("UserManager/EmailIsExist", new { Value = "none@test" }));
            // UserNameIsExistEdit finds another user's name, while EmailIsExistEdit ignores the
            // user's own email.
            Assert.True(await Is("UserManager/UserNameIsExistEdit", new { Id = id, Value = "adam" }));
            Assert.False(await Is("UserManager/EmailIsExistEdit", new { Id = id, Value = "nour@test" }));

            // An empty Password on Edit keeps the stored one, which GetById returns exactly as it
            // was given.
            Assert.True(await Is("UserManager/Edit", new { Id = id, UserName = "nour2", Email = "nour@test", Password = "", RoleId = role }, "PUT"));
            Assert.Equal("pw", (string)(await Api("UserManager/GetById", new { Id = id }))["password"]);
            // EditProfile changes email and password. Sign-in with the new name and password then
            // returns the new email.
            Assert.True(await Is("UserManager/EditProfile", new { Id = id, Email = "n@test", Password = "pw2" }, "PUT"));
            Assert.Equal("n@test", (string)(await Api("Account/AuthenticateUser", new { Username = "nour2", Password = "pw2" }))["email"]);
            Assert.Equal("nour2", (string)await Delete("UserManager", id));
            Assert.Equal("", (string)await Delete("UserManager", id));
        }

        [Fact]
        public async Task UserPermissionsAreKeptPerPage()
        {
            var page = await AddPage("User guarded", await AddLanguage("up"));
            await Api("UserManager/Add", new { UserName = "guarded", Email = "g@test", Password = "pw", RoleId = await AddRole("Guarded") });
            var user = await IdOf("UserManager/GetUsers", "userName", "guarded");
            // There is no row yet for this user and page.
            Assert.False(await Is("UserPermession/CheckPageExistsForCurrentUser", new { PageId = page, UserId = user }));
            Assert.True(await Is("UserPermession/Add", new { UserId = user, UserPermessions = new[] { new { PageId = page, CanView = 1, CanDelete = 0 } } }));
            Assert.True(await Is("UserPermession/CheckPageExistsForCurrentUser", new { PageId = page, UserId = user }));
            // Permession 2 is CandDelete, which is still 0 here.
            Assert.False(await Is("UserPermession/CheckUserPermession", new { PageId = page, Permession = 2, UserId = user }));
            Assert.True(await Is("UserPermession/Edit", new { UserId = user, UserPermessions = new[] { new { PageId = page, CanView = 1, CanDelete = 1 } } }, "PUT"));
            Assert.True(await Is("UserPermession/CheckUserPermession", new { PageId = page, Permession = 2, UserId = user }));
            var pages = await Api("Pages/GetPagesWithUserPermession", new { Id = user, IsEditMode = true });
            // The page carries exactly one row for this user, now with CanDelete set to 1.
            Assert.Equal(1, (int)Assert.Single(pages.Single(p => (int)p["id"] == page)["userPermessions"])["canDelete"]);
        }

        [Fact]
        public async Task ValuesAnswer()
        {
            // The GET values route answers two fixed strings.
            Assert.Equal(new[] { "value1", "value2" }, (await Api("values", null, "GET")).Select(v => (string)v));
        }
    }
}
