/*
 * Lists the components of a vessel that can be mapped to a job, filtered by name, a full-text flag
 * and criticality, and sends the chosen ones back to the screen that opened it. GetItems either
 * builds a SearchJobMapComponentRequest from the filter fields or uses one passed in through a
 * constructor or RefreshComponentdetails. It then pages that request through the vessel core API
 * and wraps each result in a SearchJobMapComponentResponseViewModel, whose SelectionChanged
 * re-evaluates SelectCommand. Select requires every selected component to be active and, when
 * validation is on, to have a counter matching the job's interval types. It then publishes the
 * selection through the MvvmLight Messenger on the _parentId token and raises OnComponentsAdded.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Enumerations;
using System.Linq;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
    public class ComponentDetailsScrollCollectionViewModel : BaseScrollCollection<SearchJobMapComponentResponseViewModel>
    {
        /// <summary>
        /// Raised after Select has sent the selected components; Cleanup clears it.
        /// </summary>
        public Action OnComponentsAdded;

        public Action OnComponentsCloned;

        private string _vesselId;
        private string _parentId;
        private string _categoryId;
        private string _componentId;
        /// <summary>
        /// Ids of components that are already chosen; matching search results are still shown but
        /// marked not selectable.
        /// </summary>
        private List<string> _componentIds;
        /// <summary>
        /// Request for the next fetch. When it is null, GetItems builds one from the current
        /// filters. After each successful fetch it is reset to null, so later pages and searches
        /// pick up changed filters. A cancelled or empty fetch leaves it in place for the next
        /// call.
        /// </summary>
        private SearchJobMapComponentRequest _searchRequest = null;
        /// <summary>
        /// The four flags below are the job's interval counter types. Unless _isCalendar is set,
        /// Select requires each selected component to have at least one counter that matches an
        /// enabled flag.
        /// </summary>
        private bool _isRunningHours;
        private bool _isRevolutions;
        private bool _isEvents;
        private bool _isCalendar;
        /// <summary>
        /// When true, the next GetItems call skips the service, returns an empty result and clears
        /// the flag.
        /// </summary>
        private bool _isFirstTimeLoad = false;
        private string _topSystemAreaId;
        private string _moduleId;
        /// <summary>
        /// When false, Select skips the calendar and counter checks and sends any selection that is
        /// all active.
        /// </summary>
        private bool _isValidate = true;

        private string _componentName;
        public string ComponentName
        {
            get
            {
                return _componentName;
            }

            set
            {
                if(Set(() => ComponentName, ref _componentName, value))
                {
                    // Full-text search is offered only when a non-blank name is entered; clearing
                    // the name also switches the option off.
                    CanSearchAllText = !string.IsNullOrWhiteSpace(ComponentName);
                    if (!CanSearchAllText)
                    {
                        IsSearchAllText = false;
                    }

                }

            }
        }

        private bool _isSearchAllText;

        public bool IsSearchAllText
        {
            get
            {
                return _isSearchAllText;
            }

            set
            {
                Set(() => IsSearchAllText, ref _isSearchAllText, value);
            }

        }

        private bool _canSearchAllText;

        public bool CanSearchAllText
        {
            get
            {
                return _canSearchAllText;
            }

            set
            {
                Set(() => CanSearchAllText, ref _canSearchAllText, value);
            }

        }

        private SpecialisedObservableCollection<Criticality> _criticality;
        public SpecialisedObservableCollection<Criticality> Criticality
        {
            get
            {
                return _criticality;
            }

            set
            {
                Set(() => Criticality, ref _criticality, value);
            }
        }

        private Criticality? _selectedCriticality;
        public Criticality? SelectedCriticality
        {
            get
            {
                return _selectedCriticality;
            }

            set
            {
                Set(() => SelectedCriticality, ref _selectedCriticality, value);
            }

        }

        /// <summary>
        /// Command for Select
        /// </summary>
        private RelayCommand _selectCommand;
        /// <summary>
        /// Gets the <see cref="SelectCommand"/>.
        /// </summary>
        /// <value>The select command</value>
        public RelayCommand SelectCommand
        {
            get
            {
                // CanSelect gates the command, and RaiseCommandChanges re-evaluates it whenever
                // the item selection changes.
                return _selectCommand ?? (_selectCommand = new RelayCommand(Select, CanSelect));
            }
        }

        /// <summary>
        /// Command for Search
        /// </summary>
        private RelayCommand _searchCommand;
        /// <summary>
        /// Gets the <see cref="SearchCommand"/>.
        /// </summary>
        /// <value>The search command</value>
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(SearchComponent));
            }
        }

        /// <summary>
        /// Command for Clear
        /// </summary>
        private RelayCommand _clearCommand;
        /// <summary>
        /// Gets the <see cref="ClearCommand"/>.
        /// </summary>
        /// <value>The clear command</value>
        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(Clear));
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context"></param>
        /// <param name="vesselId"></param>
        /// <param name="componentIds"></param>
        /// <param name="isFirstTimeLoadNotRequired"> only for calendar when system area data loaded at first time, it should not get search component list</param>
        /// <param name="searchRequest"></param>
        /// <param name="parentId"> / parentId is to send selected component to respective screen</param>
        public ComponentDetailsScrollCollectionViewModel(INavigationContext context, string vesselId, List<string> componentIds, string parentId, SearchJobMapComponentRequest searchRequest, bool isFirstTimeLoadNotRequired = false) : base(context, enableLoadOnDemand: false)
        {
            // The flag is the inverse of the parameter. With the default false, the flag is true,
            // so the first GetItems call returns empty instead of querying.
            _isFirstTimeLoad = !isFirstTimeLoadNotRequired;
            this._vesselId = vesselId;
            this._parentId = parentId;
            this._componentIds = componentIds;
            this._searchRequest = searchRequest;

            // Fills the criticality filter and selects its first value before any search runs.
            GetCriticalityList();

            if (IsInDesignMode)
            {
                ComponentName = "Gears";
            }
        }

        /// <summary>
        /// This overload sets no vessel id, so GetItems returns empty results for this instance. It
        /// also leaves the criticality list unset, so a built request would carry no IsCritical
        /// value.
        /// </summary>
        public ComponentDetailsScrollCollectionViewModel(INavigationContext context, string parentId) : base(context, enableLoadOnDemand: false)
        {
            _isFirstTimeLoad = true;
            this._parentId = parentId;
        }

        /// <summary>
        /// The four flags passed here drive the counter check in Select.
        /// </summary>
        public ComponentDetailsScrollCollectionViewModel(INavigationContext context, string vesselId, List<string> componentIds, string parentId, SearchJobMapComponentRequest searchRequest, bool isCalendar, bool isRunningHours, bool isRevolution, bool isEvents) : base(context, enableLoadOnDemand: false)
        {
            _isFirstTimeLoad = true;
            this._vesselId = vesselId;
            this._parentId = parentId;
            this._componentIds = componentIds;
            this._searchRequest = searchRequest;
            this._isCalendar = isCalendar;
            this._isEvents = isEvents;
            this._isRevolutions = isRevolution;
            this._isRunningHours = isRunningHours;


            GetCriticalityList();

            if (IsInDesignMode)
            {
                ComponentName = "Gears";
            }
        }

        /// <summary>
        /// This overload leaves the first-load flag false, so the first GetItems call queries at
        /// once. Passing isValidate false makes Select skip the counter checks.
        /// </summary>
        public ComponentDetailsScrollCollectionViewModel(INavigationContext context, string vesselId, string parentId, bool isValidate) : base(context, enableLoadOnDemand: false)
        {
            this._vesselId = vesselId;
            this._parentId = parentId;
            this._isValidate = isValidate;

            GetCriticalityList();
        }

        private bool CanSelect()
        {
            // Enabled only when at least one loaded item is selected.
            return Items != null && Items.Any(x => x.IsSelected);
        }

        private void Select()
        {
            if (Items != null && Items.Where(x => x.IsSelected).Any())
            {
                // A single inactive component in the selection blocks the whole mapping before any
                // other check runs.
                bool isSelectedActiveComponents = Items.Where(x => x.IsSelected).All(component => component.IsActive);
                bool canAssign = false;
                if (!isSelectedActiveComponents)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Inactive component cannot be mapped.");
                    return;
                }

                if (_isValidate)
                {
                    // Calendar jobs need no counter match.
                    if (_isCalendar)
                    {
                        canAssign = true;
                    }
                    else if (!canAssign)
                    {
                        canAssign = true;

                        // Each selected component needs at least one counter matching an interval
                        // type enabled for the job. Example: with only _isRunningHours set, a
                        // component with RevolutionCounter true and RunningHourCounter false
                        // scores 0, so the alert is shown and nothing is sent.
                        foreach (SearchJobMapComponentResponseViewModel componentResponse in Items.Where(x => x.IsSelected).ToList())
                        {
                            int minIntervalCount = 0;
                            if (_isRunningHours && componentResponse.RunningHourCounter == true)
                            {
                                minIntervalCount++;
                            }
                            if (_isRevolutions && componentResponse.RevolutionCounter == true)
                            {
                                minIntervalCount++;
                            }
                            if (_isEvents && componentResponse.EventCounter == true)
                            {
                                minIntervalCount++;
                            }

                            if (minIntervalCount == 0)
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Error, "One or more component counter type does not match with job interval counter type. Select another component.");
                                canAssign = false;
                                // The first mismatch stops the loop, so one alert covers the whole
                                // selection.
                                break;
                            }
                        }
                    }
                }
                if (canAssign || !_isValidate)
                {
                    // Only recipients registered for a List of these view models with the
                    // _parentId token receive this message.
                    Messenger.Default.Send(Items.Where(x => x.IsSelected).ToList(), _parentId);
                    OnComponentsAdded?.Invoke();
                }

            }

        }

        /// <summary>
        /// Stores the category, component, top system area and module filters and reloads. A null
        /// searchRequest makes GetItems build the request from these fields and the UI filters.
        /// </summary>
        public void RefreshComponentdetails(string categoryId, string componentId, string topSystemAreaId, string moduleId, SearchJobMapComponentRequest searchRequest = null)
        {
            this._categoryId = categoryId;
            this._componentId = componentId;
            this._topSystemAreaId = topSystemAreaId;
            this._moduleId = moduleId;
            this._searchRequest = searchRequest;
            SearchComponent();

        }

        /// <summary>
        /// Raises command changes when the selected component changes
        /// </summary>
        public void OnSelectedComponentChanged()
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Raise CanExecute changed for all commands
        /// </summary>
        private void RaiseCommandChanges()
        {
            // Checks the field rather than the property, so the command is not created just to
            // raise the event.
            if (_selectCommand != null)
            {
                SelectCommand.RaiseCanExecuteChanged();
            }
        }

        private void GetCriticalityList()
        {
            // Lists every Criticality enum value in declaration order and selects the first one.
            Criticality = new SpecialisedObservableCollection<Criticality>(Enum.GetValues(typeof(Criticality)).OfType<Criticality>().ToList());
            if (Criticality != null && Criticality.Any())
            {
                SelectedCriticality = Criticality.FirstOrDefault();
            }
        }

        /// <summary>
        /// Search component based on key 
        /// </summary>
        private void SearchComponent()
        {
            this.Refresh();
        }

        private void Clear()
        {
            ComponentName = null;
            IsSearchAllText = false;
            // Resets the filters only; the list is not reloaded until a search runs.
            SelectedCriticality = EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations.Criticality.All;
        }

        /// <summary>
        /// On selection changed
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            base.OnSelectedItemChanged();
            // Keeps the enabled state of SelectCommand in step with the selected item.
            RaiseCommandChanges();
        }

        protected override async Task<ScrollResult<List<SearchJobMapComponentResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {

            // Queries only when the first-load skip is not pending and a vessel id is set; every
            // other path falls through to the empty result below.
            if (_isFirstTimeLoad == false)
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // The busy marker is removed in the finally block even when the call throws.
                    AddIsBusy();
                    var result = default(PagedResponse<List<SearchJobMapComponentResponse>>);
                    if (_searchRequest == null)
                    {
                        // Built from the current filters whenever no request was supplied. The two
                        // -1 values are fixed and do not follow any UI state.
                        _searchRequest = new SearchJobMapComponentRequest
                        {
                            VesselId = _vesselId,
                            IsFullTextSearch = IsSearchAllText,
                            ComponentName = ComponentName,
                            ComponentId = _componentId,
                            SyatemAreaId = _categoryId,
                            OnlyWithClassCode = -1,
                            IsAssigned = -1,
                            TopSystemAreaId = _topSystemAreaId,
                            ModuleId = _moduleId
                        };

                        if (SelectedCriticality.HasValue)
                        {
                            // Left unset when no criticality is selected.
                            _searchRequest.IsCritical = Convert.ToInt16(EnumsHelper.GetKeyValue(SelectedCriticality.Value));
                        }
                    }
                    // A cancelled fetch is swallowed and leaves result null, so the empty result
                    // is returned. Other exceptions propagate after the busy marker is removed.
                    try
                    {
                        CorePagedRequest<SearchJobMapComponentRequest> corePagedRequest = new CorePagedRequest<SearchJobMapComponentRequest>(request, _searchRequest);
                        // The page being asked for travels in request, paired with the search
                        // criteria in one CorePagedRequest.
                        result = await VMService.DataService.VesselServiceCoreAPI.GetComponentsForJob(corePagedRequest, token);
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    if (result != null && result.Result != null)
                    {
                        List<SearchJobMapComponentResponseViewModel> data = result.Result.Select(x => new SearchJobMapComponentResponseViewModel(x, NavigationContext)).ToList();
                        // A selection change on any item re-evaluates SelectCommand.
                        data.ForEach(x => x.SelectionChanged += OnSelectedComponentChanged);

                        if (_componentIds != null && _componentIds.Any())
                        {
                            // Components that are already chosen stay in the list but cannot be
                            // picked again.
                            data.Where(y => _componentIds.Contains(y.ComponentId)).ToList().ForEach(x => x.IsComponentSelectable = false);
                        }

                        // Refreshes SelectCommand for the new page.
                        OnSelectedComponentChanged();
                        // Dropping the request makes the next page or search rebuild it from the
                        // filters as they are then.
                        _searchRequest = null;
                        // The paging figures are passed through unchanged from the service
                        // response.
                        return new ScrollResult<List<SearchJobMapComponentResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
                    }
                }
            }

            // Reached when the first load is skipped, when no vessel id is set, or when the
            // response is null or cancelled; each case clears the first-load flag.
            _isFirstTimeLoad = false;
            return ScrollResult<List<SearchJobMapComponentResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Drops the request, the callback, the criticality list and the commands before the base
        /// cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_searchRequest != null)
            {
                _searchRequest = null;
            }

            if (OnComponentsAdded != null)
            {
                OnComponentsAdded = null;
            }

            if (Criticality != null)
            {
                // The items are cleaned and removed before the collection itself is cleaned and
                // released.
                Criticality.CleanupItems();
                Criticality.Clear();
                Criticality.Cleanup();
                Criticality = null;
            }

            if (SelectedCriticality != null)
            {
                SelectedCriticality = null;
            }
            if (_selectCommand != null)
            {
                _selectCommand = null;
            }
            if (_searchCommand != null)
            {
                _searchCommand = null;
            }
            base.Cleanup();
        }
    }
}
