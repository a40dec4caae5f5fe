/*
 * Drives a job safety analysis landing page: it loads a per-vessel dashboard of JSA counts for the
 * vessel, fleet or responsibility chosen in a side view, and shows detail lists for whichever
 * count tile the user clicks. RefreshAsync or the side view's filter callback sets SelectedVessel,
 * then GetVesselJobSafetyAnalysis builds a request from it and from the side view, fills
 * VesselJobSafetyAnalysis and adds sentinel scores. Each dashboard row calls DisplayTotal when a
 * tile is clicked; DisplayTotal records the tile's vessel, and SetJobDetails swaps
 * DashboradDetails to either a JSA detail list or a linked work order list. Commands hand filters
 * to other modules as navigation parameter dictionaries, and the messenger registrations made in
 * the constructor are undone in Cleanup.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.JSA;
using EvraTo.Framework.Common.Model.Sentinel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.JSA;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Data;
using JobSafetyAnalysisDashboardResponseViewModel = EvraTo.Framework.Common.Module.ViewModel.JSA.JobSafetyAnalysisDashboardResponseViewModel;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel
{
    public class JobSafetyAnalysisLandingViewModel : Common.ViewModel.BaseNavigationViewModel
    {
        #region Ctor

        /// <summary>
        /// Registers for the "ChoosedVessel" and "RefreshLandingPage" tokens on the default
        /// messenger, and Cleanup unregisters the same tokens. In design mode it fills one vessel
        /// position and one dashboard row with sample values so the designer has something to
        /// render.
        /// </summary>
        public JobSafetyAnalysisLandingViewModel()
            : base("Job Safety Analysis", "Job Safety Analysis", new Common.Model.Icons.ResourceIcon("JobSafetyAnalysisGeometry"))
        {
            Messenger.Default.Register<Dictionary<string, object>>(this, "ChoosedVessel", ChoosedVesselChanged);
            Messenger.Default.Register<bool>(this, "RefreshLandingPage", LandingPageRefresh);
            if (IsInDesignMode)
            {
                VesselNextPosition = new VesselPostionViewModel(new VesselPosition() { VesId = "MUMB00008428", VesName = "ATHENIAN PHOENIX", CountryName = "Australia", RemainingDaysforArrival = 14, FromPort = "Port Walcott", DateOfArrival = DateTime.Now, Status = "ACT" }, NavigationContext);
                VesselJobSafetyAnalysis = new SpecialisedObservableCollection<JobSafetyAnalysisDashboardResponseViewModel>
                                          {
                                              new JobSafetyAnalysisDashboardResponseViewModel(new JobSafetyAnalysisDashboardResponse { VesselId="GLAS00002488",VesselName="HORIZON ARMONIA",VesselDescription="Chemical Tanker(IMO III)",VesselBuiltDate=new DateTime(2015,08,11),ResidualRiskLowCount=45,ResidualRiskMediumAndHighCount=15 }, NavigationContext, false)
                                          };
            }
        }

        /// <summary>
        /// Handler for the "RefreshLandingPage" message. The bool payload is not read: any such
        /// message reloads the dashboard on the current cancellation token without awaiting the
        /// result.
        /// </summary>
        private void LandingPageRefresh(bool obj)
        {
            Task task = GetVesselJobSafetyAnalysis(GetCurrentCancellationToken());
        }

        #endregion Ctor

        #region Variables

        /// <summary>
        /// Vessel whose tile detail is currently expanded. DisplayTotal sets it when a tile opens
        /// and clears it when the open tile is clicked again. It decides which dashboard row shows
        /// as selected.
        /// </summary>
        private string _prevVesselId;
        /// <summary>
        /// Vessel name from the last clicked tile's parameters; only DisplayTotal writes it.
        /// </summary>
        private string _selectedVesselName;
        /// <summary>
        /// Work basket filter built anew by each NavigateWorkBasket call.
        /// </summary>
        private WorkBasketDetailRequest _request;
        private bool _isCompletedColumnVisible;
        private bool _isReducedRisk;
        private bool _isReopened;
        private JobSafetyAnalysisDetailsCollection _jsaDetails;
        /// <summary>
        /// Whichever detail view model is showing: a JobSafetyAnalysisDetailsCollection or a
        /// JsaPendingAndLinkedWoDetailsCollectionViewModel, chosen in SetJobDetails.
        /// </summary>
        private object _dashboardDetails;
        private bool _isVesselSelected;
        private int _vesselCount;
        /// <summary>
        /// Vessel, fleet or responsibility item the dashboard is loaded for. GetRequest returns
        /// null while this is null, so nothing loads.
        /// </summary>
        private UserMenuItem _selectedVessel;
        private VesselPostionViewModel _vesselNextPosition;
        /// <summary>
        /// Vessel identifier used by the detail and navigation requests. It is set from the clicked
        /// tile, the vessel lookup, the vessel view or the ChoosedVessel message, so it can differ
        /// from _selectedVessel.
        /// </summary>
        private string _vesselId;
        private string _vesselName;
        private SpecialisedObservableCollection<JobSafetyAnalysisDashboardResponseViewModel> _vesselJobSafetyAnalysis;
        private JobSafetyAnalysisDashboardResponseViewModel _selectedVesselJobSafetyAnalysis;
        private JobSafetyAnalysisSideViewModel _sideView;
        private string _selectedValue;
        private int _selectedValueCount;
        private Common.ViewModel.Menu.MenuItem _jsaReportsItems;
        private JsaPendingAndLinkedWoDetailsCollectionViewModel jsaPendingAndLinkedWo;
        private bool _isShowJsaNumberColumn;

        #endregion Variables

        #region Properties

        /// <summary>
        /// True only while the Closed tile is the selected detail. DisplayTotal sets it before
        /// SetJobDetails, so the detail collection is built with the matching column setting.
        /// </summary>
        public bool IsCompletedColumnVisible
        {
            get { return _isCompletedColumnVisible; }
            set { Set(() => IsCompletedColumnVisible, ref _isCompletedColumnVisible, value); }
        }

        /// <summary>
        /// SetJobDetails sets this to true for the reduced risk tile and resets it to false for
        /// every other tile.
        /// </summary>
        public bool IsReducedRisk
        {
            get { return _isReducedRisk; }
            set { Set(() => IsReducedRisk, ref _isReducedRisk, value); }
        }

        /// <summary>
        /// SetJobDetails sets this to true for the reopened tile and resets it to false for every
        /// other tile.
        /// </summary>
        public bool IsReopened
        {
            get { return _isReopened; }
            set { Set(() => IsReopened, ref _isReopened, value); }
        }

        /// <summary>
        /// Copy of the last clicked tile, made by DisplayTotal. It is a plain auto-property with no
        /// change notification. The navigation commands read its Type to choose status filters, and
        /// GetJSASummaryData does nothing while it is null.
        /// </summary>
        public LandingPageDetails SelectedLandingPageDetail { get; set; }

        public JobSafetyAnalysisDetailsCollection JSADetails
        {
            get { return _jsaDetails; }
            set
            {
                Set(() => JSADetails, ref _jsaDetails, value);
            }
        }

        public object DashboradDetails
        {
            get { return _dashboardDetails; }
            set
            {
                Set(() => DashboradDetails, ref _dashboardDetails, value);
            }
        }

        /// <summary>
        /// True when SelectedVessel has a non-blank Identifier. SetIsVesselSelected keeps it in
        /// step after each filter change; the SelectedVessel setter does not.
        /// </summary>
        public bool IsVesselSelected
        {
            get { return _isVesselSelected; }
            set { Set(() => IsVesselSelected, ref _isVesselSelected, value); }
        }

        /// <summary>
        /// Number of dashboard rows after each load. It is zero when the service returned nothing
        /// or the load was cancelled.
        /// </summary>
        public int VesselCount
        {
            get { return _vesselCount; }
            set { Set(() => VesselCount, ref _vesselCount, value); }
        }

        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                Set(() => SelectedVessel, ref _selectedVessel, value);
            }
        }

        public VesselPostionViewModel VesselNextPosition
        {
            get { return _vesselNextPosition; }
            set
            {
                // RemainingDaysStatus is computed from this property, so a change here is also
                // announced for it.
                if (Set(() => VesselNextPosition, ref _vesselNextPosition, value))
                {
                    RaisePropertyChanged(() => RemainingDaysStatus);
                }
            }
        }

        /// <summary>
        /// Text for the days until arrival at the next port. Zero or fewer days gives "Arrived",
        /// exactly one gives "1 Day to go", and 14 gives "14 Days to go". With no position or no
        /// entity the text is empty.
        /// </summary>
        public string RemainingDaysStatus
        {
            get
            {
                if (VesselNextPosition != null && VesselNextPosition.Entity != null)
                {
                    return VesselNextPosition.Entity.RemainingDaysforArrival <= 0 ? "Arrived" : VesselNextPosition.Entity.RemainingDaysforArrival == 1 ? string.Format("{0} Day to go", VesselNextPosition.Entity.RemainingDaysforArrival) : string.Format("{0} Days to go", VesselNextPosition.Entity.RemainingDaysforArrival);
                }
                return "";
            }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                Set(() => VesselId, ref _vesselId, value);
            }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                Set(() => VesselName, ref _vesselName, value);
            }
        }

        public SpecialisedObservableCollection<JobSafetyAnalysisDashboardResponseViewModel> VesselJobSafetyAnalysis
        {
            get { return _vesselJobSafetyAnalysis; }
            set { Set(() => VesselJobSafetyAnalysis, ref _vesselJobSafetyAnalysis, value); }
        }

        public JobSafetyAnalysisDashboardResponseViewModel SelectedVesselJobSafetyAnalysis
        {
            get { return _selectedVesselJobSafetyAnalysis; }
            set
            {
                // After a real change the assigned value is replaced. Every row is unselected,
                // then the row whose VesselId equals _prevVesselId becomes the selection, or the
                // selection becomes null when no tile is open. If _prevVesselId names a vessel
                // missing from the list, the assigned value stays but no row is marked selected.
                if (Set(() => SelectedVesselJobSafetyAnalysis, ref _selectedVesselJobSafetyAnalysis, value))
                {
                    if (VesselJobSafetyAnalysis != null && VesselJobSafetyAnalysis.Any())
                    {
                        VesselJobSafetyAnalysis.ToList().ForEach(x => x.IsSelected = false);
                        if (!string.IsNullOrWhiteSpace(_prevVesselId))
                        {
                            var selectedVesselJobSafetyAnalysis = VesselJobSafetyAnalysis.Where(x => x.VesselId == _prevVesselId).FirstOrDefault();
                            if (selectedVesselJobSafetyAnalysis != null)
                            {
                                selectedVesselJobSafetyAnalysis.IsSelected = true;
                                // Writing the backing field directly avoids re-entering this
                                // setter, and the explicit notification tells bindings about the
                                // substituted row.
                                _selectedVesselJobSafetyAnalysis = selectedVesselJobSafetyAnalysis;
                                RaisePropertyChanged(() => SelectedVesselJobSafetyAnalysis);
                            }
                        }
                        else
                        {
                            _selectedVesselJobSafetyAnalysis = null;
                            RaisePropertyChanged(() => SelectedVesselJobSafetyAnalysis);
                        }
                    }
                }
            }
        }

        public JobSafetyAnalysisSideViewModel SideView
        {
            get { return _sideView; }
            set { Set(() => SideView, ref _sideView, value); }
        }

        public string SelectedValue
        {
            get { return _selectedValue; }
            set { Set(() => SelectedValue, ref _selectedValue, value); }
        }

        public int SelectedValueCount
        {
            get { return _selectedValueCount; }
            set { Set(() => SelectedValueCount, ref _selectedValueCount, value); }
        }

        /// <summary>
        /// Built on first read and cached; Cleanup does not reset it.
        /// </summary>
        public Common.ViewModel.Menu.MenuItem JsaReportsItems => _jsaReportsItems ?? (_jsaReportsItems = CreateJsaReportsItems());

        public JsaPendingAndLinkedWoDetailsCollectionViewModel JsaPendingAndLinkedWo { get => jsaPendingAndLinkedWo; set => Set(() => JsaPendingAndLinkedWo, ref jsaPendingAndLinkedWo, value); }
        /// <summary>
        /// True only while the linked work order tile is the selected detail; DisplayTotal sets it.
        /// </summary>
        public bool IsShowJsaNumberColumn
        {
            get { return _isShowJsaNumberColumn; }
            set { Set(() => IsShowJsaNumberColumn, ref _isShowJsaNumberColumn, value); }
        }

        #endregion Properties

        #region Commands

        /// <summary>
        /// Each command is created on first read and cached. Cleanup clears several of these
        /// fields, so a later read builds a new instance.
        /// </summary>
        private RelayCommand<JsaJobDetailResponseViewModel> _navigateJSACommand;

        public RelayCommand<JsaJobDetailResponseViewModel> NavigateJSACommand => _navigateJSACommand ?? (_navigateJSACommand = new RelayCommand<JsaJobDetailResponseViewModel>(GetJSASummaryData));

        private RelayCommand<object> _vesselDetailsCommand;

        public RelayCommand<object> VesselDetailsCommand => _vesselDetailsCommand ?? (_vesselDetailsCommand = new RelayCommand<object>(NavigateVesselDetails));

        private RelayCommand<object> _navigatePositionListCommand;

        public RelayCommand<object> NavigatePositionListCommand => _navigatePositionListCommand ?? (_navigatePositionListCommand = new RelayCommand<object>(NavigatePositionList));

        private RelayCommand<object> _navigateJobSafetyAnalysisDetailsCommand;

        public RelayCommand<object> NavigateJobSafetyAnalysisDetailsCommand => _navigateJobSafetyAnalysisDetailsCommand ?? (_navigateJobSafetyAnalysisDetailsCommand = new RelayCommand<object>(NavigateJobSafetyAnalysisDetails));

        private RelayCommand _jSAPendingWOReportCommand;
        /// <summary>
        /// Enabled only while SelectedVessel is set; RaiseCommandChanges re-queries that condition.
        /// </summary>
        public RelayCommand JSAPendingWOReportCommand => _jSAPendingWOReportCommand ?? (_jSAPendingWOReportCommand = new RelayCommand(PrintJSAPendingWOReport, CanPrintJSAPendingWOReport));

        private RelayCommand<JsaLinkedWoDetailResponseViewModel> _navigateJSAPendingWoCommand;
        public RelayCommand<JsaLinkedWoDetailResponseViewModel> NavigateJSAPendingWoCommand => _navigateJSAPendingWoCommand ?? (_navigateJSAPendingWoCommand = new RelayCommand<JsaLinkedWoDetailResponseViewModel>(NavigateJsaPendingWODetails));

        private RelayCommand<JsaLinkedWoDetailResponseViewModel> _navigateWorkBasketCommand;
        public RelayCommand<JsaLinkedWoDetailResponseViewModel> NavigateWorkBasketCommand => _navigateWorkBasketCommand ?? (_navigateWorkBasketCommand = new RelayCommand<JsaLinkedWoDetailResponseViewModel>(NavigateWorkBasket));
        #endregion Commands

        #region Methods

        /// <summary>
        /// Opens the planned maintenance work basket for _vesselId, limited to the current calendar
        /// month and showing due, overdue and JSA-required work orders. The range runs from the
        /// first to the last day of the month: on the 17th of a 31-day month, startDate is the 1st
        /// and endDate is the 1st of the next month minus one day, which is the 31st. A row with a
        /// non-blank WorkOrderId passes it as the job to focus; otherwise jobId stays null.
        /// </summary>
        private void NavigateWorkBasket(JsaLinkedWoDetailResponseViewModel selectedItem)
        {
            DateTime date = DateTime.Now;
            DateTime startDate = new DateTime(date.Year, date.Month, 1);
            DateTime endDate = startDate.AddMonths(1).AddDays(-1);
            string jobId = null;

            _request = new WorkBasketDetailRequest();
            _request.ToDate = endDate;
            _request.FromDate = startDate;
            _request.VesselId = _vesselId;
            _request.ShowDue = true;
            _request.ShowOverDue = true;
            _request.ShowCurrentMonthOverdue = true;
            _request.ShowPreviousMonthsOverdue = true;
            _request.ShowJSARequiredWorkOrders = true;
            if (selectedItem != null)
            {
                if (!string.IsNullOrWhiteSpace(selectedItem.WorkOrderId))
                {
                    jobId = selectedItem.WorkOrderId;
                }
            }

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkBasket(_selectedVessel, _request, jobId, false, false);
        }

        /// <summary>
        /// Opens the JSA view for a pending or linked work order row. Once any tile has been
        /// clicked, the status filter lists all nine statuses; before that the list stays empty.
        /// The job key sent is the row's JjdId, added only when both JobId and JobNumber are
        /// non-blank. Estimated start and end dates are added only when present, so otherwise the
        /// target view gets no date range.
        /// </summary>
        private void NavigateJsaPendingWODetails(JsaLinkedWoDetailResponseViewModel jobDetail)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            List<JSAStatus> jsaStatusList = new List<JSAStatus>();
            if (SelectedLandingPageDetail != null)
            {
                jsaStatusList.Add(JSAStatus.Active);
                jsaStatusList.Add(JSAStatus.ClosureOverDue);
                jsaStatusList.Add(JSAStatus.PendingForApproval);
                jsaStatusList.Add(JSAStatus.Approved);
                jsaStatusList.Add(JSAStatus.ReOpen);
                jsaStatusList.Add(JSAStatus.Cancelled);
                jsaStatusList.Add(JSAStatus.Rejected);
                jsaStatusList.Add(JSAStatus.Closed);
                jsaStatusList.Add(JSAStatus.Draft);
            }
            parameters.Add("VesselId", _vesselId);
            parameters.Add("IsVesselClickedKey", false);
            parameters.Add("VesselName", !string.IsNullOrWhiteSpace(_vesselName) ? _vesselName : string.Empty);
            parameters.Add("IsFromVesselDashboard", true);
            parameters.Add("JSAStatusList", jsaStatusList);
            if (jobDetail != null)
            {
                if (!string.IsNullOrWhiteSpace(jobDetail.JobId) && !string.IsNullOrWhiteSpace(jobDetail.JobNumber))
                {
                    parameters.Add("JobId", jobDetail.JjdId);
                }
                if (jobDetail.JobEstimatedStartDate != null)
                {
                    parameters.Add("FromDate", jobDetail.JobEstimatedStartDate);
                }
                if (jobDetail.JobEstimatedEndDate != null)
                {
                    parameters.Add("ToDate", jobDetail.JobEstimatedEndDate);
                }
            }

            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateJobSafetyAnalysisView(parameters);
        }

        /// <summary>
        /// The command parameter may be any object. Its ToString value is used as the vessel id,
        /// and null or blank values are ignored.
        /// </summary>
        private void NavigateVesselDetails(object vesselId)
        {
            if (vesselId != null && !string.IsNullOrWhiteSpace(vesselId.ToString()))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(vesselId.ToString());
            }
        }

        /// <summary>
        /// Handler for the "ChoosedVessel" message. The dictionary must carry both "VesselId" and
        /// "VesselName", because the indexer throws on a missing key. Values that are not strings
        /// become null. Setting VesselId also updates _vesselId, which is its backing field.
        /// </summary>
        private void ChoosedVesselChanged(Dictionary<string, object> choosedVessel)
        {
            if (choosedVessel != null)
            {
                VesselId = choosedVessel["VesselId"] as string;
                VesselName = choosedVessel["VesselName"] as string;
            }
        }

        /// <summary>
        /// Opens the position list for the vessel of the given dashboard row.
        /// </summary>
        private void NavigatePositionList(object vesselJobSafetyAnalysis)
        {
            JobSafetyAnalysisDashboardResponseViewModel SelectedVesselJobSafetyAnalysis = vesselJobSafetyAnalysis as JobSafetyAnalysisDashboardResponseViewModel;
            if (vesselJobSafetyAnalysis != null)
            {
                VMService.ModuleNavigationService.PositionList.NavigateVesselPosition(SelectedVesselJobSafetyAnalysis.VesselId, SelectedVesselJobSafetyAnalysis.VesselName);
            }
        }

        /// <summary>
        /// Loads the dashboard rows for the current selection and replaces VesselJobSafetyAnalysis
        /// with a new collection. The busy indicator covers only the service call and is dropped in
        /// finally even if the call throws. Cancellation is swallowed and leaves response null, so
        /// a cancelled load shows an empty list with VesselCount 0 rather than the old rows. Each
        /// row gets DisplayTotal as its tile callback, which is how tile clicks reach this view
        /// model.
        /// </summary>
        private async Task GetVesselJobSafetyAnalysis(CancellationToken canceltoken)
        {
            JobSafetyAnalysisDashboardRequest request = GetRequest();
            AddIsBusy();
            List<JobSafetyAnalysisDashboardResponse> response = null;
            try
            {
                // GetRequest returns null while no selection is set. In that case no call is made
                // and the list ends up empty.
                if (request != null)
                {
                    response = await VMService.DataService.SSMarineAPI.GetJSADashboardDetail(request, canceltoken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                VesselJobSafetyAnalysis = new SpecialisedObservableCollection<JobSafetyAnalysisDashboardResponseViewModel>(NavigationContext, response.Select(x => new JobSafetyAnalysisDashboardResponseViewModel(x, NavigationContext, false) { ActionCommandMethod = new Action<LandingPageDetails>(DisplayTotal) }));
                // The first row is checked by default after each load.
                if (VesselJobSafetyAnalysis != null && VesselJobSafetyAnalysis.Any() && VesselJobSafetyAnalysis.FirstOrDefault() != null)
                    VesselJobSafetyAnalysis.FirstOrDefault().IsChecked = true;
                // Sentinel scores are requested for exactly the vessels just returned and are
                // applied to the new rows.
                await GetVesselSentinelValue(response.Select(x => x.VesselId).ToList());
            }
            else
            {
                VesselJobSafetyAnalysis = new SpecialisedObservableCollection<JobSafetyAnalysisDashboardResponseViewModel>(NavigationContext);
            }
            VesselCount = VesselJobSafetyAnalysis.Count();
        }

        /// <summary>
        /// Builds the dashboard request from SelectedVessel and the side view. FleetId is the side
        /// view's selected non-vessel menu item, and VesselId is sent only when that FleetId is
        /// blank. With a fleet item selected, the request carries that item's Identifier as FleetId
        /// and a null VesselId. With a vessel item or no side view, FleetId is empty and VesselId
        /// is SelectedVessel.Identifier. Every request lists the office, vessel and superintendent
        /// ratings.
        /// </summary>
        private JobSafetyAnalysisDashboardRequest GetRequest()
        {
            if (_selectedVessel != null)
            {
                return new JobSafetyAnalysisDashboardRequest
                {
                    MenuType = GetVesselMenuType(),
                    VesselId = (string.IsNullOrWhiteSpace(GetFleetId()) && SelectedVessel != null ? SelectedVessel.Identifier : null),
                    FleetId = GetFleetId(),
                    VesselRatings = new List<string> { EnumsHelper.GetKeyValue(VesselRating.Office), EnumsHelper.GetKeyValue(VesselRating.Vessel), EnumsHelper.GetKeyValue(VesselRating.Superintendent) }

                };
            }
            return null;
        }

        /// <summary>
        /// Returns the Identifier of the side view's selected menu item when that item is anything
        /// but a vessel. Returns an empty string when there is no side view, no selection, or a
        /// vessel selection.
        /// </summary>
        private string GetFleetId()
        {
            if (SideView != null && SideView.SelectedMenuItem != null && SideView.SelectedMenuItem.UserMenuItemType != UserMenuItemType.Vessel)
            {
                return SideView.SelectedMenuItem.Identifier;
            }
            return string.Empty;
        }

        /// <summary>
        /// Opens the JSA view for a clicked job row, filtered by the tile the row came from;
        /// nothing happens until a tile has been clicked. The tile's Type is an enum value boxed as
        /// object and is matched with Equals, which compares type as well as value, so a
        /// RiskAssessment value never matches a JSAStatus case.
        /// </summary>
        private void GetJSASummaryData(JsaJobDetailResponseViewModel jobDetail)
        {
            if (SelectedLandingPageDetail != null)
            {
                List<JSAStatus> jsaStatusList = new List<JSAStatus>();
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("VesselId", _vesselId);
                parameters.Add("IsVesselClickedKey", false);
                parameters.Add("VesselName", !string.IsNullOrWhiteSpace(_vesselName) ? _vesselName : string.Empty);
                parameters.Add("IsFromVesselDashboard", true);
                parameters.Add("FromDate", jobDetail.EstimatedStartDate);
                parameters.Add("ToDate", jobDetail.EstimatedEndDate);
                // The Closed tile sends [Closed] plus IsFromOverviewCompletedJobs. A Low risk tile
                // matches no status case, so it gets the default five statuses plus
                // SelectedRiskAssessment Low. The reduced risk tile adds RiskReduced and no
                // statuses.
                if (SelectedLandingPageDetail.Type != null)
                {
                    if (SelectedLandingPageDetail.Type.Equals(JSAStatus.Active))
                    {
                        jsaStatusList.Add(JSAStatus.Active);
                    }
                    else if (SelectedLandingPageDetail.Type.Equals(JSAStatus.PendingForApproval))
                    {
                        jsaStatusList.Add(JSAStatus.PendingForApproval);
                    }
                    else if (SelectedLandingPageDetail.Type.Equals(JSAStatus.ReOpen))
                    {
                        jsaStatusList.Add(JSAStatus.ReOpen);
                    }
                    else if (SelectedLandingPageDetail.Type.Equals(RiskAssessment.ReducedRisk))
                    {
                        parameters.Add("RiskReduced", RiskAssessment.ReducedRisk);
                    }
                    else if (SelectedLandingPageDetail.Type.Equals(JSAStatus.Closed))
                    {
                        jsaStatusList.Add(JSAStatus.Closed);
                        parameters.Add("IsFromOverviewCompletedJobs", true);
                    }
                    else if (SelectedLandingPageDetail.Type.Equals(JSAStatus.ClosureOverDue))
                    {
                        jsaStatusList.Add(JSAStatus.ClosureOverDue);
                        parameters.Add("IsClosureClicked", true);
                    }
                    else
                    {
                        jsaStatusList.Add(JSAStatus.Active);
                        jsaStatusList.Add(JSAStatus.ClosureOverDue);
                        jsaStatusList.Add(JSAStatus.PendingForApproval);
                        jsaStatusList.Add(JSAStatus.Approved);
                        jsaStatusList.Add(JSAStatus.ReOpen);
                    }
                    // The risk level is checked separately from the status chain above, so Low and
                    // Medium tiles get both the default statuses and a risk filter.
                    if (SelectedLandingPageDetail.Type.Equals(RiskAssessment.Low))
                    {
                        parameters.Add("SelectedRiskAssessment", RiskAssessment.Low);
                    }
                    else if (SelectedLandingPageDetail.Type.Equals(RiskAssessment.Medium))
                    {
                        parameters.Add("SelectedRiskAssessment", RiskAssessment.Medium);
                    }
                }
                // The status list is sent only when it is non-empty, so the reduced risk tile
                // sends none.
                if (!parameters.ContainsKey("JSAStatusList") && jsaStatusList != null && jsaStatusList.Any())
                {
                    parameters.Add("JSAStatusList", jsaStatusList);
                }
                else if (jsaStatusList != null && jsaStatusList.Any())
                {
                    parameters["JSAStatusList"] = jsaStatusList;
                }
                if (jobDetail != null)
                {
                    if (!string.IsNullOrWhiteSpace(jobDetail.JobId))
                    {
                        parameters.Add("JobId", jobDetail.JobId);
                    }
                }

                VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateJobSafetyAnalysisView(parameters);
            }
        }

        /// <summary>
        /// Tile click callback given to each dashboard row. It copies the clicked tile into
        /// SelectedLandingPageDetail, sets the column flags from its Type, records the tile's
        /// vessel, and clears the ArrowFlag on every tile of every row. The tile's ParametersData
        /// must hold "VesselId" and "VesselName".
        /// </summary>
        private void DisplayTotal(LandingPageDetails details)
        {
            SelectedLandingPageDetail = new LandingPageDetails() { ArrowFlag = details.ArrowFlag, Description = details.Description, ValueData = details.ValueData, Type = details.Type, ParametersData = details.ParametersData };
            IsCompletedColumnVisible = ((SelectedLandingPageDetail.Type != null && SelectedLandingPageDetail.Type.Equals(JSAStatus.Closed)));
            IsShowJsaNumberColumn = ((SelectedLandingPageDetail.Type != null && SelectedLandingPageDetail.Type.Equals(JSAWorkOrderDetails.LinkedWorkOrder)));
            AddIsBusy();
            // _vesselId is overwritten with the clicked tile's vessel, so later work basket and
            // JSA navigation use that vessel.
            _vesselId = details.ParametersData["VesselId"].ToString();
            _selectedVesselName = details.ParametersData["VesselName"].ToString();
            if (VesselJobSafetyAnalysis != null && VesselJobSafetyAnalysis.Any())
            {
                VesselJobSafetyAnalysis.ToList().ForEach(x =>
                {
                    x.Open.ArrowFlag = false;
                    x.Low.ArrowFlag = false;
                    x.Closed.ArrowFlag = false;
                    x.MediumHigh.ArrowFlag = false;
                    x.OfficeApprovalPending.ArrowFlag = false;
                    x.ClosureOverdue.ArrowFlag = false;
                    x.PendingWO.ArrowFlag = false;
                    x.LinkedWO.ArrowFlag = false;
                    x.ReOpened.ArrowFlag = false;
                    x.ReducedRisk.ArrowFlag = false;
                    x.PendingApproval.ArrowFlag = false;
                });
            }
            // The copy made at the top captured the tile's ArrowFlag before the reset loop. If
            // details is one of the row tiles, the loop cleared its flag, and this line restores
            // the value from before the click for the toggle test below.
            details.ArrowFlag = SelectedLandingPageDetail.ArrowFlag;
            // A tile on a different vessel, or one that is not already open, opens its detail and
            // becomes the open vessel. Clicking the open tile on the open vessel again collapses
            // it. Trace: the first click on vessel A's tile finds _prevVesselId null, so the
            // details load and ArrowFlag ends true. A second click on the same tile finds A equal
            // to _prevVesselId with ArrowFlag true, so the row is unselected and _prevVesselId is
            // cleared.
            if (_vesselId != _prevVesselId || !(details.ArrowFlag))
            {
                _prevVesselId = _vesselId;
                if (details != null)
                {
                    SetJobDetails(details);
                }
            }
            else
            {
                // Collapsing clears _prevVesselId, so the next click on any tile opens it again.
                SelectedVesselJobSafetyAnalysis.IsSelected = false;
                _prevVesselId = null;
                details.ArrowFlag = false;
            }
            RemoveIsBusy();
        }

        /// <summary>
        /// Builds the detail list for the clicked tile and publishes it through DashboradDetails.
        /// Pending and linked work order tiles get a
        /// JsaPendingAndLinkedWoDetailsCollectionViewModel for _vesselId, with IsPendingWo true or
        /// false. Every other tile gets a JobSafetyAnalysisDetailsCollection whose request filters
        /// by status keys and risk level. Only DisplayTotal calls it, after _vesselId,
        /// _prevVesselId and IsCompletedColumnVisible have been set for the clicked tile.
        /// </summary>
        private void SetJobDetails(LandingPageDetails details)
        {

            // An existing detail view is first replaced with a bare object; each branch below then
            // assigns the new detail view.
            if (DashboradDetails != null)
            {
                DashboradDetails = new object();
            }

                SelectedValue = details.Description;
                SelectedValueCount = details.ValueData;
                JsaJobDetailRequest request = new JsaJobDetailRequest();
                request.VesselId = _vesselId;
                request.JobTypeIdList = new List<string>();
                request.IsOverdueForClosure = false;
                request.IsFromOverviewCompletedJobs = false;
                List<string> jsaStatusList = new List<string>();
                // Both flags are reset so they reflect only the tile being opened.
                IsReducedRisk = false;
                IsReopened = false;
                if (details.Type != null && details.Type.Equals(JSAWorkOrderDetails.PendingWorkOrder))
                {
                    EvraTo.Framework.Common.Model.Marine.JSA.JsaLinkedWoRequest jsaLinkedWoRequest = new EvraTo.Framework.Common.Model.Marine.JSA.JsaLinkedWoRequest();
                    jsaLinkedWoRequest.VesselId = _vesselId;
                    jsaLinkedWoRequest.IsPendingWo = true;
                    JsaPendingAndLinkedWo = new JsaPendingAndLinkedWoDetailsCollectionViewModel(NavigationContext, jsaLinkedWoRequest);
                    DashboradDetails = JsaPendingAndLinkedWo;
                }
                else if (details.Type != null && details.Type.Equals(JSAWorkOrderDetails.LinkedWorkOrder))
                {
                    EvraTo.Framework.Common.Model.Marine.JSA.JsaLinkedWoRequest jsaLinkedWoRequest = new EvraTo.Framework.Common.Model.Marine.JSA.JsaLinkedWoRequest();
                    jsaLinkedWoRequest.VesselId = _vesselId;
                    jsaLinkedWoRequest.IsPendingWo = false ;

                    JsaPendingAndLinkedWo = new JsaPendingAndLinkedWoDetailsCollectionViewModel(NavigationContext, jsaLinkedWoRequest);
                    DashboradDetails = JsaPendingAndLinkedWo;

                }
            else
                {
                    // Status ids are sent as key strings from EnumsHelper.GetKeyValue, not as enum
                    // values. The closed, closure overdue, reopened and reduced risk tiles each
                    // also set a matching request or view flag.
                    if (details.Type != null)
                    {
                        if (details.Type.Equals(JSAStatus.Active))
                        {
                            jsaStatusList.Add(EnumsHelper.GetKeyValue(JSAStatus.Active));
                        }
                        else if (details.Type.Equals(JSAStatus.PendingForApproval))
                        {
                            jsaStatusList.Add(EnumsHelper.GetKeyValue(JSAStatus.PendingForApproval));
                        }
                        else if (details.Type.Equals(JSAStatus.Closed))
                        {
                            jsaStatusList.Add(EnumsHelper.GetKeyValue(JSAStatus.Closed));
                            request.IsFromOverviewCompletedJobs = true;
                        }
                        else if (details.Type.Equals(JSAStatus.ClosureOverDue))
                        {
                            jsaStatusList.Add(EnumsHelper.GetKeyValue(JSAStatus.ClosureOverDue));
                            request.IsOverdueForClosure = true;
                        }
                        else if (details.Type.Equals(JSAStatus.ReOpen))
                        {
                            jsaStatusList.Add(EnumsHelper.GetKeyValue(JSAStatus.ReOpen));
                            IsReopened = true;
                        }
                        else if (details.Type.Equals(RiskAssessment.ReducedRisk))
                        {
                            // Reduced risk covers the five open-ended statuses and also asks for
                            // reduced risk jobs through request.IsReducedRisk.
                            jsaStatusList.Add(EnumsHelper.GetKeyValue(JSAStatus.Active));
                            jsaStatusList.Add(EnumsHelper.GetKeyValue(JSAStatus.ClosureOverDue));
                            jsaStatusList.Add(EnumsHelper.GetKeyValue(JSAStatus.PendingForApproval));
                            jsaStatusList.Add(EnumsHelper.GetKeyValue(JSAStatus.Approved));
                            jsaStatusList.Add(EnumsHelper.GetKeyValue(JSAStatus.ReOpen));
                            IsReducedRisk = true;
                            request.IsReducedRisk = true;
                        }
                        else
                        {
                            jsaStatusList.Add(EnumsHelper.GetKeyValue(JSAStatus.Active));
                            jsaStatusList.Add(EnumsHelper.GetKeyValue(JSAStatus.ClosureOverDue));
                            jsaStatusList.Add(EnumsHelper.GetKeyValue(JSAStatus.PendingForApproval));
                            jsaStatusList.Add(EnumsHelper.GetKeyValue(JSAStatus.Approved));
                            jsaStatusList.Add(EnumsHelper.GetKeyValue(JSAStatus.ReOpen));
                        }
                        // The risk filter is decided separately. Low and Medium tiles keep the
                        // default five statuses from the chain above and add the risk level; every
                        // other tile clears it. For example, the Medium tile yields five status
                        // keys and riskType Medium.
                        if (details.Type.Equals(RiskAssessment.Low))
                        {
                            request.riskType = RiskAssessment.Low;
                        }
                        else if (details.Type.Equals(RiskAssessment.Medium))
                        {
                            request.riskType = RiskAssessment.Medium;
                        }
                        else
                        {
                            request.riskType = default(RiskAssessment?);
                        }
                    }
                    else
                    {
                        // A tile with no Type gets the default five statuses, and this code sets
                        // no risk filter.
                        jsaStatusList.Add(EnumsHelper.GetKeyValue(JSAStatus.Active));
                        jsaStatusList.Add(EnumsHelper.GetKeyValue(JSAStatus.ClosureOverDue));
                        jsaStatusList.Add(EnumsHelper.GetKeyValue(JSAStatus.PendingForApproval));
                        jsaStatusList.Add(EnumsHelper.GetKeyValue(JSAStatus.Approved));
                        jsaStatusList.Add(EnumsHelper.GetKeyValue(JSAStatus.ReOpen));
                    }

                    request.StatusIdList = jsaStatusList;
                    // DisplayTotal set IsCompletedColumnVisible before this call, so the Closed
                    // tile builds a collection with its completed column shown.
                    JSADetails = new JobSafetyAnalysisDetailsCollection(NavigationContext, request, IsCompletedColumnVisible);
                    DashboradDetails = JSADetails;
                }

                // This runs after _prevVesselId was set to this vessel, so the row for the tile's
                // vessel becomes the selected row.
                SetSelectedVesselJobSafetyAnalysis();

                // Marks the tile open; DisplayTotal reads this flag on the next click to decide
                // whether to collapse.
                details.ArrowFlag = true;
        }

        /// <summary>
        /// Marks the row whose VesselId matches _prevVesselId as selected and unmarks all others,
        /// or clears the selection when no tile is open. It writes the backing field and raises the
        /// notification itself, so the SelectedVesselJobSafetyAnalysis setter logic does not run.
        /// </summary>
        private void SetSelectedVesselJobSafetyAnalysis()
        {
            if (VesselJobSafetyAnalysis != null && VesselJobSafetyAnalysis.Any())
            {
                VesselJobSafetyAnalysis.ToList().ForEach(x => x.IsSelected = false);
                if (!string.IsNullOrWhiteSpace(_prevVesselId))
                {
                    var selectedVesselJobSafetyAnalysis = VesselJobSafetyAnalysis.Where(x => x.VesselId == _prevVesselId).FirstOrDefault();
                    if (selectedVesselJobSafetyAnalysis != null)
                    {
                        selectedVesselJobSafetyAnalysis.IsSelected = true;
                        _selectedVesselJobSafetyAnalysis = selectedVesselJobSafetyAnalysis;
                        RaisePropertyChanged(() => SelectedVesselJobSafetyAnalysis);
                    }
                }
                else
                {
                    _selectedVesselJobSafetyAnalysis = null;
                    RaisePropertyChanged(() => SelectedVesselJobSafetyAnalysis);
                }
            }
        }

        /// <summary>
        /// The command parameter must be a Dictionary&lt;string, object&gt;. It is changed in place
        /// so IsFromVesselDashboard is true before navigating, whether or not the key was already
        /// there.
        /// </summary>
        private void NavigateJobSafetyAnalysisDetails(object parameters)
        {
            Dictionary<string, object> navigationParameters = parameters as Dictionary<string, object>;

            if (!navigationParameters.ContainsKey("IsFromVesselDashboard"))
                navigationParameters.Add("IsFromVesselDashboard", true);
            else
                navigationParameters["IsFromVesselDashboard"] = true;

            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateJobSafetyAnalysisView(navigationParameters);
        }

        /// <summary>
        /// Filter callback handed to the side view. It picks a new SelectedVessel from the side
        /// view and reloads the dashboard without awaiting the load. Three cases are tried in
        /// order. Vessels present with no menu item selected falls back to a responsibilities item.
        /// A selected vessel-level entry uses the lookup's chosen vessel if there is one, otherwise
        /// the vessel list entry. Any other selected menu item is used as is. If none applies,
        /// nothing changes and nothing loads.
        /// </summary>
        private void ApplyFilterAction()
        {
            if (SideView != null)
            {
                if ((SideView.Vessels != null) && (SideView.SelectedMenuItem == null))
                {
                    SelectedVessel = new UserMenuItem { UserMenuItemType = UserMenuItemType.Responsibility, DisplayText = "Responsibilities" };
                    SetIsVesselSelected();
                    Task task = GetVesselJobSafetyAnalysis(GetCurrentCancellationToken());
                }
                else if (HasVesselSelected())
                {
                    SideView.IsVesselsOpen = false;
                    if (SideView.VesselLookup.SelectedItem != null)
                    {
                        // From the lookup, the display text is the vessel name, a spaced hyphen,
                        // then the accounting company id. Only this path also updates _vesselId.
                        SelectedVessel = new UserMenuItem { DisplayText = (SideView.VesselLookup.SelectedItem.Entity.VesselName + " - " + SideView.VesselLookup.SelectedItem.Entity.AccountingCompanyId), Identifier = SideView.VesselLookup.SelectedItem.Entity.VesselId, UserMenuItemType = UserMenuItemType.Vessel };
                        _vesselId = SelectedVessel.Identifier;
                    }
                    else
                    {
                        SelectedVessel = SideView.Vessels.SelectedItem.Entity;
                    }
                    SetIsVesselSelected();
                    Task task = GetVesselJobSafetyAnalysis(GetCurrentCancellationToken());

                }
                else if (SideView.SelectedMenuItem != null)
                {
                    SideView.IsVesselsOpen = false;
                    SelectedVessel = SideView.SelectedMenuItem;
                    SetIsVesselSelected();
                    Task task = GetVesselJobSafetyAnalysis(GetCurrentCancellationToken());
                }
            }
        }

        /// <summary>
        /// A responsibilities item carries no Identifier, so it leaves IsVesselSelected false.
        /// </summary>
        private void SetIsVesselSelected()
        {
            IsVesselSelected = SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier);
        }

        /// <summary>
        /// True when the side view's vessel list has a selected entity whose type is none of Fleet,
        /// FleetList, Region, Trading, PortLink or Group. Vessel and every other type count as a
        /// vessel selection.
        /// </summary>
        private bool HasVesselSelected()
        {
            bool isSelected = false;
            if (SideView != null && SideView.Vessels != null &&
                SideView.Vessels.SelectedItem != null && SideView.Vessels.SelectedItem.Entity != null &&
                !SideView.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.Fleet) &&
                !SideView.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.FleetList) &&
                !SideView.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.Region) &&
                !SideView.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.Trading) &&
                !SideView.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.PortLink) &&
                !SideView.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.Group))
            {
                isSelected = true;
            }
            return isSelected;
        }

        /// <summary>
        /// Fetches the vessel header to give SelectedVessel a display name. The Identifier always
        /// comes from the module's VesselDetails, not from the header. A cancelled or empty fetch
        /// still replaces SelectedVessel, just without DisplayText; other exceptions propagate to
        /// RefreshAsync.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId, CancellationToken cancelToken)
        {
            VesselPreview vesselDetail = null;
            try
            {
                vesselDetail = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(vesselId, cancelToken);
            }
            catch (OperationCanceledException) { }
            if (vesselDetail != null)
            {
                SelectedVessel = new UserMenuItem { UserMenuItemType = UserMenuItemType.Vessel, DisplayText = vesselDetail.Name, Identifier = VMService.ModuleService.VesselDetails != null ? VMService.ModuleService.VesselDetails.VesselId : null };
            }
            else
            {
                SelectedVessel = new UserMenuItem { UserMenuItemType = UserMenuItemType.Vessel, Identifier = VMService.ModuleService.VesselDetails != null ? VMService.ModuleService.VesselDetails.VesselId : null };
            }
        }

        /// <summary>
        /// Creates the side view once, passing ApplyFilterAction as its filter callback; Cleanup
        /// detaches that callback.
        /// </summary>
        private void InitialiseSideView()
        {
            if (SideView == null)
            {
                SideView = new JobSafetyAnalysisSideViewModel(NavigationContext, string.Empty, null, new Action(ApplyFilterAction));
            }
        }

        /// <summary>
        /// Builds a menu holding one "JSA Reports" drop-down with a single "JSA Pending WO List"
        /// entry. The entry is bound to JSAPendingWOReportCommand, so whether it is enabled follows
        /// CanPrintJSAPendingWOReport.
        /// </summary>
        private Common.ViewModel.Menu.MenuItem CreateJsaReportsItems()
        {
            Common.ViewModel.Menu.MenuItem secondaryMenu = new Common.ViewModel.Menu.MenuItem();

            Common.ViewModel.Menu.MenuItemDropDownButton printItem = new Common.ViewModel.Menu.MenuItemDropDownButton("JSA Reports", "PrintGeometry",
                new Common.ViewModel.Menu.MenuItem()
                {
                    Command = JSAPendingWOReportCommand,
                    Label = "JSA Pending WO List"
                })
            { DisplaySize = Common.ViewModel.Menu.DisplaySize.MediumLarge, EllipseSize = 18 };
            secondaryMenu.Items.Add(printItem);
            return secondaryMenu;
        }

        /// <summary>
        /// Opens the pending work order report dialog scoped like the dashboard: the selected
        /// item's Identifier as the vessel, the side view's selected menu item as the fleet, and
        /// the menu type code. Missing pieces are passed as null rather than left out.
        /// </summary>
        private void PrintJSAPendingWOReport()
        {
            Dictionary<string, object> navigationParameters = new Dictionary<string, object>()
            {
                {"VesselId", (_selectedVessel != null) ? SelectedVessel.Identifier : null},
                {"FleetId", ((_sideView!=null && SideView.SelectedMenuItem!=null) ? SideView.SelectedMenuItem.Identifier : null)},
                {"MenuType" , GetVesselMenuType()},
            };
            VMService.ModuleNavigationService.JobSafetyAnalysis.JSAPendingWOReportDialog(NavigationContext, navigationParameters);
        }

        private bool CanPrintJSAPendingWOReport()
        {
            return SelectedVessel != null;
        }

        /// <summary>
        /// Returns the menu type code for SelectedVessel and uses the side view's parent item to
        /// resolve groups. It is empty when there is no side view, as in the vessel view.
        /// SelectedVessel must be set: GetRequest checks it, and the report command is enabled only
        /// when it is set.
        /// </summary>
        private string GetVesselMenuType()
        {
            if (SideView == null)
            {
                return "";
            }

            var SelectedType = SelectedVessel.UserMenuItemType;
            var selectedtype = GetSelectedUserMenuType(SelectedType, SideView?.ParentMenuItem);
            return selectedtype;

        }

        /// <summary>
        /// Maps a menu item type to the short code sent as MenuType. Types not listed, such as
        /// Vessel, give an empty string. A Group item depends on its parent: under a Region it
        /// gives "U", otherwise "F", the same codes as Region and Fleet.
        /// </summary>
        public static string GetSelectedUserMenuType(UserMenuItemType type, UserMenuItem parentItem)
        {
            switch (type)
            {
                case UserMenuItemType.City:
                case UserMenuItemType.Trading:
                    return "C";

                case UserMenuItemType.FleetList:
                case UserMenuItemType.Office:
                    return "O";

                case UserMenuItemType.Fleet:
                    return "F";

                case UserMenuItemType.Group:
                    return (parentItem != null && parentItem.UserMenuItemType == UserMenuItemType.Region ? "U" : "F");

                case UserMenuItemType.Region:
                    return "U";

                case UserMenuItemType.Responsibility:
                    return "R";

                case UserMenuItemType.VesselList:
                    return "L";

                case UserMenuItemType.FavouriteFleet:
                    return "EM";

                case UserMenuItemType.FavouriteVessels:
                    return "RE";

                case UserMenuItemType.MyFavouriteVessels:
                    return "LM";

                case UserMenuItemType.RecentVessels:
                    return "RL";

                case UserMenuItemType.ActionItems:
                case UserMenuItemType.AuditAndInspectionsItems:
                    return "TS";

                case UserMenuItemType.RecentPort:
                case UserMenuItemType.PortLink:
                    return "TO";

                case UserMenuItemType.Category:
                    return "M";
            }
            return "";
        }

        /// <summary>
        /// Adds sentinel scores to the current dashboard rows, matching by VesselId. Rows without a
        /// score keep their previous value. It does nothing in the vessel view. Otherwise it takes
        /// a fresh current cancellation token instead of using the caller's.
        /// </summary>
        private async Task GetVesselSentinelValue(List<string> vesselIds)
        {
            if (IsVesselView)
                return;

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancellationToken = CreateCurrentCancelationToken();

            List<VesselSentinelScoreResponse> vesselSentinelValues = null;
            try
            {
                if (vesselIds != null && vesselIds.Any())
                {
                    vesselSentinelValues = await VMService.DataService.SSSentinelAPI.GetVesselSentinelScore(vesselIds, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (vesselSentinelValues != null && vesselSentinelValues.Any() && VesselJobSafetyAnalysis != null && VesselJobSafetyAnalysis.Any())
            {
                foreach (var vessel in VesselJobSafetyAnalysis)
                {
                    var vesselSentinelValue = vesselSentinelValues.FirstOrDefault(x => x.VesselId == vessel.VesselId);
                    if (vesselSentinelValue != null)
                    {
                        vessel.VesselSentinelValue = new VesselSentinelScoreResponseViewModel(vesselSentinelValue, NavigationContext);
                    }
                }
            }
        }

        /// <summary>
        /// Entry point for loading the page. In the vessel view it targets the module's current
        /// vessel and writes _vesselId and _selectedVessel directly, without change notification.
        /// It sets _selectedVessel before loading because GetRequest needs it, then loads the
        /// dashboard and the vessel header concurrently under one fresh token. With no current
        /// vessel nothing loads. Outside the vessel view it creates the side view if needed,
        /// defaults the selection to Responsibilities and loads the dashboard on the current token.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (IsVesselView)
            {
                if (VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                {
                    _vesselId = VMService.ModuleService.VesselDetails.VesselId;
                    _selectedVessel = new UserMenuItem { Identifier = _vesselId, UserMenuItemType = UserMenuItemType.Vessel };
                    AddIsBusy();
                    ReleaseCurrentCancelationToken();
                    CancellationToken canceltoken = CreateCurrentCancelationToken();
                    // GetVesselSentinelValue returns early in the vessel view, so neither
                    // concurrent task replaces the shared token while the other runs.
                    await Task.WhenAll(GetVesselJobSafetyAnalysis(canceltoken), GetVesselHeaderDetail(VMService.ModuleService.VesselDetails.VesselId, canceltoken));
                    RemoveIsBusy();
                }
            }
            else
            {
                InitialiseSideView();
                SelectedVessel = new UserMenuItem { UserMenuItemType = UserMenuItemType.Responsibility, DisplayText = "Responsibilities" };
                await GetVesselJobSafetyAnalysis(GetCurrentCancellationToken());
            }
        }

        /// <summary>
        /// Re-evaluates whether the report command is enabled; nothing happens for it if the
        /// command has not been created yet.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_jSAPendingWOReportCommand != null)
            {
                _jSAPendingWOReportCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #endregion Methods

        #region Clean up

        /// <summary>
        /// Undoes the constructor's messenger registrations, detaches the side view callback,
        /// cleans up child view models and drops command instances. Each child is cleaned up before
        /// its reference is cleared.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<Dictionary<string, object>>(this, "ChoosedVessel");
            Messenger.Default.Unregister<bool>(this, "RefreshLandingPage", LandingPageRefresh);
            if (_vesselDetailsCommand != null)
            {
                _vesselDetailsCommand = null;
            }
            if (_navigatePositionListCommand != null)
            {
                _navigatePositionListCommand = null;
            }

            if (VesselJobSafetyAnalysis != null)
            {
                ((IList<JobSafetyAnalysisDashboardResponseViewModel>)VesselJobSafetyAnalysis).CleanupItems();
                // Items were cleaned up first, so each row's own cleanup runs before the
                // collection is cleared and cleaned up itself.
                VesselJobSafetyAnalysis.Clear();
                VesselJobSafetyAnalysis.Cleanup();
                VesselJobSafetyAnalysis = null;
            }

            if (SelectedVesselJobSafetyAnalysis != null)
            {
                SelectedVesselJobSafetyAnalysis.Cleanup();
                // This goes through the selection setter. VesselJobSafetyAnalysis is already null
                // here, so the setter's reselection step is skipped.
                SelectedVesselJobSafetyAnalysis = null;
            }

            if (SideView != null)
            {
                // Delegate removal matches by target and method, so this new Action instance
                // matches an equal delegate held in ApplyFilterAction.
                SideView.ApplyFilterAction -= new Action(ApplyFilterAction);
                SideView.Cleanup();
                SideView = null;
            }

            if (SelectedVessel != null)
            {
                SelectedVessel = null;
            }

            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }

            if(JsaPendingAndLinkedWo!=null)
            {
                JsaPendingAndLinkedWo.Cleanup();
                JsaPendingAndLinkedWo = null;
            }

            // With these fields cleared, a later read of the command properties builds new
            // commands.
            _navigateJSAPendingWoCommand = null;
            _navigateWorkBasketCommand = null;
            _jSAPendingWOReportCommand = null;
            
            base.Cleanup();
        }
        #endregion Clean up
    }
}
