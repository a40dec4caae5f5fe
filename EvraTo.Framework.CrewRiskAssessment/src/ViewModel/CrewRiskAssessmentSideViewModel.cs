/*
 * Drives a side filter panel for crew risk assessments: once a vessel is chosen it builds a
 * single-choice risk-level group and two multi-select groups (job statuses from an enum, system
 * areas from a vessel service call), and calls the owner's callback when a choice changes. The
 * vessel comes from either the lookup control's callback or a hierarchy selection message; each
 * stores the id in _vesselId and rebuilds the filters once the id is known. InitialiseAsync must
 * run first, because it creates the lookup, the hierarchy and the two empty groups that
 * CreateRAFilters and CreateFiltersAsync fill. Cleanup stops the hierarchy selection messages,
 * releases the child view models and the start parameter, and drops the callback and commands.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.CrewRiskAssessment.ViewModel.Data;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.CrewRiskAssessment.ViewModel
{
    public class CrewRiskAssessmentSideViewModel : BaseFilterViewModel
    {
        #region Public Properties
        
        /// <summary>
        /// Owner's callback, run by RaiseFilterChange on every filter change; once Cleanup sets it
        /// to null, changes notify nobody.
        /// </summary>
        public Action ApplyFilterAction;

        #endregion
        
        #region Private Members

        /// <summary>
        /// Filters are built only while this is non-empty, and GetJobTypeDetails sends it to the
        /// service to get the system areas.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Preselection from the caller, read for the initially checked job statuses and risk
        /// level; released in Cleanup.
        /// </summary>
        private CrewRiskAssessmentStartParameter _startParameter;
        /// <summary>
        /// System area lookups returned by the service; stays null until a fetch succeeds.
        /// </summary>
        private List<Lookup> _jobType;
        /// <summary>
        /// Multi-select menu built from _jobType; its "All" entry and item callbacks read this
        /// field when they run.
        /// </summary>
        private MenuItemMultiSelection _jobTypeList;
        /// <summary>
        /// Lookups made from every TorvalixJobStatus value, rebuilt on each CreateFiltersAsync.
        /// </summary>
        private List<Lookup> _jobStatus;
        private MenuItemMultiSelection _jobStatusList;
  
        private UserMenuItem _selectedMenuItem;
        private UserVesselHierarchy _userVessel;
        private CrewUserVesselLookupControlViewModel _userVesselLookup;

        private bool _isQuickSearch;
        private bool _isVesselsOpen;
        private bool _isClearVisible;

        /// <summary>
        /// Holds the job status and system area groups; replaced in InitialiseAsync.
        /// </summary>
        private MenuItemGroup _filter;
        /// <summary>
        /// Holds the risk level items, which keep one choice through their own callback.
        /// </summary>
        private MenuItemGroup _riskFilter;
        private RiskAssessment _riskAssesmentType;
        private RelayCommand _vesselSectionCommand;
        private RelayCommand _closeCommand;
        #endregion

        #region Public Properties

        public UserMenuItem SelectedMenuItem
        {
            get { return _selectedMenuItem; }
            set { Set(() => SelectedMenuItem, ref _selectedMenuItem, value); }
        }
        public UserVesselHierarchy UserVessel
        {
            get { return _userVessel; }
            set { Set(() => UserVessel, ref _userVessel, value); }
        }
        public CrewUserVesselLookupControlViewModel UserVesselLookup
        {
            get { return _userVesselLookup; }
            set { Set(() => UserVesselLookup, ref _userVesselLookup, value); }
        }

        public bool IsQuickSearch
        {
            get { return _isQuickSearch; }
            set { Set(() => IsQuickSearch, ref _isQuickSearch, value); }
        }
        public bool IsVesselsOpen
        {
            get { return _isVesselsOpen; }
            set
            {
                // Set returns true only when the value really changes, so the hook does not run on
                // repeated assignments.
                if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value))
                {
                    OnIsVesselsOpenChanged();
                }
            }
        }
        public bool IsClearVisible
        {
            get { return _isClearVisible; }
            set
            {
                Set(() => IsClearVisible, ref _isClearVisible, value);
            }
        }

        public MenuItemGroup Filter => _filter;
        public MenuItemGroup RiskFilter => _riskFilter;
        public RiskAssessment RiskAssesmentType
        {
            get { return _riskAssesmentType;}
            set { Set(() => RiskAssesmentType, ref _riskAssesmentType, value); }
        }
        public RelayCommand VesselSectionCommand
        {
            get
            {
                // Created on first use and kept until Cleanup clears it.
                return _vesselSectionCommand ?? (_vesselSectionCommand = new RelayCommand(VesselSection));
            }
        }
        /// <summary>
        /// Only collapses the vessel panel; no other state changes.
        /// </summary>
        public RelayCommand CloseCommand => _closeCommand ?? (_closeCommand = new RelayCommand(() => IsVesselsOpen = false));
        #endregion
        #region Constructor
        /// <summary>
        /// Registers for fleet change and hierarchy selection messages first. With a start
        /// parameter that names a vessel and a non-empty vesselId, the vessel is preset and the
        /// panel stays closed; otherwise the vessel panel opens so the user can pick one. Backing
        /// fields are set directly, so no change notification or OnIsVesselsOpenChanged runs during
        /// construction.
        /// </summary>
        public CrewRiskAssessmentSideViewModel(INavigationContext navigationContext, string vesselId, CrewRiskAssessmentStartParameter startParameter, Action raiseFilterAction) : base(navigationContext)
        {
            Messenger.Default.Register<EntityChangedMessage<FleetViewModel>>(this, EntityChangedMessage);
            Messenger.Default.Register<SelectionMessage<UserVesselHierarchyItem>>(this, OnUserVesselHierarchyItemSelectetionChanged);
            ApplyFilterAction = raiseFilterAction;
            _startParameter = startParameter;
            if (startParameter != null && startParameter.SelectedVessel != null && !string.IsNullOrEmpty(vesselId))
            {
                _isQuickSearch = false;
                _isClearVisible = false;
                _vesselId = vesselId;
            }
            else
            {
                _isVesselsOpen = true;
            }
        }

        /// <summary>
        /// Design-time constructor; it uses the design navigation context and sets nothing else.
        /// </summary>
        public CrewRiskAssessmentSideViewModel() : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            if(IsInDesignMode)
            {
                
            }
        }
        #endregion

        #region Vessel Selection

        /// <summary>
        /// Shows a warning only when the navigation context reports unsaved changes; otherwise it
        /// does nothing.
        /// </summary>
        private void VesselSection()
        {
            if (NavigationContext != null && NavigationContext.IsDirty)
            {
                ShowSaveOrCancelMessage();
            }
        }
        private void ShowSaveOrCancelMessage()
        {
            VMService.DialogService.AlertOnUI(Common.Model.MessageType.Warning, "The current record has un-saved changes! Please Save or Cancel to proceed.");
        }

        /// <summary>
        /// Lookup control callback. Builds a vessel menu item from the chosen entity and, when it
        /// has an id, rebuilds the risk group before the job groups, since CreateFiltersAsync ends
        /// by applying the start parameter to the risk items and raising one filter change.
        /// </summary>
        private async void SelectedVesselChanged(BaseScrollItem<VesselDetails> vesselDetails)
        {
            if (vesselDetails != null)
            {
                SelectedMenuItem = new UserMenuItem
                {
                    Identifier = vesselDetails.Entity.VesselId,
                    HasChildren = false,
                    UserMenuItemType = UserMenuItemType.Vessel,
                    DisplayText = vesselDetails.Entity.VesselName,
                    IsVesForwardPlanningApplicable = vesselDetails.Entity.IsForwardPlanningApplicable,
                    IsOptimiserEnabled = vesselDetails.Entity.IsOptimiserEnabled
                };
                _vesselId = SelectedMenuItem.Identifier;
                if (!string.IsNullOrEmpty(_vesselId))
                {
                    CreateRAFilters();
                    await CreateFiltersAsync();
                }
            }
        }
        
        /// <summary>
        /// A modified fleet reinitialises the whole panel; the task is discarded, so the handler
        /// returns at once instead of waiting for the rebuild.
        /// </summary>
        private void EntityChangedMessage(EntityChangedMessage<FleetViewModel> message)
        {
            if (message.ChangeType == ChangeTypes.Modified)
            {
                _ = InitialiseAsync();
            }
        }
        /// <summary>
        /// The new lookup item carries only id and name; nothing happens if InitialiseAsync has not
        /// yet created the lookup.
        /// </summary>
        public void UpdateVesselSelection(string vesselId, string vesselName)
        {
            if (UserVesselLookup != null)
            {
                UserVesselLookup.SelectedItem = new BaseScrollItem<VesselDetails>(new VesselDetails { VesselId = vesselId, VesselName = vesselName}); 
            }
        }

        #endregion
        #region Initialise
        /// <summary>
        /// Order matters: it clears search, creates the lookup and hierarchy, makes fresh empty
        /// filter groups, then fills them only when a vessel id is already known, for example from
        /// the constructor or an earlier selection. The busy count is raised for the whole
        /// sequence.
        /// </summary>
        public async Task InitialiseAsync()
        {
            AddIsBusy();

            ClearSearch();

            UserVesselLookup = new CrewUserVesselLookupControlViewModel(NavigationContext, SelectedVesselChanged, true);

            UserVessel = new UserVesselHierarchy(NavigationContext);
            await UserVessel.Initialise(true);
            // The hierarchy picks its own selection only when the lookup has none.
            if (UserVesselLookup != null && UserVesselLookup.SelectedItem == null)
            {
                UserVessel.SetSelectedItem();
            }
                // Filter and RiskFilter read fields and have no setters, so the change is raised
                // by hand for bindings to pick up the new groups.
                _filter = new MenuItemGroup("StatusFilter");
                RaisePropertyChanged(() => Filter);

                _riskFilter = new MenuItemGroup("STATUS");
                RaisePropertyChanged(() => RiskFilter);

            if (!string.IsNullOrEmpty(_vesselId))
            {
                CreateRAFilters();
                await CreateFiltersAsync();
            }
           
            RemoveIsBusy();
        }

        /// <summary>
        /// Empties the risk group, then walks every RiskAssessment value and keeps only those whose
        /// metadata KeyValue is "Total", "Average" or "MediumOrHigher", titled "All", "Low" and
        /// "Medium &amp; High"; any other value is skipped. The kept items are added sorted by
        /// label and the first is checked, so with all three present the labels run "All", "Low",
        /// "Medium &amp; High" and "All" (Total) is checked.
        /// </summary>
        private void CreateRAFilters()
        {
            if (_riskFilter != null && _riskFilter.Items != null)
            {
                _riskFilter.Items.Cleanup();
            }
            var jobStatisticsFilter = new MenuItemGroup("STATUS");

            foreach (RiskAssessment value in Enum.GetValues(typeof(RiskAssessment)).OfType<RiskAssessment>())
            {
                var isEnumValueExist = true;
                RiskAssessment status = value;
                EnumValueDataAttribute riskAssessmentData = status.GetEnumMetadata<RiskAssessment, EnumValueDataAttribute>();
                string filterTitle = "";
                // isEnumValueExist tracks whether the key matched, so unmatched values are left
                // out of the group.
                switch (riskAssessmentData.KeyValue)
                {
                    case "Total":
                        filterTitle = "All";
                        break;
                    case "Average":
                        filterTitle = "Low";
                        break;
                    case "MediumOrHigher":
                        filterTitle = "Medium & High";
                        break;
                    default:
                        isEnumValueExist = false;
                        break;
                }
                if (isEnumValueExist)
                {
                    var menuItem = new RiskAssessmentFilter(
                        filterTitle, status, (o, isChecked) =>
                        {
                            if (isChecked)
                            {
                                foreach (var menuObj in _riskFilter.Items.Where(x => !Equals(x, o)))
                                {
                                    menuObj.UnCheck();
                                }
                            }
                            RiskAssesmentType = ((RiskAssessmentFilter)_riskFilter.Items
                                .Where(x => Equals(x, o)).FirstOrDefault()).Status;
                            RaiseFilterChange();
                        }) { DisplaySize = DisplaySize.All };
                    jobStatisticsFilter.Items.Add(menuItem);
                }
            }
            // Items are added only when at least one enum value matched, so an empty group is left
            // without a checked entry.
            if(jobStatisticsFilter != null && jobStatisticsFilter.Items != null && jobStatisticsFilter.Items.Any())
            {
                _riskFilter.Items.AddRange(jobStatisticsFilter.Items.OrderBy(x => x.Label));
                _riskFilter.Items.FirstOrDefault().Check();
            }
        }
        /// <summary>
        /// Rebuilds the job groups. Status lookups always come from the enum; system areas are
        /// fetched only with a vessel id. Each group gets a multi-select menu with an "All" entry
        /// covering its full lookup list and one checkbox per lookup. Both groups go into _filter,
        /// the risk group is set from the start parameter, and one filter change is raised at the
        /// end.
        /// </summary>
        private async Task CreateFiltersAsync()
        {
            if (_filter != null && _filter.Items != null)
            {
                _filter.Items.Cleanup();
            }
            GetJobStatusDetails();
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                // System areas come from the service and need a vessel id. Job statuses come from
                // the TorvalixJobStatus enum.
                await GetJobTypeDetails();
            }
            
            if (_jobStatus != null && _jobStatus.Any())
            {
                // Any multi-select change on this menu notifies the owner.
                _jobStatusList = new MenuItemMultiSelection("Status", _ => RaiseFilterChange(), CreateJobStatus()) { DisplaySize = DisplaySize.All, Icon = "FilterGeometry" };

                if (_jobStatus != null)
                {
                    foreach (var value in _jobStatus)
                    {
                        // Initial state comes from the start parameter: with no single status but
                        // a status list, a box is checked when its identifier equals any listed
                        // key value; otherwise only the box matching the single status is checked;
                        // without a start parameter none are. Example: a list of two statuses
                        // checks those two boxes and leaves the rest unchecked.
                        _jobStatusList.Items.Add(new MenuItemCheckbox<Lookup>(value.Description, null, (item, b) =>
                        {
                            if (_jobStatusList != null)
                            {
                                if (b)
                                {
                                    // True only when no box is unchecked, i.e. all are checked,
                                    // and then the first multi-select entry is checked as well.
                                    if (!_jobStatusList.Items.Any(x => !x.IsChecked))
                                    {
                                        _jobStatusList.MultiSelectItems.FirstOrDefault()?.Check();
                                    }
                                }
                                else
                                {
                                    // Unchecking any single box clears the multi-select entries.
                                    _jobStatusList.UnSelectMulti();;
                                }
                            }
                        }) { Entity = value, IsChecked = 
                            _startParameter != null && _startParameter.SelectedJSAStatus == null && _startParameter.SelectedJSAStatusList != null ? _startParameter.SelectedJSAStatusList.Any(x => value.Identifier == x.GetKeyValue()) : _startParameter?.SelectedJSAStatus != null && value.Identifier == _startParameter.SelectedJSAStatus.Value.GetKeyValue()});
                    }
                }
            }

            if (_jobType != null && _jobType.Any())
            {
                // Unlike statuses, every system area box starts checked, and CreateJobType checks
                // its "All" entry too.
                _jobTypeList = new MenuItemMultiSelection( Constant.SystemArea, _ => RaiseFilterChange(), CreateJobType()) { DisplaySize = DisplaySize.All, Icon = "FilterGeometry" };

                if (_jobType != null)
                {
                    foreach (var value in _jobType)
                    {
                        _jobTypeList.Items.Add(new MenuItemCheckbox<Lookup>(value.Description, null, (item, b) =>
                        {
                            if (_jobTypeList != null)
                            {
                                if (b)
                                {
                                    if (!_jobTypeList.Items.Any(x => !x.IsChecked))
                                    {
                                        _jobTypeList.MultiSelectItems.FirstOrDefault()?.Check();
                                    }
                                }
                                else
                                {
                                    _jobTypeList.UnSelectMulti();
                                }
                            }
                        }) { Entity = value, IsChecked=true });
                    }
                }
            }

            _filter.Items.Add(_jobStatusList);
            _filter.Items.Add(_jobTypeList);
            // Null entries are skipped, and each multi-select group gets IsZeroItemsSelected
            // cleared.
            foreach (var item in _filter.Items)
            {
                if (item != null && item is MenuItemMultiSelection)
                {
                    (item as MenuItemMultiSelection).IsZeroItemsSelected = false;
                }
            }
            SetupRiskFilter(_startParameter);
            RaiseFilterChange();
        }
        /// <summary>
        /// A null parameter changes nothing. Otherwise every risk item is unchecked; if the
        /// parameter was not from a vessel click and names a risk type, the matching Total,
        /// MediumOrHigher or Average item is checked and RiskAssesmentType set to that value; else
        /// the first item is checked. Example: MediumOrHigher with IsVesselclicked false checks
        /// "Medium &amp; High".
        /// </summary>
        public void SetupRiskFilter(CrewRiskAssessmentStartParameter riskAssessmentStartparameter)
        {
            if (riskAssessmentStartparameter != null)
            {
                if (_riskFilter != null)
                {
                    _riskFilter.Items.ToList().ForEach(x => x.UnCheck());
                    if (!riskAssessmentStartparameter.IsVesselclicked && riskAssessmentStartparameter.RiskAssessmentType.HasValue)
                    {
                        RiskAssessment value = riskAssessmentStartparameter.RiskAssessmentType.Value;
                        if (value == RiskAssessment.Total)
                        {
                            _riskFilter.Items.Where(x => ((RiskAssessmentFilter)x).Status == RiskAssessment.Total).FirstOrDefault().IsChecked =true;
                        }
                        else if (value == RiskAssessment.MediumOrHigher)
                        {
                            _riskFilter.Items.Where(x => ((RiskAssessmentFilter)x).Status == RiskAssessment.MediumOrHigher).FirstOrDefault().IsChecked = true;
                        }
                        else if (value == RiskAssessment.Average)
                        {
                            _riskFilter.Items.Where(x => ((RiskAssessmentFilter)x).Status == RiskAssessment.Average).FirstOrDefault().IsChecked = true;
                        }
                        RiskAssesmentType = value;
                    }
                    else
                    {
                        _riskFilter.Items.FirstOrDefault().IsChecked = true;
                    }
                }
            }
        }
        /// <summary>
        /// Builds the "All" entry for system areas from every fetched lookup and checks it at
        /// creation, matching the all-checked boxes.
        /// </summary>
        private MenuItemCheckbox CreateJobType()
        {
            MenuItemCheckbox allItem = CreateTypeMultiCheckBoxItemJobTypeFilter("All", _jobType.ToArray());
            allItem.Check();
            return allItem;
        }
        /// <summary>
        /// When this entry is checked, it unchecks the other multi-select entries and checks
        /// exactly the boxes whose lookup is in its list, unchecking the rest; when unchecked,
        /// every box is unchecked. Its list and the boxes are built from the same _jobType
        /// instances, so Contains matches them.
        /// </summary>
        private MenuItemCheckbox CreateTypeMultiCheckBoxItemJobTypeFilter(string name, params Lookup[] jobType)
        {
            var item = new MenuItemCheckbox<List<Lookup>>(name, null, (menuItem, isChecked) =>
            {
                var items = _jobTypeList.Items.OfType<MenuItemCheckbox<Lookup>>().ToList();
                var otherItems = _jobTypeList.MultiSelectItems.Where(x => !Equals(x, menuItem)).ToList();
                var selectedJobTypes = ((MenuItemCheckbox<List<Lookup>>)menuItem).Entity;
                if (isChecked)
                {
                    foreach (var menu in otherItems)
                    {
                        menu.UnCheck();
                    }

                    foreach (var itm in items)
                    {
                        if (selectedJobTypes.Contains(itm.Entity))
                        {
                            itm.Check();
                        }
                        else
                        {
                            itm.UnCheck();
                        }
                    }
                }
                else
                {
                    foreach (var itm in items)
                    {
                        itm.UnCheck();
                    }
                }
            }) { Entity = jobType.ToList() };

            return item;
        }
        /// <summary>
        /// The busy count wraps the service call; a cancelled request is swallowed, so _jobType
        /// keeps its previous value, and while it is null no system area group is built.
        /// </summary>
        private async Task GetJobTypeDetails()
        {
            AddIsBusy();

            try
            {

                _jobType = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaDetail(_vesselId,GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        #region JobStatus

        /// <summary>
        /// Same pattern as the system area "All" entry, applied to _jobStatusList when its callback
        /// runs.
        /// </summary>
        private MenuItemCheckbox CreateTypeMultiCheckBoxItemJobStatusFilter(string name,params Lookup[] jobstatus )
        {
            var item = new MenuItemCheckbox<List<Lookup>>(name, null, (menuItem, isChecked) =>
            {
                var items = _jobStatusList.Items.OfType<MenuItemCheckbox<Lookup>>().ToList();
                var otherItems = _jobStatusList.MultiSelectItems.Where(x => !Equals(x, menuItem)).ToList();
                var selectedJobStatus = ((MenuItemCheckbox<List<Lookup>>)menuItem).Entity;
                if (isChecked)
                {
                    foreach (var menu in otherItems)
                    {
                        menu.UnCheck();
                    }

                    foreach (var itm in items)
                    {
                        if (selectedJobStatus.Contains(itm.Entity))
                        {
                            itm.Check();
                        }
                        else
                        {
                            itm.UnCheck();
                        }
                    }
                }
                else
                {
                    foreach (var itm in items)
                    {
                        itm.UnCheck();
                    }
                }
            }) { Entity = jobstatus.ToList()};

            return item;
        }

        /// <summary>
        /// One lookup per status, its identifier taken from GetKeyValue so it can be matched
        /// against the start parameter's statuses.
        /// </summary>
        private void GetJobStatusDetails()
        {
            _jobStatus = Enum.GetValues(typeof(TorvalixJobStatus)).OfType<TorvalixJobStatus>().Select(value => new Lookup { Identifier = value.GetKeyValue(), Description = value.GetDescription() }).ToList();
        }

        /// <summary>
        /// Unlike the system area "All" entry, this one is not checked at creation, since status
        /// boxes follow the start parameter.
        /// </summary>
        private MenuItemCheckbox CreateJobStatus()
        {
            MenuItemCheckbox allItem = CreateTypeMultiCheckBoxItemJobStatusFilter("All", _jobStatus.ToArray());
            return allItem;
        }
        #endregion
        /// <summary>
        /// Hierarchy selection handler: takes the selected entity as the menu item and records its
        /// id.
        /// </summary>
        private async void OnUserVesselHierarchyItemSelectetionChanged(SelectionMessage<UserVesselHierarchyItem> selectedVessel)
        {
            if (selectedVessel != null)
            {
                SelectedMenuItem = selectedVessel.SelectedItem.Entity;
                _vesselId = SelectedMenuItem.Identifier;
                // Before InitialiseAsync has made the filter groups only the vessel is taken;
                // InitialiseAsync then builds the filters for it.
                if (!string.IsNullOrEmpty(_vesselId) && _riskFilter != null)
                {
                    CreateRAFilters();
                    await CreateFiltersAsync();
                }
            }
        }

        #endregion

        private void OnIsVesselsOpenChanged()
        {
        }

        /// <summary>
        /// Routes every filter change the base class raises to the owner's callback.
        /// </summary>
        protected override void RaiseFilterChange()
        {
            if (ApplyFilterAction != null) ApplyFilterAction();
        }

        /// <summary>
        /// The search text is not read here; only the quick-search and clear-button flags are set.
        /// </summary>
        protected override void OnSearch(string searchText)
        {
            IsQuickSearch = true;
            IsClearVisible = true;
        }
        protected override void OnClearSearch()
        {
            ClearSearch();
        }

        /// <summary>
        /// Resets the search state; used by InitialiseAsync and by clearing a search.
        /// </summary>
        private void ClearSearch()
        {
            IsQuickSearch = false;
            IsClearVisible = false;
            SearchText = "";
        }
        /// <summary>
        /// Releases the hierarchy, the lookup and the start parameter, then clears the callback and
        /// commands before base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<SelectionMessage<UserVesselHierarchyItem>>(this, OnUserVesselHierarchyItemSelectetionChanged);

            if (_userVessel != null)
            {
                _userVessel.Cleanup();
                _userVessel = null;
            }

            if (_userVesselLookup != null)
            {
                _userVesselLookup.Cleanup();
                _userVesselLookup = null;
            }

            if (_startParameter != null)
            {
                _startParameter.Cleanup();
                _startParameter = null;
            }
            ApplyFilterAction = null;
            _vesselSectionCommand = null;
            _closeCommand = null;

            base.Cleanup();
        }
    }
}
