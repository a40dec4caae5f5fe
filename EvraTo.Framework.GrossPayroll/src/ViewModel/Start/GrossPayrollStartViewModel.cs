/*
 * Drives a gross payroll overview screen with two tabs (an overview and onboard transactions) and
 * a side panel for picking a fleet or vessel. Refresh reads the menu item and month from a
 * navigation string, or defaults to the first day of the current month, and prepares the side
 * panel, whose selection callback is OnMenuSelectionChanged. Changing the month or the menu item
 * rebuilds the page parameters, updates the URL, refreshes the tabs and clears any dashboard stage
 * selections. The current menu item and month, held in _selectedMenu and _selectedMonth, feed the
 * tab parameters and the offsigner crew and allotment requests built here.
 */
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;
using EvraTo.Framework.GrossPayroll.ViewModel.Start.Overview;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public class GrossPayrollStartViewModel : BaseNavigationViewModel
    {
        #region private fields        
        private OverallPayrollAllotmentCountDetails _allPayrollAllotmentCountDetails;
        private Common.Module.Patterns.Tabs.TabCollectionViewModel _items;
        /// <summary>
        /// Dashboard stage selections; all of them are cleared whenever the month or the menu item
        /// changes, and the offsigner crew list loads only while _offsignerStage is set.
        /// </summary>
        private DashboardStatusTracker? _selectedStage, _offsignerStage;
        /// <summary>
        /// The ShipManOffice allotment list loads only while this is set, and its value is handed
        /// to that list's request.
        /// </summary>
        private DashboardAllotmentStatusTracker? _shipManOfficeAllotmentStage;
        private DashboardAllotmentStatusTracker? _payCenterAllotmentStage;
        private string _selectedItemDisplayText, _stageName, _statusMonth;
        private bool _stageFilterFlag, _fileStatusFlag;
        /// <summary>
        /// Refresh and SelectedYearChanged write this field directly, so those writes bypass the
        /// SelectedMonth setter and its reload.
        /// </summary>
        private DateTime? _selectedMonth;
        private DashboardOffsignerDetails _countOfOffsigner;
        private string _colorBrush;
        private DateTime _startDate;
        private DateTime _endDate;
        private GrossPayrollCrewVesselListingSideViewModel _sideFilterView;
        private Maintainer.ClientSetup.ClientSetupFilterViewModel _sideFilter;
        private OffSignerCrewDetailCollectionViewModel _offsignerCrewList;
        private DashboardAllotmentDetailsCollectionViewModel _allotmentDetailsList;
        /// <summary>
        /// Fleet or vessel chosen in the side panel; a vessel's Identifier becomes the FleetId of
        /// crew and allotment requests, while a fleet sends null.
        /// </summary>
        private PayrollMenuHierarchyItem _selectedMenu;
        private GalaSoft.MvvmLight.Command.RelayCommand _refreshCommand;
        #endregion

        #region public fields
        public Common.Module.Patterns.Tabs.TabCollectionViewModel Items
        {
            get
            {
                return _items;
            }
            set
            {
                Set(() => Items, ref _items, value);
            }
        }

        public DashboardStatusTracker? SelectedStage
        {
            get
            {
                return _selectedStage;
            }
            set
            {
                Set(() => SelectedStage, ref _selectedStage, value);
            }
        }

        public DashboardStatusTracker? OffsignerStage
        {
            get
            {
                return _offsignerStage;
            }
            set
            {
                Set(() => OffsignerStage, ref _offsignerStage, value);
            }
        }

        public DashboardAllotmentStatusTracker? ShipManOfficeAllotmentStage
        {
            get
            {
                return _shipManOfficeAllotmentStage;
            }
            set
            {
                Set(() => ShipManOfficeAllotmentStage, ref _shipManOfficeAllotmentStage, value);
            }
        }

        public DashboardAllotmentStatusTracker? PayCenterAllotmentStage
        {
            get
            {
                return _payCenterAllotmentStage;
            }
            set
            {
                Set(() => PayCenterAllotmentStage, ref _payCenterAllotmentStage, value);
            }
        }

        public string SelectedItemDisplayText
        {
            get
            {
                return _selectedItemDisplayText;
            }
            set
            {
                Set(() => SelectedItemDisplayText, ref _selectedItemDisplayText, value);
            }
        }

        public string StageName
        {
            get
            {
                return _stageName;
            }
            set
            {
                Set(() => StageName, ref _stageName, value);
            }
        }

        public string StatusMonth
        {
            get
            {
                return _statusMonth;
            }
            set
            {
                Set(() => StatusMonth, ref _statusMonth, value);
            }
        }

        public bool StageFilterFlag
        {
            get
            {
                return _stageFilterFlag;
            }
            set
            {
                Set(() => StageFilterFlag, ref _stageFilterFlag, value);
            }
        }

        public bool FileStatusFlag
        {
            get
            {
                return _fileStatusFlag;
            }
            set
            {
                Set(() => FileStatusFlag, ref _fileStatusFlag, value);
            }
        }

        public DateTime? SelectedMonth
        {
            get
            {
                return _selectedMonth;
            }
            set
            {
                // Set returns true only when the value differs, so picking the same month again,
                // or clearing it to null, reloads nothing.
                if (Set(() => SelectedMonth, ref _selectedMonth, value))
                {
                    if (value.HasValue)
                    {
                        SelectedYearChanged(value.Value);
                    }
                }
            }
        }

        public DashboardOffsignerDetails CountOfOffsigner
        {
            get
            {
                return _countOfOffsigner;
            }
            set
            {
                Set(() => CountOfOffsigner, ref _countOfOffsigner, value);
            }
        }

        public string ColorBrush
        {
            get
            {
                return _colorBrush;
            }
            set
            {
                Set(() => ColorBrush, ref _colorBrush, value);
            }
        }

        public DateTime StartDate
        {
            get
            {
                return _startDate;
            }
            set
            {
                Set(() => StartDate, ref _startDate, value);
            }
        }

        public DateTime EndDate
        {
            get
            {
                return _endDate;
            }
            set
            {
                Set(() => EndDate, ref _endDate, value);
            }
        }

        public GrossPayrollCrewVesselListingSideViewModel SideFilterView
        {
            get
            {
                return _sideFilterView;
            }
            set
            {
                Set(() => SideFilterView, ref _sideFilterView, value);
            }
        }

        public Maintainer.ClientSetup.ClientSetupFilterViewModel SideFilter
        {
            get
            {
                return _sideFilter;
            }
            set
            {
                Set(() => SideFilter, ref _sideFilter, value);
            }
        }

        public OffSignerCrewDetailCollectionViewModel OffsignerCrewList
        {
            get
            {
                return _offsignerCrewList;
            }
            set
            {
                Set(() => OffsignerCrewList, ref _offsignerCrewList, value);
            }
        }

        public DashboardAllotmentDetailsCollectionViewModel AllotmentDetailsList
        {
            get
            {
                return _allotmentDetailsList;
            }
            set
            {
                Set(() => AllotmentDetailsList, ref _allotmentDetailsList, value);
            }
        }

        public GalaSoft.MvvmLight.Command.RelayCommand RefreshCommand
        {
            // Created lazily on first read and dropped in Cleanup; executing it reruns Refresh
            // with no parameter and then reloads the tabs.
            get { return _refreshCommand ?? (_refreshCommand = new GalaSoft.MvvmLight.Command.RelayCommand(RefreshData)); }
        }
        #endregion

        #region public constructor
        /// <summary>
        /// Passes the screen title and icon to the base class; at design time it fills sample
        /// offsigner counts so the designer has data to show.
        /// </summary>
        public GrossPayrollStartViewModel()
            : base("Gross Payroll Overview", "Gross Payroll Overview", new ResourceIcon("GrossPayableGeometry"))
        {
            #region Design Mode
            if (IsInDesignMode)
            {
                Offsigner();
            }
            #endregion
        }
        #endregion
        #region Initialisation
        /// <summary>
        /// The same parameters object serves as the page tags, the URL's navigation payload and the
        /// tabs' refresh argument, which keeps all three in step with the current month and menu
        /// item.
        /// </summary>
        private void InitialiseTabs()
        {
            GrossPayrollParameters parameters = new GrossPayrollParameters()
            {
                SelectedDate = SelectedMonth,
                SelectedMenu = _selectedMenu,
            };


            PageSourceParameters person = new PageSourceParameters
            {
                PageTags = ContextDataHelper.GenerateSourceTags(parameters),

                NavigationDetails = new PageSourceNavigationDetails
                {
                    ModuleName = "GrossPayroll",
                    ViewName = "GrossPayrollStartView",
                    Param = parameters
                }
            };

            SetURL(person);

            // The tab collection is built once and reused; later calls only refresh both tabs with
            // the new parameters.
            if (Items == null)
            {
                Items = new Common.Module.Patterns.Tabs.TabCollectionViewModel(NavigationContext, new GrossPayrollOverviewTabViewModel(NavigationContext), new GrossPayrollOnboardTransactionsTabViewModel(NavigationContext));
            }
            Items.Refresh(parameters);
        }

        /// <summary>
        /// Refresh(null) resets the month to the first day of the current month through the field,
        /// bypassing the SelectedMonth setter, so the tabs are reloaded explicitly afterwards.
        /// </summary>
        private void RefreshData()
        {
            Refresh(null);
            InitialiseTabs();
        }

        /// <summary>
        /// Runs after the SelectedMonth setter has stored a new, non-null value.
        /// </summary>
        private void SelectedYearChanged(DateTime selectedYear)
        {
            _selectedMonth = selectedYear;
            // Shows the month as a range from the selected date to one minute before the same time
            // a month later; for a month starting on the 1st at 00:00, the end is 23:59 on its
            // last day.
            StatusMonth = $"{_selectedMonth.Value.ToString(Constants.ApplicationDateFormat)} - {_selectedMonth.Value.AddMonths(1).AddMinutes(-1).ToString(Constants.ApplicationDateFormat)}";
            InitialiseTabs();
            // Stage filters chosen for the previous month no longer apply, so any that are set are
            // cleared.
            if (SelectedStage != null || OffsignerStage != null || ShipManOfficeAllotmentStage != null || PayCenterAllotmentStage != null)
            {
                SelectedStage = null;
                OffsignerStage = null;
                ShipManOfficeAllotmentStage = null;
                PayCenterAllotmentStage = null;
            }
        }

        /// <summary>
        /// Design-time data only; CountOfOffsigner gets its sample figures from
        /// InitialiseCountJune.
        /// </summary>
        private void Offsigner()
        {
            OverallPayrollStatusVesselCount vesselCount = new OverallPayrollStatusVesselCount();
            vesselCount.OnBoardTransPendingFromVesselCount = 4;
            vesselCount.PayrollPeriodClosedCount = 4;
            vesselCount.PayrollProcesssedReviewPendingCount = 4;
            vesselCount.ReadyToGeneratePaySlipCount = 4;
            vesselCount.PaySlipGeneratedCount = 0;
            vesselCount.PartialProcessedCount = 4;
            vesselCount.PayrollProcessingInProgressCount = 17;
            vesselCount.AwaitingReviewInOfficeCount = 4;
            vesselCount.TotalVesselCount = 28;
            InitialiseCountJune();

        }

        /// <summary>
        /// Loads the offsigner crew list only while an offsigner stage is selected, filtered by the
        /// given status identifiers, and replaces any earlier list with a new one.
        /// </summary>
        private void InitialiseOffSignerCrewList(List<string> payrollStatus)
        {
            if (OffsignerStage != null)
            {
                PayrollSummaryRequest request = null;
                // A vessel selection supplies its Identifier as FleetId; a fleet selection or any
                // other item type leaves it null.
                string fleetId = _selectedMenu != null && _selectedMenu.MenuItemType == UserMenuItemType.Fleet
                    ? null
                    : _selectedMenu.MenuItemType == UserMenuItemType.Vessel ? _selectedMenu.Identifier : null;

                request = new PayrollSummaryRequest
                {
                    FleetId = fleetId,
                    FromDate = SelectedMonth is null ? new DateTime() : new DateTime(SelectedMonth.Value.Year, SelectedMonth.Value.Month, 1),
                    ToDate = SelectedMonth is null ? new DateTime() : new DateTime(SelectedMonth.Value.Year, SelectedMonth.Value.Month, 1).AddMonths(1).AddSeconds(-1),
                    StatusIdList = payrollStatus,
                };
                OffsignerCrewList = new OffSignerCrewDetailCollectionViewModel(NavigationContext);
                // The request is set before Refresh so that the new list loads with it.
                OffsignerCrewList.SetRequestParameter(request);
                OffsignerCrewList.Refresh();
            }
        }

        /// <summary>
        /// Fixed sample offsigner figures, used from the design-time path.
        /// </summary>
        private void InitialiseCountJune()
        {
            CountOfOffsigner = new DashboardOffsignerDetails();
            CountOfOffsigner.CountOfFutureOffsigner = 15;
            CountOfOffsigner.CountOfOutstandingOffsigner = 1;
            CountOfOffsigner.CountOfPaidOffsiger = 5;
            CountOfOffsigner.CountOfTodayOffsigner = 3;
        }

        /// <summary>
        /// Loads ShipManOffice allotment details only while that stage is selected, building the
        /// collection with true and passing the stage value; only the month start is sent, as
        /// FromDate.
        /// </summary>
        private void InitialiseShipManOfficeAllotmentDetails(string allotmentStatus)
        {
            if (ShipManOfficeAllotmentStage != null)
            {
                string fleetId = _selectedMenu != null && _selectedMenu.MenuItemType == UserMenuItemType.Fleet
                    ? null
                    : _selectedMenu.MenuItemType == UserMenuItemType.Vessel ? _selectedMenu.Identifier : null;
                AllotmentDetailsList = new DashboardAllotmentDetailsCollectionViewModel(NavigationContext, true);
                AllotmentDetailsList.SetRequestParameter(new PayrollSummaryRequest() { FleetId = fleetId, FromDate = SelectedMonth is null ? new DateTime() : new DateTime(SelectedMonth.Value.Year, SelectedMonth.Value.Month, 1) }, ShipManOfficeAllotmentStage.Value);
                AllotmentDetailsList.Refresh();
            }
        }

        /// <summary>
        /// Unlike the ShipManOffice variant, this runs whatever the PayCenter stage is, builds the
        /// collection with false and sends the fund request status string instead of a stage value.
        /// </summary>
        private void InitialisePayCenterAllotmentDetails(string fundRequestStatus)
        {
            string fleetId = _selectedMenu != null && _selectedMenu.MenuItemType == UserMenuItemType.Fleet
                ? null
                : _selectedMenu.MenuItemType == UserMenuItemType.Vessel ? _selectedMenu.Identifier : null;
            // The PayCenter and ShipManOffice loaders share this one property, so the collection
            // from the most recent call replaces the other.
            AllotmentDetailsList = new DashboardAllotmentDetailsCollectionViewModel(NavigationContext, false);
            AllotmentDetailsList.SetRequestParameterForFundRequest(new PayrollSummaryRequest() { FleetId = fleetId, FromDate = SelectedMonth is null ? new DateTime() : new DateTime(SelectedMonth.Value.Year, SelectedMonth.Value.Month, 1) }, fundRequestStatus);
            AllotmentDetailsList.Refresh();
        }

        #endregion
        #region Refresh
        /// <summary>
        /// Restores state from a navigation string when one is given; otherwise it starts at the
        /// first day of the current month. The menu item and month are written to their fields, so
        /// the SelectedMonth setter and its reload are not triggered here.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null && parameter is string)
            {
                var temp = new GrossPayrollParameters();
                temp = ContextDataHelper.GetAllSourceParameters(new GrossPayrollParameters(), (parameter as string)) as GrossPayrollParameters;
                _selectedMenu = temp.SelectedMenu;
                _selectedMonth = temp.SelectedDate;
            }
            else
                _selectedMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);

            // The side panel is created once, with OnMenuSelectionChanged as its callback and the
            // vessel section open; later refreshes only update its FleetId to the current menu
            // item's Identifier, or null when there is none.
            if (SideFilterView == null)
            {
                SideFilterView = new GrossPayrollCrewVesselListingSideViewModel(NavigationContext, OnMenuSelectionChanged, true)
                {
                    FleetId = _selectedMenu != null ? _selectedMenu.Identifier : null
                };
                SideFilterView.Initialise();
                SideFilterView.IsVesselsOpen = true;
            }
            else
                SideFilterView.FleetId = _selectedMenu != null ? _selectedMenu.Identifier : null;

            SideFilterView.SetSelectedItem();
            // The month was set through its field, so bindings are told explicitly that
            // SelectedMonth changed.
            RaisePropertyChanged(() => SelectedMonth);
            base.Refresh(parameter);
        }
        #endregion
        #region Events
        private void OnMenuSelectionChanged(PayrollMenuHierarchyItem item)
        {
            // Callback from the side panel; a null item, or one that is neither a vessel nor a
            // fleet, is ignored.
            if (item != null && (item.MenuItemType == UserMenuItemType.Vessel || item.MenuItemType == UserMenuItemType.Fleet))
            {
                // The item is stored first because InitialiseTabs reads it when building the page
                // parameters.
                _selectedMenu = item;
                InitialiseTabs();
                SelectedItemDisplayText = item.Description;
                if (SelectedStage != null || OffsignerStage != null || ShipManOfficeAllotmentStage != null || PayCenterAllotmentStage != null)
                {
                    SelectedStage = null;
                    OffsignerStage = null;
                    ShipManOfficeAllotmentStage = null;
                    PayCenterAllotmentStage = null;
                }
            }
        }
        #endregion        
        #region Clean up
        /// <summary>
        /// Stage properties are cleared through their setters and raise change notifications, while
        /// the crew and allotment lists are cleaned and released through their fields without
        /// notification. Child view models are cleaned before base.Cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            _selectedMenu = null;
            _refreshCommand = null;
            ShipManOfficeAllotmentStage = null;
            PayCenterAllotmentStage = null;
            OffsignerStage = null;
            SelectedStage = null;
            if (SideFilterView != null)
            {
                SideFilterView.Cleanup();
                SideFilterView = null;
            }
            if (CountOfOffsigner != null)
            {
                CountOfOffsigner.Cleanup();
                CountOfOffsigner = null;
            }

            if (_offsignerCrewList != null)
            {
                _offsignerCrewList.Cleanup();
                _offsignerCrewList = null;
            }

            if (_allotmentDetailsList != null)
            {
                _allotmentDetailsList.Cleanup();
                _allotmentDetailsList = null;
            }
            if (_allPayrollAllotmentCountDetails != null)
            {
                _allPayrollAllotmentCountDetails = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
