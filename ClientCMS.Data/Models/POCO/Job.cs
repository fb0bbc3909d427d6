/*
 * A job posting with an expiry date and a list position in Order. IsDeleted hides it until
 * RecoverJob clears the flag.
 */
using System;

namespace ClientCMS.Data.Models.POCO
{
    public class Job
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public DateTime ExpiryDate { get; set; }
        public int Order { get; set; }
        public int IsDeleted { get; set; }
    }
}
