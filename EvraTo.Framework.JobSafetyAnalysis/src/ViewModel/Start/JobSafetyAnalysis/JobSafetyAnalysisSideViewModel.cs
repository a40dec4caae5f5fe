/*
 * Keeps the side filter panel for a job safety analysis list and tells its owner, through
 * ApplyFilterAction, whenever the chosen filters change. Picking a vessel, either in the vessel
 * tree (Vessels) or in the vessel lookup, sets _vesselId and rebuilds two groups: RiskFilter, a
 * single-choice risk assessment group, and Filter, which holds status, system-area and risk-factor
 * multi-selections plus two toggles. An optional start parameter seeds the dates, the checked
 * statuses, the toggles and the risk choice, and the toggle and date handlers write their state
 * back into it. Initialise must create both menu groups before any build runs. CreateFilters
 * awaits a service call and uses a build counter so that only the newest build adds its menus.
 */
namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.DataAttributes;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.Events;
    using EvraTo.Framework.Common.Module.Model;
    using EvraTo.Framework.Common.Module.ViewModel;
    using EvraTo.Framework.Common.Module.ViewModel.Filters;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.Services.Default;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.ViewModel.Menu;
    using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data;

    /// <summary>
    /// JobSafetyAnalysis Master Filter ViewModel
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseFilterViewModel" />
    public class JobSafetyAnalysisSideViewModel : BaseFilterViewModel
    {
        /// <summary>
        /// The apply filter action
        /// </summary>
        public Action ApplyFilterAction;

        /// <summary>
        /// The vessel id
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// The start parameter
        /// </summary>
        private JobSafetyAnalysisStartParameter _startParameter;

        /// <summary>
        /// The job type
        /// </summary>
        private List<Lookup> _jobType;

        /// <summary>
        /// The job type list
        /// </summary>
        private MenuItemMultiSelection _jobTypeList;

        /// <summary>
        /// The job status
        /// </summary>
        private List<Lookup> _jobStatus;

        /// <summary>
        /// The job status list
        /// </summary>
        private MenuItemMultiSelection _jobStatusList;

        /// <summary>
        /// The closure for overdue
        /// </summary>
        private MenuItemToggleButton _closureForOverdue;

        /// <summary>
        /// The reduced risk
        /// </summary>
        private MenuItemToggleButton _reducedRisk;

        /// <summary>
        /// The risk factor
        /// </summary>
        private List<Lookup> _riskFactors;

        /// <summary>
        /// The risk factor list
        /// </summary>
        private MenuItemMultiSelection _riskFactorList;

        /// <summary>
        /// The selected menu item
        /// </summary>
        private UserMenuItem _selectedMenuItem;

        /// <summary>
        /// The parent menu item
        /// </summary>
        private UserMenuItem _parentMenuItem;

        /// <summary>
        /// The is quick search
        /// </summary>
        private bool _isQuickSearch;

        /// <summary>
        /// The vessels
        /// </summary>
        private VesselFilters _vessels;

        /// <summary>
        /// The vessel lookup
        /// </summary>
        private CommonVesselLookupControlViewModel _vesselLookup;

        /// <summary>
        /// The is vessels open
        /// </summary>
        private bool _isVesselsOpen;

        /// <summary>
        /// The is clear visible
        /// </summary>
        private bool _isClearVisible;

        /// <summary>
        /// The filter
        /// </summary>
        private MenuItemGroup _filter;

        /// <summary>
        /// The risk filter
        /// </summary>
        private MenuItemGroup _riskFilter;

        /// <summary>
        /// The risk assesment type
        /// </summary>
        private RiskAssessment _riskAssesmentType;

        /// <summary>
        /// The from date
        /// </summary>
        private DateTime? _fromDate;

        /// <summary>
        /// The to date
        /// </summary>
        private DateTime? _toDate;

        /// <summary>
        /// The number of the latest filter build
        /// </summary>
        private int _filterBuildVersion;

        /// <summary>
        /// Gets or sets the selected menu item.
        /// </summary>
        /// <value>
        /// The selected menu item.
        /// </value>
        public UserMenuItem SelectedMenuItem
        {
            get
            {
                return this._selectedMenuItem;
            }

            set
            {
                // Set stores the value and raises PropertyChanged only when the value differs. It
                // returns whether anything changed, which other setters below use to run follow-up
                // logic.
                this.Set(() => this.SelectedMenuItem, ref this._selectedMenuItem, value);
            }
        }

        /// <summary>
        /// Gets or sets the parent menu item.
        /// </summary>
        /// <value>
        /// The parent menu item.
        /// </value>
        public UserMenuItem ParentMenuItem
        {
            get
            {
                return this._parentMenuItem;
            }

            set
            {
                // Holds the tree node's parent only when that parent is a Fleet node.
                // SetParentMenuItem sets it to null in every other case, and the vessel lookup
                // path never updates it.
                this.Set(() => this.ParentMenuItem, ref this._parentMenuItem, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is quick search.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is quick search; otherwise, <c>false</c>.
        /// </value>
        public bool IsQuickSearch
        {
            get
            {
                return this._isQuickSearch;
            }

            set
            {
                // True after OnSearch and false after ClearSearch. Choosing a vessel also clears
                // SearchText but does not reset this flag.
                this.Set(() => this.IsQuickSearch, ref this._isQuickSearch, value);
            }
        }

        /// <summary>
        /// Gets or sets the vessels.
        /// </summary>
        /// <value>
        /// The vessels.
        /// </value>
        public VesselFilters Vessels
        {
            get
            {
                return this._vessels;
            }

            set
            {
                // Initialise replaces this instance, and ValueChanged and Initialised handlers are
                // attached to each new one. Cleanup sets it back to null.
                this.Set(() => this.Vessels, ref this._vessels, value);
            }
        }

        /// <summary>
        /// Gets or sets the vessel lookup.
        /// </summary>
        /// <value>
        /// The vessel lookup.
        /// </value>
        public CommonVesselLookupControlViewModel VesselLookup
        {
            get
            {
                return this._vesselLookup;
            }

            set
            {
                // Initialise recreates this lookup with VesselLookup_SelectedItemChanged as its
                // selection callback.
                this.Set(() => this.VesselLookup, ref this._vesselLookup, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is vessels open.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is vessels open; otherwise, <c>false</c>.
        /// </value>
        public bool IsVesselsOpen
        {
            get
            {
                return this._isVesselsOpen;
            }

            set
            {
                // The follow-up runs only on a real change, so setting the same value twice does
                // nothing more.
                if (this.Set(() => this.IsVesselsOpen, ref this._isVesselsOpen, value))
                {
                    // Opening or closing the vessel panel initialises the tree the first time it
                    // is needed.
                    this.OnIsVesselsOpenChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is clear visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is clear visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsClearVisible
        {
            get
            {
                return this._isClearVisible;
            }

            set
            {
                // Shown after a quick search and hidden again by ClearSearch.
                this.Set(() => this.IsClearVisible, ref this._isClearVisible, value);
            }
        }

        /// <summary>
        /// Gets the filter.
        /// </summary>
        /// <value>
        /// The filter.
        /// </value>
        public MenuItemGroup Filter
        {
            get
            {
                // Created empty in Initialise and filled by CreateFilters. It stays null when the
                // instance is built by a constructor that does not call Initialise.
                return this._filter;
            }
        }

        /// <summary>
        /// Gets the risk filter.
        /// </summary>
        /// <value>
        /// The risk filter.
        /// </value>
        public MenuItemGroup RiskFilter
        {
            get
            {
                // Created empty in Initialise and filled by CreateRAFilters. CheckFilterOnSummary
                // and SetupRiskFilter do nothing while it is null.
                return this._riskFilter;
            }
        }

        /// <summary>
        /// Gets or sets the type of the risk assesment.
        /// </summary>
        /// <value>
        /// The type of the risk assesment.
        /// </value>
        public RiskAssessment RiskAssesmentType
        {
            get
            {
                return this._riskAssesmentType;
            }

            set
            {
                // Written by each risk item's callback and by SetupRiskFilter. Only a property
                // change is raised here, and the owner is notified separately through
                // RaiseFilterChange.
                this.Set(() => this.RiskAssesmentType, ref this._riskAssesmentType, value);
            }
        }

        /// <summary>
        /// Gets or sets from date.
        /// </summary>
        /// <value>
        /// From date.
        /// </value>
        public DateTime? FromDate
        {
            get
            {
                return this._fromDate;
            }

            set
            {
                if (this.Set(() => this.FromDate, ref this._fromDate, value))
                {
                    // Changing FromDate may move ToDate to keep the range valid, then pushes both
                    // dates onward and notifies the owner.
                    this.OnFromDateChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets to date.
        /// </summary>
        /// <value>
        /// To date.
        /// </value>
        public DateTime? ToDate
        {
            get
            {
                return this._toDate;
            }

            set
            {
                if (this.Set(() => this.ToDate, ref this._toDate, value))
                {
                    // Changing ToDate may move FromDate to keep the range valid, then pushes both
                    // dates onward and notifies the owner.
                    this.OnToDateChanged();
                }
            }
        }

        /// <summary>
        /// The close command
        /// </summary>
        private RelayCommand _closeCommand;

        /// <summary>
        /// Gets the close command.
        /// </summary>
        public RelayCommand CloseCommand => this._closeCommand ?? (this._closeCommand = new RelayCommand(() => { this.IsVesselsOpen = false; }));

        /// <summary>
        /// Initializes a new instance of the <see cref="JobSafetyAnalysisSideViewModel" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="vesselId">The vessel identifier.</param>
        /// <param name="startParameter">The start parameter.</param>
        /// <param name="raiseFilterAction">The raise filter action.</param>
        public JobSafetyAnalysisSideViewModel(INavigationContext context, string vesselId, JobSafetyAnalysisStartParameter startParameter, Action raiseFilterAction)
                                             : base(context)
        {
            // The action is stored before Initialise, because Initialise may build the filters,
            // and CreateFilters ends by calling RaiseFilterChange, which invokes this action.
            this.ApplyFilterAction = raiseFilterAction;
            // The preselected path needs all three: a start parameter, a SelectedVessel in it, and
            // a non-empty vesselId. If any one is missing, the else branch runs instead.
            if (startParameter != null && startParameter.SelectedVessel != null && !string.IsNullOrEmpty(vesselId))
            {
                // Fields are written directly rather than through the setters, so no property
                // change notifications fire during construction.
                _isQuickSearch = false;
                _isClearVisible = false;
                // The start parameter and vessel id must be set before Initialise reads them to
                // seed the dates and build the filters straight away.
                _startParameter = startParameter;
                _vesselId = vesselId;
                this.Initialise();
            }
            else
            {
                // No vessel is known here, and the start parameter is not kept, so Initialise sets
                // no dates and builds no filters. Both menu groups stay empty until a vessel is
                // picked, and later builds use the default selections.
                this.Initialise();
                // Written after Initialise and through the field, so OnIsVesselsOpenChanged does
                // not run and no PropertyChanged is raised. The tree was already initialised by
                // Initialise.
                _isVesselsOpen = true;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JobSafetyAnalysisSideViewModel" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public JobSafetyAnalysisSideViewModel(INavigationContext context) : base(context)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JobSafetyAnalysisSideViewModel" /> class.
        /// </summary>
        public JobSafetyAnalysisSideViewModel() : base(NavigationContext.DesignContext())
        {
            // Only at design time does this build and initialise a vessel tree with the design
            // navigation context. At run time, this constructor leaves every field unset.
            if (this.IsInDesignMode)
            {
                this._vessels = new VesselFilters(NavigationContext.DesignContext(), true, UserMenuItemType.CompanyTechnicalOffice);
                this._vessels.Initialise();
            }
        }

        /// <summary>
        /// Raises the filter change.
        /// </summary>
        protected override void RaiseFilterChange()
        {
            // When two or more statuses are checked while "Overdue for Closure" is on, the toggle
            // is unchecked first. That toggle narrows the status list to Overdue alone. For
            // example, if Open and Overdue are both checked with the toggle on, the toggle goes
            // off before the owner re-queries.
            if (this._jobStatusList != null && this._jobStatusList.Items != null && this._jobStatusList.Items.Where(x => x.IsChecked).Count() >= 2 && this._closureForOverdue != null && this._closureForOverdue.IsChecked)
            {
                this._closureForOverdue.UnCheck();
            }

            // The owner's action is null after Cleanup, so a late call does nothing.
            if (this.ApplyFilterAction != null)
            {
                this.ApplyFilterAction();
            }
        }

        /// <summary>
        /// This method used to raise on searching
        /// </summary>
        /// <param name="searchText"></param>
        protected override void OnSearch(string searchText)
        {
            // Only the panel flags are set. The search text itself is not read here.
            IsQuickSearch = true;
            IsClearVisible = true;
        }

        /// <summary>
        /// This method used to raise on clearing the search
        /// </summary>
        protected override void OnClearSearch()
        {
            // Clearing through the shared helper also empties SearchText, which the setter alone
            // would not do.
            this.ClearSearch();
        }

        /// <summary>
        /// Clears the search
        /// </summary>
        private void ClearSearch()
        {
            // Initialise also calls this, so each new vessel tree starts with no search text and
            // the clear button hidden.
            this.IsQuickSearch = false;
            this.IsClearVisible = false;
            this.SearchText = string.Empty;
        }

        /// <summary>
        /// Checks the filter on summary.
        /// </summary>
        /// <param name="riskAssementSelecetd">The risk assement selecetd.</param>
        public void CheckFilterOnSummary(RiskAssessment riskAssementSelecetd)
        {
            // Does nothing until Initialise has created the risk group.
            if (this._riskFilter != null)
            {
                // All risk items are unchecked first, so at most one is checked afterwards.
                this._riskFilter.Items.ToList().ForEach(x => x.UnCheck());
                // Only Total, MediumOrHigher and Average are mapped to an item. Any other value
                // leaves every risk item unchecked before the owner is notified.
                if (riskAssementSelecetd == RiskAssessment.Total)
                {
                    this._riskFilter.Items.Where(x => ((RiskAssessmentFilter)x).Status == RiskAssessment.Total).FirstOrDefault().IsChecked = true;
                }
                else if (riskAssementSelecetd == RiskAssessment.MediumOrHigher)
                {
                    this._riskFilter.Items.Where(x => ((RiskAssessmentFilter)x).Status == RiskAssessment.MediumOrHigher).FirstOrDefault().IsChecked = true;
                }
                else if (riskAssementSelecetd == RiskAssessment.Average)
                {
                    this._riskFilter.Items.Where(x => ((RiskAssessmentFilter)x).Status == RiskAssessment.Average).FirstOrDefault().IsChecked = true;
                }

                // The owner is notified once, after the new single choice is in place.
                this.RaiseFilterChange();
            }
        }

        /// <summary>
        /// This method is called from IsVesselsOpen property setter
        /// </summary>
        private void OnIsVesselsOpenChanged()
        {
            // The tree is initialised only once, and the IsInitialised guard makes later open or
            // close changes do nothing here.
            if (this._vessels != null && !this._vessels.IsInitialised)
            {
                this._vessels.Initialise();
            }
        }

        /// <summary>
        /// This method is called when value changed on Vessels filter control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="EventArgs{IFilterItem}"/> instance containing the event data.</param>
        private void VesselsOnValueChanged(object sender, EventArgs<IFilterItem> eventArgs)
        {
            // Acts only when the tree has a selected node with an entity, and ignores a cleared
            // selection.
            if (this.Vessels != null && this.Vessels.SelectedItem != null && this.Vessels.SelectedItem.Entity != null)
            {
                // Any quick search text is dropped when the vessel changes.
                if (!string.IsNullOrWhiteSpace(SearchText))
                {
                    SearchText = null;
                }

                // The lookup selection is cleared so that only the tree shows a choice.
                // VesselLookup_SelectedItemChanged does the reverse and deselects the tree node.
                this.VesselLookup.SelectedItem = null;
                this.SelectedMenuItem = this.Vessels.SelectedItem.Entity;
                SetParentMenuItem();
                // The id is taken from whichever node was selected. Both menus are then rebuilt
                // for it, the risk group synchronously and the main filters asynchronously.
                this._vesselId = this.SelectedMenuItem.Identifier;
                this.CreateRAFilters();
                this.CreateFilters();
            }
        }

        /// <summary>
        /// Sets the parent menu item.
        /// </summary>
        private void SetParentMenuItem()
        {
            // Only a parent whose type is Fleet is kept. A node without a parent, or one under
            // another node type, gives a null ParentMenuItem.
            if (Vessels.SelectedItem.Parent != null && Vessels.SelectedItem.Parent.Entity.UserMenuItemType == UserMenuItemType.Fleet)
            {
                ParentMenuItem = Vessels.SelectedItem.Parent.Entity;
            }
            else
            {
                ParentMenuItem = null;
            }

        }

        /// <summary>
        /// This method is called when VesselTree initialised.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {
            // An event handler returns void, so the async work is started here, and the returned
            // task is kept only in a local that nothing awaits.
            var task = VesselTreeInitialisedAsync();
        }

        /// <summary>
        /// asynchronous tasks when VesselTree initialised.
        /// </summary>
        /// <returns></returns>
        private async Task VesselTreeInitialisedAsync()
        {
            // The busy count is raised before the tree edits and lowered in finally, so the
            // indicator is released even if either call throws.
            this.AddIsBusy();
            try
            {
                // The office node is replaced synchronously before the extra vessel tree nodes are
                // fetched and awaited.
                SharedFunctions.ReplaceOfficeNodeAddTechnicalOfficeNode(this.NavigationContext, this.Vessels);
                //Get additional vessel tree nodes
                await SharedFunctions.GetAdditionalVesselTreeNode(this.NavigationContext, this.Vessels);
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// VesselLookup_SelectedItemChanged
        /// </summary>
        /// <param name="selectedItem"></param>
        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            // A null selection, or one without an entity, is ignored, so clearing the lookup never
            // rebuilds the filters.
            if (selectedItem != null && selectedItem.Entity != null)
            {
                if (!string.IsNullOrWhiteSpace(SearchText))
                {
                    SearchText = null;
                }
                // The tree node is deselected so that only the lookup shows the current vessel.
                if (this.Vessels != null && this.Vessels.SelectedItem != null)
                {
                    this.Vessels.SelectedItem.IsSelected = false;
                }

                // A Vessel-type menu item is built from the lookup entry's id and name.
                // ParentMenuItem is left as it was on this path.
                this.SelectedMenuItem = new UserMenuItem
                {
                    UserMenuItemType = UserMenuItemType.Vessel,
                    Identifier = selectedItem.Entity.VesselId,
                    DisplayText = selectedItem.Entity.VesselName
                };
                this._vesselId = this.SelectedMenuItem.Identifier;
                // The menus are rebuilt only when the lookup entry supplied a non-empty vessel id.
                if (!string.IsNullOrEmpty(this._vesselId))
                {
                    this.CreateRAFilters();
                    this.CreateFilters();
                }
            }
        }

        /// <summary>
        /// This method used to initialise the Filter.
        /// </summary>
        public void Initialise()
        {
            // Raises the busy count for the whole setup. The matching RemoveIsBusy call is at the
            // end of this method.
            this.AddIsBusy();
            this.ClearSearch();
            // Every call builds a new tree limited to technical office and vessel nodes. Handlers
            // attached to a previous tree are not moved across.
            this.Vessels = new VesselFilters(NavigationContext, true, UserMenuItemType.CompanyTechnicalOffice, UserMenuItemType.Vessel);
            // The Initialised handler is attached before Initialise is called, so it is already in
            // place whenever the tree raises the event.
            _vessels.Initialised += this.VesselTreeInitialised;
            this.Vessels.IsVesselWithoutCoyRequired = 1;
            this.Vessels.Initialise();
            // The lookup reports picks through VesselLookup_SelectedItemChanged.
            this.VesselLookup = new CommonVesselLookupControlViewModel(this.NavigationContext, VesselLookup_SelectedItemChanged, true);
            // Tree selection changes go to VesselsOnValueChanged.
            this.Vessels.ValueChanged += this.VesselsOnValueChanged;
            // Both groups are created empty here. CreateRAFilters and CreateFilters only add to
            // and clean up these groups, so those methods rely on this step having run.
            this._filter = new MenuItemGroup("StatusFilter");
            this._riskFilter = new MenuItemGroup("STATUS");
            if (this._startParameter != null)
            {
                // SetDates writes the fields directly, so the start dates are taken as given,
                // without the one-year clamp and without notifying the owner.
                SetDates(this._startParameter.FromDate, this._startParameter.ToDate);
            }

            // With a known vessel, both menus are built straight away. Otherwise they wait for a
            // tree or lookup pick.
            if (!string.IsNullOrEmpty(this._vesselId))
            {
                this.CreateRAFilters();
                this.CreateFilters();
            }

            this.RemoveIsBusy();
        }

        /// <summary>
        /// Creates the Risk assessment filters.
        /// </summary>
        private void CreateRAFilters()
        {
            // Existing risk items are cleaned up so that a rebuild for another vessel does not
            // duplicate them.
            if (this._riskFilter != null && this._riskFilter.Items != null)
            {
                this._riskFilter.Items.Cleanup();
            }

            // A temporary group collects the new items so they can be sorted by label before being
            // added to the real group.
            var menuGroup = new MenuItemGroup("STATUS");
            foreach (RiskAssessment enumValue in Enum.GetValues(typeof(RiskAssessment)).OfType<RiskAssessment>())
            {
                var hasObject = true;
                RiskAssessment enumStatus = enumValue;
                // The EnumValueData metadata key, not the enum name, decides which label is shown.
                EnumValueDataAttribute metadata = EnumsHelper.GetEnumMetadata<RiskAssessment, EnumValueDataAttribute>(enumStatus);
                var displayText = string.Empty;

                // Only three keys produce an item: Total is shown as "All", Average as "Low", and
                // MediumOrHigher as "Medium & High". Any other value sets hasObject to false and
                // is skipped.
                switch (metadata.KeyValue)
                {
                    case "Total":
                        displayText = "All";
                        break;
                    case "Average":
                        displayText = "Low";
                        break;
                    case "MediumOrHigher":
                        displayText = "Medium & High";
                        break;
                    default:
                        hasObject = false;
                        break;
                }

                if (hasObject)
                {
                    var item = new RiskAssessmentFilter(displayText, enumStatus, (o, isChecked) =>
                    {
                        // Checking one risk item unchecks every other, so the group acts as a
                        // single choice.
                        if (isChecked)
                        {
                            foreach (var otherItem in this._riskFilter.Items.Where(x => !Equals(x, o)))
                            {
                                otherItem.UnCheck();
                            }
                        }

                        // The type is set from the item that raised the callback, whether it was
                        // checked or unchecked, and the owner is then notified.
                        this.RiskAssesmentType = ((RiskAssessmentFilter)this._riskFilter.Items.Where(x => Equals(x, o)).FirstOrDefault()).Status;
                        this.RaiseFilterChange();
                    })
                    { DisplaySize = DisplaySize.Small };
                    menuGroup.Items.Add(item);
                }
            }

            // Sorting by label gives "All", "Low", "Medium & High". The first of these, "All"
            // (Total), is checked as the default.
            if (menuGroup != null && menuGroup.Items != null && menuGroup.Items.Any())
            {
                this._riskFilter.Items.AddRange(menuGroup.Items.OrderBy(x => x.Label));
                _riskFilter.Items.FirstOrDefault().Check();
            }
        }

        /// <summary>
        /// Creates the filters.
        /// </summary>
        private async void CreateFilters()
        {
            // Each build takes the next number. For example, if build 1 for vessel A is still
            // awaiting job types when vessel B starts build 2, build 1 sees 1 ≠ 2 after its await
            // and returns without adding menus.
            var buildVersion = ++this._filterBuildVersion;
            if (this._filter != null && this._filter.Items != null)
            {
                // The menus are cleared before the await, so the group is empty while job types
                // are being fetched.
                this._filter.Items.Cleanup();
            }

            // Statuses and risk factors come from enums and are ready at once. Job types are
            // fetched for the _vesselId current at that moment.
            this.GetJobStatusDetails();
            this.GetRiskFactorFilter();
            await this.GetJobTypeDetails();

            // A newer build started while waiting, so only that one adds the menus.
            if (buildVersion != this._filterBuildVersion)
            {
                return;
            }

            if (_riskFactors != null && _riskFactors.Any())
            {
                // Every check change in this multi-selection notifies the owner. The "All" entry
                // is created, and checked, before the list is assigned to _riskFactorList.
                this._riskFactorList = new MenuItemMultiSelection("Risk Factor", x => RaiseFilterChange(), CreateRiskFactorAllFilter())
                {
                    DisplaySize = DisplaySize.Small,
                    Icon = "FilterGeometry"
                };
                foreach (Lookup riskFactorListItem in this._riskFactors)
                {
                    // Every risk factor starts checked. When an item is checked and no item is
                    // left unchecked, the "All" entry is checked too. Unchecking any item clears
                    // the multi-select state. For example, with three factors, unchecking one
                    // clears "All", and checking it again restores "All".
                    this._riskFactorList.Items.Add(new MenuItemCheckbox<Lookup>(riskFactorListItem.Description, null, (item, b) => 
                    {
                        if (this._riskFactorList != null)
                        {
                            if (b)
                            {
                                if (!this._riskFactorList.Items.Any(x => x.IsChecked == false))
                                {
                                    this._riskFactorList.MultiSelectItems.FirstOrDefault()?.Check();
                                }
                            }
                            else
                            {
                                this._riskFactorList.UnSelectMulti();
                            }
                        }
                    })
                    { Entity = riskFactorListItem, IsChecked = true });
                }
            }      

            if (_jobStatus != null && _jobStatus.Any())
            {
                // The status multi-selection notifies the owner on each change. Its "All" entry is
                // checked only when the start parameter asks for all statuses.
                this._jobStatusList = new MenuItemMultiSelection("Status", x => RaiseFilterChange(), CreateJobStatusFilter())
                {
                    DisplaySize = DisplaySize.Small,
                    Icon = "FilterGeometry"
                };
                if (_jobStatus != null)
                {
                    foreach (Lookup jobstatusListItem in this._jobStatus)
                    {
                        var isCheck = false;      
                        // isCheck is true only for the status whose key equals the single
                        // SelectedJSAStatus.
                        if (_startParameter != null && _startParameter.SelectedJSAStatus != null)
                        {
                            if (jobstatusListItem.Identifier == _startParameter.SelectedJSAStatus.GetValueOrDefault().GetKeyValue())
                            {
                                isCheck = true;
                            }
                        }

                        // Each status's first state is chosen in this order. From the vessel
                        // dashboard with a single status, only that status is checked. From the
                        // dashboard with a status list, only statuses in the list are checked.
                        // With any non-empty status list, again only members are checked. With
                        // IsSelectAllStatus true, every status is checked. Otherwise, including
                        // without a start parameter, only Open, Overdue, OverdueFromSupport,
                        // ReOpen and Pending are checked.
                        this._jobStatusList.Items.Add(new MenuItemCheckbox<Lookup>(jobstatusListItem.Description, null, (item, b) =>
                        {
                            if (this._jobStatusList != null)
                            {
                                if (b)
                                {
                                    if (!this._jobStatusList.Items.Any(x => x.IsChecked == false))
                                    {
                                        this._jobStatusList.MultiSelectItems.FirstOrDefault()?.Check();
                                    }
                                }
                                else
                                {
                                    this._jobStatusList.UnSelectMulti();
                                }
                            }
                        })
                        { Entity = jobstatusListItem, IsChecked = this._startParameter != null && this._startParameter.IsFromVesselDashboard && this._startParameter.SelectedJSAStatus != null ? isCheck : this._startParameter != null && this._startParameter.IsFromVesselDashboard && this._startParameter.SelectedJSAStatusList != null && this._startParameter.SelectedJSAStatusList.Any() ? this._startParameter.SelectedJSAStatusList.Any(x => jobstatusListItem.Identifier == x.GetKeyValue()) : this._startParameter != null && this._startParameter.SelectedJSAStatusList != null && this._startParameter.SelectedJSAStatusList.Any() ? this._startParameter.SelectedJSAStatusList.Any(x=> jobstatusListItem.Identifier == x.GetKeyValue()) : this._startParameter != null && this._startParameter.IsSelectAllStatus != null && this._startParameter.IsSelectAllStatus.Value ? this._startParameter.IsSelectAllStatus.Value : (jobstatusListItem.Identifier == JSAStatus.Open.GetKeyValue() || jobstatusListItem.Identifier == JSAStatus.Overdue.GetKeyValue() || jobstatusListItem.Identifier == JSAStatus.OverdueFromSupport.GetKeyValue() || jobstatusListItem.Identifier == JSAStatus.ReOpen.GetKeyValue() ||  jobstatusListItem.Identifier == JSAStatus.Pending.GetKeyValue())
                        });
                    }
                }
            }
            
            if (_jobType != null && _jobType.Any())
            {
                // The system-area list takes its title from Constant.SystemArea, and every job
                // type starts checked. It is built only when the service returned at least one job
                // type.
                this._jobTypeList = new MenuItemMultiSelection(Constant.SystemArea, x => RaiseFilterChange(), CreateJobType())
                {
                    DisplaySize = DisplaySize.Small,
                    Icon = "FilterGeometry"
                };
                if (_jobType != null)
                {
                    foreach (Lookup jobTypelistItem in this._jobType)
                    {
                        this._jobTypeList.Items.Add(new MenuItemCheckbox<Lookup>(jobTypelistItem.Description, null, (item, b) =>
                        {
                            if (this._jobTypeList != null)
                            {
                                if (b)
                                {
                                    if (!this._jobTypeList.Items.Any(x => x.IsChecked == false))
                                    {
                                        this._jobTypeList.MultiSelectItems.FirstOrDefault()?.Check();
                                    }
                                }
                                else
                                {
                                    this._jobTypeList.UnSelectMulti();
                                }
                            }
                        })
                        { Entity = jobTypelistItem, IsChecked = true });
                    }
                }
            }

            // Turning this toggle on, when there is a start parameter and statuses exist, unchecks
            // every status except Overdue, checks Overdue if needed, and clears the "All" entry.
            // The state is stored in the start parameter, and the owner is notified whether or not
            // one is present.
            this._closureForOverdue = new MenuItemToggleButton("Overdue for Closure", "OverdueRiskAssesmentGeometry", (menuItem, isChecked) =>
            {
                if (_startParameter != null)
                {
                    if (_jobStatusList != null && _jobStatusList.Items != null && _jobStatusList.Items.Any() && isChecked)
                    {
                        // Statuses are matched by their label against the Overdue description,
                        // because the labels were built from GetDescription.
                        this._jobStatusList.Items.ToList().ForEach(x => { if (x.Label != JSAStatus.Overdue.GetDescription()) { x.UnCheck(); } else if (x.Label == JSAStatus.Overdue.GetDescription() && !x.IsChecked) { x.Check(); } });
                        this._jobStatusList.UnSelectMulti();
                    }                    
                    _startParameter.IsClosureClicked = isChecked;
                }
                RaiseFilterChange();
            })
            {
                // The initial state comes from the start parameter, so the toggle survives a
                // rebuild. It starts off when there is no start parameter.
                IsChecked = this._startParameter != null ? _startParameter.IsClosureClicked : false, DisplaySize = DisplaySize.xSmall
            };

            this._reducedRisk = new MenuItemToggleButton("Risk Reduced", "RiskReducedGeometry", (menuItem, isChecked) =>
            {
                if (_startParameter != null)
                {
                    // The state is stored so that the next rebuild of this toggle starts from it.
                    _startParameter.IsRiskReducedClicked = isChecked;
                }
                RaiseFilterChange();
            })
            {
                // The initial state comes from the start parameter, and the toggle starts off
                // without one.
                IsChecked = this._startParameter != null ? _startParameter.IsRiskReducedClicked : false, DisplaySize = DisplaySize.xSmall
            };

            // The group order is status, system area, risk factor, then the two toggles. A
            // multi-selection that was not built in this pass keeps its previous value, which may
            // be null.
            this._filter.Items.Add(this._jobStatusList);
            this._filter.Items.Add(this._jobTypeList);
            this._filter.Items.Add(this._riskFactorList);
            this._filter.Items.Add(this._closureForOverdue);
            this._filter.Items.Add(this._reducedRisk);

            // The null check lets the loop skip a list that was never built. Each multi-selection
            // present then has IsZeroItemsSelected set to false.
            foreach (var item in this._filter.Items)
            {
                if (item != null && item is MenuItemMultiSelection)
                {
                    (item as MenuItemMultiSelection).IsZeroItemsSelected = false;
                }
            }

            // The start parameter's risk choice is applied after the menus exist, and the owner is
            // then notified once with the whole set.
            this.SetupRiskFilter(this._startParameter);
            this.RaiseFilterChange();
        }

        /// <summary>
        /// Sets up the Risk assessment filter.
        /// </summary>
        /// <param name="riskAssessmentStartparameter">The risk assessment startparameter.</param>
        public void SetupRiskFilter(JobSafetyAnalysisStartParameter riskAssessmentStartparameter)
        {
            // Without a start parameter, the risk group is left exactly as CreateRAFilters set it.
            if (riskAssessmentStartparameter != null)
            {
                if (_riskFilter != null)
                {
                    // Every risk item is unchecked before one is chosen.
                    this._riskFilter.Items.ToList().ForEach(x => x.UnCheck());
                    // When the vessel was clicked, or no type is given, the first item is checked
                    // instead, and after sorting that is "All".
                    if (!riskAssessmentStartparameter.IsVesselclicked && riskAssessmentStartparameter.RiskAssessmentType != null)
                    {
                        var riskAssType = riskAssessmentStartparameter.RiskAssessmentType;
                        if (riskAssType == RiskAssessment.Total)
                        {
                            this._riskFilter.Items.Where(x => ((RiskAssessmentFilter)x).Status == RiskAssessment.Total).FirstOrDefault().IsChecked = true;
                        }
                        else if (riskAssType == RiskAssessment.MediumOrHigher)
                        {
                            this._riskFilter.Items.Where(x => ((RiskAssessmentFilter)x).Status == RiskAssessment.MediumOrHigher).FirstOrDefault().IsChecked = true;
                        }
                        else if (riskAssType == RiskAssessment.Average)
                        {
                            this._riskFilter.Items.Where(x => ((RiskAssessmentFilter)x).Status == RiskAssessment.Average).FirstOrDefault().IsChecked = true;
                        }
                        // The type is known to be non-null here, so the property takes its value
                        // directly.
                        this.RiskAssesmentType = riskAssType.GetValueOrDefault();
                    }
                    else
                    {
                        this._riskFilter.Items.FirstOrDefault().IsChecked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Creates a type multi-checkbox item - Job Type.
        /// </summary>
        /// <returns></returns>
        private MenuItemCheckbox CreateJobType()
        {
            // The "All" entry holds every job type and starts checked. The job type list it serves
            // is assigned only after this returns.
            MenuItemCheckbox typeMenuItem = this.CreateTypeMultiCheckBoxItemJobTypeFilter("All", this._jobType.ToArray());
            typeMenuItem.Check();
            return typeMenuItem;
        }

        /// <summary>
        /// Creates the type multi check box item.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="jobType">Type of the job.</param>
        /// <returns></returns>
        private MenuItemCheckbox CreateTypeMultiCheckBoxItemJobTypeFilter(string name, params Lookup[] jobType)
        {
            // The entry's Entity is the full list it covers. Checking it unchecks the other
            // multi-select entries, checks each item whose entity is in that list and unchecks the
            // rest. Unchecking it unchecks every item.
            var menuGroupMultiSelect = new MenuItemCheckbox<List<Lookup>>(name, null, (menuItem, isChecked) =>
            {
                // "All" is checked while its list is being built, before the list is assigned.
                if (this._jobTypeList == null)
                {
                    return;
                }

                // Only the per-item Lookup checkboxes are changed, not the multi-select entries
                // themselves.
                var checkboxItems = this._jobTypeList.Items.OfType<MenuItemCheckbox<Lookup>>().ToList();
                var otherItems = this._jobTypeList.MultiSelectItems.Where(x => !Equals(x, menuItem)).ToList();
                var remainingItems = ((MenuItemCheckbox<List<Lookup>>)menuItem).Entity;

                if (isChecked)
                {
                    foreach (var item in otherItems)
                    {
                        item.UnCheck();
                    }

                    foreach (var item in checkboxItems)
                    {
                        // Item entities are the same Lookup instances that were put into this list
                        // during the same build, so each one is found.
                        if (remainingItems.Contains(item.Entity))
                        {
                            item.Check();
                        }
                        else
                        {
                            item.UnCheck();
                        }
                    }
                }
                else
                {
                    foreach (var item in checkboxItems)
                    {
                        item.UnCheck();
                    }
                }
            })
            { Entity = jobType.ToList() };

            return menuGroupMultiSelect;
        }

        /// <summary>
        /// Gets the job type details.
        /// </summary>
        private async Task GetJobTypeDetails()
        {
            // No call is made without a vessel id, and _jobType then keeps whatever it held
            // before.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                this.AddIsBusy();
                try
                {
                    // The request uses the base class's current cancellation token. A cancellation
                    // is swallowed, which leaves _jobType unchanged, and the busy count is always
                    // lowered.
                    this._jobType = await this.VMService.DataService.VesselServiceCoreAPI.GetSystemAreaDetail(this._vesselId, this.GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Creates the type multi check box item.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="jobstatus">The job status.</param>
        /// <returns></returns>
        private MenuItemCheckbox CreateTypeMultiCheckBoxItemJobStatusFilter(string name, params Lookup[] jobstatus)
        {
            // Works like the job type "All" entry, but for _jobStatusList, and without an early
            // return for an unassigned list.
            var menuGroupMultiSelect = new MenuItemCheckbox<List<Lookup>>(name, null, (menuItem, isChecked) =>
            {
                var checkboxItems = this._jobStatusList.Items.OfType<MenuItemCheckbox<Lookup>>().ToList();
                var otherItems = this._jobStatusList.MultiSelectItems.Where(x => !Equals(x, menuItem)).ToList();
                var remainingItems = ((MenuItemCheckbox<List<Lookup>>)menuItem).Entity;

                if (isChecked)
                {
                    foreach (var item in otherItems)
                    {
                        item.UnCheck();
                    }

                    foreach (var item in checkboxItems)
                    {
                        if (remainingItems.Contains(item.Entity))
                        {
                            item.Check();
                        }
                        else
                        {
                            item.UnCheck();
                        }
                    }
                }
                else
                {
                    foreach (var item in checkboxItems)
                    {
                        item.UnCheck();
                    }
                }
            })
            { Entity = jobstatus.ToList() };

            return menuGroupMultiSelect;
        }

        /// <summary>
        /// Gets / sets the job status details
        /// </summary>
        private void GetJobStatusDetails()
        {
            // A new list is built on every call. It holds each JSAStatus except NotAssigned, keyed
            // by its key value and labelled with its description.
            this._jobStatus = new List<Lookup>();
            foreach (JSAStatus status in Enum.GetValues(typeof(JSAStatus)).OfType<JSAStatus>())
            {
                if (!(status == JSAStatus.NotAssigned))
                {
                    var lookup = new Lookup();
                    lookup.Identifier = status.GetKeyValue();
                    lookup.Description = status.GetDescription();
                    _jobStatus.Add(lookup);
                }
            }
        }

        /// <summary>
        /// Creates the Job Status filter.
        /// </summary>
        /// <returns></returns>
        private MenuItemCheckbox CreateJobStatusFilter()
        {
            // The "All" status entry starts checked only when IsSelectAllStatus is true. Otherwise
            // it stays unchecked, matching the default subset of statuses.
            MenuItemCheckbox jobStatusFilter = this.CreateTypeMultiCheckBoxItemJobStatusFilter("All", this._jobStatus.ToArray());
            if (this._startParameter != null && this._startParameter.IsSelectAllStatus != null && this._startParameter.IsSelectAllStatus.Value)
            {
                jobStatusFilter.Check();
            }

            return jobStatusFilter;
        }

        /// <summary>
        /// Gets the risk factor filter.
        /// </summary>
        private void GetRiskFactorFilter()
        {
            // Unlike the statuses, every JSARiskFilter value becomes a lookup, with none excluded.
            this._riskFactors = new List<Lookup>();
            foreach (JSARiskFilter filter in Enum.GetValues(typeof(JSARiskFilter)).OfType<JSARiskFilter>())
            {
                var lookup = new Lookup();
                lookup.Identifier = filter.GetKeyValue();
                lookup.Description = filter.GetDescription();
                _riskFactors.Add(lookup);
            }
        }

        /// <summary>
        /// Creates the Risk Factor filter.
        /// </summary>
        /// <returns></returns>
        private MenuItemCheckbox CreateRiskFactorAllFilter()
        {
            // The "All" risk factor entry holds every factor and starts checked, in line with
            // every factor item starting checked.
            MenuItemCheckbox riskFactorListFilter = this.CreateTypeMultiCheckBoxItemRiskFactorFilter("All", this._riskFactors.ToArray());
            riskFactorListFilter.Check();
            return riskFactorListFilter;
        }

        /// <summary>
        /// Creates the riskFactor multi check box item.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="riskFactor">The risk factor.</param>
        /// <returns></returns>
        private MenuItemCheckbox CreateTypeMultiCheckBoxItemRiskFactorFilter(string name, params Lookup[] riskFactor)
        {
            // Works like the job type "All" entry, but for _riskFactorList: it checks the items in
            // its list and unchecks the rest, or unchecks all of them.
            var menuGroupMultiSelect = new MenuItemCheckbox<List<Lookup>>(name, null, (menuItem, isChecked) =>
            {
                // "All" is checked while its list is being built, before the list is assigned.
                if (this._riskFactorList == null)
                {
                    return;
                }

                var checkboxItems = this._riskFactorList.Items.OfType<MenuItemCheckbox<Lookup>>().ToList();
                var otherItems = this._riskFactorList.MultiSelectItems.Where(x => !Equals(x, menuItem)).ToList();
                var remainingItems = ((MenuItemCheckbox<List<Lookup>>)menuItem).Entity;

                if (isChecked)
                {
                    foreach (var item in otherItems)
                    {
                        item.UnCheck();
                    }

                    foreach (var item in checkboxItems)
                    {
                        if (remainingItems.Contains(item.Entity))
                        {
                            item.Check();
                        }
                        else
                        {
                            item.UnCheck();
                        }
                    }
                }
                else
                {
                    foreach (var item in checkboxItems)
                    {
                        item.UnCheck();
                    }
                }
            })
            { Entity = riskFactor.ToList() };

            return menuGroupMultiSelect;
        }

        /// <summary>
        /// This method is called while clicking on DashBoard for setting dates.
        /// </summary>
        /// <param name="fromDate">From date.</param>
        /// <param name="toDate">To date.</param>
        public void SetDates(DateTime? fromDate, DateTime? toDate)
        {
            // The fields are written directly, so neither date is clamped, the start parameter is
            // not updated and the owner is not notified. Only the bindings are refreshed. A from
            // date later than the to date is kept as given.
            this._fromDate = fromDate;
            this._toDate = toDate;
            this.RaisePropertyChanged(() => this.FromDate);
            this.RaisePropertyChanged(() => this.ToDate);
        }

        /// <summary>
        /// Called when [from date changed].
        /// </summary>
        private void OnFromDateChanged()
        {
            // A comparison with a null date is false, so nothing moves unless both dates are set.
            // For example, if from is day 10 and to is day 1 of the same month, to becomes day 10.
            if (this._fromDate > this._toDate)
            {
                this._toDate = this._fromDate;
                this.RaisePropertyChanged(() => this.ToDate);
            }
            else if (this._fromDate.HasValue && this._toDate > this._fromDate.Value.AddYears(1))
            {
                // The range is capped at one year from the from date. For example, if from is day
                // D and to is D plus 14 months, to becomes D plus one year.
                this._toDate = this._fromDate.Value.AddYears(1);
                this.RaisePropertyChanged(() => this.ToDate);
            }
            // The change is pushed to the start parameter and the owner after any clamping.
            this.SetFilterDates();
        }

        /// <summary>
        /// Called when [to date changed].
        /// </summary>
        private void OnToDateChanged()
        {
            // A to date earlier than the from date drags the from date back to it. Nothing moves
            // while either date is null.
            if (this._toDate < this._fromDate)
            {
                this._fromDate = this._toDate;
                this.RaisePropertyChanged(() => this.FromDate);
            }
            else if (this._toDate.HasValue && this._fromDate < this._toDate.Value.AddYears(-1))
            {
                // The range is capped at one year back from the to date. For example, if to is day
                // D and from is D minus 18 months, from becomes D minus one year.
                this._fromDate = this._toDate.Value.AddYears(-1);
                this.RaisePropertyChanged(() => this.FromDate);
            }
            this.SetFilterDates();
        }

        /// <summary>
        /// This method is to set filter dates.
        /// </summary>
        private void SetFilterDates()
        {
            // The dates are copied into the start parameter so that they persist with it. The
            // owner is then notified.
            if (this._startParameter != null)
            {
                this._startParameter.FromDate = this._fromDate;
                this._startParameter.ToDate = this._toDate;
            }
            this.RaiseFilterChange();
        }

        /// <summary>
        /// This method is called when Filter is disposed.
        /// </summary>
        public override void Cleanup()
        {
            // The start parameter is cleaned up and dropped, so later date and toggle changes no
            // longer write into it.
            if (this._startParameter != null)
            {
                this._startParameter.Cleanup();
                this._startParameter = null;
            }

            if (this.ApplyFilterAction != null)
            {
                // With the action gone, any later RaiseFilterChange call reaches no owner.
                this.ApplyFilterAction = null;
            }

            if (this.Vessels != null)
            {
                // The Initialised handler is detached before the tree is cleaned up and released.
                this._vessels.Initialised -= this.VesselTreeInitialised;
                this._vessels.Cleanup();
                this.Vessels = null;
            }

            if (this._closeCommand != null)
            {
                // Dropping the command means CloseCommand creates a new one if it is read again.
                this._closeCommand = null;
            }

            if (this._vesselLookup != null)
            {
                this._vesselLookup.Cleanup();
                this._vesselLookup = null;
            }

            // The base class is cleaned up last, after this panel's own objects have been
            // released.
            base.Cleanup();
        }
    }
}
