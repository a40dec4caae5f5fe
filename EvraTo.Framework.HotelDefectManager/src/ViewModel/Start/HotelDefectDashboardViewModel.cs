/*
 * Drives a hotel defect dashboard screen that combines a per-vessel analysis list, a monthly
 * maintenance summary, a vessel header and the vessel's next port position. A side filter view
 * model is created once, by whichever of Initialise or RefreshAsync runs first, and its
 * ApplyFilterAction handler decides which loads follow a filter change. SelectedVessel is the
 * shared state: every loader reads it to build its request, and the filter handlers overwrite it
 * before starting a load. Each load pairs AddIsBusy with RemoveIsBusy and takes a fresh current
 * cancellation token first. Cancelled service calls are swallowed and treated as an empty result.
 */
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start
{
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.DefectManager;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Contracts.Vessel;
    using EvraTo.Contracts.Custom.JobSafetyAnalysis;
    using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Module.ViewModel.Marine;
    using EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket;
    using EvraTo.Framework.Common.Module.ViewModel.Vessel;
    using EvraTo.Framework.Common.Module.ViewModel.Filters;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager;
    using EvraTo.Framework.Common.Module.ViewModel.Data;

    /// <summary>
    /// HotelDefectDashboardViewModel
    /// </summary>
    public class HotelDefectDashboardViewModel : BaseNavigationViewModel
    {
        #region Private variables
        /// <summary>
        /// Vessel id taken from the last DisplayTotal click, or from the module's vessel details in
        /// RefreshAsync when in vessel view.
        /// </summary>
        private string _vesselId;
        private string _defectWorkOrderId;
        /// <summary>
        /// Kept from the navigation parameter in RefreshAsync and cleared in Cleanup; nothing else
        /// in this class reads it.
        /// </summary>
        private DefectWorkBasketResquest _defectWorkBasketRequest;
        private object _parameter;
        /// <summary>
        /// Id of the analysis row currently marked as selected; null or blank means no row is
        /// marked. DisplayTotal toggles it and SetSelectedVesselJobSafetyAnalysis and the
        /// SelectedVesselAnalysis setter read it.
        /// </summary>
        private string _prevVesselId;
        private string _selectedVesselName;
        private HotelDefectManagerSideFilterViewModel _defectsFilterView;
        private UserMenuItem _selectedVessel;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private VesselFilters _vessels;
        /// <summary>
        /// Rows built by GetVesselAnalysis; each row's action calls DisplayTotal.
        /// </summary>
        private SpecialisedObservableCollection<DefectDashboardResponseViewModel> _vesselDefectDetails;
        private VesselPostionViewModel _vesselNextPosition;
        /// <summary>
        /// Rows built by GetVesselMaintenanceListing; the first row is checked after each load.
        /// </summary>
        private SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket.MaintenanceDashboardResponseViewModel> _vesselMaintenanceDetails;
        /// <summary>
        /// Row count of VesselDefectDetails after each GetVesselAnalysis run; 0 when the call
        /// fails, is cancelled or returns nothing.
        /// </summary>
        private int _vesselCount;
        private DefectDashboardResponseViewModel _selectedVesselAnalysis;
        private bool _isActionsOpen;
        private RelayCommand _crewTaskCommand;
        private RelayCommand _headOfDepartmentCommand;
        private RelayCommand<EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket.MaintenanceDashboardResponseViewModel> _workBasketCommand;
        private RelayCommand<object> _navigatePositionListCommand;
        #endregion Private variables

        #region Public properties
        public HotelDefectManagerSideFilterViewModel DefectsFilterView
        {
            get
            {
                return _defectsFilterView;
            }
            set
            {
                Set(() => DefectsFilterView, ref _defectsFilterView, value);
            }
        }

        public UserMenuItem SelectedVessel
        {
            get
            {
                return _selectedVessel;
            }
            set
            {
                // Set returns true only when the value differs, so the change hook runs only on a
                // real change. RefreshAsync writes _selectedVessel directly in vessel view, which
                // skips both the notification and the hook.
                if (Set(() => SelectedVessel, ref _selectedVessel, value))
                {
                    OnSelectedVesselChanged();
                }
            }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }
    
        public VesselFilters Vessels
        {
            get { return _vessels; }
            set { Set(() => Vessels, ref _vessels, value); }
        }

        public SpecialisedObservableCollection<DefectDashboardResponseViewModel> VesselDefectDetails
        {
            get { return _vesselDefectDetails; }
            set { Set(() => VesselDefectDetails, ref _vesselDefectDetails, value); }
        }

        public VesselPostionViewModel VesselNextPosition
        {
            get { return _vesselNextPosition; }
            // RemainingDaysStatus is derived from this value, so its change must be raised here or
            // bound text would go stale.
            set { if (Set(() => VesselNextPosition, ref _vesselNextPosition, value))
                {
                    RaisePropertyChanged(() => RemainingDaysStatus);
                } }
        }

        public SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket.MaintenanceDashboardResponseViewModel> VesselMaintenanceDetails
        {
            get { return _vesselMaintenanceDetails; }
            set { Set(() => VesselMaintenanceDetails, ref _vesselMaintenanceDetails, value); }
        }

        public string RemainingDaysStatus
        {
            get {

                if (VesselNextPosition != null && VesselNextPosition.Entity != null)
                {

                    // Examples: 14 gives "14 Days to go", 1 gives "1 Day to go", and 0 or any
                    // negative value gives "Arrived". With no position or entity the result is an
                    // empty string.
                    return VesselNextPosition.Entity.RemainingDaysforArrival <= 0 ? "Arrived" : VesselNextPosition.Entity.RemainingDaysforArrival == 1 ? $"{VesselNextPosition.Entity.RemainingDaysforArrival} Day to go" : $"{VesselNextPosition.Entity.RemainingDaysforArrival} Days to go";
                }
                else return "";
    }
}

        public int VesselCount
        {
            get { return _vesselCount; }
            set { Set(() => VesselCount, ref _vesselCount, value); }
        }

        public DefectDashboardResponseViewModel SelectedVesselAnalysis
        {
            get { return _selectedVesselAnalysis; }
            set {
                // The value assigned is only a trigger: after a change, the selection is rebuilt
                // from _prevVesselId, so the field may end up holding a different row or null.
                if (Set(() => SelectedVesselAnalysis, ref _selectedVesselAnalysis, value))
                {
                    // With a null or empty list nothing is cleared and the assigned value stays as
                    // set.
                    if (VesselDefectDetails != null && VesselDefectDetails.Any())
                    {
                        VesselDefectDetails.ToList().ForEach(x => x.IsSelected = false);

                        // If _prevVesselId is set but matches no row, every row is left unselected
                        // while the field keeps the assigned value.
                        if (!(string.IsNullOrWhiteSpace(_prevVesselId)))
                        {
                            var vesManager = VesselDefectDetails.Where(x => x.VesselId == _prevVesselId).FirstOrDefault();

                            if (vesManager != null)
                            {
                                vesManager.IsSelected = true;
                                _selectedVesselAnalysis = vesManager;
                                RaisePropertyChanged(() => SelectedVesselAnalysis);
                            }
                        }
                        else
                        {
                            // A blank _prevVesselId forces the selection to null whatever was
                            // assigned.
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
        /// Commands are created on first access; Cleanup nulls the fields so a later access builds
        /// new ones.
        /// </summary>
        public RelayCommand CrewTaskCommand
        {
            get
            {
                return _crewTaskCommand
                    ?? (_crewTaskCommand = new RelayCommand(NavigateToCrewTask));
            }
        }

        public RelayCommand HeadOfDepartmentCommand
        {
            get
            {
                return _headOfDepartmentCommand
                    ?? (_headOfDepartmentCommand = new RelayCommand(NavigateToHeadOfDepartment));
            }
        }

        /// <summary>
        /// Enablement comes from CanNavigateWorkBasket, which reads VesselMaintenanceDetails, so
        /// RaiseCommandChanges is called after that list is reloaded.
        /// </summary>
        public RelayCommand<EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket.MaintenanceDashboardResponseViewModel> WorkBasketCommand
        {
            get
            {
                return _workBasketCommand
                   ?? (_workBasketCommand = new RelayCommand<EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket.MaintenanceDashboardResponseViewModel>(NavigateWorkBasket, CanNavigateWorkBasket));
            }
        }

        public RelayCommand<object> NavigatePositionListCommand
        {
            get
            {
                return _navigatePositionListCommand
                   ?? (_navigatePositionListCommand = new RelayCommand<object>(NavigatePositionList));
            }
        }
        #endregion Public Properties

        #region Constructors
        /// <summary>
        /// Passes the module key, its display title and its icon to the navigation base class.
        /// </summary>
        public HotelDefectDashboardViewModel() : base("HotelDefectManager", "Hotel Defect Manager", new ResourceIcon("DefectManagerGeometry"))
        {
            // Sample data is built only for the designer; at run time the constructor sets
            // nothing, and the data comes from Initialise and RefreshAsync.
            if (IsInDesignMode)
            {
                var navigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();

                if (IsInDesignMode)
                {
                    VesselNextPosition = new VesselPostionViewModel(new VesselPosition()
                    {
                        VesId = "MUMB00008428",
                        VesName = "SAMPLE VESSEL ALPHA",
                        CountryName = "Australia",
                        RemainingDaysforArrival = 14,
                        FromPort = "Port Walcott",
                        DateOfArrival = DateTime.Now,
                        Status = "ACT"
                    }, navigationContext);

                    // Four fixed sample rows give the designer a populated maintenance list.
                    var vesMaintainDetails = new List<MaintenanceDashboardResponse>()
                            {
                                new MaintenanceDashboardResponse(){VesselId="GLAS00002488", VesselName ="SAMPLE VESSEL BRAVO",VesselDescription="Chemical Tanker(IMO III)" },
                                new MaintenanceDashboardResponse(){VesselId="GLAS00001500", VesselName ="SAMPLE VESSEL CHARLIE",VesselDescription="Container < 3500TEU" },
                                new MaintenanceDashboardResponse(){VesselId="GLAS00012377", VesselName ="SAMPLE VESSEL DELTA",VesselDescription="Floating Storage and Offloading facility" },
                                new MaintenanceDashboardResponse(){VesselId="GLAS00003232", VesselName ="SAMPLE VESSEL ECHO",VesselDescription="Bulk Carrier > 140K" }
                            };
                    if (vesMaintainDetails != null && vesMaintainDetails.Any())
                    {
                        VesselMaintenanceDetails = new SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket.MaintenanceDashboardResponseViewModel>(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), vesMaintainDetails.Select(x => new EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket.MaintenanceDashboardResponseViewModel(x, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())));
                    }
                }
            }
        }
        #endregion Constructors

        #region Private Methods
        /// <summary>
        /// Closes the actions popup before navigating so it is not left open on return.
        /// </summary>
        private void NavigateToCrewTask()
        {
            IsActionsOpen = false;
            VMService.ModuleNavigationService.HotelDefectManager.NavigateToHotelDefectCrewTaskView(null, true);
        }

        /// <summary>
        /// Also closes the actions popup first, then opens the head of department view with null
        /// arguments and false.
        /// </summary>
        private void NavigateToHeadOfDepartment()
        {
            IsActionsOpen = false;
            VMService.ModuleNavigationService.HotelDefectManager.NavigateToHeadOfDepartmentView(null, null, false);
        }

        private void OnSelectedVesselChanged()
        {

        }

        /// <summary>
        /// Loads the maintenance summary for the selected vessel over the current calendar month.
        /// A null SelectedVessel sends a null VesselId in the request.
        /// </summary>
        private async Task GetVesselMaintenanceListing()
        {
            // The window covers the current calendar month, from day 1 to the month's last day; in
            // a 30-day month StartDate is day 1 and EndDate is day 30, both taken from today's
            // date.
            var request = new MaintenanceDashboardRequest
            {
                VesselId = SelectedVessel != null ? SelectedVessel.Identifier : null,
                StartDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1),
                EndDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month)),
            };

            // The busy mark is removed in the finally block, so a cancelled call still clears it.
            AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var canceltoken = this.CreateCurrentCancelationToken();

            // Stays null when the call is cancelled, which leads to the empty-collection branch
            // below.
            PmsDashboardResponse response = null;
            try
            {
                response = await VMService.DataService.SSMarineWorkBasketAPI.GetMaintenanceDashboardDetail(request, canceltoken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                // A response with no vessel rows leaves the previous collection in place, and its
                // first row is checked again below.
                if (response.PlannedMaintenanceVesselResponse != null && response.PlannedMaintenanceVesselResponse.Any())
                {
                    VesselMaintenanceDetails = new SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket.MaintenanceDashboardResponseViewModel>(NavigationContext, response.PlannedMaintenanceVesselResponse.Select(x => new EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket.MaintenanceDashboardResponseViewModel(x, NavigationContext)));

                }

                // Checking the first row gives the screen a default selection after each load.
                if (VesselMaintenanceDetails != null && VesselMaintenanceDetails.Any())
                {
                    if (VesselMaintenanceDetails.FirstOrDefault() != null)
                    {
                        VesselMaintenanceDetails.FirstOrDefault().IsChecked = true;
                    }
                }
            }
            else
            {
                // A null response, including a cancelled call, replaces the list with an empty
                // collection rather than null, so bindings and CanNavigateWorkBasket see an empty
                // list.
                VesselMaintenanceDetails = new SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket.MaintenanceDashboardResponseViewModel>(NavigationContext);
            }
            // Re-evaluates command enablement, since WorkBasketCommand depends on the list just
            // replaced.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Row action for each analysis item: toggles which vessel is marked. First click on vessel
        /// A sets _prevVesselId to A; a second click on A with ArrowFlag set takes the else branch
        /// and clears it, and a click on another vessel B moves it to B.
        /// </summary>
        private void DisplayTotal(LandingPageDetails details)
        {
            AddIsBusy();

            // Both keys are read with the indexer and no key check, and ToString is called on the
            // values, so both must be present and non-null.
            _vesselId = details.ParametersData["VesselId"].ToString();
            _selectedVesselName = details.ParametersData["VesselName"].ToString();


            // A different vessel, or a click whose ArrowFlag is not set, makes this vessel the
            // marked one.
            if (_vesselId != _prevVesselId || !details.ArrowFlag)
            {
                _prevVesselId = _vesselId;
            }
            else
            {
                // The setter still sees the old _prevVesselId here and may reselect that row; the
                // call to SetSelectedVesselJobSafetyAnalysis below, after _prevVesselId is
                // cleared, settles the final state as no selection.
                SelectedVesselAnalysis = null;
                _prevVesselId = null;
            }

            // Raises ArrowFlag when the now-selected vessel also appears in the maintenance list,
            // so the next click on it toggles it off. This is skipped while VesselMaintenanceDetails
            // is still null.
            VesselMaintenanceDetails?.ToList().ForEach(x => { if (x.VesselId == _prevVesselId) { details.ArrowFlag = true; } });

            // Applies _prevVesselId to the row flags and to SelectedVesselAnalysis, raising the
            // change without going through the setter.
            SetSelectedVesselJobSafetyAnalysis();
            RemoveIsBusy();
        }

        /// <summary>
        /// Same selection logic as the SelectedVesselAnalysis setter, but writes the field and
        /// raises the change itself, so it can run without a value being assigned first.
        /// </summary>
        private void SetSelectedVesselJobSafetyAnalysis()
        {
            if (VesselDefectDetails != null && VesselDefectDetails.Any())
            {
                VesselDefectDetails.ToList().ForEach(x => x.IsSelected = false);

                // A blank _prevVesselId clears the selection; a non-blank one with no matching row
                // leaves every row unselected and the field unchanged.
                if (!(string.IsNullOrWhiteSpace(_prevVesselId)))
                {
                    var vesManager = VesselDefectDetails.Where(x => x.VesselId == _prevVesselId).FirstOrDefault();

                    if (vesManager != null)
                    {
                        vesManager.IsSelected = true;
                        _selectedVesselAnalysis = vesManager;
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
        /// Closes the row's actions popup, then opens the planned maintenance work basket for that
        /// row's vessel with the remaining arguments null or false.
        /// </summary>
        private void NavigateWorkBasket(EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket.MaintenanceDashboardResponseViewModel selectedVessel)
        {
            selectedVessel.IsActionsOpen = false;
            var menuItem = GetSelectedVesselMenuItem(selectedVessel);
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkBasket(menuItem, null, null, false, false);
        }

        /// <summary>
        /// Builds a vessel-typed menu item from the row's name and id; a null row gives null.
        /// </summary>
        private UserMenuItem GetSelectedVesselMenuItem(EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket.MaintenanceDashboardResponseViewModel selectedVessel)
        {
            if (selectedVessel != null)
            {
                return new UserMenuItem
                {
                    DisplayText = selectedVessel.VesselName,
                    Identifier = selectedVessel.VesselId,
                    UserMenuItemType = UserMenuItemType.Vessel
                };
            }
            else return null;
        }

        /// <summary>
        /// Returns false only when the maintenance list is null or empty and no item is passed; a
        /// non-empty list enables the command for any item.
        /// </summary>
        private bool CanNavigateWorkBasket(EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket.MaintenanceDashboardResponseViewModel item)
        {
            return (VesselMaintenanceDetails != null && VesselMaintenanceDetails.Any()) || item != null;
        }

        /// <summary>
        /// Handles navigation into the screen; a null parameter does nothing. A parameter that is
        /// not a string-to-object dictionary skips the vessel setup but still creates the filter
        /// and reloads defects.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                var _parameter = parameter as Dictionary<string, object>;
                if (_parameter != null)
                {
                    // In vessel view the vessel comes from the module's vessel details; with no
                    // such vessel id this whole branch is skipped.
                    if (IsVesselView)
                    {
                        if (VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                        {
                            _vesselId = VMService.ModuleService.VesselDetails.VesselId;
                            // Set through the field, so no change notification is raised and the
                            // change hook does not run.
                            _selectedVessel = new UserMenuItem
                            {
                                Identifier = _vesselId,
                                UserMenuItemType = UserMenuItemType.Vessel
                            };
                            // Read with the indexer, so in vessel view the parameter dictionary
                            // must contain this key, unlike the other branch which checks
                            // ContainsKey first.
                            _defectWorkBasketRequest = _parameter["WorkBasketResquest"] as DefectWorkBasketResquest;
                            AddIsBusy();
                            this.ReleaseCurrentCancelationToken();
                            var canceltoken = this.CreateCurrentCancelationToken();
                            // Analysis and header load in parallel under one busy mark, and the
                            // busy mark is removed only after both finish.
                            await Task.WhenAll(GetVesselAnalysis(canceltoken), GetVesselHeaderDetail(VMService.ModuleService.VesselDetails.VesselId));


                            RemoveIsBusy();
                        }
                    }
                    else
                    {
                        // The indexer is used without a key check, so this key must be present; a
                        // value of another type yields null.
                        SelectedVessel = _parameter["UserMenuItemParam"] as UserMenuItem;
                        _defectWorkBasketRequest = _parameter.ContainsKey("WorkBasketResquest") ? _parameter["WorkBasketResquest"] as DefectWorkBasketResquest : null;
                        _defectWorkOrderId = _parameter.ContainsKey("DefectWorkOrderId") ? _parameter["DefectWorkOrderId"] as string : null;
                    }
                }

                var startParameter = new HotelDefectManagerStartParameter();

                // Skipped when Initialise already created the filter view, in which case
                // GetVesselDefects is not attached and GetVesselAnalysis is not started here.
                if (DefectsFilterView == null)
                {
                    this.ReleaseCurrentCancelationToken();
                    var canceltoken = this.CreateCurrentCancelationToken();
                    DefectsFilterView = new HotelDefectManagerSideFilterViewModel(NavigationContext, startParameter, false);
                    // Open the vessel picker only when outside vessel view and no vessel was
                    // given.
                    DefectsFilterView.IsVesselsOpen = (!IsVesselView && SelectedVessel == null);
                    if (DefectsFilterView.Filter != null && DefectsFilterView.Filter.MenuItem == null)
                    {
                        DefectsFilterView.Filter.MenuItem = SelectedVessel;
                    }
                    // Filter changes made from this branch go to GetVesselDefects.
                    DefectsFilterView.ApplyFilterAction += GetVesselDefects;

                    // Started without awaiting; its results arrive after RefreshAsync continues.
                    var task = GetVesselAnalysis(canceltoken);
                }

                // The picker is opened and the filter refreshed with a new start parameter on
                // every non-null refresh, then position and header are reloaded.
                DefectsFilterView.IsVesselsOpen = true;
                DefectsFilterView.Refresh(startParameter);
                await GetVesselDefectsAsync(null);
            }
        }

        /// <summary>
        /// ApplyFilterAction handler attached in RefreshAsync. It runs only once the filter has a
        /// vessel list, closes the picker and takes the vessel from the filter.
        /// </summary>
        private void GetVesselDefects()
        {
            if (DefectsFilterView != null && DefectsFilterView.Vessels != null)
            {
                DefectsFilterView.IsVesselsOpen = false;

                if (DefectsFilterView.Filter != null)
                {
                    SelectedVessel = DefectsFilterView.Filter.MenuItem;

                    // With no vessel in the filter, the vessel already shown in the header is
                    // reused, which keeps position and header loads pointed at it.
                    if (SelectedVessel == null && VesselHeaderDetail != null)
                    {
                        SelectedVessel = new UserMenuItem
                        {
                            Identifier = !(VesselHeaderDetail == null) ? VesselHeaderDetail.VesselDetail?.Id : null,
                            DisplayText = !(VesselHeaderDetail == null) ? VesselHeaderDetail.VesselDetail?.Name : null,
                        };
                    }
                }
                // Fire-and-forget; the handler returns before the loads finish.
                var task = GetVesselDefectsAsync(_parameter);
            }
        }

        /// <summary>
        /// Loads position and header for SelectedVessel under a new current token; with no selected
        /// vessel only the busy mark and the command refresh run.
        /// </summary>
        private async Task GetVesselDefectsAsync(object param)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            if (SelectedVessel != null)
            {
                // Both loads run in parallel and share the token created above.
                await Task.WhenAll(GetVesselPosition(token), GetVesselHeaderDetail(SelectedVessel.Identifier));
            }
            RemoveIsBusy();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Creates the header view model once, then points it at vesselId and refreshes it; the
        /// busy mark brackets only the refresh.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            // The name is copied before RefreshDetail runs, so it comes from whatever VesselDetail
            // the header held before this call; with none loaded it stays null.
            if (SelectedVessel != null && string.IsNullOrWhiteSpace(SelectedVessel.DisplayText))
            {
                SelectedVessel.DisplayText = !(VesselHeaderDetail == null) ? VesselHeaderDetail.VesselDetail?.Name : null;
            }

            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Replaces VesselNextPosition with the vessel's entry that has the earliest DateOfArrival,
        /// or with an id-and-name placeholder when there is none.
        /// </summary>
        private async Task GetVesselPosition(CancellationToken cancelToken)
        {
            List<VesselPosition> vesselPositions = null;
            VesselPosition nextPosition = null;

            // The old position is cleaned up and cleared first, so RemainingDaysStatus reads as
            // empty while the call is in flight.
            if (VesselNextPosition != null) { VesselNextPosition.Cleanup(); VesselNextPosition = null; }
            try
            {
                if (SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier))
                {
                    vesselPositions = await VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(new string[] { SelectedVessel.Identifier }, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            {
            }

            // OrderBy sorts ascending, so with arrivals on day 3 and day 9 the day 3 entry is
            // chosen.
            if (vesselPositions != null && vesselPositions.Any()) nextPosition = vesselPositions.OrderBy(x => x.DateOfArrival).FirstOrDefault();
            // A position view model is created only when the selected vessel has both an id and a
            // display text; otherwise VesselNextPosition stays null.
            if (SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier) && !string.IsNullOrWhiteSpace(SelectedVessel.DisplayText)) VesselNextPosition = nextPosition != null ? new VesselPostionViewModel(nextPosition, NavigationContext) : new VesselPostionViewModel(NavigationContext, SelectedVessel.Identifier, SelectedVessel.DisplayText);
        }

        /// <summary>
        /// The command parameter is typed object; anything other than a maintenance row is ignored.
        /// </summary>
        private void NavigatePositionList(object vesselMaintenance)
        {
            var vesMaintenance = vesselMaintenance as EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket.MaintenanceDashboardResponseViewModel;
            if(vesMaintenance != null)
            {
            VMService.ModuleNavigationService.PositionList.NavigateVesselPosition(vesMaintenance.VesselId, vesMaintenance.VesselName);
            }
        }

        /// <summary>
        /// Loads the analysis rows for SelectedVessel, which may be null, and rebuilds
        /// VesselDefectDetails and VesselCount.
        /// </summary>
        private async Task GetVesselAnalysis(CancellationToken canceltoken)
        {
            // SelectedVessel is sent as it stands, so a Responsibilities pseudo-item or null
            // reaches the service unchanged.
            var request = new JobSafetyAnalysisDashboardRequest
            {
                Item = SelectedVessel
            };

            AddIsBusy();

            List<JobSafetyAnalysisDashboardResponse> response = null;
            try
            {
                response = await VMService.DataService.VesselJSAService.GetJSADashboardDetail(request, canceltoken);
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

                // Each row's action is wired to DisplayTotal, which is how clicks on a row change
                // _prevVesselId and the selection.
                VesselDefectDetails = new SpecialisedObservableCollection<DefectDashboardResponseViewModel>(NavigationContext, response.Select(x => new DefectDashboardResponseViewModel(NavigationContext) { ActionCommandMethod = DisplayTotal }));

                if (VesselDefectDetails != null && VesselDefectDetails.Any())
                {
                    if (VesselDefectDetails.FirstOrDefault() != null)
                    {
                        VesselDefectDetails.FirstOrDefault().IsChecked = true;
                    }
                }
            }
            else
            {
                VesselDefectDetails = new SpecialisedObservableCollection<DefectDashboardResponseViewModel>(NavigationContext);
            }

            // Runs on every path, so the count always matches the collection just assigned.
            VesselCount = VesselDefectDetails.Count();
        }

        
        /// <summary>
        /// Creates the filter view if RefreshAsync has not, attaches a handler that loads the
        /// maintenance listing, opens the vessel picker, then calls the base Initialise.
        /// </summary>
        protected override void Initialise()
        {
            var startParameter = new HotelDefectManagerStartParameter();
            if (DefectsFilterView == null)
            {
                DefectsFilterView = new HotelDefectManagerSideFilterViewModel(NavigationContext, startParameter, false);
                // Handler for filter changes made when the filter view is created here.
                DefectsFilterView.ApplyFilterAction += () =>
                {
                    if (DefectsFilterView != null)
                    {
                        // With no vessel chosen, a Responsibilities pseudo-item is selected; it
                        // has no Identifier, so the listing request goes out with a null VesselId.
                        if(DefectsFilterView.Vessels != null && DefectsFilterView.Vessels.SelectedItem == null)
                        {
                            SelectedVessel = new UserMenuItem();
                            SelectedVessel.UserMenuItemType = UserMenuItemType.MyResponsibility;
                            SelectedVessel.DisplayText = "Responsibilities";
                            var task = GetVesselMaintenanceListing();
                        }
                        // Fleet, company and office selections match neither branch, so no listing
                        // is loaded for them.
                        if(DefectsFilterView.Vessels != null && DefectsFilterView.Vessels.SelectedItem != null && DefectsFilterView.Vessels.SelectedItem.Entity != null && !DefectsFilterView.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.Fleet) && !DefectsFilterView.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.Company) && !DefectsFilterView.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.Office)) 
                        {
                            DefectsFilterView.IsVesselsOpen = false;

                            // A vessel lookup choice takes priority; its display text joins vessel
                            // name and accounting company id with " - ".
                            if (DefectsFilterView.VesselLookup.SelectedItem != null)
                            {
                                SelectedVessel = new UserMenuItem
                                {
                                    DisplayText = DefectsFilterView.VesselLookup.SelectedItem.Entity.VesselName + " - " + DefectsFilterView.VesselLookup.SelectedItem.Entity.AccountingCompanyId,
                                    Identifier = DefectsFilterView.VesselLookup.SelectedItem.Entity.VesselId,
                                    UserMenuItemType = UserMenuItemType.Vessel
                                };
                            }
                            else
                            {
                                SelectedVessel = DefectsFilterView.Vessels.SelectedItem.Entity;
                            }
                            var task = GetVesselMaintenanceListing();
                        }
                    }
                };
            }

            // Ensures the picker starts open even when the filter view already existed.
            if (DefectsFilterView != null)
            {
                DefectsFilterView.IsVesselsOpen = true;
            }

            base.Initialise();
        }

        #endregion Private Methods

        #region IDisposable

        /// <summary>
        /// Cleans up each child view model it holds and clears the references through the fields,
        /// so no change notifications are raised during teardown.
        /// </summary>
        public override void Cleanup()
        {
            if (_defectWorkBasketRequest != null)
            {
                _defectWorkBasketRequest = null;
            }

            if (_defectsFilterView != null)
            {
                _defectsFilterView.Cleanup();
                _defectsFilterView = null;
            }

            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_vessels != null)
            {
                _vessels.Cleanup();
                _vessels = null;
            }

            if (_vesselDefectDetails != null)
            {
                _vesselDefectDetails.Cleanup();
                _vesselDefectDetails = null;
            }

            if (_vesselNextPosition != null)
            {
                _vesselNextPosition.Cleanup();
                _vesselNextPosition = null;
            }

            if (_selectedVesselAnalysis != null)
            {
                _selectedVesselAnalysis.Cleanup();
                _selectedVesselAnalysis = null;
            }

            if (_vesselMaintenanceDetails != null)
            {
                _vesselMaintenanceDetails.Cleanup();
                _vesselMaintenanceDetails = null;
            }

            // Cleared so the command getters build new commands if the screen is used again.
            _crewTaskCommand = null;
            _headOfDepartmentCommand = null;
            _workBasketCommand = null;
            _navigatePositionListCommand = null;

            base.Cleanup();
        }
        #endregion IDispose
    }
}
