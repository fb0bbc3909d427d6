/*
 * Builds dashboard figures by counting live rows, one set for the admin view and one for jobs.
 */
using System;
using System.Linq;
using ClientCMS.Business.Models.Backend;
using ClientCMS.Data;

namespace ClientCMS.Business.Backend.Home
{
    public class HomeControllerBusiness
    {
        private readonly EFGCMSContext _context;

        public HomeControllerBusiness(EFGCMSContext context)
        {
            _context = context;
        }

        public AdminDashBoardModel GetDashBoardStatics()
        {
            // Each count runs as its own query; ItemsCount counts section data carriers, not Item
            // rows.
            return new AdminDashBoardModel
            {
                PagesCount = _context.Page.Count(p => p.IsDeleted == 0),
                SectionsCount = _context.Section.Count(s => s.IsDeleted == 0),
                ItemsCount = _context.SectionDataCarrier.Count(d => d.IsDeleted == 0),
                UsersCount = _context.User.Count(u => u.IsDeleted == 0)
            };
        }

        public HRDashBoardModel HRDashBoard()
        {
            // Today is local midnight, so a job counts as expired only when its ExpiryDate falls
            // before today; a job dated today at 10:00 is not yet expired.
            DateTime today = DateTime.Today;
            return new HRDashBoardModel
            {
                JobsCount = _context.Job.Count(j => j.IsDeleted == 0),
                ExpiredJobsCount = _context.Job.Count(j => j.IsDeleted == 0 && j.ExpiryDate < today)
            };
        }
    }
}
