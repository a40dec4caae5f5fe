/*
 * Builds the defect manager's side filter panel and keeps it in step with one shared
 * DefectManagerStartParameter. The panel has a vessel selector, a vessel lookup, a group of flag
 * toggles and a "Show All Defects" toggle. The vessel selector is either a daughter-craft tree or
 * a vessel/fleet tree. Each toggle callback writes its flag onto the filter, calls
 * ToggleShowAllDefects and then RaiseFilterChange, which passes that same filter instance to
 * ApplyFilterAction. The filter's own RaiseFilterChanged event goes through the same path. The
 * fleet tree is initialised only when the vessel panel is opened, and the Defect and Guarantee
 * Claim toggles exclude each other.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.VesselOperationalIndex;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.DefectManager.ViewModel
{
    public partial class DefectManagerSideFilterViewModel : BaseFilterViewModel
    {
        /// <summary>
        /// Set by the owner of this panel; RaiseFilterChange hands it the shared filter, and while
        /// it is null, filter changes reach no one.
        /// </summary>
        public Action<DefectManagerStartParameter> ApplyFilterAction;
        public Action OnVoiFiltersSet;
        private DefectReportFilterItem _selectedReportedDate;

        public CommonVesselLookupControlViewModel VesselLookup
        {
            get => _vesselLookup;
            set => Set(() => VesselLookup, ref _vesselLookup, value);
        }

        /// <summary>
        /// Null when the constructor builds the daughter-craft tree instead of the vessel/fleet
        /// tree, so callers must null-check.
        /// </summary>
        public VesselFilters Vessels => _vessels;
        public DefectManagerStartParameter Filter => _filter;

        private MenuItemMultiSelection _priorityList;

        public bool IsVesselsOpen
        {
            get => _isVesselsOpen;
            set
            {
                // Set returns true only when the value really changes, so opening or closing the
                // panel runs OnIsVesselsOpenChanged once, not on every repeated assignment.
                if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value))
                    OnIsVesselsOpenChanged();
            }
        }

        public SpecialisedObservableCollection<object> Filters => _filters;
        public MenuItemGroup AdditionalFilters => _additionalFilters;

        public MenuItemGroup ShowAllFilter => _showAllFilter;

        public List<DefectReportFilterItem> ReportedDateList
        {
            get => _reportedDateList;
            set => Set(() => ReportedDateList, ref _reportedDateList, value);
        }

        public string ReportInDaysLabel
        {
            get => _reportInDaysLabel;
            set => Set(() => ReportInDaysLabel, ref _reportInDaysLabel, value);
        }

        public DaughterCraftTreeViewModel DaughterTree
        {
            get => _daughterTree;
            set => Set(() => DaughterTree, ref _daughterTree, value);
        }

        /// <summary>
        /// Each command is created on first access and cached in its backing field, so bindings
        /// always get the same instance.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand ShowDateFilterCommand =>
            _showDateFilterCommand ?? (_showDateFilterCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ShowDateFilter));

        public RelayCommand<string> StatisticsCountHitCommand =>
            _statisticsCountHitCommand ?? (_statisticsCountHitCommand = new RelayCommand<string>(StatisticsCountHit));

        public RelayCommand<DefectReportFilterItem> ReportedDateListCommand =>
            _reportedDateListCommand ?? (_reportedDateListCommand = new RelayCommand<DefectReportFilterItem>(FilterListWithReportedDate));

        private MenuItemMultiSelection _statusList;
        private MenuItemMultiSelection _typeList;
        private MenuItemMultiSelection _categoryList;
        private MenuItemMultiSelection _systemAreaList;
        private MenuItemMultiSelection _voiRatingList;

        private List<DefectWorkOrderAttribute> _filterTypeList = new List<DefectWorkOrderAttribute>();
        private List<DefectWorkOrderAttribute> _filterStatusList = new List<DefectWorkOrderAttribute>();
        private List<DefectWorkOrderAttribute> _filterCategoryList = new List<DefectWorkOrderAttribute>();
        private List<DefectWorkOrderAttribute> _filterPriorityList = new List<DefectWorkOrderAttribute>();
        private List<VoiRatingResponse> _filterVOIList;
        
        private MenuItemToggleButton _showDue;
        private MenuItemToggleButton _showOverdue;
        private MenuItemToggleButton _addeddInDamageForm;
        private MenuItemToggleButton _isCritical;
        private MenuItemToggleButton _isGuaranteeClaim;
        private MenuItemToggleButton _isDefect;
        private MenuItemToggleButton _isOffHire;
        private MenuItemToggleButton _isShowOpenCoc;
        private MenuItemToggleButton _isShowApprovedCoc;
        private MenuItemToggleButton _isShowRescheduledDefects;

        private string _damageFormLabel;
        private List<Lookup> _systemAreaDetail;
        private MenuItemToggleButton _showAllDefects;

        /// <summary>
        /// Hold the start and end dates taken off the filter in the constructor when Show All
        /// Defects is on, so they are not lost while the filter carries no date range.
        /// </summary>
        private DateTime _tempStartDate;
        private DateTime _tempEndDate;
        private GalaSoft.MvvmLight.Command.RelayCommand _showDateFilterCommand;
        private RelayCommand<string> _statisticsCountHitCommand;
        private RelayCommand<DefectReportFilterItem> _reportedDateListCommand;
        private CommonVesselLookupControlViewModel _vesselLookup;
        private VesselFilters _vessels;
        private DefectManagerStartParameter _filter;

        private bool _isVesselsOpen;
        private SpecialisedObservableCollection<object> _filters;
        private MenuItemGroup _additionalFilters;
        private MenuItemGroup _showAllFilter;
        private List<DefectReportFilterItem> _reportedDateList;
        private string _reportInDaysLabel;
        private DaughterCraftTreeViewModel _daughterTree;

        /// <summary>
        /// The order matters: dates are stashed before the filter event is wired, the vessel
        /// selector is chosen next, and the defect filters are built last because the toggles read
        /// their initial state from _filter.
        /// </summary>
        public DefectManagerSideFilterViewModel(DefectManagerStartParameter filter, INavigationContext context) : base(context)
        {
            _filter = filter;

            if (_filter is not null)
            {
                if (_filter.ShowAllDefects)
                {
                    // A missing date falls back to default(DateTime) before both dates are cleared
                    // on the filter. For example, StartDate null and EndDate set gives
                    // _tempStartDate = DateTime.MinValue and keeps the real end date.
                    _tempStartDate = _filter.StartDate ?? new DateTime();
                    _tempEndDate = _filter.EndDate ?? new DateTime();
                    _filter.SetDates(null, null);
                }

                // Changes raised from the parameter object itself are routed into the same
                // RaiseFilterChange path as the toggles.
                _filter.RaiseFilterChanged += RaiseFilterChange;
            }

            // Uses a null-conditional access because the constructor accepts a null filter; the
            // label then stays null and the damage-form toggle falls back to its default caption.
            _damageFormLabel = filter?.DamageFormLabel;

            // The daughter-craft tree needs _filter.VesselId and IsFromDashboard, so it is built
            // only when a filter exists. A vessel view with a null filter falls through to the
            // vessel/fleet tree.
            if (IsVesselView && IsDaughterCraftApplicable && _filter is not null)
            {
                DaughterTree = new DaughterCraftTreeViewModel(NavigationContext,
                    OnSelectedCraftChanged);
                DaughterTree.SetSelectedVesselId(_filter.IsFromDashboard, _filter.VesselId);
                DaughterTree.Initialise();
            }
            else
            {
                _vessels = new VesselFilters(null, true,
                    UserMenuItemType.VesselDefinition, UserMenuItemType.Fleet);
                // These handlers are wired now, but the tree is not initialised until
                // OnIsVesselsOpenChanged runs, so Initialised fires only after the panel is first
                // opened.
                _vessels.Initialised += VesselTreeInitialised;
                _vessels.IsVesselWithoutCoyRequired = 1;
                _vessels.ValueChanged += VesselsOnValueChanged;
            }

            VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, true);

          // The returned task is not awaited. Everything up to the await on SetupFilters runs
          // synchronously, so the toggle groups exist when the constructor returns, but
          // SetupFilters may still be running.
          InitialiseDefectFilters();
        }

        /// <summary>
        /// Parameterless constructor for the designer; it does nothing outside design mode and
        /// otherwise fills the lookup and vessel tree with sample data.
        /// </summary>
        public DefectManagerSideFilterViewModel() : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                _vessels = new VesselFilters(null, true, UserMenuItemType.VesselDefinition);
                VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, null, true);

                VesselLookup.SelectedItem = new BaseScrollItem<VesselLookupWrapper>()
                {
                    Entity = new VesselLookupWrapper(new ManagementVesselDetail()
                    {
                        VesselId = "VSL0001",
                        VesselName = "Example Vessel",
                        AccountingCompanyId = "1000"
                    })
                };

                _vessels.Initialise();
            }
        }

        protected override void RaiseFilterChange()
        {
            // Passes the live filter object, not a copy, so the receiver sees every flag set so
            // far.
            if (ApplyFilterAction is not null)
                ApplyFilterAction(_filter);
        }

        private void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {
            // The task is discarded because event handlers cannot be awaited; the async method
            // manages the busy indicator itself.
            _ = VesselTreeInitialisedAsync();
        }

        private async Task VesselTreeInitialisedAsync()
        {
            // Paired with RemoveIsBusy in the finally block, so the busy indicator is cleared even
            // if either tree call throws.
            AddIsBusy();

            try
            {
                // The office node is replaced before the additional nodes are fetched and added,
                // so the later call works on the adjusted tree.
                SharedFunctions.ReplaceOfficeNodeAddTechnicalOfficeNode(
                    NavigationContext, _vessels);

                await SharedFunctions.GetAdditionalVesselTreeNode(
                    NavigationContext, _vessels);
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void OnIsVesselsOpenChanged()
        {
            // Covers the case where the constructor skipped the daughter tree, for example because
            // the filter was null, by creating it on first open. Here it is built without a
            // selected vessel id.
            if (IsVesselView && IsDaughterCraftApplicable && DaughterTree is null)
            {
                DaughterTree = new DaughterCraftTreeViewModel(NavigationContext, OnSelectedCraftChanged);
                DaughterTree.Initialise();
            }
            else if (_vessels is not null && !_vessels.IsInitialised && !IsVesselView)
            {
                // Initialises the fleet tree only once; the IsInitialised check stops later
                // openings from reloading it.
                _vessels.Initialise();
            }
        }

        private void VesselsOnValueChanged(object sender, EventArgs<IFilterItem> eventArgs)
        {
            // Only a node of type Vessel changes the filter; selecting a fleet or other grouping
            // node does nothing.
            if (Vessels?.SelectedItem?.Entity is not null && Vessels.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.Vessel)
            {
                _filter.MenuItem = Vessels.SelectedItem.Entity;
                // Other filters are reset before the change is raised, so the consumer receives
                // the new vessel with cleared filters in one call.
                ResetAllFilter();
                RaiseFilterChange();
            }
        }

        private async Task InitialiseDefectFilters()
        {
            _additionalFilters = new MenuItemGroup("Other Filters");

            // Every toggle follows the same pattern: its initial state comes from the matching
            // filter flag, or false when there is no filter, and its callback writes the flag back
            // through Filter.
            _showDue = new MenuItemToggleButton(Constant.ShowDue, Constant.DueGeometry, (menuItem, isChecked) =>
            {
                Filter.ShowDue = isChecked;
                ToggleShowAllDefects(isChecked);
                RaiseFilterChange();
            })
            {
                IsChecked = _filter?.ShowDue ?? false
            };

            _showOverdue = new MenuItemToggleButton(Constant.ShowOverdue, Constant.OverdueGeometry, (menuItem, isChecked) =>
            {
                Filter.ShowOverdue = isChecked;
                ToggleShowAllDefects(isChecked);
                RaiseFilterChange();
            })
            {
                IsChecked = _filter?.ShowOverdue ?? false
            };

            // When the damage form label is null, empty or whitespace, the caption falls back to
            // Constant.Tec01.
            _addeddInDamageForm = new MenuItemToggleButton(
                string.IsNullOrWhiteSpace(_damageFormLabel) ? Constant.Tec01 : _damageFormLabel,
                "ExternalContractorRequiredGeometry",
                (menuItem, isChecked) =>
                {
                    Filter.AddeddInDamageForm = isChecked;
                    ToggleShowAllDefects(isChecked);
                    RaiseFilterChange();
                })
            {
                IsChecked = _filter?.AddeddInDamageForm ?? false
            };

            _isCritical = new MenuItemToggleButton(Constant.Critical, Constant.HazOcsGeometry, (menuItem, isChecked) =>
            {
                Filter.IsCritical = isChecked;
                ToggleShowAllDefects(isChecked);
                RaiseFilterChange();
            })
            {
                IsChecked = _filter?.IsCritical ?? false
            };
            
            _isDefect = new MenuItemToggleButton("Defect", "DefectVesselGeometry", (menuItem, isChecked) =>
            {
                Filter.IsDefect = isChecked;
                ToggleShowAllDefects(isChecked);
                // Checking Defect then clears Guarantee Claim in both the filter and its button
                // before the change is raised, so the consumer never sees both set.
                UncheckGuaranteeClaimFilter();
                RaiseFilterChange();
            })
            {
                IsChecked = _filter?.IsDefect ?? false
            };

            _isGuaranteeClaim = new MenuItemToggleButton("Guarantee Claim", "GuaranteeClaimGeometry", (menuItem, isChecked) =>
            {
                Filter.IsGuaranteeClaim = isChecked;
                ToggleShowAllDefects(isChecked);
                UncheckDefectFilter();
                RaiseFilterChange();
            })
            {
                IsChecked = _filter?.IsGuaranteeClaim ?? false
            };

            _isOffHire = new MenuItemToggleButton("Off Hire", "VesselPerformanceGeometry", (menuItem, isChecked) =>
            {
                Filter.IsOffHire = isChecked;
                ToggleShowAllDefects(isChecked);
                RaiseFilterChange();
            })
            {
                IsChecked = _filter?.IsOffHire ?? false
            };

            _isShowOpenCoc = new MenuItemToggleButton("Awaiting COC Approval", Constant.ReopenWorkOrderGeometry, (menuItem, isChecked) =>
            {
                Filter.IsShowOpenCoc = isChecked;
                ToggleShowAllDefects(isChecked);
                RaiseFilterChange();
            })
            {
                IsChecked = _filter?.IsShowOpenCoc ?? false
            };

            _isShowApprovedCoc = new MenuItemToggleButton("Approved COC", Constant.CompleteWorkOrderGeometry, (menuItem, isChecked) =>
            {
                Filter.IsShowApprovedCoc = isChecked;
                ToggleShowAllDefects(isChecked);
                RaiseFilterChange();
            })
            {
                IsChecked = _filter?.IsShowApprovedCoc ?? false
            };

            _isShowRescheduledDefects = new MenuItemToggleButton("Show Rescheduled Defects", Constant.RescheduleWorkOrderGeometry, (menuItem, isChecked) =>
            {
                Filter.IsShowRescheduled = isChecked;
                // The status filter is adjusted for rescheduling before ToggleShowAllDefects and
                // before the change is raised, so the raised filter already holds that status.
                SetStatusFilterForReschedule();
                ToggleShowAllDefects(isChecked);
                RaiseFilterChange();
            })
            {
                IsChecked = _filter?.IsShowRescheduled ?? false
            };

            // Items appear in the order they are added, not the order they were created; Approved
            // COC comes before Guarantee Claim and Awaiting COC Approval.
            _additionalFilters.Items.Add(_showDue);
            _additionalFilters.Items.Add(_showOverdue);
            _additionalFilters.Items.Add(_addeddInDamageForm);
            _additionalFilters.Items.Add(_isCritical);
            _additionalFilters.Items.Add(_isDefect);
            _additionalFilters.Items.Add(_isShowApprovedCoc);
            _additionalFilters.Items.Add(_isGuaranteeClaim);
            _additionalFilters.Items.Add(_isShowOpenCoc);
            _additionalFilters.Items.Add(_isOffHire);
            _additionalFilters.Items.Add(_isShowRescheduledDefects);

            // Reported dates, the days label and the stashed temporary dates are set up before the
            // Show All toggle is built.
            InitialiseReportedDateFilter();
            SetReportInDaysLabel();
            AssignTempDates();

            // A separate untitled group holds only the Show All toggle, so it can be shown apart
            // from the "Other Filters" group.
            _showAllFilter = new MenuItemGroup("");

            _showAllDefects = new MenuItemToggleButton("Show All Defects", "ShowAllSTGeometry", (o, isChecked) =>
            {
                // Unlike the other toggles, this one does not set a flag or raise the change
                // itself; ShowAllFilterAction handles both.
                ShowAllFilterAction(isChecked);
            })
            {
                IsChecked = _filter?.ShowAllDefects ?? false,
                DisplaySize = DisplaySize.Medium
            };
            _showAllFilter?.Items?.Add(_showAllDefects);
            // This is the first point where the method can yield, so the code above always runs
            // before the constructor returns.
            await SetupFilters();
        }

        /// <summary>
        /// Runs after Guarantee Claim is toggled. If it is now on, Defect is forced off. For
        /// example, Defect checked and then Guarantee Claim checked leaves IsGuaranteeClaim true
        /// and IsDefect false. Unchecking Guarantee Claim leaves Defect as it was.
        /// </summary>
        private void UncheckDefectFilter()
        {
            if (Filter.IsGuaranteeClaim)
            {
                Filter.IsDefect = false;
                // The button may not exist yet, so only the filter flag is changed in that case.
                if (_isDefect is not null)
                    _isDefect.IsChecked = false;
            }
        }

        /// <summary>
        /// The mirror of UncheckDefectFilter: Guarantee Claim is cleared only when Defect is
        /// currently on.
        /// </summary>
        private void UncheckGuaranteeClaimFilter()
        {
            if (Filter.IsDefect)
            {
                Filter.IsGuaranteeClaim = false;
                if (_isGuaranteeClaim is not null)
                    _isGuaranteeClaim.IsChecked = false;
            }
        }
    }
}
