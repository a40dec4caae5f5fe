/*
 * Supplies the audit trail of one job, page by page, to a scrolling list. The base scroll
 * collection calls GetItems with a paged request. GetItems asks the vessel PMS data service for
 * that page of audit records, filtered by the stored job id, wraps each record in a
 * PPMAuditLogDetailViewModel, and returns the records with the paging totals. The parameterless
 * constructor binds to a design context and, in design mode, fills four sample entries; it leaves
 * the job id null, so any real load returns an empty page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.VesselPMS;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
    /// <summary>
    /// Scroll Collection and Scroll View Model for Planned Maintenance Module
    /// </summary>
    public class JobAuditLogDetailScrollCollection : BaseScrollCollection<PPMAuditLogDetailViewModel>
    {
        #region Constructor
        /// <summary>
        /// Set only by the two-argument constructor; a null or whitespace id means GetItems never
        /// calls the service.
        /// </summary>
        private string _jobId;
        /// <summary>
        /// Constructor to initialise Audit Log Detail scroll Collection
        /// </summary>
        /// <param name="navigationContext">Navigation Context</param>
        /// <param name="jobId">Job Id</param>
        public JobAuditLogDetailScrollCollection(INavigationContext navigationContext, string jobId) : base(navigationContext, false)
        {
            // The id is stored as given and is checked only when a page is requested.
            _jobId = jobId;

        }

        /// <summary>
        /// Constructor to initialise Audit Log Detail scroll Collection
        /// </summary>
        public JobAuditLogDetailScrollCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            if (IsInDesignMode)
            {
                var context = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();

                // Entries are added directly rather than through GetItems, so they appear without
                // any service call.
                AddRange(new List<PPMAuditLogDetailViewModel>()
                {
                    new PPMAuditLogDetailViewModel(new PPMAuditLogDetail()
                    {
                        LogDateLocal = DateTime.Now,
                        Event = "Job Created",
                        FieldDescription = "Job Name",
                        NewValue = "Test Job",
                        UserName = "Jane Doe"
                    }, context),
                    new PPMAuditLogDetailViewModel(new PPMAuditLogDetail()
                    {
                        LogDateLocal = DateTime.Now,
                        Event = "Job Updated",
                        FieldDescription = "Job Interval Type",
                        NewValue = "Calendar",
                        OldValue = "Counter",
                        UserName = "Jane Doe"
                    }, context),
                     new PPMAuditLogDetailViewModel(new PPMAuditLogDetail()
                    {
                        LogDateLocal = DateTime.Now,
                        Event = "Schedule Task Created",
                        FieldDescription = "Job Mapped",
                        NewValue = "Test RWD job",
                        UserName = "Jane Doe"
                    }, context),
                    new PPMAuditLogDetailViewModel(new PPMAuditLogDetail()
                    {
                        LogDateLocal = DateTime.Now,
                        Event = "Schedule Task Updated",
                        FieldDescription = "Responsible Rank - 'Test RWD job'",
                        NewValue = "A/B",
                        OldValue = "Engine Administrator",
                        UserName = "Jane Doe"
                    }, context)
                });
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Get Result Function to get Audit Log Details
        /// </summary>
        /// <param name="request">Paged Request</param>
        /// <param name="token">Cancellation Token</param>
        /// <returns>Scroll Result</returns>
        protected override async System.Threading.Tasks.Task<ScrollResult<List<PPMAuditLogDetailViewModel>>> GetItems(DataServices.Shared.Contracts.PagedRequest request, System.Threading.CancellationToken token)
        {
            DataServices.Shared.PagedResponse<List<PPMAuditLogDetail>> result = null;
            // A cancelled request is swallowed and leaves result null, so a cancelled page ends as
            // an empty result; any other exception still propagates after the finally block.
            try
            {
                // Without a job id, result stays null and the method falls through to the empty
                // result.
                if (!string.IsNullOrWhiteSpace(_jobId))
                {
                    result =  await VMService.DataService.
                        VesselPMSService.GetJobAuditLogDetail(new
                        CorePagedRequest<GetJobAuditLogDetailRequest>(request,
                        new GetJobAuditLogDetailRequest() { JobId = _jobId }), token);
                }
            }
            catch(OperationCanceledException)
            {

            }
            finally
            {
                // Runs on success, cancellation and failure alike, so the busy state is cleared
                // however the request ends.
                RemoveIsBusy();
            }

            // Checks both the response and its Result list, because the response is null after
            // cancellation or when there is no job id.
            if (result?.Result != null)
            {
                var data = result.Result.Select(x
                               => new PPMAuditLogDetailViewModel(x, NavigationContext)).ToList();
                // Paging values are copied from the service response: for example, 3 records on
                // page 3 of 3, with page size 20 and 43 total records, yield 3 view models with
                // those same totals.
                return new ScrollResult<List<PPMAuditLogDetailViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }

            return ScrollResult<List<PPMAuditLogDetailViewModel>>.EmptyResult();
        }
        #endregion
    }
}
