/*
 * Drives a lube oil consumption dashboard: it lists vessels, opens a detail panel for a clicked
 * vessel and grade category, and navigates to the setup, opening stock and consumption views.
 * Refresh creates or reuses the side filter, whose ApplyFilterAction runs RefreshDetails.
 * RefreshDetails loads the vessel rows from VesselPMSService and then, outside vessel view,
 * attaches sentinel scores from SSSentinelAPI. Each row calls back into GetSelectedItemRowDetail
 * when one of its cells is activated, and that method updates the selection flags on every row and
 * starts one of three loaders that fill DashboardSelectedVesselRowDetail. The field _previousVesId
 * is shared by the click handler, SetSelectedVesselDetail and the SelectedLubeOilVessel setter,
 * and decides which row stays highlighted. Save callbacks from the views it navigates to, and a
 * messenger token, both end in RefreshListing, which reloads the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.Model.Sentinel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption
{
    /// <summary>
    /// Dashboard view model. IsVesselView, VMService, NavigationContext, the busy counter and the
    /// current cancellation token are inherited members used throughout.
    /// </summary>
    public class LubeOilConsumptionDashboardViewModel : BaseNavigationViewModel
    {
        #region Private Variables

        /// <summary>
        /// Vessel id of the last clicked row, or the module's current vessel in vessel view. It is
        /// passed to the grade and mapped-component loaders.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Parameters handed to the side filter. Once a filter exists, this is overwritten with the
        /// filter's own Filter on each refresh.
        /// </summary>
        private PlannedMaintenanceStartParameter _startParameters;
        /// <summary>
        /// Set when the overview command went to the opening stock view rather than the consumption
        /// start view. RefreshListingAsync reads it after a save to continue on to the start view.
        /// </summary>
        private bool _navigatedToOpeningStockView;
        /// <summary>
        /// Vessel id remembered by NavigateToLubeOilConsumptionOverview for that follow-up
        /// navigation to the start view.
        /// </summary>
        private string _selectedVesselId;
        /// <summary>
        /// Vessel id of the row whose detail is open. Each new click is compared with it to tell a
        /// new vessel from a repeated one, and it decides which row is highlighted.
        /// </summary>
        private string _previousVesId;
        #endregion

        #region Public Properties

        private LubeOilConsumptionDashboardFilterViewModel _sideFilter;

        /// <summary>
        /// Created once in Refresh. Its ApplyFilterAction is wired to RefreshDetails, which is the
        /// filter's route to loading the list.
        /// </summary>
        public LubeOilConsumptionDashboardFilterViewModel SideFilter
        {
            get { return _sideFilter; }
            set { Set(() => SideFilter, ref _sideFilter, value); }
        }

        private UserMenuItem _selectedVessel;
        /// <summary>
        /// Menu item for the vessel chosen in the filter, or built from the module's vessel details
        /// in vessel view. It becomes the default MenuItem of freshly built start parameters.
        /// </summary>
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }

        private SpecialisedObservableCollection<LubeOilConsumptionDashboardResponseViewModel> _dashboardVesselList;
        /// <summary>
        /// Replaced with a new collection on every load rather than changed in place, so the view
        /// gets one property change per load.
        /// </summary>
        public SpecialisedObservableCollection<LubeOilConsumptionDashboardResponseViewModel> DashboardVesselList
        {
            get { return _dashboardVesselList; }
            set { Set(() => DashboardVesselList, ref _dashboardVesselList, value); }
        }

        private LubeOilConsumptionDashboardResponseViewModel _selectedLubeOilVessel;
        public LubeOilConsumptionDashboardResponseViewModel SelectedLubeOilVessel
        {
            get { return _selectedLubeOilVessel; }
            set
            {
                // Set returns true only when the value actually changed. The block below may then
                // override the value the view just pushed.
                if (Set(() => SelectedLubeOilVessel, ref _selectedLubeOilVessel, value))
                {
                    if (DashboardVesselList != null && DashboardVesselList.Any())
                    {
                        // While a detail is open, the selection is forced back to that vessel's
                        // row. For example, with _previousVesId "A" and the user selecting row B,
                        // B loses IsSelected and row A is selected again.
                        if (!string.IsNullOrEmpty(_previousVesId) && _selectedLubeOilVessel != null)
                        {
                            var vesselDetail = DashboardVesselList.FirstOrDefault(detail => detail.VesselId == _previousVesId);
                            if (vesselDetail != null)
                            {
                                _selectedLubeOilVessel.IsSelected = false;
                                // Writes the backing field instead of the property so the setter
                                // is not re-entered. The explicit RaisePropertyChanged then
                                // updates the view.
                                _selectedLubeOilVessel = vesselDetail;
                                _selectedLubeOilVessel.IsSelected = true;
                                RaisePropertyChanged(() => SelectedLubeOilVessel);
                            }
                        }
                        else if (string.IsNullOrEmpty(_previousVesId) && _selectedLubeOilVessel != null)
                        {
                            // With no detail open, a grid selection is undone at once, so no row
                            // stays selected until a cell click opens a detail.
                            _selectedLubeOilVessel.IsSelected = false;
                            _selectedLubeOilVessel = null;
                            RaisePropertyChanged(() => SelectedLubeOilVessel);
                        }
                    }
                }
            }
        }

        private object _dashboardSelectedVesselRowDetail;
        /// <summary>
        /// Holds whichever collection the last row click loaded: mapped components, grade-wise
        /// detail or grade consumption data. It is typed object because the three types differ.
        /// </summary>
        public object DashboardSelectedVesselRowDetail
        {
            get { return _dashboardSelectedVesselRowDetail; }
            set { Set(() => DashboardSelectedVesselRowDetail, ref _dashboardSelectedVesselRowDetail, value); }
        }

        private string _selectedGradeCategory;
        /// <summary>
        /// Description of the clicked detail cell, set in GetSelectedItemRowDetail.
        /// </summary>
        public string SelectedGradeCategory
        {
            get { return _selectedGradeCategory; }
            set { Set(() => SelectedGradeCategory, ref _selectedGradeCategory, value); }
        }

        private bool _showOpeningStockColumn;
        /// <summary>
        /// Read-only. The backing field is written in GetSelectedItemRowDetail, which raises the
        /// change notification itself.
        /// </summary>
        public bool ShowOpeningStockColumn
        {
            get { return _showOpeningStockColumn; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Passes the title, heading and icon geometry key to the navigation base.
        /// </summary>
        public LubeOilConsumptionDashboardViewModel() : base(
            "Lube Oil Consumption", "Lube Oil Consumption", new ResourceIcon("LubeOilConsumptionGeometry"))
        {
            // Any message with this token reloads the list through RefreshListing. A message
            // carrying false is ignored there.
            Messenger.Default.Register<bool>(this, "RefreshLubeOilConsumptionDashboardMessengerToken", RefreshListing);
        }
        #endregion

        #region Commands

        private RelayCommand _refreshCommand;
        /// <summary>
        /// Created lazily on first read. It reloads the list with the current filter state and does
        /// not refresh the filter.
        /// </summary>
        public RelayCommand RefreshCommand
        {
            get
            {
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(
                    RefreshView));
            }
        }

        private RelayCommand<LubeOilConsumptionDashboardResponseViewModel> _navigateLubeOilConsumptionOverviewCommand;
        /// <summary>
        /// Receives the row as command parameter. It opens either opening stock entry or the
        /// consumption start view, depending on the row's state and the user's permission.
        /// </summary>
        public RelayCommand<LubeOilConsumptionDashboardResponseViewModel> NavigateLubeOilConsumptionOverviewCommand
        {
            get
            {
                return _navigateLubeOilConsumptionOverviewCommand ?? (_navigateLubeOilConsumptionOverviewCommand = new RelayCommand<LubeOilConsumptionDashboardResponseViewModel>(NavigateToLubeOilConsumptionOverview));
            }
        }

        private RelayCommand<LubeOilConsumptionDashboardResponseViewModel> _navigateAddOpeningStockCommand;
        /// <summary>
        /// Enabled only when the user holds the opening-stock security permission. It runs the same
        /// routine as the overview command.
        /// </summary>
        public RelayCommand<LubeOilConsumptionDashboardResponseViewModel> NavigateAddOpeningStockCommand
        {
            get
            {
                return _navigateAddOpeningStockCommand ?? (_navigateAddOpeningStockCommand = new RelayCommand<LubeOilConsumptionDashboardResponseViewModel>(NavigateAddOpeningStock, CanNavigateAddOpeningStock));
            }
        }


        private RelayCommand<LubeOilConsumptionDashboardResponseViewModel> _navigateLubeOilSetupCommand;
        /// <summary>
        /// Its enablement comes from CanNavigateToLubeOilSetup, which depends on the list and the
        /// passed row.
        /// </summary>
        public RelayCommand<LubeOilConsumptionDashboardResponseViewModel> NavigateLubeOilSetupCommand
        {
            get
            {
                return _navigateLubeOilSetupCommand ?? (_navigateLubeOilSetupCommand = new RelayCommand<LubeOilConsumptionDashboardResponseViewModel>(NavigateToLubeOilSetup, CanNavigateToLubeOilSetup));
            }
        }

        private RelayCommand<string> _vesselDetailsCommand;
        /// <summary>
        /// Takes a vessel id string rather than a row, and does nothing for a blank id.
        /// </summary>
        public RelayCommand<string> VesselDetailsCommand
        {
            get
            {
                return _vesselDetailsCommand ?? (_vesselDetailsCommand = new RelayCommand<string>(NavigateVesselDetails));
            }
        }

        private RelayCommand<LubeOilConsumptionDashboardResponseViewModel> _navigatePositionListCommand;
        /// <summary>
        /// Opens the position list for the row's vessel id and name.
        /// </summary>
        public RelayCommand<LubeOilConsumptionDashboardResponseViewModel> NavigatePositionListCommand
        {
            get
            {
                return _navigatePositionListCommand ?? (_navigatePositionListCommand = new RelayCommand<LubeOilConsumptionDashboardResponseViewModel>(NavigatePositionList));
            }
        }
        #endregion


        #region Methods

        /// <summary>
        /// Called on navigation with the start parameter. In vessel view, the module's current
        /// vessel becomes SelectedVessel first, so a newly built default filter is scoped to that
        /// vessel.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            _startParameters = parameter as PlannedMaintenanceStartParameter;
            if (IsVesselView)
            {
                if (VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                {
                    _vesselId = VMService.ModuleService.VesselDetails.VesselId;

                    SelectedVessel = new UserMenuItem { Identifier = _vesselId, UserMenuItemType = UserMenuItemType.Vessel };
                }
            }

            // Only the first call creates the filter. Later calls keep the user's current filter
            // and ignore the incoming parameter.
            if (SideFilter == null)
            {
                if (_startParameters == null)
                {
                    // The default range runs from six months before today's date (at midnight) to
                    // today. For example, 15 March gives 15 September of the previous year, and 31
                    // August gives the last day of February because AddMonths clamps the day.
                    // MenuItem falls back to the responsibilities item when no vessel is selected.
                    _startParameters = new PlannedMaintenanceStartParameter
                    {
                        StartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day).AddMonths(-6),
                        EndDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day),
                        MenuItem = SelectedVessel ?? new UserMenuItem { DisplayText = Constant.ResponsibilitiesMenuItem, UserMenuItemType = UserMenuItemType.Responsibilities }
                    };
                }
                SideFilter = new LubeOilConsumptionDashboardFilterViewModel(this.NavigationContext, _startParameters);
                // Subscribed here only, since this branch runs only while SideFilter is null.
                SideFilter.ApplyFilterAction += RefreshDetails;
            }
            else
            {
                _startParameters = SideFilter.Filter;
            }
            // Refresh does not load the list itself. Loading happens in RefreshDetails, the
            // refresh command or RefreshListing.
            SideFilter.Refresh(_startParameters);
        }


        /// <summary>
        /// Handler for the filter's apply action. It closes the vessel picker, adopts the filter's
        /// menu item as SelectedVessel, then starts the load.
        /// </summary>
        private void RefreshDetails()
        {
            if (SideFilter != null)
            {
                SideFilter.IsVesselsOpen = false;
                if (SideFilter.Filter != null)
                {
                    SelectedVessel = SideFilter.Filter.MenuItem;
                }
            }
            // The task is not awaited, so the handler returns before the load finishes.
            var result = GetDashboardListingAsync();
        }


        /// <summary>
        /// Loads the rows first, then the sentinel scores for their ids. The order matters because
        /// the scores are attached to the row objects that the first step creates.
        /// </summary>
        private async Task GetDashboardListingAsync()
        {
            await GetLubeOilDashboardDataAsync();

            if (_dashboardVesselList != null && _dashboardVesselList.Any())
            {
                var vesselIds = DashboardVesselList.Select(x => x.VesselId).ToList();
                await GetVesselSentinelValue(vesselIds);
            }
        }


        private async Task GetLubeOilDashboardDataAsync()
        {
            // Swaps in a fresh cancellation token before the request. GetVesselSentinelValue does
            // the same, so the two calls take turns on one token slot.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            List<LubeOilConsumptionDashboardResponse> vessels = null;
            // The busy count is raised here and lowered in finally, so the indicator drops on
            // success, cancellation or error.
            AddIsBusy();
            try
            {
                // Without a filter, no request is sent, vessels stays null, and the list ends up
                // empty.
                if (SideFilter != null)
                {
                    // The menu type, fleet id, vessel id and rating ids all come from the side
                    // filter's current state.
                    var request = new LubeOilConsumptionDashboardRequest
                    {
                        MenuType = SideFilter.GetVesselMenuType(),
                        Identifier = SideFilter.GetFleetId(),
                        VesselId = SideFilter.GetVesselId(),
                        ShowRatingIds = SideFilter.GetVesselRatings()
                    };
                    vessels = await VMService.DataService.VesselPMSService.GetLubeOilConsumptionDashboardResponse(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled request is swallowed by the catch above. That leaves vessels null, so
            // the list is replaced by an empty one.
            if (vessels != null && vessels.Any())
            {
                // Each row view model gets GetSelectedItemRowDetail as its ActionCommandMethod.
                // That is how cell clicks inside a row reach this class.
                DashboardVesselList = new SpecialisedObservableCollection<LubeOilConsumptionDashboardResponseViewModel>(NavigationContext, vessels.Select(x =>
                    new LubeOilConsumptionDashboardResponseViewModel(x, NavigationContext)
                    {
                        ActionCommandMethod = GetSelectedItemRowDetail
                    }));
            }
            else
            {
                // An empty but non-null collection, so later Any checks and bindings need no null
                // handling.
                DashboardVesselList = new SpecialisedObservableCollection<LubeOilConsumptionDashboardResponseViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Runs when a row cell is activated. VesselId, Identifier and VesselName are read from
        /// ParametersData without a ContainsKey check, unlike the opening-stock flag.
        /// </summary>
        private void GetSelectedItemRowDetail(LandingPageDetails details)
        {

            _vesselId = details.ParametersData["VesselId"] as string;
            var identifier = details.ParametersData["Identifier"] as string;
            // A missing key means false. A present value goes through Convert.ToBoolean, so either
            // a bool or a string such as "True" is accepted.
            _showOpeningStockColumn = details.ParametersData.ContainsKey("PreviousMonthHasOpeningStockEntry") ? Convert.ToBoolean(details.ParametersData["PreviousMonthHasOpeningStockEntry"]) : false;
            RaisePropertyChanged(() => ShowOpeningStockColumn);
            if (details != null)
            {
                SelectedGradeCategory = details.Description;
                // Writes the backing field, so no change notification is raised for SelectedVessel
                // here.
                _selectedVessel = new UserMenuItem
                {
                    DisplayText = Convert.ToString(details.ParametersData["VesselName"]),
                    Identifier = Convert.ToString(details.ParametersData["VesselId"]),
                    UserMenuItemType = UserMenuItemType.Vessel,

                };
            }
            // Proceeds when the clicked vessel differs from the open one, or when the clicked
            // cell's ArrowFlag is false. For example, with vessel A open, a second click on A's
            // closing-stock cell whose ArrowFlag is already true does nothing, while a click on
            // vessel B reloads.
            if ((_vesselId != _previousVesId) || !details.ArrowFlag)
            {
                // Recorded before any loader runs, so SetSelectedVesselDetail highlights this
                // vessel when the load finishes. A Type that matches none of the branches below
                // changes only this field and the values set above.
                _previousVesId = _vesselId;
                if (details.Type.Equals(LubeOilConsumptionDashboardEnum.PreviousMonthTotalClosingStock))
                {
                    // Only this branch sets the clicked cell's ArrowFlag. The other branches leave
                    // it as it was.
                    details.ArrowFlag = true;
                    // Every row is visited. The clicked vessel's row gets only its closing-stock
                    // flag set; every other row has all five flags cleared and its closing-stock
                    // arrows reset.
                    DashboardVesselList.ToList().ForEach(x =>
                    {

                        if (x.VesselId == _vesselId)
                        {
                            x.IsPreviousMonthTotalClosingStockSelected = true;
                            x.IsPreviousMonthTotalSupplySelected = false;
                            x.IsPreviousMonthTotalConsumptionSelected = false;
                            x.IsPreviousMonthTotalAdjustmentSelected = false;
                            x.IsMappedComponentSelected = false;
                        }
                        else
                        {
                            x.IsPreviousMonthTotalClosingStockSelected = false;
                            x.IsPreviousMonthTotalSupplySelected = false;
                            x.IsPreviousMonthTotalConsumptionSelected = false;
                            x.IsPreviousMonthTotalAdjustmentSelected = false;
                            x.PreviousMonthGradeCategoryWiseTotalClosingStock.ToList().ForEach(m => m.PreviousMonthTotalClosingStockByGradeCategory.ArrowFlag = false);
                            x.IsMappedComponentSelected = false;
                        }
                        // On each row, closing-stock entries for the clicked vessel but a
                        // different grade category lose their arrow. The clicked category's arrow
                        // is left as it is.
                        var collection = x.PreviousMonthGradeCategoryWiseTotalClosingStock.Where(y => y.VesselId == _vesselId && y.GradeCategoryId != details.Id);
                        if (collection != null && collection.Any())
                        {
                            collection.ToList().ForEach(z => z.PreviousMonthTotalClosingStockByGradeCategory.ArrowFlag = false);
                        }
                        // Arrows in the other three columns are cleared on every row, so arrows
                        // left from an earlier click in another column disappear.
                        x.PreviousMonthGradeCategoryWiseTotalSupply.ToList().ForEach(m => m.PreviousMonthTotalSupplyByGradeCategory.ArrowFlag = false);
                        x.PreviousMonthGradeCategoryWiseTotalConsumption.ToList().ForEach(m => m.PreviousMonthTotalConsumptionByGradeCategory.ArrowFlag = false);
                        x.PreviousMonthGradeCategoryWiseTotalAjustment.ToList().ForEach(m => m.PreviousMonthTotalAdjustmentByGradeCategory.ArrowFlag = false);



                    });
                    // The task is discarded. The grade-wise detail loads in the background,
                    // filtered by the closing-stock column key.
                    _ = GetLubeOilGradeWiseDetail(_vesselId, identifier, details.Id,
                        LubeOilConsumptionAttribute.ClosingStockColumn.GetKeyValue());
                }
                else if (details.Type.Equals(LubeOilConsumptionDashboardEnum.PreviousMonthTotalSupply))
                {
                    // Same pattern as the closing-stock branch, applied to the supply flags and
                    // arrows.
                    DashboardVesselList.ToList().ForEach(x =>
                    {

                        if (x.VesselId == _vesselId)
                        {
                            x.IsPreviousMonthTotalClosingStockSelected = false;
                            x.IsPreviousMonthTotalSupplySelected = true;
                            x.IsPreviousMonthTotalConsumptionSelected = false;
                            x.IsPreviousMonthTotalAdjustmentSelected = false;
                            x.IsMappedComponentSelected = false;
                        }

                        else
                        {
                            x.IsPreviousMonthTotalClosingStockSelected = false;
                            x.IsPreviousMonthTotalSupplySelected = false;
                            x.IsPreviousMonthTotalConsumptionSelected = false;
                            x.IsPreviousMonthTotalAdjustmentSelected = false;
                            x.PreviousMonthGradeCategoryWiseTotalSupply.ToList().ForEach(m => m.PreviousMonthTotalSupplyByGradeCategory.ArrowFlag = false);
                            x.IsMappedComponentSelected = false;

                        }
                        var collection = x.PreviousMonthGradeCategoryWiseTotalSupply.Where(y => y.VesselId == _vesselId && y.GradeCategoryId != details.Id);
                        if (collection != null && collection.Any())
                        {
                            collection.ToList().ForEach(z => z.PreviousMonthTotalSupplyByGradeCategory.ArrowFlag = false);
                        }
                        x.PreviousMonthGradeCategoryWiseTotalClosingStock.ToList().ForEach(m => m.PreviousMonthTotalClosingStockByGradeCategory.ArrowFlag = false);
                        x.PreviousMonthGradeCategoryWiseTotalConsumption.ToList().ForEach(m => m.PreviousMonthTotalConsumptionByGradeCategory.ArrowFlag = false);
                        x.PreviousMonthGradeCategoryWiseTotalAjustment.ToList().ForEach(m => m.PreviousMonthTotalAdjustmentByGradeCategory.ArrowFlag = false);

                    });
                    // Same loader as closing stock, with the supply column key.
                    _ = GetLubeOilGradeWiseDetail(_vesselId, identifier, details.Id,
                        LubeOilConsumptionAttribute.SupplyColumn.GetKeyValue());
                }
                else if (details.Type.Equals(LubeOilConsumptionDashboardEnum.PreviousMonthTotalAdjustment))
                {
                    // Same pattern applied to the adjustment flags and arrows.
                    DashboardVesselList.ToList().ForEach(x =>
                    {

                        if (x.VesselId == _vesselId)
                        {
                            x.IsPreviousMonthTotalClosingStockSelected = false;
                            x.IsPreviousMonthTotalSupplySelected = false;
                            x.IsPreviousMonthTotalConsumptionSelected = false;
                            x.IsPreviousMonthTotalAdjustmentSelected = true;
                            x.IsMappedComponentSelected = false;
                        }
                        else
                        {
                            x.IsPreviousMonthTotalClosingStockSelected = false;
                            x.IsPreviousMonthTotalSupplySelected = false;
                            x.IsPreviousMonthTotalConsumptionSelected = false;
                            x.IsPreviousMonthTotalAdjustmentSelected = false;
                            x.PreviousMonthGradeCategoryWiseTotalAjustment.ToList().ForEach(m => m.PreviousMonthTotalAdjustmentByGradeCategory.ArrowFlag = false);
                            x.IsMappedComponentSelected = false;
                        }
                        var collection = x.PreviousMonthGradeCategoryWiseTotalAjustment.Where(y => y.VesselId == _vesselId && y.GradeCategoryId != details.Id);
                        if (collection != null && collection.Any())
                        {
                            collection.ToList().ForEach(z => z.PreviousMonthTotalAdjustmentByGradeCategory.ArrowFlag = false);
                        }
                        x.PreviousMonthGradeCategoryWiseTotalClosingStock.ToList().ForEach(m => m.PreviousMonthTotalClosingStockByGradeCategory.ArrowFlag = false);
                        x.PreviousMonthGradeCategoryWiseTotalSupply.ToList().ForEach(m => m.PreviousMonthTotalSupplyByGradeCategory.ArrowFlag = false);
                        x.PreviousMonthGradeCategoryWiseTotalConsumption.ToList().ForEach(m => m.PreviousMonthTotalConsumptionByGradeCategory.ArrowFlag = false);

                    });
                    // Same loader again, with the adjustment column key.
                    _ = GetLubeOilGradeWiseDetail(_vesselId, identifier, details.Id,
                        LubeOilConsumptionAttribute.AdjustmentColumn.GetKeyValue());
                }
                else if (details.Type.Equals(LubeOilConsumptionDashboardEnum.PreviousMonthTotalConsumption))
                {
                    // Same pattern applied to the consumption flags and arrows.
                    DashboardVesselList.ToList().ForEach(x =>
                    {

                        if (x.VesselId == _vesselId)
                        {
                            x.IsPreviousMonthTotalClosingStockSelected = false;
                            x.IsPreviousMonthTotalSupplySelected = false;
                            x.IsPreviousMonthTotalConsumptionSelected = true;
                            x.IsPreviousMonthTotalAdjustmentSelected = false;
                            x.IsMappedComponentSelected = false;
                        }
                        else
                        {
                            x.IsPreviousMonthTotalClosingStockSelected = false;
                            x.IsPreviousMonthTotalSupplySelected = false;
                            x.IsPreviousMonthTotalConsumptionSelected = false;
                            x.IsPreviousMonthTotalAdjustmentSelected = false;
                            x.PreviousMonthGradeCategoryWiseTotalConsumption.ToList().ForEach(m => m.PreviousMonthTotalConsumptionByGradeCategory.ArrowFlag = false);
                            x.IsMappedComponentSelected = false;

                        }
                        var collection = x.PreviousMonthGradeCategoryWiseTotalConsumption.Where(y => y.VesselId == _vesselId && y.GradeCategoryId != details.Id);
                        if (collection != null && collection.Any())
                        {
                            collection.ToList().ForEach(z => z.PreviousMonthTotalConsumptionByGradeCategory.ArrowFlag = false);
                        }
                        x.PreviousMonthGradeCategoryWiseTotalClosingStock.ToList().ForEach(m => m.PreviousMonthTotalClosingStockByGradeCategory.ArrowFlag = false);
                        x.PreviousMonthGradeCategoryWiseTotalSupply.ToList().ForEach(m => m.PreviousMonthTotalSupplyByGradeCategory.ArrowFlag = false);
                        x.PreviousMonthGradeCategoryWiseTotalAjustment.ToList().ForEach(m => m.PreviousMonthTotalAdjustmentByGradeCategory.ArrowFlag = false);

                    });
                    // Consumption uses its own loader and collection type, which has the
                    // consumption column key built in.
                    _ = GetLubeOilGradeConsumptionData(_vesselId, identifier, details.Id);
                }
                else if (details.Type.Equals(LubeOilConsumptionDashboardEnum.MappedComponents))
                {
                    // Mapped components have no per-category arrows, so all four arrow lists are
                    // cleared on every row. Only the clicked vessel's IsMappedComponentSelected is
                    // set.
                    DashboardVesselList.ToList().ForEach(x =>
                    {

                        if (x.VesselId == _vesselId)
                        {
                            x.IsPreviousMonthTotalClosingStockSelected = false;
                            x.IsPreviousMonthTotalSupplySelected = false;
                            x.IsPreviousMonthTotalConsumptionSelected = false;
                            x.IsPreviousMonthTotalAdjustmentSelected = false;
                            x.IsMappedComponentSelected = true;
                        }
                        else
                        {
                            x.IsPreviousMonthTotalClosingStockSelected = false;
                            x.IsPreviousMonthTotalSupplySelected = false;
                            x.IsPreviousMonthTotalConsumptionSelected = false;
                            x.IsPreviousMonthTotalAdjustmentSelected = false;
                            x.IsMappedComponentSelected = false;
                        }
                        x.PreviousMonthGradeCategoryWiseTotalClosingStock.ToList().ForEach(m => m.PreviousMonthTotalClosingStockByGradeCategory.ArrowFlag = false);
                        x.PreviousMonthGradeCategoryWiseTotalSupply.ToList().ForEach(m => m.PreviousMonthTotalSupplyByGradeCategory.ArrowFlag = false);
                        x.PreviousMonthGradeCategoryWiseTotalConsumption.ToList().ForEach(m => m.PreviousMonthTotalConsumptionByGradeCategory.ArrowFlag = false);
                        x.PreviousMonthGradeCategoryWiseTotalAjustment.ToList().ForEach(m => m.PreviousMonthTotalAdjustmentByGradeCategory.ArrowFlag = false);
                    });
                    // Loads for _vesselId, which was set from the clicked row above.
                    _ = GetLubeOilMappedComponents();
                }
            }
        }

        /// <summary>
        /// Builds the collection even when _vesselId is blank. In that case nothing is fetched, but
        /// the empty collection is still shown as the detail.
        /// </summary>
        private async Task GetLubeOilMappedComponents()
        {

            var mappedComponentCollection = new LubeOilMappedComponentCollection(NavigationContext, _vesselId);
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    await mappedComponentCollection.GetMappedComponents();
                }


            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Assigned after the busy count drops, also after a cancellation, so the panel
            // receives the collection even when loading was cut short.
            DashboardSelectedVesselRowDetail = mappedComponentCollection;
            SetSelectedVesselDetail();
        }

        /// <summary>
        /// Shared by the closing-stock, supply and adjustment branches, which differ only in
        /// mlaIdAttribute. losId receives the row's Identifier value.
        /// </summary>
        public async Task GetLubeOilGradeWiseDetail(string vesselId, string losId, string gradeCategoryId, string mlaIdAttribute = null)
        {
            var request = new LubeOilGradeConsumptionRequest
            {
                VesselId = vesselId,
                LosId = losId,
                GradeCategoryId = gradeCategoryId,
                MlaIdAttribute = mlaIdAttribute
            };
            var gradesDetail = new LubeOilGradeWiseDetailEntityCollection(NavigationContext, request);
            AddIsBusy();
            try
            {
                await gradesDetail.GetLubeOilDashboardGradeWiseDetail();

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Replaces whatever detail was shown before, then re-syncs the row highlight with
            // _previousVesId.
            DashboardSelectedVesselRowDetail = gradesDetail;
            SetSelectedVesselDetail();
        }

        /// <summary>
        /// Same flow as GetLubeOilGradeWiseDetail, but the request always carries the consumption
        /// column key and uses the consumption data collection.
        /// </summary>
        public async Task GetLubeOilGradeConsumptionData(string vesselId, string losId, string gradeCategoryId)
        {
            var request = new LubeOilGradeConsumptionRequest
            {
                VesselId = vesselId,
                LosId = losId,
                GradeCategoryId = gradeCategoryId,
                MlaIdAttribute = LubeOilConsumptionAttribute.ConsumptionColumn.GetKeyValue()
            };
            var gradesDetail = new LubeOilGradeConsumptionDataEntityCollection(NavigationContext, request);
            AddIsBusy();
            try
            {
                await gradesDetail.GetLubeOilDashboardGradeConsumptionDetail();

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            DashboardSelectedVesselRowDetail = gradesDetail;
            SetSelectedVesselDetail();
        }

        /// <summary>
        /// Called after each detail load. It clears IsSelected on every row, then marks the row for
        /// _previousVesId. It writes the backing field, so the SelectedLubeOilVessel setter's
        /// reselect logic is bypassed.
        /// </summary>
        private void SetSelectedVesselDetail()
        {
            if (DashboardVesselList != null && DashboardVesselList.Any())
            {
                DashboardVesselList.ToList().ForEach(x => x.IsSelected = false);
                if (!string.IsNullOrWhiteSpace(_previousVesId))
                {
                    var selectedVessel = DashboardVesselList.FirstOrDefault(x => x.VesselId == _previousVesId);
                    if (selectedVessel != null)
                    {
                        selectedVessel.IsSelected = true;
                        _selectedLubeOilVessel = selectedVessel;
                        RaisePropertyChanged(() => SelectedLubeOilVessel);
                    }
                }
                else
                {
                    // With no open vessel, the selection is cleared. If _previousVesId names a
                    // vessel not in the list, only the IsSelected flags are cleared and the
                    // selection is left unchanged.
                    _selectedLubeOilVessel = null;
                    RaisePropertyChanged(() => SelectedLubeOilVessel);
                }
            }
        }

        /// <summary>
        /// Does nothing in vessel view. Scores are matched to rows by VesselId, and rows without a
        /// matching score keep their previous VesselSentinelValue.
        /// </summary>
        private async Task GetVesselSentinelValue(List<string> vesselIds)
        {
            if (IsVesselView)
            {
                return;
            }
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // Takes a fresh token, as the list load does, and sends no request when vesselIds is
            // null or empty.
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

            // A cancelled or empty score request leaves every row unchanged.
            if (vesselSentinelValues != null && vesselSentinelValues.Any() && DashboardVesselList != null && DashboardVesselList.Any())
            {
                foreach (var vessel in DashboardVesselList)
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

        #region Command methods      
        /// <summary>
        /// Reloads with the current filter state. The task is not awaited.
        /// </summary>
        private void RefreshView()
        {
            var refresh = GetDashboardListingAsync();
        }

        /// <summary>
        /// Goes through the SelectedLubeOilVessel setter first, so the grid selection follows that
        /// setter's rules. A row with setup done but no current ROB goes to opening stock entry
        /// when the user holds the permission; any other row opens the consumption start view.
        /// </summary>
        private void NavigateToLubeOilConsumptionOverview(LubeOilConsumptionDashboardResponseViewModel selectedVessel)
        {
            SelectedLubeOilVessel = selectedVessel;
            if (selectedVessel != null)
            {
                _selectedVesselId = selectedVessel.VesselId;
                if (selectedVessel.IsLubeOilSetupDone && !selectedVessel.IsCurrentRobAdded && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "2CC97FE7-1BC9-4E40-B039-1F21E8A6E5B1").Permission)
                {
                    _navigatedToOpeningStockView = true;
                    // The OnSave callback makes a save in the opening stock view that reports true
                    // reload this list and then open the start view for _selectedVesselId.
                    var lubeOilNavigationParameter = new LubeOilNavigationParameter
                    {
                        VesselId = selectedVessel.VesselId,
                        NavigatedFromDashboard = true,
                        OnSave = RefreshListing
                    };
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateToLubeOilOpeningStockView(lubeOilNavigationParameter);
                }
                else
                {
                    _navigatedToOpeningStockView = false;
                    NavigateToLubeOilConsumptionStartView(selectedVessel);
                }
            }

        }

        /// <summary>
        /// Ignores the row. Enablement depends only on the same security key permission checked in
        /// the overview routine.
        /// </summary>
        private bool CanNavigateAddOpeningStock(LubeOilConsumptionDashboardResponseViewModel selectedVessel)
        {
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "2CC97FE7-1BC9-4E40-B039-1F21E8A6E5B1").Permission;
        }

        /// <summary>
        /// Same routine as the overview command, so a row that doesn't qualify for opening stock
        /// opens the consumption start view instead.
        /// </summary>
        private void NavigateAddOpeningStock(LubeOilConsumptionDashboardResponseViewModel selectedVessel)
        {
            NavigateToLubeOilConsumptionOverview(selectedVessel);
        }

        /// <summary>
        /// Returns true when the list has at least one row or a row is passed. It returns false
        /// only for a null row together with a missing or empty list.
        /// </summary>
        private bool CanNavigateToLubeOilSetup(LubeOilConsumptionDashboardResponseViewModel item)
        {
            return !(DashboardVesselList == null || !DashboardVesselList.Any()) || item != null;
        }

        /// <summary>
        /// OnSave reloads this list when the setup view reports true. A null row only clears the
        /// grid selection through the setter.
        /// </summary>
        private void NavigateToLubeOilSetup(LubeOilConsumptionDashboardResponseViewModel selectedVessel)
        {
            SelectedLubeOilVessel = selectedVessel;
            if (selectedVessel != null)
            {
                var userMenuItem = GetSelectedVesselMenuItem(selectedVessel);
                var startParameter = new PMSNavigationParameter
                {
                    SelectedVessel = userMenuItem,
                    OnSave = RefreshListing
                };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToLubeOilVesselSetup(NavigationContext, startParameter);
            }
        }

        /// <summary>
        /// Builds start parameters that carry just the vessel menu item.
        /// </summary>
        private void NavigateToLubeOilConsumptionStartView(LubeOilConsumptionDashboardResponseViewModel selectedVessel)
        {
            var userMenuItem = GetSelectedVesselMenuItem(selectedVessel);
            var startParameter = new PlannedMaintenanceStartParameter
            {
                MenuItem = userMenuItem
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToLubeOilConsumptionStartView(startParameter);
        }

        /// <summary>
        /// Returns null for a null row. The callers in this class pass only non-null rows.
        /// </summary>
        private UserMenuItem GetSelectedVesselMenuItem(LubeOilConsumptionDashboardResponseViewModel selectedVessel)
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
            return null;
        }

        /// <summary>
        /// A blank id is ignored.
        /// </summary>
        private void NavigateVesselDetails(string vesselId)
        {
            if (!string.IsNullOrWhiteSpace(vesselId))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(vesselId);
            }
        }

        /// <summary>
        /// A null row is ignored.
        /// </summary>
        private void NavigatePositionList(LubeOilConsumptionDashboardResponseViewModel vesselMaintenance)
        {
            if (vesselMaintenance != null)
            {
                VMService.ModuleNavigationService.PositionList.NavigateVesselPosition(vesselMaintenance.VesselId, vesselMaintenance.VesselName);
            }
        }

        /// <summary>
        /// Shared callback for the messenger token and the OnSave parameters. The task is not
        /// awaited.
        /// </summary>
        private void RefreshListing(bool refresh)
        {
            var task = RefreshListingAsync(refresh);
        }

        /// <summary>
        /// Does nothing for false. After a reload on true, it continues to the start view only if
        /// the last overview navigation went to opening stock. The flag stays set until a later
        /// overview navigation takes the other path, so every true refresh until then navigates
        /// again.
        /// </summary>
        private async Task RefreshListingAsync(bool refresh)
        {
            if (refresh)
            {
                await GetDashboardListingAsync();
                if (_navigatedToOpeningStockView)
                {
                    var param = new PlannedMaintenanceStartParameter
                    {
                        MenuItem = new UserMenuItem { Identifier = _selectedVesselId, UserMenuItemType = UserMenuItemType.Vessel }
                    };
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateToLubeOilConsumptionStartView(param);
                }
            }
        }
        #endregion

        #region ClearUp Method 

        /// <summary>
        /// Cleans up the filter, the row list and the selected row, drops the other references and
        /// cached commands, then runs the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_sideFilter != null)
            {
                _sideFilter.Cleanup();
                _sideFilter = null;
            }

            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }

            if (_dashboardVesselList != null)
            {
                _dashboardVesselList.Cleanup();
                _dashboardVesselList = null;
            }

            if (_startParameters != null)
            {
                _startParameters = null;
            }
            if (_selectedLubeOilVessel != null)
            {
                // Cleanup is called on the selected row separately, after the list's own Cleanup.
                _selectedLubeOilVessel.Cleanup();
                _selectedLubeOilVessel = null;
            }

            if (_dashboardSelectedVesselRowDetail != null)
            {
                _dashboardSelectedVesselRowDetail = null;
            }

            // With these lazy fields nulled, reading a command property afterwards would build a
            // new command.
            _refreshCommand = null;
            _vesselDetailsCommand = null;
            _navigateLubeOilConsumptionOverviewCommand = null;
            _navigatePositionListCommand = null;
            _navigateLubeOilSetupCommand = null;
            _navigateAddOpeningStockCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
