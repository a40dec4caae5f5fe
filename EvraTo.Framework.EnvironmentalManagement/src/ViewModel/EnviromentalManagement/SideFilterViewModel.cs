/*
 * Drives the side filter for environmental management screens. It holds a vessel/office tree, a
 * vessel lookup, the selected menu item and a from/to date range, and it builds report and Excel
 * menus whose commands open waste emission reports. Initialise builds the tree and lookup and
 * applies a default three-month period. Each selection or date change ends in RaiseFilterChange,
 * which only calls the owner's ApplyFilterAction callback. The tree and the lookup both write
 * SelectedMenuItem, and each clears the other's selection when it does so; changes to
 * SelectedMenuItem re-evaluate the report commands.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.Model;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement
{
    /// <summary>
    /// Filter state for the environmental side panel; the owning screen reads the dates and
    /// SelectedMenuItem when ApplyFilterAction is invoked.
    /// </summary>
    public class SideFilterViewModel : BaseFilterViewModel
    {
        #region Variables

        #region Filter Related Variables
        /// <summary>
        /// Callback run by RaiseFilterChange. While it is null, filter changes notify nobody.
        /// Cleanup sets it back to null.
        /// </summary>
        public Action ApplyFilterAction;

        private VesselFilters _vessels;
        private CommonVesselLookupControlViewModel _vesselLookup;
        private bool _isVesselsOpen;
        /// <summary>
        /// Starts true; nothing in this class changes it afterwards.
        /// </summary>
        private bool _isActive = true;
        private MenuItem[] _intervalTypes;
        private UserMenuItem _selectedMenuItem;
        private DateTime _fromDate;
        private DateTime _toDate;

        private string _CharacterName;

        private string _PortName;

        #endregion

        #region Report Related Variables

        private MenuItem _reports;
        private MenuItem _excels;

        #endregion

        #region Tree views

        /// <summary>
        /// Checked by CreatePeriodFilter: while false, the last-three-months default is applied.
        /// </summary>
        private bool _isDateFilterSet;

        #endregion

        #region Command Variables

        private RelayCommand _vesselWasteEmissionSummaryReportCommand;
        private RelayCommand _vesselWasteEmissionSummaryExcelCommand;
        private RelayCommand _vesselWasteEmissionListingReportCommand;
        #endregion
        #endregion

        public bool IsActive
        {
            get { return _isActive; }
            set
            { Set(() => IsActive, ref _isActive, value); }
        }

        public VesselFilters Vessels
        {
            get { return _vessels; }
            set { Set(() => Vessels, ref _vessels, value); }
        }

        public CommonVesselLookupControlViewModel VesselLookup
        {
            get { return _vesselLookup; }
            set { Set(() => VesselLookup, ref _vesselLookup, value); }
        }

        /// <summary>
        /// Opening the vessel drop-down initialises the tree if it is not initialised yet.
        /// </summary>
        public bool IsVesselsOpen
        {
            get { return _isVesselsOpen; }
            set
            {
                if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value))
                {
                    OnIsVesselsOpenChanged();
                }
            }
        }

        /// <summary>
        /// Read-only because CreatePeriodFilter assigns the backing field and raises the change
        /// notification itself.
        /// </summary>
        public MenuItem[] IntervalTypes
        {
            get { return _intervalTypes; }
        }

        /// <summary>
        /// A changed selection makes the report commands re-query CanExecute, so the menu entries
        /// enable or disable to match.
        /// </summary>
        public UserMenuItem SelectedMenuItem
        {
            get { return _selectedMenuItem; }
            set
            {
                if (Set(() => SelectedMenuItem, ref _selectedMenuItem, value))
                {
                    OnSelectedMenuItemChanged();
                }
            }
        }

        /// <summary>
        /// Lets the ApplyFilterAction handler tell a date change from other filter changes. After
        /// the setters below, it stays true until a later assignment of an unchanged value sets it
        /// to false. RaiseDateRangeChanged clears it as soon as the callback returns.
        /// </summary>
        public bool IsDateRangeChanged { get; private set; }

        public DateTime FromDate
        {
            get { return _fromDate; }
            set
            {
                // A FromDate later than ToDate drags ToDate along. The backing field is written
                // directly so the ToDate setter does not raise a second filter change. For
                // example, with To at 10 Mar, setting From to 15 Mar makes both 15 Mar and raises
                // the filter change once.
                if (Set(() => FromDate, ref _fromDate, value))
                {
                    IsDateRangeChanged = true;
                    if (value > ToDate)
                    {
                        _toDate = value;
                        RaisePropertyChanged(() => ToDate);
                    }

                    if (ApplyFilterAction != null)
                    {
                        RaiseFilterChange();
                    }
                }
                else
                {
                    IsDateRangeChanged = false;
                }
            }
        }

        public DateTime ToDate
        {
            get { return _toDate; }
            set
            {
                // Mirror of FromDate: a ToDate earlier than FromDate pulls FromDate back to the
                // same value through its field, so only one filter change is raised.
                if (Set(() => ToDate, ref _toDate, value))
                {
                    IsDateRangeChanged = true;
                    if (value < FromDate)
                    {
                        _fromDate = value;
                        RaisePropertyChanged(() => FromDate);
                    }

                    if (ApplyFilterAction != null)
                    {
                        RaiseFilterChange();
                    }
                }
                else
                {
                    IsDateRangeChanged = false;
                }
            }
        }

        /// <summary>
        /// Changing the text refreshes SearchCommand's CanExecute, although CanSearch below returns
        /// true in every case.
        /// </summary>
        public string CharacterName 
        {
            get { return _CharacterName; }
            set
            {
                if (Set(() => CharacterName, ref _CharacterName, value))
                {
                    SearchCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public string PortName
        {
            get { return _PortName; }
            set
            {
                if (Set(() => PortName, ref _PortName, value))
                {
                    SearchCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Built on first read. When permission is denied, GetReports returns null, which is not
        /// cached, so each later read asks for the security key again.
        /// </summary>
        public MenuItem Reports
        {
            get { return _reports ?? (_reports = GetReports()); }
        }

        public MenuItem Excels
        {
            get { return _excels ?? (_excels = GetExcels()); }
        }

        public bool IsDateFilterSet
        {
            get { return _isDateFilterSet; }
            set
            {
                if (Set(() => IsDateFilterSet, ref _isDateFilterSet, value))
                {
                }
            }
        }

        /// <summary>
        /// Runtime constructor; Initialise runs at once, so the tree, lookup and default dates
        /// exist before any binding reads them.
        /// </summary>
        public SideFilterViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {
            Initialise();
        }

        /// <summary>
        /// Designer constructor. A fleet-only tree is built only in design mode, and Initialise is
        /// not called, so the lookup, period menu and dates stay unset.
        /// </summary>
        public SideFilterViewModel()
            : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                _vessels = new VesselFilters(NavigationContext.DesignContext(), true, UserMenuItemType.Fleet);
                _vessels.Initialise();
            }
        }

        #region Commands

        /// <summary>
        /// Commands are created on first read. Until then the backing fields are null, which is why
        /// OnSelectedMenuItemChanged checks each field before raising.
        /// </summary>
        public RelayCommand VesselWasteEmissionSummaryReportCommand
        {
            get
            {
                return _vesselWasteEmissionSummaryReportCommand ?? (_vesselWasteEmissionSummaryReportCommand =
                    new RelayCommand(VesselWasteEmissionSummaryReport, CanVesselWasteEmissionSummaryReport));
            }
        }

        public RelayCommand VesselWasteEmissionSummaryExcelCommand
        {
            get
            {
                return _vesselWasteEmissionSummaryExcelCommand ?? (_vesselWasteEmissionSummaryExcelCommand =
                           new RelayCommand(VesselWasteEmissionSummaryExcel, CanVesselWasteEmissionSummaryExcel));
            }
        }

        public RelayCommand VesselWasteEmissionListingReportCommand
        {
            get
            {
                return _vesselWasteEmissionListingReportCommand ?? (_vesselWasteEmissionListingReportCommand =
                           new RelayCommand(VesselWasteEmissionListingReport, CanVesselWasteEmissionListingReport));
            }
        }

        #endregion

        #region Abstract Methods
        /// <summary>
        /// Search is never disabled, whatever CharacterName or PortName hold.
        /// </summary>
        protected override bool CanSearch()
        {
            return true;
        }

        protected override void RaiseFilterChange()
        {
            if (ApplyFilterAction != null)
            {
                ApplyFilterAction();
            }
        }
        #endregion
        #region Override methods

        /// <summary>
        /// The search text is ignored; a search simply re-raises the filter change so the owner can
        /// re-read the filter properties.
        /// </summary>
        protected override void OnSearch(string searchText)
        {
            RaiseFilterChange();
        }
        
        private void OnSelectedMenuItemChanged()
        {
            if (_vesselWasteEmissionSummaryReportCommand != null)
            {
                _vesselWasteEmissionSummaryReportCommand.RaiseCanExecuteChanged();
            }

            if (_vesselWasteEmissionListingReportCommand != null)
            {
                _vesselWasteEmissionListingReportCommand.RaiseCanExecuteChanged();
            }

            if (_vesselWasteEmissionSummaryExcelCommand != null)
            {
                _vesselWasteEmissionSummaryExcelCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        /// <summary>
        /// Order matters: the tree is created and its Initialised handler attached before
        /// Initialise runs, and ValueChanged is attached only after VesselLookup exists, because
        /// that handler writes VesselLookup.SelectedItem. CreateFilters then sets the default
        /// dates, which raises the filter change once more. AddIsBusy and RemoveIsBusy bracket the
        /// whole sequence.
        /// </summary>
        public void Initialise()
        {
            AddIsBusy();

            Vessels = new VesselFilters(NavigationContext, true, UserMenuItemType.Fleet, UserMenuItemType.Office);
            // Attached before Initialise so the handler is in place however soon initialisation
            // completes.
            _vessels.Initialised += VesselTreeInitialised;
            Vessels.IsVesselWithoutCoyRequired = 1;
            Vessels.Initialise();
            
            VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, true);

            RaiseFilterChange();
            Vessels.ValueChanged += VesselsOnValueChanged;
            CreateFilters();
            RemoveIsBusy();
        }

        private void CreateFilters()
        {
            CreatePeriodFilter();
            RaiseFilterChange();
        }

        private void CreatePeriodFilter()
        {
            // Three preset periods, each a command that recomputes the range and passes it to
            // RaiseDateRangeChanged.
            _intervalTypes = new MenuItem[]
                {
                    new MenuItem("Last 3 months", "Last 3 months", "ArrowRightGeometry",
                        new RelayCommand(LastThreeMonths)),
                    new MenuItem("Last 6 months", "Last 6 months", "ArrowRightGeometry",
                        new RelayCommand(LastSixMonths)),
                    new MenuItem("Last 12 months", "Last 12 months", "ArrowRightGeometry",
                        new RelayCommand(LastTwelveMonths))
                };

            RaisePropertyChanged(() => IntervalTypes);

            // Applies the three-month default unless a date filter has already been marked as set.
            if (!IsDateFilterSet)
                LastThreeMonths();
        }

        private void LastThreeMonths()
        {
            var today = DateTime.Now;
            // ToDate is the end of today (23:59:59) so today's records fall inside the range, and
            // the start keeps the same time of day. For example, 31 May at 10:00 gives 28 or 29
            // Feb 23:59:59 to 31 May 23:59:59, because AddMonths clamps to the last day of the
            // shorter month.
            today = new DateTime(today.Year, today.Month, today.Day, 23, 59, 59);

            RaiseDateRangeChanged(today.AddMonths(-3), today);
        }

        private void LastSixMonths()
        {
            var today = DateTime.Now;
            today = new DateTime(today.Year, today.Month, today.Day, 23, 59, 59);

            RaiseDateRangeChanged(today.AddMonths(-6), today);
        }

        private void LastTwelveMonths()
        {
            var today = DateTime.Now;
            today = new DateTime(today.Year, today.Month, today.Day, 23, 59, 59);

            // AddYears(-1) only differs from AddMonths(-12) on 29 Feb, which both clamp to 28 Feb
            // of the previous year.
            RaiseDateRangeChanged(today.AddYears(-1), today);
        }

        /// <summary>
        /// Writes the backing fields directly so a preset that moves both dates raises one filter
        /// change instead of one per setter. IsDateRangeChanged is true only while the callback
        /// runs. If neither date differs, nothing is raised. The ordering check in the setters is
        /// skipped, so callers pass the earlier date first.
        /// </summary>
        private void RaiseDateRangeChanged(DateTime fromDate, DateTime toDate)
        {
            // For example, switching from 3 to 6 months on the same day leaves ToDate equal, so
            // the second branch updates only FromDate.
            if (_fromDate != fromDate && _toDate != toDate)
            {
                _fromDate = fromDate;
                _toDate = toDate;
                RaisePropertyChanged(() => FromDate);
                RaisePropertyChanged(() => ToDate);
                IsDateRangeChanged = true;
                RaiseFilterChange();
                IsDateRangeChanged = false;
            }
            else if (_fromDate != fromDate)
            {
                _fromDate = fromDate;
                RaisePropertyChanged(() => FromDate);
                IsDateRangeChanged = true;
                RaiseFilterChange();
                IsDateRangeChanged = false;
            }
            else if (_toDate != toDate)
            {
                _toDate = toDate;
                RaisePropertyChanged(() => ToDate);
                IsDateRangeChanged = true;
                RaiseFilterChange();
                IsDateRangeChanged = false;
            }
        }

        /// <summary>
        /// The summary report needs an Identifier; the listing report below only needs a selected
        /// item.
        /// </summary>
        private bool CanVesselWasteEmissionSummaryReport()
        {
            return SelectedMenuItem != null && SelectedMenuItem.Identifier != null;
        }

        private void VesselWasteEmissionSummaryReport()
        {
            // Uses the same navigation call as VesselWasteEmissionSummaryExcel. The two differ
            // only in the sixth argument (true here, false there) and in the title. The vessel
            // flag is true only when the selection came from the vessel lookup or a Vessel-type
            // tree entity.
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateVesselWasteEmissionSummaryReport(
                NavigationContext, SelectedMenuItem.Identifier,
                SelectedMenuItem.DisplayText, GetMenuType(), SelectedMenuItem.UserMenuItemType == UserMenuItemType.Vessel, true, FindSelectedItemType(),
                "Vessel Waste Summary Report");
        }

        /// <summary>
        /// Converts the item type found by FindSelectedItemType into the menu type string that
        /// SharedFunctions maps for report navigation.
        /// </summary>
        private string GetMenuType()
        {
            var selectedItemType = FindSelectedItemType();

            var menuType = SharedFunctions.GetSelectedUserMenuType(selectedItemType);

            return menuType;
        }

        /// <summary>
        /// Needs SelectedMenuItem to be non-null, which the commands' CanExecute checks ensure.
        /// Priority order: a Vessel selection, then an empty tree (the menu item's own type), then
        /// the first selected root node. After that comes the first root with a selected child,
        /// then the first root with a selected grandchild. With no match, the enum's default value
        /// is returned.
        /// </summary>
        private UserMenuItemType FindSelectedItemType()
        {
            var selectedItemType = new UserMenuItemType();
            if (SelectedMenuItem.UserMenuItemType == UserMenuItemType.Vessel)
            {
                selectedItemType = SelectedMenuItem.UserMenuItemType;
            }
            else if (Vessels.Any(x => x.IsSelected) || Vessels.Count == 0)
            {
                if (Vessels.Count == 0)
                {
                    selectedItemType = SelectedMenuItem.UserMenuItemType;
                }
                else
                {
                    // Only reached when at least one root is selected, so First cannot throw here.
                    selectedItemType = Vessels.Where(x => x.IsSelected).Select(x => x.Entity.UserMenuItemType).First();
                }
            }
            else
            {
                // Child selections report the type of their owning root, not their own.
                foreach (var filterItemTree in Vessels)
                {
                    if (filterItemTree.Items.Any(x => x.IsSelected))
                    {
                        selectedItemType = filterItemTree.Entity.UserMenuItemType;
                        return selectedItemType;
                    }
                }

                // Second pass one level deeper. It is only reached when no direct child of any
                // root is selected, and it skips sub-categories that have no Items.
                foreach (var filterItemTree in Vessels)
                {
                    foreach (var treeSubCategory in filterItemTree.Items)
                    {
                        if (treeSubCategory.Items != null && treeSubCategory.Items.Any(x => x.IsSelected))
                        {
                            selectedItemType = filterItemTree.Entity.UserMenuItemType;
                            return selectedItemType;
                        }
                    }
                }
            }
            return selectedItemType;
        }

        private bool CanVesselWasteEmissionSummaryExcel()
        {
            return SelectedMenuItem != null && SelectedMenuItem.Identifier != null;
        }

        private void VesselWasteEmissionSummaryExcel()
        {
            var menuType = GetMenuType();

            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateVesselWasteEmissionSummaryReport(
                NavigationContext, SelectedMenuItem.Identifier,
                SelectedMenuItem.DisplayText, menuType, SelectedMenuItem.UserMenuItemType == UserMenuItemType.Vessel, false, FindSelectedItemType(),
                "Environmental Discharge Summary Report");
        }

        private bool CanVesselWasteEmissionListingReport()
        {
            return SelectedMenuItem != null;
        }

        private void VesselWasteEmissionListingReport()
        {
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateVesselWasteEmissionListingReport(
                NavigationContext, SelectedMenuItem.Identifier,
                SelectedMenuItem.DisplayText, FindSelectedItemType());
        }

        /// <summary>
        /// Shown only when the module security key grants permission. It holds a report drop-down
        /// with the summary and listing reports, plus the same Excel drop-down that GetExcels
        /// builds.
        /// </summary>
        private MenuItem GetReports()
        {
            var securityKeyModel = VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "4446FD45-B400-47A1-A1A5-955AA26FA803");
            if (securityKeyModel.Permission)
            {
                var menuItem = new MenuItem();
   
                var environmentManager = new MenuItemDropDownButton("Environment Manager", "PrintGeometry",
                                                                   new[]
                                                                       {
                                                                           new MenuItem("Vessel Waste Summary",
                                                                                        "Vessel Waste Summary", null,
                                                                                        VesselWasteEmissionSummaryReportCommand),
                                                                           new MenuItem("Fleet CO2 Emission",
                                                                                        "Fleet CO2 Emission", null,
                                                                                        VesselWasteEmissionListingReportCommand)
                                                                       })
                    {
                        DisplaySize = DisplaySize.MediumSmall,
                        EllipseSize = 18
                    };
                menuItem.Items.Add(environmentManager);

                var export = new MenuItemDropDownButton("Export to Excel", "ExcelExportGeometry",
                                                        new[]
                                                            {
                                                                new MenuItem("Environmental Discharge Summary",
                                                                             "Environmental Discharge Summary", null,
                                                                             VesselWasteEmissionSummaryExcelCommand)
                                                            })
                    {
                        DisplaySize = DisplaySize.MediumSmall,
                        EllipseSize = 18
                    };
                menuItem.Items.Add(export);

                return menuItem;
            }
            return null;
        }

        /// <summary>
        /// Uses the same security key as GetReports but holds only the Excel export drop-down.
        /// </summary>
        private MenuItem GetExcels()
        {
            var securityKeyModel = VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "4446FD45-B400-47A1-A1A5-955AA26FA803");
            if (securityKeyModel.Permission)
            {
                var menuItem = new MenuItem();


                var export = new MenuItemDropDownButton("Export to Excel", "ExcelExportGeometry",
                                                        new[]
                                                            {
                                                                new MenuItem("Environmental Discharge Summary",
                                                                             "Environmental Discharge Summary", null,
                                                                             VesselWasteEmissionSummaryExcelCommand)
                                                            })
                {
                    DisplaySize = DisplaySize.MediumSmall,
                    EllipseSize = 18
                };
                menuItem.Items.Add(export);


                return menuItem;
            }
            return null;

        }

        #region General Event Handlers



        /// <summary>
        /// Lazy tree initialisation, triggered by IsVesselsOpen; an already initialised tree is
        /// left alone.
        /// </summary>
        private void OnIsVesselsOpenChanged()
        {
            if (_vessels != null && !_vessels.IsInitialised)
            {
                _vessels.Initialise();
            }
        }

        /// <summary>
        /// A tree selection takes over from the lookup: the lookup is cleared, the tree entity
        /// becomes SelectedMenuItem, and the filter is raised. Selections without an entity are
        /// ignored.
        /// </summary>
        private void VesselsOnValueChanged(object sender, EventArgs<IFilterItem> arg)
        {
            if (Vessels != null && Vessels.SelectedItem != null && Vessels.SelectedItem.Entity != null)
            {
                VesselLookup.SelectedItem = null;
                SelectedMenuItem = Vessels.SelectedItem.Entity;
                RaiseFilterChange();
            }
        }

        /// <summary>
        /// The returned task is not awaited, so this handler returns before the extra tree nodes
        /// are added.
        /// </summary>
        private void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {            
            VesselTreeInitialisedAsync();
        }
        /// <summary>
        /// The busy counter is released in finally, so a failure while fetching the extra nodes
        /// still ends the busy state. The office node replacement runs synchronously before the
        /// awaited fetch.
        /// </summary>
        private async Task VesselTreeInitialisedAsync()
        {
            AddIsBusy();
            try
            {
                SharedFunctions.ReplaceOfficeNodeAddTechnicalOfficeNode(NavigationContext, Vessels);

                await SharedFunctions.GetAdditionalVesselTreeNode(NavigationContext, Vessels);
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// A lookup pick deselects the current tree item and becomes a Vessel-type menu item built
        /// from the lookup entity. A null selection, as set by VesselsOnValueChanged, is ignored,
        /// so clearing the lookup does not loop back here.
        /// </summary>
        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                if (Vessels != null && Vessels.SelectedItem != null)
                {
                    Vessels.SelectedItem.IsSelected = false;
                }
                SelectedMenuItem = new UserMenuItem
                    {
                        UserMenuItemType = UserMenuItemType.Vessel,
                        Identifier = selectedItem.Entity.VesselId,
                        DisplayText = selectedItem.Entity.VesselName
                    };
                RaiseFilterChange();
            }
        }
        #endregion
        
        /// <summary>
        /// Detaches the tree's Initialised handler before cleaning up the tree, then releases the
        /// lookup. SelectedMenuItem is cleared through its setter, so any created report commands
        /// re-query CanExecute before their fields are dropped.
        /// </summary>
        public override void Cleanup()
        {
            if (ApplyFilterAction != null)
            {
                ApplyFilterAction = null;
            }
            if (Vessels != null)
            {
                _vessels.Initialised -= VesselTreeInitialised;
                Vessels.Cleanup();
                Vessels = null;
            }
            if (VesselLookup != null)
            {
                VesselLookup.Cleanup();
                VesselLookup = null;
            }

            if (_intervalTypes != null)
            {
                _intervalTypes = null;
            }

            if (SelectedMenuItem != null)
            {
                SelectedMenuItem = null;
            }

            _vesselWasteEmissionSummaryReportCommand = null;
            _vesselWasteEmissionListingReportCommand = null;

            base.Cleanup();
        }
    }
}
