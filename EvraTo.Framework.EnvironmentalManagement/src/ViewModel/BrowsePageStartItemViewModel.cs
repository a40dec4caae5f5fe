/*
 * Loads and shows the detail page for one vessel's environmental logbook entry. Refresh stores the
 * incoming parameter and, when it names a vessel, cancels any earlier load and starts six loaders
 * side by side: voyage, statistics, vessel header, next position, current user and voyage number.
 * Five of them share one cancellation token, and each fills its own bindable property. The stored
 * _parameter is the shared state that every loader and command reads. Each service call that shows
 * progress is wrapped in AddIsBusy and RemoveIsBusy. Cleanup releases the three tab view models
 * and the other child view models.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Attachment;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Logs;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Summary;
using EnvironmentLogbookStatisticResponse = EvraTo.Framework.Common.Model.Marine.VesselDashboard.EnvironmentLogbookStatisticResponse;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel
{
    /// <summary>
    /// Detail view model whose child items are the summary, attachment and logs tabs; all data
    /// loading starts from Refresh.
    /// </summary>
    public class BrowsePageStartItemViewModel : DetailViewModel<VesselDischargeDetailsResponseViewModel>
    {
        #region Variables

        /// <summary>
        /// Filled by GetCurrentUser and read only to decide whether _parameter.IsEditable is
        /// raised.
        /// </summary>
        private User _currentUser;

        /// <summary>
        /// The tab view models are kept in fields so Cleanup can release them after InitialiseItems
        /// has handed them to the tab collection.
        /// </summary>
        private SummaryTabViewModel _summary;
        private AttachmentTabViewModel _attachment;
        private LogsTabViewModel _logs;
        /// <summary>
        /// True only when the position service returned a position; it is false when no position
        /// came back, the call was cancelled or the vessel identifier was blank.
        /// </summary>
        private bool _hasVesselNextPosition;

        public bool HasVesselNextPosition
        {
            get { return _hasVesselNextPosition; }
            set { Set(() => this.HasVesselNextPosition, ref _hasVesselNextPosition, value); }
        }

        /// <summary>
        /// Replaced as a whole list rather than changed in place; it is null, not empty, when the
        /// service returned nothing.
        /// </summary>
        private List<EnvironmentLogbookStatisticResponseViewModel> _eventStatistics;

        public List<EnvironmentLogbookStatisticResponseViewModel> EventStatistics
        {
            get { return _eventStatistics; }
            set { Set(() => this.EventStatistics, ref _eventStatistics, value); }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => this.VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        private VesselPostionViewModel _vesselNextPosition;

        public VesselPostionViewModel VesselNextPosition
        {
            get { return _vesselNextPosition; }
            set { Set(() => this.VesselNextPosition, ref _vesselNextPosition, value); }
        }

        private VesselVoyageResponseViewModel _voyageDetails;
        public VesselVoyageResponseViewModel VoyageDetails
        {
            get { return _voyageDetails; }
            set { Set(() => this.VoyageDetails, ref _voyageDetails, value); }
        }

        private VoyageSearchResponseViewModel _voyageNumberDetails;
        public VoyageSearchResponseViewModel VoyageNumberDetails
        {
            get { return _voyageNumberDetails; }
            set { Set(() => this.VoyageNumberDetails, ref _voyageNumberDetails, value); }
        }

        /// <summary>
        /// The last parameter given to Refresh; every loader and both commands read it. It becomes
        /// null when Refresh receives any other type, which turns both commands into no-ops.
        /// </summary>
        private VesselDischargeDetailsResponseViewModel _parameter = null;

        private RelayCommand<object> _navigatePositionListCommand;
        private RelayCommand _viewVoyageDetailsCommand;

        #endregion Variables

        public RelayCommand<object> NavigatePositionListCommand
        {
            get
            {
                // Created once on first access; NavigatePositionList ignores the command argument
                // and takes the vessel from _parameter.
                return _navigatePositionListCommand ?? (_navigatePositionListCommand = new RelayCommand<object>(NavigatePositionList));
            }
        }

        public RelayCommand ViewVoyageDetailsCommand
        {
            get
            {
                return _viewVoyageDetailsCommand ?? (_viewVoyageDetailsCommand = new RelayCommand(ViewVoyageDetails));
            }
        }

        #region Constructors

        /// <summary>
        /// Outside design mode nothing loads here; data arrives only when Refresh is called.
        /// </summary>
        public BrowsePageStartItemViewModel(INavigationContext context) : base(context)
        {
            if (IsInDesignMode)
            {
                Initialise();
            }
        }

        /// <summary>
        /// Parameterless constructor for designers; it uses the design navigation context.
        /// </summary>
        public BrowsePageStartItemViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                Initialise();
            }
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Tab order is summary, attachment, logs; each shares this view model's navigation
        /// context.
        /// </summary>
        protected override INavigationChildCollection InitialiseItems()
        {
            _summary = new SummaryTabViewModel(NavigationContext);
            _attachment = new AttachmentTabViewModel(NavigationContext);
            _logs = new LogsTabViewModel(NavigationContext);
            return new TabCollectionViewModel(NavigationContext, true, _summary, _attachment, _logs);
        }

        /// <summary>
        /// Starting the loaders does not wait for them, so Refresh returns before any data has
        /// arrived.
        /// </summary>
        public override void Refresh(object parameter)
        {
            _parameter = parameter as VesselDischargeDetailsResponseViewModel;
            if (_parameter != null && _parameter.SelectedVessel != null)
            {
                FetchVoyageDetailsVesselDetailsAsync();
            }
            if (Items != null)
            {
                // The tabs receive the original parameter even when it was not a
                // VesselDischargeDetailsResponseViewModel.
                Items.Refresh(parameter);
            }
            base.Refresh(parameter);
        }

        private void NavigatePositionList(object enviromentalManagement)
        {
            if (_parameter != null && _parameter.SelectedVessel != null)
            {
                VMService.ModuleNavigationService.PositionList.NavigateVesselPosition(_parameter.SelectedVessel.Identifier, _parameter.SelectedVessel.DisplayText);
            }
        }

        /// <summary>
        /// Reuses one header view model across refreshes and changes only its VesselId; unlike the
        /// other loaders it takes no cancellation token.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
            // After the header refresh, the vessel name and build date are copied into the
            // navigation parameter.
            if (NavParameter != null)
            {
                NavParameter.VesselName = VesselHeaderDetail.VesselDetail.Name;
                NavParameter.VesselBuildDate = VesselHeaderDetail.VesselDetail.VesselBuiltDate;
            }
        }

        /// <summary>
        /// Gets current vessel position
        /// </summary>
        /// <param name="token">Task Cancelation Token</param>
        /// <returns>Task</returns>
        private async Task GetVesselPositionAsync(CancellationToken token)
        {
            // Stays null when the identifier is blank or the request is cancelled, which leads to
            // the fallback view model below.
            VesselPosition nextPosition = null;
            if (VesselNextPosition != null)
            {
                // The old position is released before the request so a stale position is not shown
                // while loading.
                VesselNextPosition.Cleanup(); VesselNextPosition = null;
            }
            AddIsBusy();
            try
            {
                if (_parameter != null && _parameter.SelectedVessel != null && !string.IsNullOrWhiteSpace(_parameter.SelectedVessel.Identifier))
                {
                    var positions = await VMService.DataService
                                                            .VesselServiceCoreAPI.GetVesselCurrentPositions(new[] { _parameter.SelectedVessel.Identifier }, token);
                    // Picks the position with the earliest DateOfArrival; for arrivals on the 5th
                    // and the 2nd, the 2nd is chosen. An empty result gives null.
                    nextPosition = positions.OrderBy(x => x.DateOfArrival).FirstOrDefault();
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally { RemoveIsBusy(); }

            if (_parameter != null && _parameter.SelectedVessel != null)
            {
                // Without a position, a view model is still built from the vessel identifier and
                // display text, so the view has a vessel to show.
                VesselNextPosition = nextPosition != null ? new VesselPostionViewModel(nextPosition, NavigationContext) :
                                                                new VesselPostionViewModel(NavigationContext, _parameter.SelectedVessel.Identifier, _parameter.SelectedVessel.DisplayText);
            }
            HasVesselNextPosition = nextPosition != null;
        }

        /// <summary>
        /// Gets Reporting statistics
        /// </summary>
        /// <param name="token">Task Cancelation Token</param>
        private async Task GetVesselStats(CancellationToken token)
        {
            AddIsBusy();
            List<EnvironmentLogbookStatisticResponse> stats = null;
            // The previous statistics are dropped before the request, so the old figures disappear
            // during loading.
            if (EventStatistics != null) { EventStatistics.Clear(); EventStatistics = null; }
            var statisticRequest = new EnvironmentLogbookStatisticRequest
            {
                AnnexureIds = _parameter?.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.OWS) ? new List<string> { EnumsHelper.GetKeyValue(ODSAnnexure.I), EnumsHelper.GetKeyValue(ODSAnnexure.II) } : null,
                LogbookTypeId = _parameter?.LogbookTypeId,
                VesselId = _parameter?.SelectedVessel?.Identifier
            };
            try
            {
                stats = await VMService.DataService.VesselEnvManService.GetEnvironmentLogbookStatistics(statisticRequest, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally { RemoveIsBusy(); }
            // A null or empty result leaves EventStatistics null.
            if (stats != null && stats.Any())
            {
                // Each statistic item gets RefreshSideList as its action, so acting on an item
                // forwards its details to the side list.
                EventStatistics = new List<EnvironmentLogbookStatisticResponseViewModel>(stats.Select(x => new EnvironmentLogbookStatisticResponseViewModel(x, NavigationContext, false){
                    ActionCommandMethod = RefreshSideList
                }));
            }
        }

        private void RefreshSideList(EnvironmentLandingPageDetails details)
        {
            // The message token joins ParentNavId with "RefreshSideList"; for ParentNavId "A" only
            // recipients registered for "ARefreshSideList" receive it.
            Messenger.Default.Send(details, _parameter.ParentNavId + "RefreshSideList");
        }
        /// <summary>
        /// Reads _parameter without a null check; it is called only from
        /// FetchVoyageDetailsVesselDetailsAsync, which has already checked it. No busy indicator is
        /// shown for this call.
        /// </summary>
        private async Task GetVoyageNumberDetailsAsync(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_parameter.VoyId))
            {

                Voyage voyageSearchResponse = null;
                try
                {
                    voyageSearchResponse = await VMService.DataService.VesselServiceCoreAPI.GetVoyageDetails(_parameter.VoyId, token);
                }
                catch (OperationCanceledException)
                {
                }
                if (voyageSearchResponse != null)
                {
                    // Maps the service Voyage into a search response: Port supplies the start port
                    // and country, and Port1 supplies the end port and country.
                    VoyageNumberDetails = new VoyageSearchResponseViewModel(new VoyageSearchResponse
                    {
                        ShipVoyageNumber = voyageSearchResponse.Code,
                        VoyageId = voyageSearchResponse.Id,
                        VoyageBeginning = voyageSearchResponse.StartDate,
                        VoyageDescription = voyageSearchResponse.Description,
                        VoyageEnd = voyageSearchResponse.EndDate,
                        StartPortName = voyageSearchResponse.Port.StartPortName,
                        EndPortName = voyageSearchResponse.Port1.EndPortName,
                        StartPortCountryCode = voyageSearchResponse.Port.StartPortCountryId,
                        EndPortCountryCode = voyageSearchResponse.Port1.EndPortCountryId
                    }, NavigationContext);
                }
            }
            else { VoyageNumberDetails = null; }
            // Both dirty-state calls run on every path, including a blank VoyId and a cancelled
            // request.
            ClearIsDirty();
            RemoveIsDirty();
        }


        /// <summary>
        /// Gets Current Vessel Voyage details
        /// </summary>
        /// <param name="date">Voyage lookup date</param>
        /// <param name="token">Task Cancelation Token</param>
        private async Task GetVoyageDetailsAsync(DateTime date, CancellationToken token)
        {

            // With a PosId the charterer fields come from the port call detail. Without one, the
            // voyage is looked up by vessel and the given date, which only that branch uses.
            PortActivityDetails activityDetails = null;
            if (!string.IsNullOrWhiteSpace(_parameter.PosId))
            {
                AddIsBusy();
                try
                {
                    activityDetails = await VMService.DataService.VesselServiceCoreAPI.GetSelectedPortCallDetail(_parameter.PosId, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally { RemoveIsBusy(); }

                if (activityDetails != null)
                {
                    // Only the six charterer fields are set on this view model; the rest stay at
                    // their defaults.
                    VoyageDetails = new VesselVoyageResponseViewModel(NavigationContext, false);
                    VoyageDetails.ChtCompany = activityDetails.ChtCompanyCode;
                    VoyageDetails.ChtVessel = activityDetails.ChtVessel;
                    VoyageDetails.ChtType = activityDetails.ChtType;
                    VoyageDetails.ChartererNumber = activityDetails.ChtNum;
                    VoyageDetails.ChtVoyCode = activityDetails.ChtVoyage;
                    VoyageDetails.ChartererName = activityDetails.ChtCompany;
                }
            }
            else
            {
                VesselVoyageRequest request = new VesselVoyageRequest
                {
                    SelectedDate = date,
                    VesselId = _parameter.SelectedVessel.Identifier
                };
                VesselVoyageResponse response = null;

                AddIsBusy();
                try
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.GetVoyageDetailsForHeader(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally { RemoveIsBusy(); }

                // The old voyage details are released only after the request finishes, so a
                // cancelled or empty response leaves VoyageDetails null.
                if (VoyageDetails != null)
                {
                    VoyageDetails.Cleanup(); VoyageDetails = null;
                }

                if (response != null)
                {
                    VoyageDetails = new VesselVoyageResponseViewModel(response, NavigationContext);
                }
            }
        }

        /// <summary>
        /// Call methods to fetch Voyage Details and Vessel Details Send By users
        /// </summary>
        private void FetchVoyageDetailsVesselDetailsAsync()
        {
            if (_parameter != null && _parameter.SelectedVessel != null)
            {
                // Cancelling the previous token stops loaders from an earlier Refresh, so they do
                // not overwrite the new vessel's data.
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                // The loaders run side by side, and each raises and lowers the busy count on its
                // own. The combined task is kept in a local and not awaited.
                var newTask = Task.WhenAll(GetVoyageDetailsAsync(_parameter.StartDate, token), GetVesselStats(token),
                    GetVesselHeaderDetail(_parameter.SelectedVessel.Identifier), GetVesselPositionAsync(token), GetCurrentUser(token), GetVoyageNumberDetailsAsync(token));
            }
        }

        private async Task GetCurrentUser(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                _currentUser = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                // Runs in finally, so even after cancellation the check uses whatever user was
                // loaded.
                if (_currentUser != null && _parameter != null)
                {
                    // Raises IsEditable to true when the user's primary role id equals
                    // InitiatorRole, and otherwise keeps its current value; it never turns true
                    // into false. For a primary role R1 and initiator R1 it becomes true; for R2
                    // it stays as it was.
                    _parameter.IsEditable = _parameter != null && ((_parameter.InitiatorRole != null && _currentUser.Roles != null &&
                        _currentUser.Roles.Where(x => x.IsPrimary).FirstOrDefault()?.RoleId == _parameter.InitiatorRole) || _parameter.IsEditable);
                }
            }
        }

        /// <summary>
        /// Opens the voyage page read-only (CanEditView false) and passes this view model's ID as
        /// ParentId.
        /// </summary>
        private void ViewVoyageDetails()
        {
            if (_parameter == null || _parameter.SelectedVessel == null) { return; }
            VMService.ModuleNavigationService.VoyageReporting.NavigateToAddEditVoyageCruise(NavigationContext,
                new VoyageListParameter
                {
                    VoyageId = _parameter.VoyId,
                    VesselId = _parameter.SelectedVessel.Identifier,
                    ParentId = ID,
                    CanEditView = false
                });
        }


        /// <summary>
        /// Releases each child view model before dropping its reference, then lets the base class
        /// finish.
        /// </summary>
        public override void Cleanup()
        {
            if (_navigatePositionListCommand != null)
            {
                _navigatePositionListCommand = null;
            }

            if (_parameter != null) { _parameter = null; }
            if (_summary != null) { _summary.Cleanup(); _summary = null; }
            if (_attachment != null) { _attachment.Cleanup(); _attachment = null; }
            if (_logs != null) { _logs.Cleanup(); _logs = null; }

            if (VoyageDetails != null) { VoyageDetails.Cleanup(); VoyageDetails = null; }
            if (VesselHeaderDetail != null) { VesselHeaderDetail.Cleanup(); VesselHeaderDetail = null; }

            if (_vesselNextPosition != null)
            {
                _vesselNextPosition.Cleanup();
                _vesselNextPosition = null;
            }
            if (_currentUser != null) { _currentUser = null; }
            if (_vesselHeaderDetail != null) { _vesselHeaderDetail.Cleanup(); _vesselHeaderDetail = null; }
            base.Cleanup();
        }

        #endregion Methods
    }
}
