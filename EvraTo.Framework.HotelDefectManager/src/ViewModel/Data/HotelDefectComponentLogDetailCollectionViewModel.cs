/*
 * Supplies a scrolling list of audit log entries for a single component, fetched page by page from
 * the vessel PMS data service. The base scroll collection asks GetItems for each page, and the
 * override sends the stored component identifier along with the paging data, then wraps each
 * returned PPMAuditLogDetail in a PPMAuditLogDetailViewModel. A blank identifier, a cancelled call
 * or a response without results yields an empty page instead of an error. The parameterless
 * constructor serves the designer and fills four sample rows only when design mode is detected.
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

    #region Declaration 

    /// <summary>
    /// Represents a collection of PPM Component Log Detail.
    /// </summary>
    public class HotelDefectComponentLogDetailCollectionViewModel : BaseScrollCollection<PPMAuditLogDetailViewModel>
    {
        /// <summary>
        /// Set once by the constructor and read on every page fetch; it has no setter, so code
        /// outside this class cannot change which component's log is loaded.
        /// </summary>
        private string _componentId;

        #endregion Declaration

        #region Constructor

        /// <summary>
        /// Creates an instance of <see cref="HotelDefectComponentLogDetailCollectionViewModel"/> class.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        /// <param name="componentId">Specifies the component identifier.</param>
        public HotelDefectComponentLogDetailCollectionViewModel(INavigationContext navigationContext, string componentId)
          : base(navigationContext, false)
        {
            _componentId = componentId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HotelDefectComponentLogDetailCollectionViewModel"/> class.
        /// </summary>
        public HotelDefectComponentLogDetailCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            // Outside design mode this instance stays empty, and with a null component identifier
            // any fetch returns an empty page.
            if (IsInDesignMode)
            {
                var designContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                // The sample rows are added directly rather than fetched, so the designer shows
                // created and updated events, with and without an old value, without calling any
                // service.
                AddRange(new List<PPMAuditLogDetailViewModel>()
                {
                    new PPMAuditLogDetailViewModel(new PPMAuditLogDetail()
                    {
                        LogDateLocal = DateTime.Now,
                        Event = "Component Created",
                        FieldDescription = "Component Name",
                        NewValue = "Test Component",
                        UserName = "Test User"
                    }, designContext),
                    new PPMAuditLogDetailViewModel(new PPMAuditLogDetail()
                    {
                        LogDateLocal = DateTime.Now,
                        Event = "Component Updated",
                        FieldDescription = "Component Maker",
                        NewValue = "Maker 2",
                        OldValue = "Maker 1",
                        UserName = "Test User"
                    }, designContext),
                    new PPMAuditLogDetailViewModel(new PPMAuditLogDetail()
                    {
                        LogDateLocal = DateTime.Now,
                        Event = "Schedule Task Created",
                        FieldDescription = "Job Mapped",
                        NewValue = "Test RWD job",
                        UserName = "Test User"
                    }, designContext),
                    new PPMAuditLogDetailViewModel(new PPMAuditLogDetail()
                    {
                        LogDateLocal = DateTime.Now,
                        Event = "Schedule Task Updated",
                        FieldDescription = "Responsible Rank - 'Test RWD job'",
                        NewValue = "A/B",
                        OldValue = "Engine Administrator",
                        UserName = "Test User"
                    }, designContext)
                });
            }
        }

        #endregion Constructor

          #region Override

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="token">The token.</param>
        /// <returns>The scroll result of audit log detail view models.</returns>
        protected override async Task<ScrollResult<List<PPMAuditLogDetailViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Stays null when the identifier is blank or the call is cancelled, which sends both
            // cases to the empty result at the end.
            PagedResponse<List<PPMAuditLogDetail>> result = null;
            try
            {
                //calling the api
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    // The paging values from the base class are passed through as given; the
                    // component identifier is the only filter sent with them.
                    result = await VMService.DataService.VesselPMSService.GetComponentAuditLogDetail(
                   new CorePagedRequest<GetComponentAuditLogDetailRequest>(request, new GetComponentAuditLogDetailRequest() { ComponentId = _componentId }),
                   token);
                }

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            //checking if respone is not null and calling the viewModel
            if (result != null && result.Result != null)
            {
                // Each entry is wrapped with this collection's navigation context so every row
                // view model shares it.
                var data = result.Result.Select(x => new PPMAuditLogDetailViewModel(x, NavigationContext)
                ).ToList();
                // The totals, page size and page number are taken from the response, not from the
                // request that was sent.
                return new ScrollResult<List<PPMAuditLogDetailViewModel>>(data, result.TotalPages, result.TotalRecords,
                    result.PageSize, result.PageNumber);
            }
            // Returned for a blank identifier, a cancelled request, or a response whose Result is
            // null.
            return ScrollResult<List<PPMAuditLogDetailViewModel>>.EmptyResult();
        }

        #endregion Override
        
        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
        }
    }
}
