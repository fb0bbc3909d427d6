/*
 * Manages jobs under api/Job through paged and full listings, GetListOfExpJob, create, read,
 * update, delete, RecoverJob and UpdateJobOrderBySort. Each action builds a
 * JobsMnagerControllerBusiness over the inherited Context and returns its result through Ok. Add,
 * Edit and GetById work with JobViewModel, the two list actions return Job entities, and GetJobs
 * returns JobsViewModelForJT rows. Every catch block rethrows, so exceptions leave the action
 * unchanged.
 */
using ClientCMS.Business.Backend.Jobs;
using ClientCMS.Business.Models.Backend;
using ClientCMS.Data;
using ClientCMS.Data.Models;
using ClientCMS.Data.Models.BackOfficeViewModel;
using ClientCMS.Data.Models.POCO;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;

namespace ClientCMS.BackendCMSHandlerAPI.Controllers
{
    [Produces("application/json")]
    [Route("api/Job")]
    public class JobController : BaseController
    {
        public JobController(EFGCMSContext context) : base(context)
        {
        }

        /// <summary>
        /// This takes no body and returns the List&lt;Job&gt; that the business class produces.
        /// </summary>
        [HttpPost]
        [Route("GetListOfJob")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetListOfJob()
        {
            List<Job> Result = null;
            try
            {
                Result = new JobsMnagerControllerBusiness(Context).GetListOfJob();
            }
            catch (Exception)
            {
                throw;
            }
            return Ok(Result);
        }


        /// <summary>
        /// GetJobs unpacks JobsJTParamter into four positional arguments in the order Jobname,
        /// jtStartIndex, jtPageSize, jtSorting. Reordering them would pass wrong values without a
        /// compile error wherever their types match. For example, a body with Jobname "Dev",
        /// jtStartIndex 20 and jtPageSize 10 forwards "Dev", 20 and 10 unchanged.
        /// </summary>
        [HttpPost]
        [Route("GetJobs")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetJobs([FromBody] JobsJTParamter jobsJTParamter)
        {
            List<JobsViewModelForJT> Result = null;
            try
            {
                Result = new JobsMnagerControllerBusiness(Context).GetJobs
                    (jobsJTParamter.Jobname, jobsJTParamter.jtStartIndex, jobsJTParamter.jtPageSize, jobsJTParamter.jtSorting);
            }
            catch (Exception)
            {
                throw;
            }
            return Ok(Result);
        }

        /// <summary>
        /// This has the same shape as GetListOfJob, with no body and a List&lt;Job&gt; result, but
        /// calls GetListOfExpJob.
        /// </summary>
        [HttpPost]
        [Route("GetListOfExpJob")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetListOfExpJob()
        {
            List<Job> Result = null;
            try
            {
                Result = new JobsMnagerControllerBusiness(Context).GetListOfExpJob();
            }
            catch (Exception)
            {
                throw;
            }
            return Ok(Result);
        }

        /// <summary>
        /// The client posts the JobViewModel shape rather than a Job entity, and receives only a
        /// bool.
        /// </summary>
        [HttpPost]
        [Route("Add")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Add([FromBody] JobViewModel Job)
        {
            bool Result = false;
            try
            {
                Result = new JobsMnagerControllerBusiness(Context).Add(Job);
            }
            catch (Exception)
            {
                throw;
            }
            return Ok(Result);
        }


        /// <summary>
        /// Like Items GetById, the body is a bare JSON number. If it cannot be bound, id stays 0
        /// and is still passed to the business call.
        /// </summary>
        [HttpPost]
        [Route("GetById")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetById([FromBody] int id)
        {
            JobViewModel Result = null;
            try
            {
                Result = new JobsMnagerControllerBusiness(Context).GetById(id);
            }
            catch (Exception)
            {
                throw;
            }
            return Ok(Result);
        }

        /// <summary>
        /// The route is named Edit but calls the business Update method with the posted
        /// JobViewModel.
        /// </summary>
        [HttpPut]
        [Route("Edit")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Edit([FromBody] JobViewModel Job)
        {
            bool Result = false;
            try
            {
                Result = new JobsMnagerControllerBusiness(Context).Update(Job);
            }
            catch (Exception)
            {
                throw;
            }
            return Ok(Result);
        }

        /// <summary>
        /// This is a DELETE with the Id in its JSON body, and only that Id is forwarded.
        /// </summary>
        [HttpDelete]
        [Route("Delete")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Delete([FromBody] BasicParamters basicParamters)
        {
            bool Result = false;
            try
            {
                Result = new JobsMnagerControllerBusiness(Context).Delete(basicParamters.Id);
            }
            catch (Exception)
            {
                throw;
            }
            return Ok(Result);
        }
        /// <summary>
        /// RecoverJob is a POST that forwards only the Id from BasicParamters and returns the
        /// business bool.
        /// </summary>
        [HttpPost]
        [Route("RecoverJob")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult RecoverJob([FromBody] BasicParamters basicParamters)
        {
            bool Result = false;
            try
            {
                Result = new JobsMnagerControllerBusiness(Context).RecoverJob(basicParamters.Id);
            }
            catch (Exception)
            {
                throw;
            }
            return Ok(Result);
        }

        /// <summary>
        /// This action is routed as HTTP DELETE, so clients must use that verb. Only SortType is
        /// read from JobOrderBySortParamters and forwarded.
        /// </summary>
        [HttpDelete]
        [Route("UpdateJobOrderBySort")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult UpdateJobOrderBySort([FromBody] JobOrderBySortParamters jobOrderBySortParamters)
        {
            bool Result = false;
            try
            {
                Result = new JobsMnagerControllerBusiness(Context).UpdateJobOrderBySort(jobOrderBySortParamters.SortType);
            }
            catch (Exception)
            {
                throw;
            }
            return Ok(Result);
        }
    }
}
