/*
 * Drives the side filter panel of the hotel defect screens and turns every user choice into one
 * callback to the owning screen. The main constructor takes a shared start-parameter object and
 * builds a vessel tree, a vessel lookup, a row of toggle buttons, and priority and status
 * multi-select menus. The priority and status entries load asynchronously from the defect service.
 * Toggles, menu ticks, tree or lookup selection and statistics shortcuts each write into that
 * shared object, then call RaiseFilterChange, which invokes ApplyFilterAction. In the
 * head-of-department overview, a change of vessel also reloads a responsibility tree of
 * departments and crew ranks for the selected item.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;

namespace EvraTo.Framework.HotelDefectManager.ViewModel
{
    /// <summary>
    /// Most members assume the main constructor ran with a non-null filter. The context-only
    /// constructor leaves every menu, toggle and group unbuilt.
    /// </summary>
    public class HotelDefectManagerSideFilterViewModel : BaseFilterViewModel
    {
        /// <summary>
        /// Set by the owning screen. RaiseFilterChange invokes it, so it is the single point where
        /// any filter change leaves this class. When it is null, changes are recorded but nobody is
        /// told.
        /// </summary>
        public Action ApplyFilterAction;
        /// <summary>
        /// Multi-select menus whose items are checkbox entries carrying a
        /// HotelDefectAttributeDetail. The code treats the first multi-select item of each menu as
        /// its "All" entry.
        /// </summary>
        private MenuItemMultiSelection _priorityList;
        private MenuItemMultiSelection _statusList;
        private MenuItemMultiSelection _sectionList;
        /// <summary>
        /// Attribute lists from the service that feed the menus. Status excludes Completed and
        /// Removed.
        /// </summary>
        private List<HotelDefectAttributeDetail> _filterTypeList;
        private List<HotelDefectAttributeDetail> _filterStatusList;
        private List<HotelDefectAttributeDetail> _filterPriorityList;
        private List<HotelDefectAttributeDetail> _filterDepartmentList;
        /// <summary>
        /// Toggle buttons that mirror boolean flags on Filter. Several are shared by more than one
        /// MenuItemGroup, so a change to one shows in every group that holds it.
        /// </summary>
        private MenuItemToggleButton _showAllDefects;
        private MenuItemToggleButton _showDue;
        private MenuItemToggleButton _showOverdue;
        private MenuItemToggleButton _critical;
        private MenuItemToggleButton _temporaryFix;
        private MenuItemToggleButton _criticalHistory;
        private MenuItemToggleButton _assignedToMe;
        private MenuItemToggleButton _reportedByMe;
        private MenuItemToggleButton _unassigned;
        /// <summary>
        /// Snapshot of Filter's date range. The code restores it whenever "Show All Defects" is
        /// switched off; default(DateTime) here means no bound.
        /// </summary>
        private DateTime _tempStartDate;
        private DateTime _tempEndDate;
        /// <summary>
        /// When true, the responsibility tree is shown and reloaded on each vessel change.
        /// </summary>
        private bool _isHodOverview;
        private MenuItemToggleButton _showTechnicalDefect;

        /// <summary>
        /// Free-text vessel picker. Choosing a vessel here clears the tree selection, and the
        /// vessel tree handler clears this lookup in turn.
        /// </summary>
        private CommonVesselLookupControlViewModel _vesselLookup;
        public CommonVesselLookupControlViewModel VesselLookup
        {
            get => _vesselLookup;
            set => Set(() => VesselLookup, ref _vesselLookup, value);
        }

        /// <summary>
        /// Tree of offices, companies and vessels. It is initialised lazily on first open or by the
        /// first-open handler.
        /// </summary>
        private VesselFilters _vessels;
        public VesselFilters Vessels => _vessels;

        /// <summary>
        /// Start parameters shared with the owning screen. Every toggle and menu writes straight
        /// into this object rather than into a copy.
        /// </summary>
        private HotelDefectManagerStartParameter _filter;
        public HotelDefectManagerStartParameter Filter => _filter;

        private bool _isVesselsOpen;
        public bool IsVesselsOpen
        {
            get => _isVesselsOpen;
            set
            {
                // Reacts only to a real change, so reopening an already open panel does not re-run
                // the lazy initialisation check.
                if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value))
                {
                    OnIsVesselsOpenChanged();
                }
            }
        }

        /// <summary>
        /// Department and crew-rank tree. It is created before the async attribute load so that
        /// ResetAllFilter and the HOD Filters entry can rely on it.
        /// </summary>
        private PathButtonTreeDropDownFilterViewModel _departmentResponsibilityTree;
        public PathButtonTreeDropDownFilterViewModel DepartmentResponsibilityTree
        {
            get => _departmentResponsibilityTree;
            set => Set(() => DepartmentResponsibilityTree, ref _departmentResponsibilityTree, value);
        }

        /// <summary>
        /// Number of responsible ranks returned for the current item. It is 0 when none were
        /// loaded.
        /// </summary>
        private int _totalResponsibilities;
        public int TotalResponsibilities => _totalResponsibilities;

        /// <summary>
        /// Ordered panel content: the responsibility tree (HOD overview only), then priority, then
        /// status.
        /// </summary>
        private SpecialisedObservableCollection<object> _filters;
        public SpecialisedObservableCollection<object> Filters => _filters;

        /// <summary>
        /// The main, task and history views use separate groups but share the same toggle
        /// instances.
        /// </summary>
        private MenuItemGroup _additionalFilters;
        public MenuItemGroup AdditionalFilters => _additionalFilters;

        private MenuItemGroup _additionalHistoryFilters;
        public MenuItemGroup AdditionalHistoryFilters => _additionalHistoryFilters;

        private MenuItemGroup _additionalTaskFilters;
        public MenuItemGroup AdditionalTaskFilters => _additionalTaskFilters;

        /// <summary>
        /// The item whose defects are being filtered. Its Identifier is the key sent to the
        /// responsible-ranks service.
        /// </summary>
        private UserMenuItem _selectedMenuItem;
        public UserMenuItem SelectedMenuItem
        {
            get => _selectedMenuItem;
            set => Set(() => SelectedMenuItem, ref _selectedMenuItem, value);
        }

        /// <summary>
        /// Ids of the ticked departments and ranks in the responsibility tree. StatisticsCountHit
        /// resets it to null through the field, so no change notification is raised then.
        /// </summary>
        private List<string> _responsibilityIdList;
        public List<string> ResponsibilityIdList
        {
            get => _responsibilityIdList;
            set => Set(() => ResponsibilityIdList, ref _responsibilityIdList, value);
        }

        /// <summary>
        /// Holds only the "Show All Defects" toggle.
        /// </summary>
        private MenuItemGroup _showAllFilter;
        public MenuItemGroup ShowAllFilter => _showAllFilter;

        /// <summary>
        /// Lazily created. Cleanup drops the cached command so that a later access would build a
        /// new one.
        /// </summary>
        private RelayCommand _showDateFilterCommand;
        public RelayCommand ShowDateFilterCommand => _showDateFilterCommand ?? (_showDateFilterCommand = new RelayCommand(ShowDateFilter));

        private RelayCommand<string> _statisticsCountHitCommand;
        public RelayCommand<string> StatisticsCountHitCommand => _statisticsCountHitCommand ?? (_statisticsCountHitCommand = new RelayCommand<string>(StatisticsCountHit));

        /// <summary>
        /// Working constructor. The order matters: the filter must be stored before Initialise,
        /// because the date snapshot and the toggle states are both read from it.
        /// </summary>
        public HotelDefectManagerSideFilterViewModel(INavigationContext context, HotelDefectManagerStartParameter filter, bool isHodOverview = false)
            : base(context)
        {
            _filter = filter;
            if (_filter != null)
            {
                // Lets the start-parameter object ask this panel to notify the owner through
                // ApplyFilterAction.
                _filter.RaiseFilterChanged += RaiseFilterChange;
            }

            _isHodOverview = isHodOverview;
            
            Initialise();
        }
        
        /// <summary>
        /// Leaves _filter null and builds nothing. Only members that check for null are usable on
        /// an instance made this way.
        /// </summary>
        public HotelDefectManagerSideFilterViewModel(INavigationContext context)
            : base(context)
        {
        }

        /// <summary>
        /// Parameterless constructor for the designer. It fills sample vessel data only when
        /// IsInDesignMode is true; otherwise the panel stays unbuilt.
        /// </summary>
        public HotelDefectManagerSideFilterViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                _vessels = new VesselFilters(null, true, UserMenuItemType.UserMenuItemTechnicalOffice);
                VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, null, true);
                VesselLookup.SelectedItem = new BaseScrollItem<VesselLookupWrapper>()
                {
                    Entity = new VesselLookupWrapper(new ManagementVesselDetail()
                    {
                        VesselId = "SMPL001",
                        VesselName = "Sample Vessel",
                        AccountingCompanyId = "1492"
                    })
                };

                _vessels.Initialise();
            }
        }

        /// <summary>
        /// Replaces the shared filter and pushes its values back into the existing toggles and
        /// menus without rebuilding them. It assumes the main constructor already built
        /// _showOverdue, _showDue, _assignedToMe and _statusList. Only Overdue, Due and
        /// AssignedToMe are copied to toggles; other flags keep their current button state.
        /// </summary>
        public void Refresh(HotelDefectManagerStartParameter filter)
        {
            // The busy marker only spans the swap and the Filter notification, not the menu
            // updates below.
            AddIsBusy();
            _filter = filter;
            if (_filter != null)
            {
                // Subscribes to the new object. Any earlier object's subscription is left as it
                // was.
                _filter.RaiseFilterChanged += RaiseFilterChange;
            }
            RaisePropertyChanged(() => Filter);
            RemoveIsBusy();

            if (_filter != null)
            {
                _showOverdue.IsChecked = _filter.ShowOverdue;
                _showDue.IsChecked = _filter.ShowDue;
                _assignedToMe.IsChecked = _filter.AssignedToMe;

                // If the filter names statuses, only matching entries stay ticked. Example: the
                // filter holds A and B and the menu lists A, B and C, so A and B are ticked and C
                // is not.
                if (_filter.DefectStatuses != null && _filter.DefectStatuses.Any())
                {
                    foreach (var item in _statusList.Items)
                    {
                        var selected = item as MenuItemCheckbox<HotelDefectAttributeDetail>;
                        item.IsChecked = selected == null || _filter.DefectStatuses.Any(x => selected.Entity != null && x == selected.Entity.HdaId);
                        if (selected != null)
                        {
                            // For typed checkbox entries, this second assignment decides: the
                            // entry is ticked only if its HdaId is among the requested statuses.
                            // Entries of other types stay ticked from the line above.
                            item.IsChecked = _filter.DefectStatuses.Any(x => x == selected.Entity.HdaId);
                        }
                    }
                }
                else
                {
                    // With no requested statuses, every status and the All entry are ticked, which
                    // is the same as no status restriction.
                    if (_statusList != null && _statusList.Items != null && _statusList.Items.Any())
                    {
                        _statusList.Items.ToList().ForEach(x => x.Check());
                        if (_statusList.MultiSelectItems.FirstOrDefault() != null)
                        {
                            _statusList.MultiSelectItems.FirstOrDefault().Check();
                            _statusList.Check();
                        }
                    }
                }

                if (_filter != null && _filter.DefectCategories != null && _filter.DefectCategories.Any())
                {
                    foreach (var item in _sectionList.Items)
                    {
                        var selected = item as MenuItemCheckbox<HotelDefectAttributeDetail>;
                        item.IsChecked = selected == null || _filter.DefectCategories.Any(x => selected.Entity != null && x == selected.Entity.HdaId);
                        if (selected != null)
                        {
                            item.IsChecked = _filter.DefectCategories.Any(x => x == selected.Entity.HdaId);
                        }
                    }
                }
            }

            // After the updates, the zero-selection flag turns true only if no status entry is
            // ticked.
            if (_statusList != null && _statusList.Items != null && _statusList.Items.Any())
            {
                if (_statusList != null)
                {
                    _statusList.IsZeroItemsSelected = !_statusList.Items.Any(x => x.IsChecked);
                }
            }
        }

        /// <summary>
        /// Defers the possibly costly vessel tree load until the panel is first opened; later opens
        /// skip it.
        /// </summary>
        private void OnIsVesselsOpenChanged()
        {
            if (_vessels != null && !_vessels.IsInitialised)
            {
                _vessels.Initialise();
            }
        }

        private void Initialise()
        {
            // The tree also offers technical-office and company nodes. Company nodes are not
            // accepted by IsRequiredUserMenuTypeSelected, so picking one changes nothing.
            _vessels = new VesselFilters(null, true, UserMenuItemType.UserMenuItemTechnicalOffice, UserMenuItemType.UserMenuItemCompany);
            // Subscribed before any Initialise call, so the extra node step runs even on the first
            // lazy open.
            _vessels.Initialised += VesselTreeInitialised;
            _vessels.IsVesselWithoutCoyRequired = 1;
            _vessels.ValueChanged += VesselsOnValueChanged;

            // The callback receives lookup picks, and the lookup replaces the tree selection.
            VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, true);

            // Must run before the toggles are built, so the snapshot holds the caller's original
            // range before any toggle clears the dates.
            SetTemporaryDates();
            InitialiseDefectFilters();
        }

        /// <summary>
        /// Gives an office user a default target when nothing is selected. The item has no
        /// Identifier, so SetupResponsibleRanksFilter skips the service call for it and the tree
        /// stays empty.
        /// </summary>
        public void SetDefaultMenuItem()
        {
            if (SelectedMenuItem == null)
            {
                if (IsVesselView == false)
                {
                    SelectedMenuItem = new UserMenuItem
                    {
                        DisplayText = "Responsibilities",
                        UserMenuItemType = UserMenuItemType.UserMenuItemCharter
                    };
                }
            }
        }

        /// <summary>
        /// Handles a tree pick. It acts only when a node with an entity of an accepted type is
        /// selected.
        /// </summary>
        private void VesselsOnValueChanged(object sender, Common.Events.EventArgs<IFilterItem> eventArgs)
        {
            if (Vessels != null && Vessels.SelectedItem != null && Vessels.SelectedItem.Entity != null && IsRequiredUserMenuTypeSelected())
            {
                SelectedMenuItem = Vessels.SelectedItem.Entity;
                // A dashboard start always drops the lookup vessel. Otherwise the lookup is
                // dropped only when a vessel node was picked, so for fleet or office nodes the
                // lookup keeps its text. If the lookup reports this clearing, its handler returns
                // at once because SelectedItem is then null.
                if (Filter.IsFromDashBoard)
                {
                    VesselLookup.SelectedItem = null;
                }
                else if (!Filter.IsFromDashBoard && SelectedMenuItem.UserMenuItemType == UserMenuItemType.UserMenuItemVessel)
                {
                    VesselLookup.SelectedItem = null;
                }
             
                // The order matters: clear menus to All, reload ranks for the new item (HOD only),
                // then notify the owner.
                ResetAllFilter();
                RaiseVesselChange();
                RaiseFilterChange();
            }
        }

        /// <summary>
        /// Event handlers cannot be awaited, so the async node work is started and left to run; the
        /// handler returns immediately.
        /// </summary>
        private void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {
            Task RunAsync() => VesselTreeInitialisedAsync();

            _ = RunAsync();
        }

        /// <summary>
        /// Holds the busy marker until both node adjustments finish. The finally block releases it
        /// even if a step throws.
        /// </summary>
        private async Task VesselTreeInitialisedAsync()
        {
            AddIsBusy();
            try
            {
                // Restructures the office nodes first, then awaits extra nodes fetched for the
                // same tree.
                SharedFunctions.ReplaceOfficeNodeAddTechnicalOfficeNode(NavigationContext, Vessels);
                await SharedFunctions.GetAdditionalVesselTreeNode(NavigationContext, Vessels);
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// True when the selected node's type is Vessel, Charter, Office, Channel, Fleet or
        /// ReportView. Example: a Fleet node passes. A Company node fails every comparison inside
        /// the negation and is not ReportView, so it returns false. Callers must ensure
        /// SelectedItem and Entity are non-null.
        /// </summary>
        private bool IsRequiredUserMenuTypeSelected()
        {
            return !(Vessels.SelectedItem.Entity.UserMenuItemType != UserMenuItemType.UserMenuItemVessel
                    && Vessels.SelectedItem.Entity.UserMenuItemType != UserMenuItemType.UserMenuItemCharter
                    && Vessels.SelectedItem.Entity.UserMenuItemType != UserMenuItemType.UserMenuItemOffice
                    && Vessels.SelectedItem.Entity.UserMenuItemType != UserMenuItemType.UserMenuItemChannel
                    && Vessels.SelectedItem.Entity.UserMenuItemType != UserMenuItemType.UserMenuItemFleet) ||
                   Vessels.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.UserMenuItemReportView;
        }

        /// <summary>
        /// Ignores its argument and reads VesselLookup.SelectedItem. A null SelectedItem, as when
        /// the tree handler clears it, makes this a no-op.
        /// </summary>
        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (VesselLookup != null && VesselLookup.SelectedItem != null)
            {
                // A lookup item whose Entity is null sets no selection rather than a half-filled
                // one.
                SelectedMenuItem = VesselLookup.SelectedItem.Entity == null ? null : new UserMenuItem()
                {
                    DisplayText = VesselLookup.SelectedItem.Entity.VesselName,
                    Identifier = VesselLookup.SelectedItem.Entity.VesselId,
                    UserMenuItemType = UserMenuItemType.UserMenuItemVessel
                };
                // Unselects the tree node so that the tree and the lookup never show two different
                // targets.
                if (Vessels != null && Vessels.SelectedItem != null)
                {
                    Vessels.SelectedItem.IsSelected = false;
                }

                ResetAllFilter();
                RaiseVesselChange();
                RaiseFilterChange();
            }
        }

        /// <summary>
        /// Returns status, priority and any section menu to "everything ticked", then selects every
        /// responsibility. It requires DepartmentResponsibilityTree to be non-null, which holds
        /// after SetupFilters has run.
        /// </summary>
        private void ResetAllFilter()
        {
            if (_sectionList != null && _sectionList.Items != null && _sectionList.Items.Any())
            {
                // Ticking every entry first means the zero-selection flag computed below comes out
                // false. The All entry is then ticked as well, so the menu shows the combined
                // state.
                _sectionList.Items.ToList().ForEach(x => x.Check());
                _sectionList.Check();
                if (_sectionList != null)
                {
                    _sectionList.IsZeroItemsSelected = !_sectionList.Items.Any(x => x.IsChecked);
                }

                if (_sectionList.MultiSelectItems.FirstOrDefault() != null)
                {
                    _sectionList.MultiSelectItems.FirstOrDefault().Check();
                    _sectionList.Check();
                }
            }

            if (_statusList != null && _statusList.Items != null && _statusList.Items.Any())
            {
                _statusList.Items.ToList().ForEach(x => x.Check());
                _statusList.Check();
                if (_statusList != null)
                {
                    _statusList.IsZeroItemsSelected = !_statusList.Items.Any(x => x.IsChecked);
                }
                if (_statusList.MultiSelectItems.FirstOrDefault() != null)
                {
                    _statusList.MultiSelectItems.FirstOrDefault().Check();
                    _statusList.Check();
                }
            }

            if (_priorityList != null && _priorityList.Items != null && _priorityList.Items.Any())
            {
                _priorityList.Items.ToList().ForEach(x => x.Check());
                _priorityList.Check();
                if (_priorityList != null)
                {
                    _priorityList.IsZeroItemsSelected = !_priorityList.Items.Any(x => x.IsChecked);
                }

                if (_priorityList.MultiSelectItems.FirstOrDefault() != null)
                {
                    _priorityList.MultiSelectItems.FirstOrDefault().Check();
                    _priorityList.Check();
                }
            }
           
            // Selecting every responsibility matches the cleared menus above, so no department
            // restriction survives a reset.
            DepartmentResponsibilityTree.IsAllSelected = true;
        }

        /// <summary>
        /// With no filter, nothing is built. Toggles, groups and menus stay null and later members
        /// that use them assume they exist.
        /// </summary>
        private void InitialiseDefectFilters()
        {
            if (_filter == null)
            {
                return;
            }

            // The toggles must exist before they are added to the groups below.
            InitialiseToggleButtons();

            _additionalFilters = new MenuItemGroup("Other Filters");
            _additionalTaskFilters = new MenuItemGroup("Other Filters");
            _additionalHistoryFilters = new MenuItemGroup("Other Filters");
            _showAllFilter = new MenuItemGroup("Show All Filter");

            // The task view also offers the "mine" toggles, while the main view offers Unassigned
            // instead of them.
            _additionalTaskFilters.Items.Add(_showDue);
            _additionalTaskFilters.Items.Add(_showOverdue);
            _additionalTaskFilters.Items.Add(_assignedToMe);
            _additionalTaskFilters.Items.Add(_reportedByMe);
            _additionalTaskFilters.Items.Add(_critical);
            _additionalTaskFilters.Items.Add(_temporaryFix);
            _additionalTaskFilters.Items.Add(_showTechnicalDefect);

            _additionalFilters.Items.Add(_showDue);
            _additionalFilters.Items.Add(_showOverdue);
            _additionalFilters.Items.Add(_critical);
            _additionalFilters.Items.Add(_temporaryFix);
            _additionalFilters.Items.Add(_unassigned);
            _additionalFilters.Items.Add(_showTechnicalDefect);

            // The history view only exposes the critical flag, through its own small button.
            _additionalHistoryFilters.Items.Add(_criticalHistory);

            _showAllFilter.Items.Add(_showAllDefects);

            // Starts the async attribute load. The groups above are usable before the menus
            // arrive.
            SetupFilters();
        }

        /// <summary>
        /// Any toggle other than Show All leaves Show All mode first, restoring the saved dates,
        /// and then notifies. The flag argument only passes through.
        /// </summary>
        private void OnToggleChanged(bool isChecked)
        {
            ToggleShowAllDefects(isChecked);
            RaiseFilterChange();
        }

        /// <summary>
        /// Each toggle starts from the matching flag on _filter, or off when there is no filter.
        /// Each callback writes its flag to Filter before calling OnToggleChanged.
        /// </summary>
        private void InitialiseToggleButtons()
        {
            // Named by literal text and icon keys, unlike the Constant-based toggles below.
            _showTechnicalDefect = new MenuItemToggleButton("Show Technical Defect", "NotesGeometry",
                (menuItem, isChecked) =>
                {
                    Filter.ShowTechnicalDefect = isChecked;
                    OnToggleChanged(isChecked);
                })
            {
                IsChecked = _filter?.ShowTechnicalDefect ?? false, DisplaySize = DisplaySize.Large
            };

            _showDue = new MenuItemToggleButton(Constant.ShowDue, Constant.DueGeometry,
                (menuItem, isChecked) =>
                {
                    Filter.ShowDue = isChecked;
                    OnToggleChanged(isChecked);
                })
            {
                IsChecked = _filter?.ShowDue ?? false, DisplaySize = DisplaySize.Large
            };
            
            _showOverdue = new MenuItemToggleButton(Constant.ShowOverdue, Constant.OverdueGeometry,
                (menuItem, isChecked) =>
                {
                    Filter.ShowOverdue = isChecked;
                    OnToggleChanged(isChecked);
                })
            {
                IsChecked = _filter?.ShowOverdue ?? false, DisplaySize = DisplaySize.Large                
            };
            
            _critical = new MenuItemToggleButton("Urgent", Constant.CriticalGeometry,
                (menuItem, isChecked) =>
                {
                    Filter.IsCritical = isChecked;
                    OnToggleChanged(isChecked);
                })
            {
                IsChecked = _filter?.IsCritical ?? false, DisplaySize = DisplaySize.Large        
            };
            
            _temporaryFix = new MenuItemToggleButton(Constant.TemporaryFix, Constant.TemporaryFixedDefectGeometry,
                (menuItem, isChecked) =>
                {
                    Filter.IsTemporaryFix = isChecked;
                    OnToggleChanged(isChecked);
                })
            {
                IsChecked = _filter?.IsTemporaryFix ?? false, DisplaySize = DisplaySize.Large        
            };
            
            _assignedToMe = new MenuItemToggleButton(Constant.AssignedToMe, Constant.AssignedGeometry,
                (menuItem, isChecked) =>
                {
                    Filter.AssignedToMe = isChecked;
                    OnToggleChanged(isChecked);
                })
            {
                IsChecked = _filter?.AssignedToMe ?? false, DisplaySize = DisplaySize.Large        
            };
            
            _reportedByMe = new MenuItemToggleButton(Constant.ReportedByMe, Constant.ReportedGeometry,
                (menuItem, isChecked) =>
                {
                    Filter.ReportedByMe = isChecked;
                    OnToggleChanged(isChecked);
                })
            {
                IsChecked = _filter?.ReportedByMe ?? false, DisplaySize = DisplaySize.Large        
            };
            
            _unassigned = new MenuItemToggleButton(Constant.Unassigned, Constant.CrewNotAssignedGeometry,
                (menuItem, isChecked) =>
                {
                    Filter.Unassigned = isChecked;
                    OnToggleChanged(isChecked);
                })
            {
                IsChecked = _filter?.Unassigned ?? false, DisplaySize = DisplaySize.Large        
            };
            
            // Writes the same IsCritical flag as _critical, so the main and history critical
            // buttons control one filter value.
            _criticalHistory = new MenuItemToggleButton(Constant.Critical, Constant.CriticalGeometry,
                (menuItem, isChecked) =>
                {
                    Filter.IsCritical = isChecked;
                    OnToggleChanged(isChecked);
                })
            {
                IsChecked = _filter?.IsCritical ?? false, DisplaySize = DisplaySize.Small        
            };
            
            // Takes its own handler because turning Show All on or off rewrites the other toggles
            // and the date range.
            _showAllDefects = new MenuItemToggleButton("Show All Defects", "ShowAllSTGeometry", OnShowAllDefectsToggled)
            {
                IsChecked = _filter?.ShowAllDefects ?? false, DisplaySize = DisplaySize.Small        
            };
        }
        
        /// <summary>
        /// Switching on: Due, Overdue, Technical, Critical, Temporary Fix and Unassigned go off,
        /// Reported-by-me and Assigned-to-me go on, and the date range is removed. Switching off:
        /// Due, Overdue and Technical come back on and the saved range returns.
        /// </summary>
        private void OnShowAllDefectsToggled(MenuItem o, bool isChecked)
        {
            Filter.ShowAllDefects = isChecked;

            // Each line sets the Filter flag and the button together, so the panel and the shared
            // filter never disagree.
            _showDue.IsChecked = Filter.ShowDue = !isChecked;
            _showOverdue.IsChecked = Filter.ShowOverdue = !isChecked;
            _critical.IsChecked = Filter.IsCritical = false;
            _temporaryFix.IsChecked = Filter.IsTemporaryFix = false;
            // These two are set to true in both directions, regardless of isChecked.
            _reportedByMe.IsChecked = Filter.ReportedByMe = true;
            _assignedToMe.IsChecked = Filter.AssignedToMe = true;
            _unassigned.IsChecked = Filter.Unassigned = false;
            _showTechnicalDefect.IsChecked = Filter.ShowTechnicalDefect = !isChecked;

            if (isChecked)
            {
                Filter.SetDates(null, null);
            }
            else
            {//reset date range back
                // Restoring uses the construction-time snapshot. A date changed elsewhere after
                // construction is not kept here.
                Filter.SetDates(ToOptionalDate(_tempStartDate), ToOptionalDate(_tempEndDate));
            }
            
            RaiseFilterChange();
        }
        
        /// <summary>
        /// The dates are captured once, at construction. A missing start or end leaves that field
        /// at default(DateTime), which is later restored as no date limit.
        /// </summary>
        private void SetTemporaryDates()
        {
            if (_filter != null)
            {
                if (Filter.StartDate.HasValue)
                {
                    _tempStartDate = Filter.StartDate.Value;
                }

                if (Filter.EndDate.HasValue)
                {
                    _tempEndDate = Filter.EndDate.Value;
                }
            }
        }

        /// <summary>
        /// Treats the default value as "no bound". Example: a filter built with only an end date
        /// gives _tempStartDate = default, which restores as a null start.
        /// </summary>
        private static DateTime? ToOptionalDate(DateTime date)
        {
            return date == default(DateTime) ? null : date;
        }

        /// <summary>
        /// Bound to the date filter button. Leaving Show All mode applies a preset: Due, Overdue,
        /// Assigned-to-me and Unassigned on, the rest off, and the saved dates restored. The owner
        /// is notified even when Show All was already off.
        /// </summary>
        private void ShowDateFilter()
        {
            if (_showAllDefects.IsChecked)
            {
                _showAllDefects.IsChecked = false;
                _showDue.IsChecked = Filter.ShowDue = true;
                _showOverdue.IsChecked = Filter.ShowOverdue = true;
                _critical.IsChecked = Filter.IsCritical = false;
                _temporaryFix.IsChecked = Filter.IsTemporaryFix = false;
                _reportedByMe.IsChecked = Filter.ReportedByMe = false;
                _assignedToMe.IsChecked = Filter.AssignedToMe = true;
                _unassigned.IsChecked = Filter.Unassigned = true;
                _showTechnicalDefect.IsChecked = Filter.ShowTechnicalDefect = false;
                // Filter was already dereferenced just above, so this check only guards the final
                // two steps.
                if (Filter != null)
                {
                    Filter.ShowAllDefects = false;
                    Filter.SetDates(ToOptionalDate(_tempStartDate), ToOptionalDate(_tempEndDate));
                }
            }

            RaiseFilterChange();
        }

        /// <summary>
        /// Ignores its argument. It only undoes Show All mode when the filter currently has it on,
        /// and otherwise leaves everything as it is.
        /// </summary>
        private void ToggleShowAllDefects(bool isChecked)
        {
            if (Filter.ShowAllDefects)
            {
                Filter.ShowAllDefects = false;
                Filter.SetDates(ToOptionalDate(_tempStartDate), ToOptionalDate(_tempEndDate));

                if (_showAllDefects !=  null)
                {
                    _showAllDefects.IsChecked = false;
                }
            }
        }

        private void SetupFilters()
        {
            // A fresh collection on each call, so entries added by GetFilters do not pile up from
            // an earlier setup.
            _filters = new SpecialisedObservableCollection<object>();

            //Responsibility
            if (DepartmentResponsibilityTree == null)
            {
                // Built here, before the async load, because GetFilters may add it to Filters and
                // ResetAllFilter assumes it exists.
                DepartmentResponsibilityTree = new PathButtonTreeDropDownFilterViewModel(NavigationContext, "Responsibility", "FilterGeometry", true);
            }

            // Started without awaiting, so the constructor returns before the menus are filled.
            Task RunAsync() => GetAllFilters();

            _ = RunAsync();
        }

        /// <summary>
        /// Releases any earlier token before taking a new one, which lets a newer load supersede an
        /// older one.
        /// </summary>
        private async Task GetAllFilters()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            await GetFilters(token);
        }
        
        /// <summary>
        /// Loads priority and status attributes in one call and splits them by LookupCode. The
        /// menus are built even when the call was cancelled, in which case they hold only their All
        /// entry.
        /// </summary>
        private async Task GetFilters(CancellationToken token)
        {
            List<HotelDefectAttribute> filterRequest = new List<HotelDefectAttribute>()
            {
                HotelDefectAttribute.Priority,
                HotelDefectAttribute.DefectStatus
            };

            List<HotelDefectAttributeDetail> filters = null;
            AddIsBusy();
            try
            {
                // Cancellation leaves filters null and is swallowed. Other exceptions pass up out
                // of this method.
                filters = await VMService.DataService.VesselHDMService.GetHotelDefectAttribute(filterRequest, token);
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
            finally
            {
                RemoveIsBusy();
            }
            
            // Runs whether or not attributes arrived, so the HOD rank tree loads in parallel with
            // the menu setup below.
            RaiseVesselChange();

            if (filters != null && filters.Any())
            {
                // An attribute belongs to a menu when its LookupCode equals the enum's description
                // text. Example: a result holding three priority rows and five status rows is
                // split into lists of three and five.
                var priority = filters.Where(x => x.LookupCode.Equals(EnumsHelper.GetDescription(HotelDefectAttribute.Priority).ToString())).ToList();
                if (priority != null && priority.Any())
                {
                    _filterPriorityList = new List<HotelDefectAttributeDetail>(priority);
                }

                var statusList = filters.Where(x => x.LookupCode.Equals(EnumsHelper.GetDescription(HotelDefectAttribute.DefectStatus).ToString())).ToList();
                if (statusList != null && statusList.Any())
                {
                    _filterStatusList = new List<HotelDefectAttributeDetail>();
                    // Completed and Removed statuses are never offered, so the status menu only
                    // lists statuses that are still open.
                    statusList.Where(x => x.HdaId != EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.Completed) && x.HdaId != EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.Removed)).ToList().ForEach(status =>
                    {
                        _filterStatusList.Add(status);
                    });
                }

                _filterDepartmentList = new List<HotelDefectAttributeDetail>()
                    {
                        new HotelDefectAttributeDetail { AttributeName = "Electrical" },
                        new HotelDefectAttributeDetail { AttributeName = "Carpentry" },
                        new HotelDefectAttributeDetail { AttributeName = "Plumbing" },
                        new HotelDefectAttributeDetail { AttributeName = "Ducting" },
                    };
            }

            // Priority is set up before status, matching the order they are added to Filters
            // below.
            SetupPriorityFilter();
            SetupStatusFilter();

            // Only the HOD overview shows the responsibility tree, and it is shown as the first
            // panel entry.
            if (_isHodOverview)
            {
                Filters.Add(DepartmentResponsibilityTree);
            }
            Filters.Add(_priorityList);
            Filters.Add(_statusList);
        }
        
        /// <summary>
        /// The priority menu notifies the owner on any change. Every priority entry starts ticked,
        /// with no reference to the start filter.
        /// </summary>
        private void SetupPriorityFilter()
        {
            _priorityList = new MenuItemMultiSelection(Constant.PriorityFilterName, item =>
            {
                RaiseFilterChange();
            }, CreateAllPriority()) { DisplaySize = DisplaySize.Small, Icon = "FilterGeometry" };

            foreach (var prior in _filterPriorityList ?? new List<HotelDefectAttributeDetail>())
            {
                // Each entry's callback keeps the All entry consistent: ticking the last unticked
                // entry ticks All, and unticking any entry clears the multi-select state.
                _priorityList.Items.Add(new MenuItemCheckbox<HotelDefectAttributeDetail>(prior.AttributeName, null, (item, boolValue) =>
                {
                    if (_priorityList != null)
                    {
                        if (boolValue)
                        {
                            // The check runs after this entry's own state changed, so "none
                            // unticked" means this tick completed the set.
                            if (!_priorityList.Items.Any(x => x.IsChecked == false))
                            {
                                var value = _priorityList.MultiSelectItems.FirstOrDefault();
                                value?.Check();
                            }
                        }
                        else
                        {
                            _priorityList.UnSelectMulti();
                        }
                    }
                })
                { Entity = prior, IsChecked = true });
            }
        }

        /// <summary>
        /// Built like the priority menu, but with an extra Deleted entry and with the initial ticks
        /// taken from the start filter's statuses.
        /// </summary>
        private void SetupStatusFilter()
        {
            _statusList = new MenuItemMultiSelection(Constant.StatusFilterName, item =>
            {
                RaiseFilterChange();
            }, CreateAllStatus(), CreateDeletedStatus()) { DisplaySize = DisplaySize.Small, Icon = "FilterGeometry" };

            if (_filterStatusList != null)
            {
                foreach (var value in _filterStatusList)
                {
                    _statusList.Items.Add(new MenuItemCheckbox<HotelDefectAttributeDetail>(value.AttributeName, null, (item, boolValue) =>
                    {
                        if (_statusList != null)
                        {
                            if (boolValue)
                            {
                                if (!_statusList.Items.Any(x => x.IsChecked == false))
                                {
                                    var selectMulti = _statusList.MultiSelectItems.FirstOrDefault();
                                    selectMulti?.Check();
                                }
                            }
                            else
                            {
                                _statusList.UnSelectMulti();
                            }
                        }
                    })
                    {
                        // No requested statuses means every entry starts ticked. Otherwise only
                        // entries whose HdaId is in the list start ticked.
                        Entity = value,
                        IsChecked = !(_filter == null || (_filter.DefectStatuses == null || !_filter.DefectStatuses.Any())) ? _filter.DefectStatuses.Any(x => x == value.HdaId) : true
                    });
                }
            }

            // The requested statuses are consumed here. Once applied to the menu they are removed
            // from the filter, so they are not applied a second time.
            if (_filter != null && _filter.DefectStatuses != null && _filter.DefectStatuses.Any())
            {
                _filter.DefectStatuses.Clear();
                _filter.DefectStatuses = null;
            }

            // With every entry ticked, the All state is kept. Any partial selection clears the
            // multi-select state instead.
            if (_statusList != null && _statusList.Items != null && _statusList.Items.Any())
            {
                if (_statusList.Items.All(item => item.IsChecked))
                {
                    _statusList.MultiSelectItems.FirstOrDefault(item => item.IsChecked = true);
                }
                else
                {
                    _statusList.UnSelectMulti();
                }
            }
        }

        /// <summary>
        /// Builds an All-style entry for a section menu. Ticking it unticks the other multi-select
        /// entries and ticks exactly the sections in its own list; unticking it unticks every
        /// section.
        /// </summary>
        private MenuItemCheckbox CreateTypeMultiCheckBoxItemSectionFilter(string name, HotelDefectAttributeDetail[] sections)
        {
            return new MenuItemCheckbox<List<HotelDefectAttributeDetail>>(name, null, (menuItem, isChecked) =>
            {
                var items = _sectionList.Items.OfType<MenuItemCheckbox<HotelDefectAttributeDetail>>().ToList();
                // "Others" are the sibling multi-select entries, found by reference equality with
                // the item that fired.
                var others = _sectionList.MultiSelectItems.Where(x => !object.Equals(x, menuItem)).ToList();
                var value = ((MenuItemCheckbox<List<HotelDefectAttributeDetail>>)menuItem).Entity;

                if (isChecked)
                {
                    if (others != null && others.Any())
                    {
                        foreach (var other in others)
                        {
                            other.UnCheck();
                        }
                    }

                    if (value != null && items != null && items.Any())
                    {
                        foreach (var item in items)
                        {
                            // Membership is tested against the entity list captured when the entry
                            // was created. Sections loaded later are unticked by this entry.
                            if (value.Contains(item.Entity))
                            {
                                item.Check();
                            }
                            else
                            {
                                item.UnCheck();
                            }
                        }
                    }
                }
                else
                {
                    if (items != null && items.Any())
                    {
                        foreach (var item in items)
                        {
                            item.UnCheck();
                        }
                    }
                }
            })
            { Entity = sections.ToList() };
        }
        
        /// <summary>
        /// The list is copied at creation time. Because the priority menu is built after the load,
        /// this All entry covers every loaded priority, or none if the load failed.
        /// </summary>
        private MenuItemCheckbox CreateAllPriority()
        {
            var all = CreateTypeMultiCheckBoxItemPriorityFilter(Constant.All, (_filterPriorityList ?? new List<HotelDefectAttributeDetail>()).ToArray());
            all.Check();
            return all;
        }

        /// <summary>
        /// Same behaviour as the section All entry, applied to _priorityList. Ticking it also
        /// unticks any other multi-select entry in that menu.
        /// </summary>
        private MenuItemCheckbox CreateTypeMultiCheckBoxItemPriorityFilter(string name, params HotelDefectAttributeDetail[] priorities)
        {
            return new MenuItemCheckbox<List<HotelDefectAttributeDetail>>(name, null, (menuItem, isChecked) =>
            {
                var items = _priorityList.Items.OfType<MenuItemCheckbox<HotelDefectAttributeDetail>>().ToList();
                var others = _priorityList.MultiSelectItems.Where(x => !object.Equals(x, menuItem)).ToList();
                var value = ((MenuItemCheckbox<List<HotelDefectAttributeDetail>>)menuItem).Entity;

                if (isChecked)
                {
                    if (others != null && others.Any())
                    {
                        foreach (var other in others)
                        {
                            other.UnCheck();
                        }
                    }

                    if (value != null && items != null && items.Any())
                    {
                        foreach (var item in items)
                        {
                            if (value.Contains(item.Entity))
                            {
                                item.Check();
                            }
                            else
                            {
                                item.UnCheck();
                            }
                        }
                    }
                }
                else
                {
                    if (items != null && items.Any())
                    {
                        foreach (var item in items)
                        {
                            item.UnCheck();
                        }
                    }
                }
            })
            { Entity = priorities.ToList() };
        }
        
        /// <summary>
        /// The Deleted entry starts unticked, so deleted defects are excluded until the user asks
        /// for them. It is null when there are no statuses or no filter.
        /// </summary>
        private MenuItemCheckbox CreateDeletedStatus()
        {
            var all = CreateTypeMultiCheckBoxDeletedItemStatusFilter();
            all?.UnCheck();
            return all;
        }

        private MenuItemCheckbox CreateTypeMultiCheckBoxDeletedItemStatusFilter()
        {
            // Requires both a status list and a filter, because the callback writes to _filter.
            if (_filterStatusList != null && _filter != null)
            {
                return new MenuItemCheckbox<List<HotelDefectAttributeDetail>>(Constant.Deleted, null, (menuItem, isChecked) =>
                    {
                        // Only sets HasDeletedDefects. It does not touch the status entries or
                        // notify the owner itself; the menu's own change callback does that.
                        _filter.HasDeletedDefects = isChecked;
                    })
                { Entity = _filterStatusList.ToList() };
            }
            else
                return null;
        }

        /// <summary>
        /// Covers every loaded open status, so ticking All restores the full status list.
        /// </summary>
        private MenuItemCheckbox CreateAllStatus()
        {
            var all = CreateTypeMultiCheckBoxItemStatusFilter(Constant.All, (_filterStatusList ?? new List<HotelDefectAttributeDetail>()).ToArray());
            all.Check();
            return all;
        }
        
        /// <summary>
        /// Same behaviour as the priority All entry, applied to _statusList. Ticking it unticks the
        /// Deleted entry, because Deleted is one of the "others".
        /// </summary>
        private MenuItemCheckbox CreateTypeMultiCheckBoxItemStatusFilter(string name, params HotelDefectAttributeDetail[] statuses)
        {
            return new MenuItemCheckbox<List<HotelDefectAttributeDetail>>(name, null, (menuItem, isChecked) =>
            {
                var items = _statusList.Items.OfType<MenuItemCheckbox<HotelDefectAttributeDetail>>().ToList();
                var others = _statusList.MultiSelectItems.Where(x => !object.Equals(x, menuItem)).ToList();
                var value = ((MenuItemCheckbox<List<HotelDefectAttributeDetail>>)menuItem).Entity;

                if (isChecked)
                {
                    if (others != null && others.Any())
                    {
                        foreach (var other in others)
                        {
                            other.UnCheck();
                        }
                    }

                    if (value != null && items != null && items.Any())
                    {
                        foreach (var item in items)
                        {
                            if (value.Contains(item.Entity))
                            {
                                item.Check();
                            }
                            else
                            {
                                item.UnCheck();
                            }
                        }
                    }
                }
                else
                {
                    if (items != null && items.Any())
                    {
                        foreach (var item in items)
                        {
                            item.UnCheck();
                        }
                    }
                }
            })
            { Entity = statuses.ToList() };
        }

        /// <summary>
        /// Loads the responsible ranks for the selected item's Identifier and rebuilds the
        /// responsibility tree from them. With no item or an empty Identifier it builds an empty
        /// tree with a count of 0.
        /// </summary>
        private async Task SetupResponsibleRanksFilter()
        {
            List<ResponsibleRankDetail> responsibilityRanks = null;
            // Reuses the current token without releasing it, so a newer GetAllFilters cycle can
            // cancel this load as well.
            var token = GetCurrentCancellationToken();

            try
            {
                if (SelectedMenuItem != null && !string.IsNullOrWhiteSpace(SelectedMenuItem.Identifier))
                {
                    responsibilityRanks = await VMService.DataService.VesselHDMService.GetHDMVesselResponsibleRanks(SelectedMenuItem.Identifier, token);
                }
            }
            catch (OperationCanceledException)
            {
                // ignored
            }

            // Example: three ranks returned give TotalResponsibilities = 3. A cancelled or skipped
            // load gives 0.
            _totalResponsibilities = responsibilityRanks != null ? responsibilityRanks.Count : 0;
            RaisePropertyChanged(() => TotalResponsibilities);

            GroupResponsibityByDepartMent(responsibilityRanks);
        }

        /// <summary>
        /// Builds one parent node per distinct department name and one child node per crew member
        /// in it, then replaces the tree's content and selects everything.
        /// </summary>
        private void GroupResponsibityByDepartMent(List<ResponsibleRankDetail> responsibilityRanks)
        {
            List<string> summaries = null;
            var filterItems = new List<TreeViewFilterItem>();

            if (responsibilityRanks != null && responsibilityRanks.Any())
            {
                // Distinct keeps the order in which departments first appear, so the tree follows
                // the service order.
                summaries = responsibilityRanks.Select(x => x.DepartmentName).Distinct().ToList();
            }

            if (summaries != null && summaries.Any())
            {
                foreach (var departmentName in summaries)
                {
                    string DepartmentId = null; string Shortcode = null;
                    var childitems = new List<TreeViewFilterItem>();

                    if (responsibilityRanks.Where(x => x.DepartmentName == departmentName).Any())
                    {
                        // The department id and short code come from the first rank with that
                        // name. Ranks sharing a name but not an id end up under that first id.
                        DepartmentId = responsibilityRanks.Where(x => x.DepartmentName == departmentName).FirstOrDefault().DepartmentId;
                        Shortcode = responsibilityRanks.Where(x => x.DepartmentName == departmentName).FirstOrDefault().DepartmentShortCode;
                        // Child labels read "Last, First". The identifier falls back to CrewIdTp
                        // when CrewId is null.
                        childitems.AddRange(responsibilityRanks.Where(x => x.DepartmentName == departmentName).Select(y => new TreeViewFilterItem(NavigationContext, null, y.CrewLastName + ", " + y.CrewFirstName, (y.CrewId ?? y.CrewIdTp), TreeFilterNodeType.IdentifierNode)).ToList());
                    }

                    // Example: two ranks in department "Deck" with short code "DK" give a node
                    // "Deck (DK)" with two children.
                    filterItems.Add(new TreeViewFilterItem(NavigationContext, childitems, departmentName + " (" + Shortcode + ")", DepartmentId, TreeFilterNodeType.NonIdentifierNode));

                }
            }

            if (DepartmentResponsibilityTree == null)
            {
                DepartmentResponsibilityTree = new PathButtonTreeDropDownFilterViewModel(NavigationContext,
                    "Responsibility", "FilterGeometry", true);
            }

            // Clears the tree before new items are loaded, so nodes from a previous vessel do not
            // remain.
            DepartmentResponsibilityTree.Cleanup();

            DepartmentResponsibilityTree.CreateFilter(filterItems);
            // Tree confirmations update the id list and notify the owner through
            // SetResponsibilityIdList.
            DepartmentResponsibilityTree.ApplyFilterAction += SetResponsibilityIdList;
            DepartmentResponsibilityTree.IsAllSelected = true;
            // All is selected first, so the initial id list holds every loaded id.
            ResponsibilityIdList = DepartmentResponsibilityTree.GetSelectedFilterIds();
        }

        /// <summary>
        /// Called when the tree confirms a selection. It copies the selected ids into
        /// ResponsibilityIdList, then notifies the owner.
        /// </summary>
        public void SetResponsibilityIdList()
        {
            if (DepartmentResponsibilityTree != null)
            {
                ResponsibilityIdList = DepartmentResponsibilityTree.GetSelectedFilterIds();
                var selectedItems = DepartmentResponsibilityTree.GetSelectedFilterItems();
                var selectedTopItems = DepartmentResponsibilityTree.GetSelectedFilterItems(true);
            }

            RaiseFilterChange();
        }

        /// <summary>
        /// Preselects the current user's department when not started from the dashboard. A non-head
        /// user gets only their own rank; a head gets the whole department. If no match is found,
        /// or the start is from the dashboard, every responsibility is selected.
        /// </summary>
        private void SelectDefaultResponsibility()
        {
            if (DepartmentResponsibilityTree == null)
            {
                return;
            }
            bool isSet = false;
            if (_filter != null)
            {
                if (!_filter.IsFromDashBoard)
                {
                    if (DepartmentResponsibilityTree.FilterItemsSource != null &&
                        DepartmentResponsibilityTree.FilterItemsSource.Any())
                    {
                        foreach (var item in DepartmentResponsibilityTree.FilterItemsSource)
                        {
                            // A department matches when its node Identifier equals the user's
                            // department id. The first match ends the search.
                            if (item.Identifier == VMService.ModuleService.VesselUserDetail.DepId)
                            {
                                // For a non-head user, SelectDefaultRank sets the department tick,
                                // then this line clears it so that only the rank stays selected.
                                if (VMService.ModuleService.VesselUserDetail.IsHOD == false)
                                {
                                    SelectDefaultRank(item);
                                    item.IsChecked = false;
                                }
                                else
                                {
                                    item.IsChecked = true;
                                }

                                isSet = true;
                                break;
                            }
                        }
                    }
                }
            }

            DepartmentResponsibilityTree.IsAllSelected = !isSet;
        }

        /// <summary>
        /// Ticks the child whose Identifier equals the user's rank id and expands the department.
        /// If no rank matches, the whole department is ticked instead.
        /// </summary>
        private void SelectDefaultRank(TreeViewFilterItem department)
        {
            bool isSet = false;
            foreach (var rank in department.ChildItems)
            {
                if (rank.Identifier == VMService.ModuleService.VesselUserDetail.RankId)
                {
                    rank.IsChecked = true;
                    isSet = true;
                    break;
                }
            }

            department.IsChecked = !isSet;
            department.IsExpanded = true;
        }
        
        /// <summary>
        /// Only the HOD overview reloads ranks. The load is started without awaiting, so callers go
        /// on to notify the owner before the tree is rebuilt.
        /// </summary>
        private void RaiseVesselChange()
        {
            if (_isHodOverview)
            {
                Task RunAsync() => SetupResponsibleRanksFilter();

               _ = RunAsync();
            }
        }
        
        /// <summary>
        /// Applies a preset for a statistics tile identified by its key value. Each preset starts
        /// from ResetAllFilter, sets every toggle, selects Show All and clears the responsibility
        /// ids, then notifies the owner once at the end.
        /// </summary>
        private void StatisticsCountHit(string Id)
        {
            if (!string.IsNullOrWhiteSpace(Id))
            {
                // Overdue tile: every flag toggle off except the "mine" pair, technical defects
                // marked as required, Show All on and no date range.
                if (Id.Equals(EnumsHelper.GetKeyValue(HotelDefectStatistics.TotalOverDue)))
                {
                    ResetAllFilter();

                    _showAllDefects.IsChecked = false;
                    _showDue.IsChecked = Filter.ShowDue = false;
                    _showOverdue.IsChecked = Filter.ShowOverdue = false;
                    _critical.IsChecked = Filter.IsCritical = false;
                    _temporaryFix.IsChecked = Filter.IsTemporaryFix = false;
                    // The "mine" toggles are on only outside the HOD overview and in vessel view.
                    // Example: in the HOD overview the expression is false, so both are off.
                    _reportedByMe.IsChecked = Filter.ReportedByMe = !_isHodOverview && IsVesselView;
                    _assignedToMe.IsChecked = Filter.AssignedToMe = !_isHodOverview && IsVesselView;
                    _unassigned.IsChecked = Filter.Unassigned = false;
                    _showTechnicalDefect.IsChecked = Filter.ShowTechnicalDefect = false;
                    Filter.ShowRequireTechnicalDefect = true;
                    _showAllDefects.IsChecked = Filter.ShowAllDefects = true;
                    _responsibilityIdList = null;
                    Filter.SetDates(null,null);
                }
                // Active tile: like the overdue preset, but the status menu is narrowed to the
                // Outstanding status alone.
                if (Id.Equals(EnumsHelper.GetKeyValue(HotelDefectStatistics.TotalActive)))
                {
                    ResetAllFilter();

                    _showAllDefects.IsChecked = false;
                    _showDue.IsChecked = Filter.ShowDue = false;
                    _showOverdue.IsChecked = Filter.ShowOverdue = false;
                    _critical.IsChecked = Filter.IsCritical = false;
                    _temporaryFix.IsChecked = Filter.IsTemporaryFix = false;
                    _reportedByMe.IsChecked = Filter.ReportedByMe = !_isHodOverview && IsVesselView;
                    _assignedToMe.IsChecked = Filter.AssignedToMe = !_isHodOverview  && IsVesselView;
                    _unassigned.IsChecked = Filter.Unassigned = false;
                    _showTechnicalDefect.IsChecked = Filter.ShowTechnicalDefect = false;

                    // Clearing the All state first stops the per-entry ticks below from being
                    // treated as "everything selected".
                    _statusList.UnSelectMulti();
                    if (_statusList != null && _statusList.Items != null && _statusList.Items.Any())
                    {
                        foreach (var item in _statusList.Items)
                        {
                            var check = item as MenuItemCheckbox<HotelDefectAttributeDetail>;
                            // Every status entry is assumed to be a typed checkbox whose Entity is
                            // set, which holds for entries built by SetupStatusFilter.
                            if (check.Entity.HdaId == EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.Outstanding))
                            {
                                item.Check();
                            }
                            else
                            {
                                item.UnCheck();
                            }
                        }
                    }

                    _showAllDefects.IsChecked = Filter.ShowAllDefects = true;
                    _responsibilityIdList = null;
                    Filter.SetDates(null,null);
                }
                
                // Long-repair tile: Overdue on, then OnToggleChanged sees Show All on, switches it
                // off and restores the saved dates. The final state is Overdue within the saved
                // range, and the owner is notified twice.
                if (Id.Equals(EnumsHelper.GetKeyValue(HotelDefectStatistics.TotalRequiringLongRepair)))
                {
                    ResetAllFilter();

                    _showAllDefects.IsChecked = false;
                    _showDue.IsChecked = Filter.ShowDue = false;
                    _showOverdue.IsChecked = Filter.ShowOverdue = true;
                    _critical.IsChecked = Filter.IsCritical = false;
                    _critical.IsChecked = Filter.IsCritical = false;
                    _temporaryFix.IsChecked = Filter.IsTemporaryFix = false;
                    _reportedByMe.IsChecked = Filter.ReportedByMe = !_isHodOverview && IsVesselView;
                    _assignedToMe.IsChecked = Filter.AssignedToMe = !_isHodOverview && IsVesselView;
                    _unassigned.IsChecked = Filter.Unassigned = false;
                    _showTechnicalDefect.IsChecked = Filter.ShowTechnicalDefect = false;
                    
                    _showAllDefects.IsChecked = Filter.ShowAllDefects = true;
                    _responsibilityIdList = null;
                    OnToggleChanged(true);
                }
                // Critical tile: same sequence as long repair, but with Critical as the only flag
                // on.
                if (Id.Equals(EnumsHelper.GetKeyValue(HotelDefectStatistics.TotalCritical)))
                {
                    ResetAllFilter();

                    _showAllDefects.IsChecked = false;
                    _showDue.IsChecked = Filter.ShowDue = false;
                    _showOverdue.IsChecked = Filter.ShowOverdue = false;
                    _critical.IsChecked = Filter.IsCritical = true;
                    _temporaryFix.IsChecked = Filter.IsTemporaryFix = false;
                    _reportedByMe.IsChecked = Filter.ReportedByMe = !_isHodOverview && IsVesselView;
                    _assignedToMe.IsChecked = Filter.AssignedToMe = !_isHodOverview && IsVesselView;
                    _unassigned.IsChecked = Filter.Unassigned = false;
                    _showTechnicalDefect.IsChecked = Filter.ShowTechnicalDefect = false;
                    
                    _showAllDefects.IsChecked = Filter.ShowAllDefects = true;
                    _responsibilityIdList = null;
                    OnToggleChanged(true);
                }
                // Template-log tile: all flags off except the "mine" pair, Show All on. The date
                // range is left as it was.
                if (Id.Equals(EnumsHelper.GetKeyValue(HotelDefectStatistics.TotalTemplateLog)))
                {
                    ResetAllFilter();

                    _showAllDefects.IsChecked = true;
                    _showDue.IsChecked = Filter.ShowDue = false;
                    _showOverdue.IsChecked = Filter.ShowOverdue = false;
                    _critical.IsChecked = Filter.IsCritical = false;
                    _temporaryFix.IsChecked = Filter.IsTemporaryFix = false;
                    _reportedByMe.IsChecked = Filter.ReportedByMe = !_isHodOverview && IsVesselView;
                    _assignedToMe.IsChecked = Filter.AssignedToMe = !_isHodOverview && IsVesselView;
                    _unassigned.IsChecked = Filter.Unassigned = false;
                    _showTechnicalDefect.IsChecked = Filter.ShowTechnicalDefect = false;
                    
                    _showAllDefects.IsChecked = Filter.ShowAllDefects = true;
                    _responsibilityIdList = null;
                }
                // Runs for any non-blank id, including one that matched no tile.
                RaiseFilterChange();
            }
        }

        /// <summary>
        /// The base class's notification is replaced entirely by the owner's callback.
        /// </summary>
        protected override void RaiseFilterChange()
        {
            ApplyFilterAction?.Invoke();
        }

        /// <summary>
        /// Tears down every menu, toggle and tree, drops event links and the owner callback, then
        /// releases the shared filter. After this, any later callback that reaches Filter sees
        /// null.
        /// </summary>
        public override void Cleanup()
        {
            if (_showAllFilter != null)
            {
                _showAllFilter.Cleanup();
                _showAllFilter = null;
            }

            if (_showAllDefects != null)
            {
                _showAllDefects.Cleanup();
                _showAllDefects = null;
            }

            // Cleared early, so changes raised while the items below are torn down do not reach
            // the owner.
            if (ApplyFilterAction != null)
            {
                ApplyFilterAction = null;
            }

            if (_vesselLookup != null)
            {
                _vessels.Initialised -= VesselTreeInitialised;   
                _vesselLookup.Cleanup();
                _vesselLookup = null;
            }

            if (_vessels != null)
            {
                _vessels.Cleanup();
                _vessels = null;
            }

            if (_filter != null)
            {
                _filter.Cleanup();
                _filter = null;
            }
            
            if (_priorityList != null)
            {
                _priorityList.Cleanup();
                _priorityList = null;
            }

            if (_statusList != null)
            {
                _statusList.Cleanup();
                _statusList = null;
            }

            if (_filters != null)
            {
                _filters.Cleanup();
                _filters = null;
            }

            if (_sectionList != null)
            {
                _sectionList.Cleanup();
                _sectionList = null;
            }

            if (_filterTypeList != null)
            {
                _filterTypeList.Clear();
                _filterTypeList = null;
            }

            if (_filterStatusList != null)
            {
                _filterStatusList.Clear();
                _filterStatusList = null;
            }

            if (_filterPriorityList != null)
            {
                _filterPriorityList.Clear();
                _filterPriorityList = null;
            }

            if (_showDue != null)
            {
                _showDue.Cleanup();
                _showDue = null;
            }

            if (_showOverdue != null)
            {
                _showOverdue.Cleanup();
                _showOverdue = null;
            }

            if (_additionalFilters != null)
            {
                _additionalFilters.Cleanup();
                _additionalFilters = null;
            }

            if (_temporaryFix != null)
            {
                _temporaryFix.Cleanup();
                _temporaryFix = null;
            }

            if (_criticalHistory != null)
            {
                _criticalHistory.Cleanup();
                _criticalHistory = null;
            }

            if (_assignedToMe != null)
            {
                _assignedToMe.Cleanup();
                _assignedToMe = null;
            }

            if (_reportedByMe != null)
            {
                _reportedByMe.Cleanup();
                _reportedByMe = null;
            }

            if (_unassigned != null)
            {
                _unassigned.Cleanup();
                _unassigned = null;
            }

            // The tree is cleaned before its handler is removed, and the property setter then
            // raises a change for null.
            if (DepartmentResponsibilityTree != null)
            {
                DepartmentResponsibilityTree.Cleanup();
                DepartmentResponsibilityTree.ApplyFilterAction -= SetResponsibilityIdList;
                DepartmentResponsibilityTree = null;
            }

            if (_showTechnicalDefect != null)
            {
                _showTechnicalDefect.Cleanup();
                _showTechnicalDefect = null;
            }

            _showDateFilterCommand = null;
            _statisticsCountHitCommand = null;

            // Runs last, after this class has released its own items.
            base.Cleanup();
        }
    }
}
