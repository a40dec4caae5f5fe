/*
 * Drives a hotel-defect dashboard: it loads one summary row per vessel for the current calendar
 * month, and can also load a vessel's header and next port position. Clicking a counter on a row
 * calls back into DisplayTotal, which opens or closes a detail panel for that counter and vessel.
 * The panel is either a defect work-basket collection or a reschedule collection, exposed through
 * DashboardDetails. The fields _vesselId, _prevVesselId, SelectedLandingPageDetail and the IsAll,
 * IsDue and IsOverdue toggles carry the clicked counter's state into the navigation commands.
 * DisplayTotal must therefore run before the head-of-department navigation, which reads that state
 * to build its filter parameters.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.HDM;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.Model.Sentinel;
using EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager;
using EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.HotelDefectManager.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations;

using Data = EvraTo.Framework.Common.Module.ViewModel.Data;
using HotelDefectDashboardResponseViewModel = EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager.HotelDefectDashboardResponseViewModel;
using HotelDefectWorkBasketResponseViewModel = EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager.HotelDefectWorkBasketResponseViewModel;
using VesselPreviewViewModel = EvraTo.Framework.Common.Module.ViewModel.VesselDashboard.VesselPreviewViewModel;
namespace EvraTo.Framework.HotelDefectManager.ViewModel
{
    /// <summary>
    /// Owns the child view models it creates, such as the side filter, row collection, detail
    /// collections, header and position, and disposes them in Cleanup.
    /// </summary>
    public class HotelDefectManagerStartViewModel : BaseNavigationViewModel
    {
        #region Variables
        /// <summary>
        /// Vessel the detail panel and navigation refer to. In vessel view RefreshAsync takes it
        /// from the module's vessel details; otherwise DisplayTotal reads it from the clicked
        /// counter's parameters.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Vessel whose counter panel is currently open, or null when none is open. DisplayTotal
        /// uses it to decide between opening and closing, and the selection logic uses it to
        /// highlight the matching row.
        /// </summary>
        private string _prevVesselId;
        private string _selectedVesselName;
        /// <summary>
        /// Vessel name taken from the last successful header load. RefreshAsync uses it as the
        /// display text of SelectedVessel.
        /// </summary>
        private string _displayText;
        private HmmPendingReviewsViewModel _pendingReviews;
        private bool _isCriticalSelected;
        private string _selectedValue;
        private int _selectedValueCount;
        private string _selectedValueColor;
        private HotelDefectManagerSideFilterViewModel _defectsFilterView;
        private UserMenuItem _selectedVessel;
        private VesselPreviewViewModel _vesselHeaderDetail;
        private VesselFilters _vessels;
        private SpecialisedObservableCollection<HotelDefectDashboardResponseViewModel> _vesselDefectDetails;
        private VesselPostionViewModel _vesselNextPosition;
        private int _vesselCount;
        private HotelDefectDashboardResponseViewModel _selectedVesselAnalysis;
        private bool _isActionsOpen;
        private object _dashboardDetails;
        private HotelDefectDashboardCollection _hdmDetails;
        private HmmDashboardRescheduleCollection _recheduleDetails;
        private int _criticalDueCount;
        private int _criticalOverdueCount;
        private bool _isAll;
        private bool _isDue;
        private bool _isOverdue;

        #endregion

        #region Properties
        /// <summary>
        /// Change-notifying properties; Set raises PropertyChanged only when the stored value
        /// actually changes.
        /// </summary>
        public HmmPendingReviewsViewModel PendingReviews
        {
            get { return _pendingReviews; }
            set { Set(() => PendingReviews, ref _pendingReviews, value); }
        }

        /// <summary>
        /// Set true only when the Critical counter's panel is opened, and reset by every
        /// DisplayTotal call.
        /// </summary>
        public bool IsCriticalSelected
        {
            get { return _isCriticalSelected; }
            set { Set(() => IsCriticalSelected, ref _isCriticalSelected, value); }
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
        public string SelectedValueColor
        {
            get { return _selectedValueColor; }
            set { Set(() => SelectedValueColor, ref _selectedValueColor, value); }
        }
        /// <summary>
        /// Copy of the most recently clicked counter. It stays null until DisplayTotal first runs,
        /// and NavigateToHeadOfDepartmentById reads its Type without a null check.
        /// </summary>
        public LandingPageDetails SelectedLandingPageDetail { get; set; }
        public HotelDefectManagerSideFilterViewModel DefectsFilterView
        {
            get { return _defectsFilterView; }
            set { Set(() => DefectsFilterView, ref _defectsFilterView, value); }
        }

        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }

        public VesselPreviewViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public VesselFilters Vessels
        {
            get { return _vessels; }
            set { Set(() => Vessels, ref _vessels, value); }
        }

        public SpecialisedObservableCollection<HotelDefectDashboardResponseViewModel> VesselDefectDetails
        {
            get { return _vesselDefectDetails; }
            set { Set(() => VesselDefectDetails, ref _vesselDefectDetails, value); }
        }

        public VesselPostionViewModel VesselNextPosition
        {
            get { return _vesselNextPosition; }
            set
            {
                // Set returns true only on a real change, so RemainingDaysStatus is re-announced
                // only then, because it is computed from this property.
                if (Set(() => VesselNextPosition, ref _vesselNextPosition, value))
                {
                    RaisePropertyChanged(() => RemainingDaysStatus);
                }
            }
        }

        /// <summary>
        /// Text for the arrival badge, or empty while no position or entity is loaded.
        /// </summary>
        public string RemainingDaysStatus
        {
            get
            {
                if (VesselNextPosition != null && VesselNextPosition.Entity != null)
                {
                    // Zero or negative days gives "Arrived", exactly 1 gives "1 Day to go", and 3
                    // gives "3 Days to go".
                    return VesselNextPosition.Entity.RemainingDaysforArrival <= 0 ? "Arrived" : VesselNextPosition.Entity.RemainingDaysforArrival == 1 ? $"{VesselNextPosition.Entity.RemainingDaysforArrival} Day to go" : $"{VesselNextPosition.Entity.RemainingDaysforArrival} Days to go";
                }
                else return "";
            }
        }

        /// <summary>
        /// Number of dashboard rows after the last analysis load; it is 0 when the service returned
        /// nothing or the load was cancelled.
        /// </summary>
        public int VesselCount
        {
            get { return _vesselCount; }
            set { Set(() => VesselCount, ref _vesselCount, value); }
        }

        public HotelDefectDashboardResponseViewModel SelectedVesselAnalysis
        {
            get { return _selectedVesselAnalysis; }
            set
            {
                // On a real change, every row is unselected and the row for _prevVesselId is
                // reselected. That row is then written back through the backing field, so the
                // assigned value is replaced by it. With no open panel, the value becomes null. If
                // _prevVesselId matches no row, the assigned value is kept but left unselected.
                if (Set(() => SelectedVesselAnalysis, ref _selectedVesselAnalysis, value))
                {
                    if (VesselDefectDetails != null && VesselDefectDetails.Any())
                    {
                        // ToList takes a snapshot so ForEach can be used; the rows themselves are
                        // shared, so clearing IsSelected affects the live collection.
                        VesselDefectDetails.ToList().ForEach(x => x.IsSelected = false);
                        if (!string.IsNullOrWhiteSpace(_prevVesselId))
                        {
                            HotelDefectDashboardResponseViewModel selectedVessel = VesselDefectDetails.Where(x => x.VesselId == _prevVesselId).FirstOrDefault();
                            if (selectedVessel != null)
                            {
                                selectedVessel.IsSelected = true;
                                _selectedVesselAnalysis = selectedVessel;
                                RaisePropertyChanged(() => SelectedVesselAnalysis);
                            }
                        }
                        else
                        {
                            _selectedVesselAnalysis = null;
                            RaisePropertyChanged(() => SelectedVesselAnalysis);
                        }
                    }
                }
            }
        }

        public bool IsActionsOpen
        {
            get { return _isActionsOpen; }
            set { Set(() => IsActionsOpen, ref _isActionsOpen, value); }
        }

        /// <summary>
        /// Typed as object so the view can show either the work-basket collection or the reschedule
        /// collection through the same binding.
        /// </summary>
        public object DashboardDetails
        {
            get { return _dashboardDetails; }
            set { Set(() => DashboardDetails, ref _dashboardDetails, value); }
        }
        public HotelDefectDashboardCollection HdmDetails
        {
            get { return _hdmDetails; }
            set { Set(() => HdmDetails, ref _hdmDetails, value); }
        }
        public HmmDashboardRescheduleCollection RescheduleDetails
        {
            get { return _recheduleDetails; }
            set { Set(() => RescheduleDetails, ref _recheduleDetails, value); }
        }
        public int CriticalDueCount
        {
            get { return _criticalDueCount; }
            set { Set(() => CriticalDueCount, ref _criticalDueCount, value); }
        }
        public int CriticalOverdueCount
        {
            get { return _criticalOverdueCount; }
            set { Set(() => CriticalOverdueCount, ref _criticalOverdueCount, value); }
        }
        /// <summary>
        /// Critical sub-filter toggles, set by the "RefreshCountValue" message handler.
        /// NavigateToHeadOfDepartmentById turns them into ShowDue and ShowOverdue for a Critical
        /// counter.
        /// </summary>
        public bool IsAll
        {
            get { return _isAll; }
            set { Set(() => IsAll, ref _isAll, value); }
        }
        public bool IsDue
        {
            get { return _isDue; }
            set { Set(() => IsDue, ref _isDue, value); }
        }
        public bool IsOverdue
        {
            get { return _isOverdue; }
            set { Set(() => IsOverdue, ref _isOverdue, value); }
        }
        #endregion

        #region RelayCommand
        private RelayCommand _refreshCommand;
        public RelayCommand RefreshCommand
        {
            get
            {
                // Commands are created on first access and cached. Cleanup clears some of these
                // fields, so a later access builds a fresh command.
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshPageDetails));
            }
        }

        private RelayCommand<HotelDefectDashboardResponseViewModel> _crewTaskCommand;
        public RelayCommand<HotelDefectDashboardResponseViewModel> CrewTaskCommand
        {
            get
            {
                return _crewTaskCommand ?? (_crewTaskCommand = new RelayCommand<HotelDefectDashboardResponseViewModel>(NavigateToCrewTask));
            }
        }

        private RelayCommand<HotelDefectDashboardResponseViewModel> _headOfDepartmentCommand;
        public RelayCommand<HotelDefectDashboardResponseViewModel> HeadOfDepartmentCommand
        {
            get
            {
                return _headOfDepartmentCommand ?? (_headOfDepartmentCommand = new RelayCommand<HotelDefectDashboardResponseViewModel>(NavigateToHeadOfDepartment));
            }
        }
        private RelayCommand<HotelDefectWorkBasketResponseViewModel> _headOfDepartmentNavigateCommand;
        public RelayCommand<HotelDefectWorkBasketResponseViewModel> HeadOfDepartmentNavigateCommand
        {
            get
            {
                return _headOfDepartmentNavigateCommand ?? (_headOfDepartmentNavigateCommand = new RelayCommand<HotelDefectWorkBasketResponseViewModel>(NavigateToHeadOfDepartmentById));
            }
        }

        private RelayCommand<HMMWorkOrderResceduleDetailViewModel> _workDoneDetailsCommand;
        public RelayCommand<HMMWorkOrderResceduleDetailViewModel> WorkDoneDetailsCommand
        {
            get
            {
                return _workDoneDetailsCommand ?? (_workDoneDetailsCommand = new RelayCommand<HMMWorkOrderResceduleDetailViewModel>(NavigateWorkOrder));
            }
        }

        private RelayCommand<HotelDefectDashboardResponseViewModel> _maintenanceHistoryCommand;
        public RelayCommand<HotelDefectDashboardResponseViewModel> MaintenanceHistoryCommand
        {
            get
            {
                return _maintenanceHistoryCommand ?? (_maintenanceHistoryCommand = new RelayCommand<HotelDefectDashboardResponseViewModel>(NavigateToMaintenanceHistory));
            }
        }

        private RelayCommand _hotelDefectComponentCommand;
        public RelayCommand HotelDefectComponentCommand
        {
            get
            {
                return _hotelDefectComponentCommand ?? (_hotelDefectComponentCommand = new RelayCommand(NavigateToComponent));
            }
        }

        private RelayCommand<object> _vesselDetailsCommand;
        public RelayCommand<object> VesselDetailsCommand
        {
            get
            {
                return _vesselDetailsCommand ?? (_vesselDetailsCommand = new RelayCommand<object>(NavigateVesselDetails));
            }
        }

        private RelayCommand<object> _navigatePositionListCommand;
        public RelayCommand<object> NavigatePositionListCommand
        {
            get
            {
                return _navigatePositionListCommand ?? (_navigatePositionListCommand = new RelayCommand<object>(NavigatePositionList));
            }
        }

        private RelayCommand<HotelDefectWorkBasketResponseViewModel> _navigateViewWODetailsCommand;
        public RelayCommand<HotelDefectWorkBasketResponseViewModel> NavigateViewWODetailsCommand
        {
            get
            {
                return _navigateViewWODetailsCommand ?? (_navigateViewWODetailsCommand = new RelayCommand<HotelDefectWorkBasketResponseViewModel>(NavigateToViewWODetails));
            }
        }
        #endregion

        #region Constructor
        public HotelDefectManagerStartViewModel()
          : base(string.Format("Hotel Defect Manager"), string.Format("Hotel Defect Manager"), new ResourceIcon("DefectManagerGeometry"))
        {
            // Listens for LandingPageDetails messages sent with the "RefreshCountValue" token.
            // Cleanup removes the same registration.
            Messenger.Default.Register<LandingPageDetails>(this, ("RefreshCountValue"), SetCountValue);
        }

        #endregion
        #region Overridden Methods

        #region RefreshAsync
        /// <summary>
        /// In vessel view the header must load first, because it sets _displayText, which the
        /// SelectedVessel built next uses. The analysis rows load after that. In fleet view the
        /// rows and the header/position load run in parallel on one shared token. In vessel view
        /// with no vessel id available, nothing is loaded.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (IsVesselView && VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
            {
                _vesselId = VMService.ModuleService.VesselDetails.VesselId;
                ReleaseCurrentCancelationToken();
                var canceltoken = CreateCurrentCancelationToken();
                await GetVesselHeaderDetail(VMService.ModuleService.VesselDetails.VesselId, canceltoken);
                SelectedVessel = new UserMenuItem() { Identifier = _vesselId, DisplayText = _displayText, UserMenuItemType = UserMenuItemType.Vessel };
                await GetVesselAnalysisAsync(GetCurrentCancellationToken());
            }
            else if (!IsVesselView)
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                await Task.WhenAll(GetVesselAnalysisAsync(token), GetVesselDefectsAsync(token));

            }
        }
        #endregion
        #region Navigate to views
        /// <summary>
        /// Builds the filter for the head-of-department view from the last clicked counter. A
        /// NewPendingReview counter, or a null Type, uses the plain default parameter instead. All
        /// cases open the vessel of the clicked basket row (VesId), not _vesselId.
        /// </summary>
        private void NavigateToHeadOfDepartmentById(HotelDefectWorkBasketResponseViewModel defect)
        {
            if (SelectedLandingPageDetail.Type != null
               && !SelectedLandingPageDetail.Type.Equals(HotelDefectType.NewPendingReview))
            {
                // The date range runs from the first day of the current month to its last day;
                // adding one month and then subtracting a day gives the correct month length in
                // every month.
                HotelDefectManagerStartParameter request = new HotelDefectManagerStartParameter()
                {
                    HdwId = defect.HdwId,
                    StartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1),
                    EndDate = (new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1)).AddMonths(1).AddDays(-1),
                    ShowAllDefects = true,
                    IsFromDashBoard = true,
                    DefectStatuses = new List<string>()
                };

                // Due and Overdue take the four default statuses, switch on their own flag and
                // turn off ShowAllDefects so only that bucket is shown.
                if (SelectedLandingPageDetail.Type.Equals(HotelDefectType.Due))
                {
                    request.DefectStatuses = SetupDefaultStatus(request.DefectStatuses);
                    request.ShowDue = true;
                    request.ShowAllDefects = false;
                }
                else if (SelectedLandingPageDetail.Type.Equals(HotelDefectType.Overdue))
                {
                    request.DefectStatuses = SetupDefaultStatus(request.DefectStatuses);
                    request.ShowOverdue = true;
                    request.ShowAllDefects = false;
                }
                else if (SelectedLandingPageDetail.Type.Equals(HotelDefectType.Critical))
                {
                    request.DefectStatuses.Add(EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.Due));
                    request.DefectStatuses.Add(EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.Open));

                    request.DefectStatuses.Add(EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.Overdue));
                    request.IsCritical = true;

                    // If IsAll is set, both flags become true. If only IsDue is set, ShowDue is
                    // true and ShowOverdue false. If no toggle is set, both are false and
                    // ShowAllDefects falls back to true.
                    request.ShowDue = IsAll || IsDue;
                    request.ShowOverdue = IsAll || IsOverdue;
                    request.ShowAllDefects = !request.ShowDue && !request.ShowOverdue;
                }
                else if (SelectedLandingPageDetail.Type.Equals(HotelDefectType.TemporaryFix))
                {
                    request.DefectStatuses.Add(EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.Due));
                    request.DefectStatuses.Add(EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.Open));
                    request.DefectStatuses.Add(EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.Overdue));
                    request.IsTemporaryFix = true;
                    request.ShowAllDefects = false;



                }
                else if (SelectedLandingPageDetail.Type.Equals(HotelDefectType.OpenVerification))
                {
                    // The verification counters add a single status and leave ShowAllDefects as
                    // true.
                    request.DefectStatuses.Add(EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.FeedbackPending));


                }
                else if (SelectedLandingPageDetail.Type.Equals(HotelDefectType.PendingVerification))
                {
                    request.DefectStatuses.Add(EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.PendingVerification));
                }


                VMService.ModuleNavigationService.HotelDefectManager.NavigateToHeadOfDepartmentView(new UserMenuItem()
                {
                    Identifier = defect.VesId,
                    UserMenuItemType = UserMenuItemType.Vessel
                },request,true);
            }
            else
            {
                VMService.ModuleNavigationService.HotelDefectManager.NavigateToHeadOfDepartmentView(new UserMenuItem()
                {
                    Identifier = defect.VesId,
                    UserMenuItemType = UserMenuItemType.Vessel
                },GetDefaultDefectParameter(), true);
            }
        }

        /// <summary>
        /// Opens the work order view for a reschedule row; nothing happens without a row or a
        /// SelectedVessel. ParentId passes this view's ID so the work order view can refer back to
        /// it.
        /// </summary>
        private void NavigateWorkOrder(HMMWorkOrderResceduleDetailViewModel workOrder)
        {
            if (workOrder != null && _selectedVessel != null)
            {
                NavigateWorkOrderViewModel workOrderDetails = new NavigateWorkOrderViewModel
                {
                    WorkOrderId = workOrder.HdwId,
                    ParentId = ID,
                    ComponentId = workOrder.PtrId,
                    JobId = workOrder.HjbId,
                    WorkOrderStatusId = workOrder.HdaStatusId,
                    SelectedVessel = new UserMenuItem() { Identifier = _vesselId, DisplayText = _selectedVessel.DisplayText },
                    IsComponentCounterUpdated = false
                };
                VMService.ModuleNavigationService.HotelDefectManager.NavigateWorkOrder(workOrderDetails);
            }
        }

        /// <summary>
        /// Opens the edit report for the referenced work order on the current vessel. Rows without
        /// a ReferenceHdwId are ignored.
        /// </summary>
        private void NavigateToViewWODetails(HotelDefectWorkBasketResponseViewModel defect)
        {
            if (defect != null && !string.IsNullOrWhiteSpace(defect.ReferenceHdwId))
            {
                VMService.ModuleNavigationService.HotelDefectManager.NavigateEditReportWorkDone(NavigationContext, ID, _vesselId, defect.PtrId, defect.ReferenceHdwId, true);
            }
        }
        #endregion
        /// <summary>
        /// The defect filter is built before base initialisation, so SelectedVessel already holds
        /// the filter's default item when the base runs.
        /// </summary>
        protected override void Initialise()
        {
            InitialiseDefectFilter();
            base.Initialise();
        }
        /// <summary>
        /// The side filter is created in dashboard mode and its default menu item becomes
        /// SelectedVessel. Its apply action calls back into ApplyFilterAction.
        /// </summary>
        private void InitialiseDefectFilter()
        {
            HotelDefectManagerStartParameter navigatedParameter = new HotelDefectManagerStartParameter()
            {
                IsFromDashBoard = true
            };
            DefectsFilterView =
               new HotelDefectManagerSideFilterViewModel(NavigationContext, navigatedParameter, false);
            DefectsFilterView.ApplyFilterAction = ApplyFilterAction;
            DefectsFilterView.SetDefaultMenuItem();
            SelectedVessel = DefectsFilterView.SelectedMenuItem;
        }
        /// <summary>
        /// Closes the vessel dropdown, takes the filter's selection and reloads the rows without
        /// awaiting, so the filter UI returns at once. It reuses the current cancellation token
        /// instead of creating a new one.
        /// </summary>
        private void ApplyFilterAction()
        {
            if (DefectsFilterView != null)
            {
                DefectsFilterView.IsVesselsOpen = false;
                SelectedVessel = DefectsFilterView.SelectedMenuItem;
            }
            _ = GetVesselAnalysisAsync(GetCurrentCancellationToken());
        }
        #region Set Page Header and Vessel Position
        /// <summary>
        /// Position and header load together. Nothing is fetched without a SelectedVessel, but
        /// command states are refreshed in either case.
        /// </summary>
        private async Task GetVesselDefectsAsync(System.Threading.CancellationToken token)
        {
            if (SelectedVessel != null)
            {
                await Task.WhenAll(GetVesselPosition(token), GetVesselHeaderDetail(SelectedVessel.Identifier, token));
            }
            RaiseCommandChanges();
        }
        /// <summary>
        /// Cancellation is swallowed, leaving vesselDetail null, so the view gets an empty preview.
        /// In that case _displayText keeps its previous value. The busy counter is decremented in
        /// finally, so it stays balanced even on cancellation.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId, System.Threading.CancellationToken cancelToken)
        {
            VesselPreview vesselDetail = null;

            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    vesselDetail = await VMService.DataService.SSMarineAPI.GetVesselHeaderDetail(vesselId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            if (vesselDetail != null)
            {
                VesselHeaderDetail = new VesselPreviewViewModel(vesselDetail, NavigationContext);
                _displayText = VesselHeaderDetail.Name;
            }
            else
            {
                VesselHeaderDetail = new VesselPreviewViewModel(NavigationContext);
            }
        }
        /// <summary>
        /// The previous position is cleaned up and cleared before the fetch, so the arrival text is
        /// blank while loading.
        /// </summary>
        private async Task GetVesselPosition(System.Threading.CancellationToken cancelToken)
        {
            AddIsBusy();
            List<VesselPosition> vesselPositions = null;
            VesselPosition nextPosition = null;

            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }
            try
            {
                if (SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier))
                {
                    // This call passes the view's current token, not the cancelToken parameter.
                    vesselPositions = await VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(new string[] { SelectedVessel.Identifier }, GetCurrentCancellationToken());

                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // With several positions, the one with the earliest DateOfArrival is used.
            if (vesselPositions != null && vesselPositions.Any())
                nextPosition = vesselPositions.OrderBy(x => x.DateOfArrival).FirstOrDefault();
            // With no position data, a placeholder built from the vessel id and name is shown. If
            // the vessel has no display text, VesselNextPosition stays null.
            if (SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier) && !string.IsNullOrWhiteSpace(SelectedVessel.DisplayText))
                VesselNextPosition = nextPosition != null ? new VesselPostionViewModel(nextPosition, NavigationContext) :
                    new VesselPostionViewModel(NavigationContext, SelectedVessel.Identifier, SelectedVessel.DisplayText);



        }
        /// <summary>
        /// Accepts any object and navigates by its ToString value; null or blank values are
        /// ignored.
        /// </summary>
        private void NavigateVesselDetails(object vesselId)
        {
            if (vesselId != null && !string.IsNullOrWhiteSpace(vesselId.ToString()))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(vesselId.ToString());
            }
        }
        /// <summary>
        /// Only dashboard rows are handled; any other parameter type is ignored.
        /// </summary>
        private void NavigatePositionList(object vesselMaintenance)
        {
            if (vesselMaintenance is HotelDefectDashboardResponseViewModel vessel)
            {
                VMService.ModuleNavigationService.PositionList.NavigateVesselPosition(vessel.VesselId, vessel.VesselName);
            }
        }
        #endregion

        #region Set Vessel Analysis Info
        /// <summary>
        /// Each response becomes a row wired to DisplayTotal as its counter callback, with its own
        /// vessel menu item for the action commands. The first row is checked, and sentinel scores
        /// are fetched for all returned vessels. An empty or cancelled load produces an empty
        /// collection rather than null, so VesselCount can be read safely.
        /// </summary>
        private async Task GetVesselAnalysisAsync(System.Threading.CancellationToken canceltoken)
        {
            var request = GetHotelDefectDashboardRequest();
            AddIsBusy();
            List<HotelDefectDashboardResponse> response = null;
            try
            {
                response = await VMService.DataService.SSMarineAPI.GetHotelDefectDashboardDetail(request, canceltoken);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                VesselDefectDetails = new SpecialisedObservableCollection<HotelDefectDashboardResponseViewModel>(NavigationContext, response.Select(x => new HotelDefectDashboardResponseViewModel(x, NavigationContext, false) { ActionCommandMethod = DisplayTotal, SelectedVessel = GetVesselItem(x) }));
                if (VesselDefectDetails != null && VesselDefectDetails.Any() && VesselDefectDetails.FirstOrDefault() != null)
                {
                    VesselDefectDetails.FirstOrDefault().IsChecked = true;
                }
                await GetVesselSentinelValue(response.Select(x => x.VesselId).ToList());
            }
            else
            {
                VesselDefectDetails = new SpecialisedObservableCollection<HotelDefectDashboardResponseViewModel>(NavigationContext);
            }
            VesselCount = VesselDefectDetails.Count();
        }
        /// <summary>
        /// Covers the current calendar month and the three listed vessel ratings, scoped by the
        /// filter's menu type, fleet and vessel.
        /// </summary>
        private HotelDefectDashboardRequest GetHotelDefectDashboardRequest()
        {
            var request = new HotelDefectDashboardRequest()
            {
                Item = SelectedVessel,
                StartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1),
                MenuType = GetVesselMenuType(),
                FleetId = GetFleetId(),
                VesselId = GetVesselId(),
                VesselRatings = new List<string>() { EnumsHelper.GetKeyValue(VesselRating.Good), EnumsHelper.GetKeyValue(VesselRating.PartiallyPoor), EnumsHelper.GetKeyValue(VesselRating.Poor) },
            };

            // EndDate is derived from StartDate, giving the last day of the same month.
            request.EndDate = request.StartDate.AddMonths(1).AddDays(-1);

            return request;
        }
        /// <summary>
        /// Menu item for a dashboard row, passed to the crew task, head-of-department and
        /// maintenance history navigations.
        /// </summary>
        private UserMenuItem GetVesselItem(HotelDefectDashboardResponse vessel)
        {
            return new UserMenuItem()
            {
                Identifier = vessel.VesselId,
                UserMenuItemType = UserMenuItemType.Vessel,
                DisplayText = vessel.VesselName,
            };
        }
        /// <summary>
        /// Starts a refresh without awaiting it, so the command returns immediately.
        /// </summary>
        private void RefreshPageDetails()
        {
            _ = RefreshAsync(null);
        }

        #endregion
        #region HDM Actions Popup
        /// <summary>
        /// The popup is closed before navigating to the row's vessel.
        /// </summary>
        private void NavigateToCrewTask(HotelDefectDashboardResponseViewModel selectedDashboardDetail)
        {
            IsActionsOpen = false;
            this.VMService.ModuleNavigationService.HotelDefectManager.NavigateToHotelDefectCrewTaskView(selectedDashboardDetail.SelectedVessel, true);
        }
        private void NavigateToHeadOfDepartment(HotelDefectDashboardResponseViewModel selectedDashboardDetail)
        {
            IsActionsOpen = false;
            this.VMService.ModuleNavigationService.HotelDefectManager.NavigateToHeadOfDepartmentView(selectedDashboardDetail.SelectedVessel,GetDefaultDefectParameter(), true);
        }
        /// <summary>
        /// Default head-of-department filter: the current month with every defect shown and no
        /// status restriction.
        /// </summary>
        private static HotelDefectManagerStartParameter GetDefaultDefectParameter()
        {
            return new HotelDefectManagerStartParameter()
            {
                StartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1),
                EndDate = (new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1)).AddMonths(1).AddDays(-1),
                ShowAllDefects = true,
                IsFromDashBoard = true,

            };
        }
        private void NavigateToMaintenanceHistory(HotelDefectDashboardResponseViewModel selectedDashboardDetail)
        {
            IsActionsOpen = false;
            this.VMService.ModuleNavigationService.HotelDefectManager.NavigateToHotelDefectMaintenanceHistory(selectedDashboardDetail.SelectedVessel, true);
        }
        private void NavigateToComponent()
        {
            IsActionsOpen = false;
            this.VMService.ModuleNavigationService.HotelDefectManager.NavigateToComponentView(_selectedVessel);
        }
        #endregion
        #region Navigate to HDM Landing and Dashboard

        private void OnSelectedVesselChanged()
        {
        }
        /// <summary>
        /// Toggles the detail panel for a clicked counter. It first resets the critical counts and
        /// toggles, stores a copy of the counter and reads "VesselId" and "VesselName" from its
        /// parameters. It then clears the open markers on the clicked vessel's row and on the
        /// previously open vessel's row. A different vessel, or a counter that was not already
        /// open, opens a panel. Clicking the open counter again closes it.
        /// </summary>
        private void DisplayTotal(LandingPageDetails details)
        {
            AddIsBusy();

            CriticalDueCount = 0;
            CriticalOverdueCount = 0;
            IsCriticalSelected = IsDue = IsOverdue = IsAll = false;
            SelectedLandingPageDetail = new LandingPageDetails
            {
                ArrowFlag = details.ArrowFlag,
                Description = details.Description,
                ValueData = details.ValueData,
                Type = details.Type,
                ParametersData = details.ParametersData
            };
            _vesselId = details.ParametersData["VesselId"].ToString();
            _selectedVesselName = details.ParametersData["VesselName"].ToString();

            if (VesselDefectDetails != null && VesselDefectDetails.Any())
            {
                VesselDefectDetails.Where(defect => defect.VesselId == _vesselId || defect.VesselId == _prevVesselId).ToList().ForEach(x =>
                {
                    x.HdmDue.ArrowFlag = false;
                    x.HdmOverdue.ArrowFlag = false;
                    x.HotelDefectCounterCritical.ArrowFlag = false;
                    x.HotelDefectCounterTemporary.ArrowFlag = false;
                    x.OfficeApproval.ArrowFlag = false;
                    x.VesselApproval.ArrowFlag = false;
                    x.RescheduleDetail.ArrowFlag = false;
                    x.IsDepartmentSelected = false;
                    if (x.DepartmentList != null && x.DepartmentList.Any())
                    {
                        x.DepartmentList.ToList().ForEach(y =>
                        {
                            if (y.DepartmentDetail != null)
                            {
                                y.DepartmentDetail.ArrowFlag = false;
                            }
                        });
                    }


                });
            }

            // The reset loop above may have cleared the flag on this very counter object, so it is
            // restored from the copy before the toggle test. For example, clicking Due on an open
            // Due panel keeps true and closes; clicking Overdue while Due is open finds false and
            // opens Overdue.
            details.ArrowFlag = SelectedLandingPageDetail.ArrowFlag;
            if (_vesselId != _prevVesselId || !details.ArrowFlag)
            {
                _prevVesselId = _vesselId;
                // A counter with a null Type updates _prevVesselId but builds no panel.
                if (details != null && details.Type != null && !details.Type.Equals(HotelDefectType.Reschedule))
                {
                    SetHDMDetails(details);
                }
                else if (details != null && details.Type != null && details.Type.Equals(HotelDefectType.Reschedule))
                {
                    SetRescheduleDetails(details);
                }
            }
            else
            {
                // SelectedVesselAnalysis is expected to hold the row chosen when this panel was
                // opened. Clearing _prevVesselId marks no panel as open.
                SelectedVesselAnalysis.IsSelected = false;
                _prevVesselId = null;
                details.ArrowFlag = false;
            }

            RemoveIsBusy();
        }

        /// <summary>
        /// Builds the reschedule panel for _vesselId. The old content is first swapped for an empty
        /// object, so the view sees a change away from the previous collection before the new one
        /// is assigned.
        /// </summary>
        private void SetRescheduleDetails(LandingPageDetails details)
        {
            if (DashboardDetails != null)
            {
                DashboardDetails = new object();
            }
            SelectedValue = details.Description;
            SelectedValueCount = details.ValueData;
            RescheduleDetails = new HmmDashboardRescheduleCollection(NavigationContext, _vesselId, 30);
            DashboardDetails = RescheduleDetails;

            // Row selection must come before the colour lookup, which reads
            // SelectedVesselAnalysis's departments.
            SetSelectedVesselHDMAnalysis();

            SetSelectedValueColor();

            // Marks this counter as open so that a second click on it closes the panel.
            details.ArrowFlag = true;
        }

        /// <summary>
        /// Builds the work-basket panel for _vesselId. The request defaults to the current month
        /// with both due and overdue items. Each counter type then narrows the statuses or flags,
        /// and Critical also turns on IsCriticalSelected and IsAll.
        /// </summary>
        private void SetHDMDetails(LandingPageDetails details)
        {
            if (DashboardDetails != null)
            {
                DashboardDetails = new object();
            }
            SelectedValue = details.Description;
            SelectedValueCount = details.ValueData;
            HotelDefectWorkBasketRequest request = new HotelDefectWorkBasketRequest()
            {
                VesselId = _vesselId,
                FromDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1),
                IsDue = true,
                IsOverdue = true,
                Status = new List<string>()
            };
            // FromDate is always set just above, so ToDate becomes the month's last day; the today
            // fallback applies only when FromDate is null.
            request.ToDate = request.FromDate.HasValue ? request.FromDate.Value.AddMonths(1).AddDays(-1) : DateTime.Now.Date;

            if (details.Type != null)
            {
                if (details.Type.Equals(HotelDefectType.NewPendingReview))
                {
                    request.Status = SetupDefaultStatus(request.Status);
                    // Marks the department area as selected only on the row of the clicked vessel.
                    VesselDefectDetails.ToList().ForEach(x => x.IsDepartmentSelected = _vesselId == x.VesselId);
                }
                else if (details.Type.Equals(HotelDefectType.Due))
                {
                    request.Status = SetupDefaultStatus(request.Status);
                    request.IsOverdue = false;
                }
                else if (details.Type.Equals(HotelDefectType.Overdue))
                {
                    request.Status = SetupDefaultStatus(request.Status);
                    request.IsDue = false;
                }
                else if (details.Type.Equals(HotelDefectType.Critical))
                {
                    request.Status.Add(EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.Due));
                    request.Status.Add(EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.Open));
                    request.Status.Add(EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.Overdue));
                    request.IsCritical = true;
                    IsCriticalSelected = true;
                    IsAll = true;
                }
                else if (details.Type.Equals(HotelDefectType.TemporaryFix))
                {
                    request.Status.Add(EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.Due));
                    request.Status.Add(EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.Open));
                    request.Status.Add(EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.Overdue));
                    request.IsTemporaryFixed = true;

                }
                else if (details.Type.Equals(HotelDefectType.OpenVerification))
                {
                    request.Status.Add(EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.FeedbackPending));

                }
                else if (details.Type.Equals(HotelDefectType.PendingVerification))
                {
                    request.Status.Add(EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.PendingVerification));
                }
            }
            HdmDetails = new HotelDefectDashboardCollection(NavigationContext, request);
            // DisplayTotal only calls this with a non-null Type, so the comparison here cannot
            // dereference null.
            if (details.Type.Equals(HotelDefectType.Critical))
            {
                // Only the Critical panel recounts due versus overdue items once its collection
                // finishes loading.
                HdmDetails.OnRefreshComplete += setCount;
            }
            DashboardDetails = HdmDetails;

            SetSelectedVesselHDMAnalysis();

            SetSelectedValueColor();

            details.ArrowFlag = true;
        }
        /// <summary>
        /// Appends the four default statuses to the given list and returns the same list, so a
        /// second call on one list would add duplicates.
        /// </summary>
        private List<string> SetupDefaultStatus(List<string> status)
        {
            status.Add(EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.Due));
            status.Add(EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.Open));
            status.Add(EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.Overdue));
            status.Add(EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.PendingVerification));
            return status;
        }
        /// <summary>
        /// "Due" maps to BrushDarkGreen, "Overdue" to BrushRust, and a matching department short
        /// code to that department's brush; anything else maps to BrushBlack. A blank SelectedValue
        /// leaves the previous colour unchanged.
        /// </summary>
        private void SetSelectedValueColor()
        {
            if (!string.IsNullOrWhiteSpace(SelectedValue))
            {
                SelectedValueColor = SelectedValue == "Due" ? "BrushDarkGreen" : SelectedValue == "Overdue" ? "BrushRust" :
                  SelectedVesselAnalysis != null && SelectedVesselAnalysis.DepartmentList != null && SelectedVesselAnalysis.DepartmentList.Any()
                  && SelectedVesselAnalysis.DepartmentList.Any(x => x.DepartmentShortCode == SelectedValue) ? SelectedVesselAnalysis.DepartmentList.Where(x => x.DepartmentShortCode == SelectedValue).FirstOrDefault().BrushName : "BrushBlack";
            }
        }
        /// <summary>
        /// Splits the loaded critical items by IsOverDue. For example, 5 items with 2 overdue give
        /// a due count of 3 and an overdue count of 2; an empty collection gives 0 and 0.
        /// </summary>
        private void setCount()
        {
            CriticalDueCount = HdmDetails.Any(x => !x.IsOverDue) ? HdmDetails.Where(x => !x.IsOverDue).Count() : 0;
            CriticalOverdueCount = HdmDetails.Any(x => x.IsOverDue) ? HdmDetails.Where(x => x.IsOverDue).Count() : 0;
        }

        /// <summary>
        /// Message handler for the critical sub-filter. The description "Critical" sets IsAll,
        /// "Overdue" sets IsOverdue and "Due" sets IsDue. Any other description, or a null message,
        /// leaves all three false.
        /// </summary>
        private void SetCountValue(LandingPageDetails obj)
        {
            IsAll = IsDue = IsOverdue = false;
            if (obj != null)
            {
                IsAll = !string.IsNullOrWhiteSpace(obj.Description) && obj.Description == "Critical" ? true : false;
                IsOverdue = !string.IsNullOrWhiteSpace(obj.Description) && obj.Description == "Overdue" ? true : false;
                IsDue = !string.IsNullOrWhiteSpace(obj.Description) && obj.Description == "Due" ? true : false;
            }
        }
        #endregion
        #region Set Vessel Analysis Details

        /// <summary>
        /// Same reselection as the SelectedVesselAnalysis setter, but it writes the backing field
        /// directly so that setter's logic is not run again. It does nothing while there are no
        /// rows.
        /// </summary>
        private void SetSelectedVesselHDMAnalysis()
        {
            if (VesselDefectDetails != null && VesselDefectDetails.Any())
            {
                VesselDefectDetails.ToList().ForEach(x => x.IsSelected = false);
                if (!string.IsNullOrWhiteSpace(_prevVesselId))
                {
                    HotelDefectDashboardResponseViewModel selectedVessel = VesselDefectDetails.Where(x => x.VesselId == _prevVesselId).FirstOrDefault();
                    if (selectedVessel != null)
                    {
                        selectedVessel.IsSelected = true;
                        _selectedVesselAnalysis = selectedVessel;
                        RaisePropertyChanged(() => SelectedVesselAnalysis);
                    }
                }
                else
                {
                    _selectedVesselAnalysis = null;
                    RaisePropertyChanged(() => SelectedVesselAnalysis);
                }
            }
        }

        /// <summary>
        /// Returns null for a null row, otherwise a vessel menu item with the row's id and name.
        /// </summary>
        private UserMenuItem GetSelectedVesselMenuItem(HotelDefectDashboardResponseViewModel selectedVessel)
        {
            if (selectedVessel != null)
            {
                return new UserMenuItem()
                {
                    DisplayText = selectedVessel.VesselName,
                    Identifier = selectedVessel.VesselId,
                    UserMenuItemType = UserMenuItemType.Vessel,
                };
            }
            return null;
        }

        /// <summary>
        /// Does nothing in vessel view. Otherwise it replaces the view's current cancellation token
        /// with a new one before fetching scores. Rows without a matching score keep their previous
        /// value.
        /// </summary>
        private async Task GetVesselSentinelValue(List<string> vesselIds)
        {
            if (IsVesselView)
            {
                return;
            }

            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var cancellationToken = CreateCurrentCancelationToken();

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
            if (vesselSentinelValues != null && vesselSentinelValues.Any() && VesselDefectDetails != null && VesselDefectDetails.Any())
            {
                foreach (var vessel in VesselDefectDetails)
                {
                    var vesselSentinelValue = vesselSentinelValues.FirstOrDefault(x => x.VesselId == vessel.VesselId);
                    if (vesselSentinelValue != null)
                    {
                        vessel.VesselSentinelValue = new VesselSentinelScoreResponseViewModel(vesselSentinelValue, NavigationContext);
                    }
                }
            }

        }
        #endregion
        #region GetFilteredDetails

        /// <summary>
        /// Converts the selected item type to the menu type string the dashboard request expects.
        /// </summary>
        private string GetVesselMenuType()
        {

            UserMenuItemType selectedItemType = FindSelectedItemType();
            var selectedMenuType = SharedFunctions.GetSelectedUserMenuType(selectedItemType);
            return selectedMenuType;
        }



        /// <summary>
        /// Checks in order: a vessel or owner SelectedVessel uses its own type; otherwise the first
        /// selected top-level group; then a group with a selected child; then a group with a
        /// selected grandchild. With no filter, no selection or no match, it returns the enum's
        /// default value.
        /// </summary>
        private UserMenuItemType FindSelectedItemType()
        {
            if (DefectsFilterView != null && SelectedVessel != null)
            {
                if (SelectedVessel.UserMenuItemType.Equals(UserMenuItemType.Vessel) || SelectedVessel.UserMenuItemType.Equals(UserMenuItemType.Owner))
                {
                    return SelectedVessel.UserMenuItemType;
                }
                else if (DefectsFilterView.Vessels.Any(x => x.IsSelected))
                {
                    return DefectsFilterView.Vessels.Where(x => x.IsSelected).Select(x => x.Entity.UserMenuItemType).First();
                }
                else
                {
                    foreach (var group in DefectsFilterView.Vessels)
                    {
                        if (group.Items.Any(x => x.IsSelected))
                        {
                            return group.Entity.UserMenuItemType;
                        }
                    }
                    foreach (var group in DefectsFilterView.Vessels)
                    {
                        foreach (var item in group.Items)
                        {
                            if (item.Items.Any(x => x.IsSelected))
                            {
                                return group.Entity.UserMenuItemType;
                            }
                        }
                    }
                }
            }
            return default(UserMenuItemType);

        }

        /// <summary>
        /// Any non-vessel selection in the side filter is sent as the fleet id; a vessel selection
        /// yields null here.
        /// </summary>
        private string GetFleetId()
        {
            if (DefectsFilterView != null && DefectsFilterView.SelectedMenuItem != null && !DefectsFilterView.SelectedMenuItem.UserMenuItemType.Equals(UserMenuItemType.Vessel))
            {
                return DefectsFilterView.SelectedMenuItem.Identifier;
            }
            return null;
        }
        /// <summary>
        /// Vessel view always uses the module's vessel. Otherwise only a vessel selection in the
        /// side filter supplies an id.
        /// </summary>
        private string GetVesselId()
        {
            if (IsVesselView)
            {
                return VMService.ModuleService.VesselDetails.VesselId;
            }
            else if (DefectsFilterView != null && DefectsFilterView.SelectedMenuItem != null && DefectsFilterView.SelectedMenuItem.UserMenuItemType.Equals(UserMenuItemType.Vessel))
            {
                return DefectsFilterView.SelectedMenuItem.Identifier;
            }
            return null;
        }
        #endregion
        /// <summary>
        /// Removes the message registration, drops cached commands and cleans up the owned child
        /// view models, with base cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<LandingPageDetails>(this, ("RefreshCountValue"), SetCountValue);
            _refreshCommand = null;
            _crewTaskCommand = null;
            _headOfDepartmentCommand = null;
            _maintenanceHistoryCommand = null;
            if (SelectedVessel != null)
            {
                SelectedVessel = null;
            }
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }
            if (Vessels != null)
            {
                Vessels.Cleanup();
                Vessels = null;
            }
            if (VesselDefectDetails != null)
            {
                VesselDefectDetails.Cleanup();
                VesselDefectDetails = null;
            }
            if (HdmDetails != null)
            {
                // The recount handler is detached before the collection is cleaned up.
                HdmDetails.OnRefreshComplete -= setCount;
                HdmDetails.Cleanup();
                HdmDetails = null;
            }
            if (RescheduleDetails != null)
            {
                RescheduleDetails.Cleanup();
                RescheduleDetails = null;
            }

            // DashboardDetails only points at one of the collections cleaned above, or a blank
            // object, so it is just dropped.
            if (DashboardDetails != null)
            {
                DashboardDetails = null;
            }
            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }
            // VesselDefectDetails is already null here, so the setter's reselection block is
            // skipped and the property simply becomes null.
            if (SelectedVesselAnalysis != null)
            {
                SelectedVesselAnalysis.Cleanup();
                SelectedVesselAnalysis = null;
            }
            // The backing field is used directly, so no change notification is raised for
            // DefectsFilterView.
            if (_defectsFilterView != null)
            {
                _defectsFilterView.Cleanup();
                _defectsFilterView = null;
            }
            base.Cleanup();
        }


        #endregion
    }
}
