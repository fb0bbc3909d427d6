using DalmeNia.Authorization;
using DalmeNia.Helpers.Enums;
using Microsoft.AspNetCore.Mvc;

namespace DalmeNia.Example.Controllers
{
    public class PagesController : Controller
    {
        [UserPermession(PagesEnum.Dashboard, PermessionsEnum.CanView)]
        public IActionResult Dashboard()
        {
            return Content("Dashboard");
        }

        // The page id comes from the path (/Pages/Edit/5) or the query string (/Pages/Edit?id=5).
        [UserPermession(PermessionsEnum.CandEdit)]
        public IActionResult Edit(int id)
        {
            return Content("Editing page " + id);
        }
    }
}
