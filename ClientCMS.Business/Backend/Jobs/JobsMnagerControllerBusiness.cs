/*
 * Manages job postings with soft delete and a numeric Order. New jobs are placed after the highest
 * live Order, and UpdateJobOrderBySort renumbers all live jobs from 1. GetJobs serves a filtered,
 * sorted page of rows projected to a view model. Delete and RecoverJob flip IsDeleted without
 * touching Order.
 */
using ClientCMS.Data;
using ClientCMS.Data.Models.BackOfficeViewModel;
using ClientCMS.Data.Models.POCO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ClientCMS.Business.Backend.Jobs
{
    public class JobsMnagerControllerBusiness
    {
        private readonly EFGCMSContext _context;

        public JobsMnagerControllerBusiness(EFGCMSContext context)
        {
            _context = context;
        }

        public List<Job> GetListOfJob()
        {
            return _context.Job.Where(j => j.IsDeleted == 0).OrderBy(j => j.Order).ToList();
        }

        public List<JobsViewModelForJT> GetJobs(string name, int start, int size, string sorting)
        {
            IQueryable<Job> jobs = _context.Job.Where(j => j.IsDeleted == 0);
            if (!string.IsNullOrEmpty(name))
            {
                // Both sides are lower-cased, so the title match ignores case.
                jobs = jobs.Where(j => j.Title.ToLower().Contains(name.ToLower()));
            }
            IQueryable<JobsViewModelForJT> projection = jobs.Select(j => new JobsViewModelForJT
            {
                Id = j.Id,
                Title = j.Title,
                ExpiryDate = j.ExpiryDate,
                Order = j.Order
            });
            // Sorting comes before Skip and Take, so the page is cut from the sorted rows; start
            // 20 and size 10 yield rows 21 to 30.
            return JtableSorting.Sort(projection, sorting).Skip(start).Take(size).ToList();
        }

        public List<Job> GetListOfExpJob()
        {
            // Expired means an ExpiryDate before local midnight today, the same rule the HR
            // dashboard count uses.
            DateTime today = DateTime.Today;
            return _context.Job.Where(j => j.IsDeleted == 0 && j.ExpiryDate < today).OrderBy(j => j.Order).ToList();
        }

        public bool Add(JobViewModel jobViewModel)
        {
            // The int? cast makes Max return null on an empty set instead of throwing, so the
            // first job gets Order 1. With live orders 1, 2 and 5 the new job gets 6; the orders
            // of deleted jobs are not counted.
            int lastOrder = _context.Job.Where(j => j.IsDeleted == 0).Select(j => (int?)j.Order).Max() ?? 0;
            Job job = new Job
            {
                Title = jobViewModel.Title,
                Description = jobViewModel.Description,
                ExpiryDate = jobViewModel.ExpiryDate,
                Order = lastOrder + 1,
                IsDeleted = 0
            };
            _context.Job.Add(job);
            _context.SaveChanges();
            return true;
        }

        public JobViewModel GetById(int id)
        {
            // The projection runs in the query, so only these four fields are read; returns null
            // when the job is missing or deleted.
            return _context.Job.Where(j => j.Id == id && j.IsDeleted == 0).Select(j => new JobViewModel
            {
                Id = j.Id,
                Title = j.Title,
                Description = j.Description,
                ExpiryDate = j.ExpiryDate
            }).FirstOrDefault();
        }

        public bool Update(JobViewModel jobViewModel)
        {
            Job job = _context.Job.FirstOrDefault(j => j.Id == jobViewModel.Id && j.IsDeleted == 0);
            if (job == null)
            {
                return false;
            }
            // Order and IsDeleted are left as they are.
            job.Title = jobViewModel.Title;
            job.Description = jobViewModel.Description;
            job.ExpiryDate = jobViewModel.ExpiryDate;
            _context.SaveChanges();
            return true;
        }

        public bool Delete(int id)
        {
            Job job = _context.Job.FirstOrDefault(j => j.Id == id && j.IsDeleted == 0);
            if (job == null)
            {
                return false;
            }
            job.IsDeleted = 1;
            _context.SaveChanges();
            return true;
        }

        public bool RecoverJob(int id)
        {
            // Matches only deleted jobs, so a live or unknown id returns false; the job comes back
            // with its old Order.
            Job job = _context.Job.FirstOrDefault(j => j.Id == id && j.IsDeleted == 1);
            if (job == null)
            {
                return false;
            }
            job.IsDeleted = 0;
            _context.SaveChanges();
            return true;
        }

        public bool UpdateJobOrderBySort(string sortType)
        {
            // Ordered by the current Order first, so an empty or unknown sortType keeps the present order.
            IQueryable<Job> jobs = _context.Job.Where(j => j.IsDeleted == 0).OrderBy(j => j.Order);
            List<Job> sorted = JtableSorting.Sort(jobs, sortType).ToList();
            // Renumbers from 1 in sorted order, closing gaps: live orders 2, 5 and 9 become 1, 2
            // and 3.
            for (int i = 0; i < sorted.Count; i++)
            {
                sorted[i].Order = i + 1;
            }
            _context.SaveChanges();
            return true;
        }
    }
}
