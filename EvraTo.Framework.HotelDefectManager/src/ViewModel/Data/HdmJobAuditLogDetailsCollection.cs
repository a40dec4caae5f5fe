/*
 * Loads a job's audit log entries page by page into a scrolling collection. The base scroll
 * collection calls GetItems with a page request. When a job id was supplied, GetItems fetches that
 * page from the vessel PMS data service, wraps each PPMAuditLogDetail in a
 * PPMAuditLogDetailViewModel and returns the rows with the server's paging totals. A blank job id,
 * a cancelled request or an empty response gives an empty result. The parameterless constructor
 * uses a design-time navigation context and, in design mode, fills the collection with four sample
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
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.VesselPMS;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data
{
    public class HdmJobAuditLogDetailsCollection : BaseScrollCollection<PPMAuditLogDetailViewModel>
    {
        /// <summary>
        /// Set only in the constructor, so a different job needs a new collection; if it is null or
        /// whitespace, no page request ever reaches the service.
        /// </summary>
        private string _jobId;

        public HdmJobAuditLogDetailsCollection(INavigationContext navigationContext, string jobId)
            : base(navigationContext, false)
        {
            _jobId = jobId;
        }

        /// <summary>
        /// Design-time constructor: outside design mode it gives an empty collection with no job
        /// id, so GetItems never calls the service.
        /// </summary>
        public HdmJobAuditLogDetailsCollection()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            if (IsInDesignMode)
            {
                // A separate design context is created for the sample view models rather than
                // reusing the one passed to the base constructor.
                var context = NavigationContext.DesignContext();
                // Four fixed sample rows; the two update entries carry an OldValue so both before
                // and after values show.
                AddRange(new List<PPMAuditLogDetailViewModel>
                {
                    new PPMAuditLogDetailViewModel(new PPMAuditLogDetail()
                    {
                        LogDateLocal = DateTime.Now,
                        Event = "Job Created",
                        FieldDescription = "Job Name",
                        NewValue = "Test Job",
                        UserName = "Test User"
                    }, context),
                    new PPMAuditLogDetailViewModel(new PPMAuditLogDetail()
                    {
                        LogDateLocal = DateTime.Now,
                        Event = "Job Updated",
                        FieldDescription = "Job Interval Type",
                        NewValue = "Calendar",
                        OldValue = "Counter",
                        UserName = "Test User"
                    }, context),
                    new PPMAuditLogDetailViewModel(new PPMAuditLogDetail()
                    {
                        LogDateLocal = DateTime.Now,
                        Event = "Schedule Task Created",
                        FieldDescription = "Job Mapped",
                        NewValue = "Test RWD job",
                        UserName = "Test User"
                    }, context),
                    new PPMAuditLogDetailViewModel(new PPMAuditLogDetail()
                    {
                        LogDateLocal = DateTime.Now,
                        Event = "Schedule Task Updated",
                        FieldDescription = "Responsible Rank - 'Test RWD job'",
                        NewValue = "A/B",
                        OldValue = "Engine Administrator",
                        UserName = "Test User"
                    }, context)
                });
            }
        }

        protected override async Task<ScrollResult<List<PPMAuditLogDetailViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Stays null unless the service call completes, which sends skipped and cancelled
            // loads to the empty result further down.
            PagedResponse<List<PPMAuditLogDetail>> result = null;

            // Only cancellation is caught, so a superseded page load ends quietly with no rows,
            // while any other exception propagates after the finally block.
            try
            {
                if (!string.IsNullOrWhiteSpace(_jobId))
                {
                    // Combines the base page request (page number and size) with the job filter;
                    // the token lets the base class cancel this load.
                    result = await VMService.DataService.VesselPMSService.GetJobAuditLogDetail(new CorePagedRequest<GetJobAuditLogDetailRequest>(request, new GetJobAuditLogDetailRequest()
                    {
                        JobId = _jobId
                    }), token);
                }
            }
            catch (OperationCanceledException)
            {


            }
            finally
            {
                // Runs on every path through the try, including the blank-id and cancelled ones.
                RemoveIsBusy();
            }

            // Both the response and its Result must be non-null; an empty Result list still counts
            // as a success and returns a page with zero rows.
            if (result != null && result.Result != null)
            {
                var data = result.Result.Select(x => new PPMAuditLogDetailViewModel(x, NavigationContext)).ToList();

                // The paging figures are copied from the response as they are; for example, a
                // reply with PageNumber 2, PageSize 20 and TotalRecords 45 is passed on with those
                // same numbers.
                return new ScrollResult<List<PPMAuditLogDetailViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }

            // When no page was returned (blank job id, cancellation or empty response), these four
            // sample rows are added directly to the collection, in design mode only, before the
            // empty result is returned.
            if (IsInDesignMode)
            AddRange(new List<PPMAuditLogDetailViewModel>
                {
                    new PPMAuditLogDetailViewModel(new PPMAuditLogDetail()
                    {
                         LogDateLocal = DateTime.Now,
                        Event = "Job Created",
                        FieldDescription = "Job Name",
                        NewValue = "Test Job",
                        UserName = "Test User"
                    }, NavigationContext),
                    new PPMAuditLogDetailViewModel(new PPMAuditLogDetail()
                    {
                        LogDateLocal = DateTime.Now,
                        Event = "Job Updated",
                        FieldDescription = "Job Interval Type",
                        NewValue = "Calendar",
                        OldValue = "Counter",
                        UserName = "Test User"
                    }, NavigationContext),
                    new PPMAuditLogDetailViewModel(new PPMAuditLogDetail()
                    {
                         LogDateLocal = DateTime.Now,
                        Event = "Schedule Task Created",
                        FieldDescription = "Job Mapped",
                        NewValue = "Test RWD job",
                        UserName = "Test User"
                    }, NavigationContext),
                    new PPMAuditLogDetailViewModel(new PPMAuditLogDetail()
                    {
                         LogDateLocal = DateTime.Now,
                        Event = "Schedule Task Updated",
                        FieldDescription = "Responsible Rank - 'Test RWD job'",
                        NewValue = "A/B",
                        OldValue = "Engine Administrator",
                        UserName = "Test User"
                    }, NavigationContext)
                });

            // Reached when the service was skipped, the load was cancelled or the response held no
            // Result.
            return ScrollResult<List<PPMAuditLogDetailViewModel>>.EmptyResult();
        }
    }
}
