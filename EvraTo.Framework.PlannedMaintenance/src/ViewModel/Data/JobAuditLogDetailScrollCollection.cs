/*
 * Pages the audit log entries of one job into a scrolling list. The job id given at construction
 * is the only filter. Each GetItems call sends it, with the requested page, to the vessel PMS
 * service and wraps every returned entry in a PPMAuditLogDetailViewModel. The parameterless
 * constructor serves the designer and, only in design mode, fills the list with four sample
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.VesselPMS;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class JobAuditLogDetailScrollCollection : BaseScrollCollection<PPMAuditLogDetailViewModel>
    {
        #region  Private variable
        private string _jobId;
        #endregion

        #region constructor
        /// <summary>
        /// A null or blank jobId is accepted here, but then every page comes back empty because
        /// GetItems skips the service call.
        /// </summary>
        public JobAuditLogDetailScrollCollection(INavigationContext navigationContext, string jobId) : base(navigationContext)
        {
            _jobId = jobId;
        }
        #endregion

        #region DesignerConstructor
        public JobAuditLogDetailScrollCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                INavigationContext context = NavigationContext.DesignContext();
                // Sample rows are added directly without any service call and are built with the
                // design context rather than a passed-in one.
                AddRange(new List<PPMAuditLogDetailViewModel>()
                    {
                        new PPMAuditLogDetailViewModel(new PPMAuditLogDetail { LogDateLocal = System.DateTime.Now, Event="Job Created", FieldDescription =  "Job Name", NewValue ="Test Job",  UserName="Jane Doe"}, context),
                        new PPMAuditLogDetailViewModel(new PPMAuditLogDetail { LogDateLocal = System.DateTime.Now, Event="Job Updated", FieldDescription =  "Job Interval Type", NewValue ="Calendar", OldValue = "Counter",  UserName="Jane Doe"}, context),
                        new PPMAuditLogDetailViewModel(new PPMAuditLogDetail { LogDateLocal = System.DateTime.Now, Event="Schedule Task Created", FieldDescription =  "Job Mapped", NewValue ="Test RWD job",  UserName="Jane Doe"}, context),
                        new PPMAuditLogDetailViewModel(new PPMAuditLogDetail { LogDateLocal = System.DateTime.Now, Event="Schedule Task Updated", FieldDescription =  "Responsible Rank - 'Test RWD job'", NewValue ="A/B", OldValue = "Engine Administrator", UserName="Jane Doe"}, context)
                    });
            }
        }
        #endregion

        #region Get Items
        /// <summary>
        /// Fetches one page by combining the request paging data with the job id. A cancellation is
        /// swallowed so it yields an empty result instead of an exception; other exceptions
        /// propagate after the finally block runs.
        /// </summary>
        protected override async Task<ScrollResult<List<PPMAuditLogDetailViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Assign var
            PagedResponse<List<PPMAuditLogDetail>> result = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_jobId))
                {
                    result = await VMService.DataService.VesselPMSService.GetJobAuditLogDetail(new CorePagedRequest<GetJobAuditLogDetailRequest>(request, new GetJobAuditLogDetailRequest() { JobId = _jobId }), token);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // Return
            if (result != null && result.Result != null)
            {
                List<PPMAuditLogDetailViewModel> data = result.Result.Select(x => new PPMAuditLogDetailViewModel(x, NavigationContext)).ToList();
                // Page count, record total, page size and page number are copied unchanged from
                // the service response.
                return new ScrollResult<List<PPMAuditLogDetailViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }
            else
            {
                // Reached when no job id was set, when the call was cancelled, or when the service
                // returned no response or a null Result list.
                return ScrollResult<List<PPMAuditLogDetailViewModel>>.EmptyResult();
            }
        }
        #endregion
    }
}
