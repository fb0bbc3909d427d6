/*
 * Integration tests that run the app in process through the ApiFactory fixture and check its page
 * permission check. The constructor seeds a language, two pages, a role with its permission rows
 * and two users once, then each test signs in through a form post and reads status codes and
 * bodies. The tests cover signed-out redirects, 401 refusals with their message, a user row
 * overriding the role, page ids read from the path or the query, and parallel requests.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using ClientCMS.Data.Models.POCO;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;
using Example = DalmeNia.Example;

namespace ClientCMS.Tests
{
    public class PermessionAttributeTests : IClassFixture<ApiFactory<Example.Program>>
    {
        private readonly ApiFactory<Example.Program> _host;

        public PermessionAttributeTests(ApiFactory<Example.Program> host)
        {
            _host = host;
            // xUnit builds a new instance for each test, so the static flag keeps the rows from
            // being seeded again.
            if (!_seeded)
            {
                _seeded = true;
                var language = new Language { Name = "English", Code = "en" };
                var dashboard = new Page { Name = "Dashboard", Language = language };
                var news = new Page { Name = "News", Language = language };
                var editors = new Role { Name = "Editors" };
                host.Seed(dashboard, news, editors);
                var limited = new User { UserName = "limited", Password = "pw", RoleId = editors.Id };
                // This call reads editors.Id, dashboard.Id and news.Id, so it comes after the
                // first Seed. The user row sets no flags, so it is expected to refuse limited on
                // Dashboard even though the role allows viewing it.
                host.Seed(new RolePermession { RoleId = editors.Id, PageId = dashboard.Id, CanView = 1 },
                    new RolePermession { RoleId = editors.Id, PageId = news.Id, CanEdit = 1 },
                    new User { UserName = "editor", Password = "pw", RoleId = editors.Id },
                    new UserPermession { PageId = dashboard.Id, User = limited });
            }
        }

        // Seeded once for the class: page 1 (PagesEnum.Dashboard) viewable and page 2 editable by the role.
        private static bool _seeded;

        private async Task<HttpClient> SignIn(string userName)
        {
            // Redirects are left unfollowed so that a 302 can be asserted, and the client keeps
            // the sign-in cookie for its later requests.
            var client = _host.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
            var response = await client.PostAsync("Account/Login", new FormUrlEncodedContent(new Dictionary<string, string> { ["username"] = userName, ["password"] = "pw" }));
            Assert.Equal(200, (int)response.StatusCode);
            return client;
        }

        [Fact]
        public async Task SignedOutCallsAreSentToSignIn()
        {
            var response = await _host.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false }).GetAsync("Pages/Dashboard");
            Assert.Equal(302, (int)response.StatusCode);
            Assert.StartsWith("/Account/Login", response.Headers.Location.PathAndQuery);
        }

        [Fact]
        public async Task TheRoleFlagDecidesAndAUserRowOverridesIt()
        {
            var editor = await SignIn("editor");
            Assert.Equal("Dashboard", await (await editor.GetAsync("Pages/Dashboard")).Content.ReadAsStringAsync());
            // The role has only CanView on page 1, so editing it is refused.
            var refused = await editor.GetAsync("Pages/Edit/1");
            Assert.Equal(401, (int)refused.StatusCode);
            Assert.Contains("do not have permission", await refused.Content.ReadAsStringAsync());

            Assert.Equal(401, (int)(await (await SignIn("limited")).GetAsync("Pages/Dashboard")).StatusCode);
        }

        [Fact]
        public async Task ThePageIdIsReadFromThePathOrTheQueryOfEachRequest()
        {
            var editor = await SignIn("editor");
            Assert.Equal(200, (int)(await editor.GetAsync("Pages/Edit/2")).StatusCode);
            Assert.Equal(401, (int)(await editor.GetAsync("Pages/Edit?id=1")).StatusCode);
            Assert.Equal("Editing page 2", await (await editor.GetAsync("Pages/Edit?id=2")).Content.ReadAsStringAsync());
            Assert.Equal(401, (int)(await editor.GetAsync("Pages/Edit/1")).StatusCode);
            // The unrelated query value 2 must not be taken as the page id.
            Assert.Equal(401, (int)(await editor.GetAsync("Pages/Edit/1?x=2")).StatusCode);
            Assert.Equal(401, (int)(await editor.GetAsync("Pages/Edit?id=1&x=2")).StatusCode);
        }

        [Fact]
        public async Task ConcurrentRequestsAreEachCheckedForTheirOwnPage()
        {
            var editor = await SignIn("editor");
            // The requests alternate between pages: i=0 asks for Edit/1 and expects 401, while i=1
            // asks for Edit/2 and expects 200. Task.WhenAll keeps the results in order, so any
            // mixing of page ids between requests shows up as a mismatch.
            var codes = await Task.WhenAll(Enumerable.Range(0, 100).Select(async i => (int)(await editor.GetAsync("Pages/Edit/" + (i % 2 + 1))).StatusCode));
            Assert.Equal(Enumerable.Range(0, 100).Select(i => i % 2 == 0 ? 401 : 200), codes);
        }
    }
}
