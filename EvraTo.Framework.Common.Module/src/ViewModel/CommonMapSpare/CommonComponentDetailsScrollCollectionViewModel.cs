/*
 * Lists a vessel's components page by page so the user can pick some to map to a job, then hands
 * the picked rows to whoever listens under the parent id. The base scroll collection calls
 * GetItems for each page. GetItems builds a search request from the filter properties (name,
 * full-text flag, criticality, category, top system area, module) unless the caller supplied one,
 * queries the vessel service and wraps each row. Rows already in the passed component id list are
 * shown but made unselectable. Select checks that the picked rows are active and, when validation
 * is on, that their counter types fit the job interval, then sends them through the messenger and
 * raises OnComponentsAdded.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.DataServices.Shared.Enumerations.EnumsHelper;
#endregion

namespace EvraTo.Framework.Common.Module.ViewModel.CommonMapSpare
{
    public partial class CommonComponentDetailsScrollCollectionViewModel : BaseScrollCollection<SearchJobMapComponentResponseViewModel>
    {
        #region Events

        /// <summary>
        /// Raised after a valid selection has been sent through the messenger; Cleanup drops any
        /// handler.
        /// </summary>
        public Action OnComponentsAdded;
        public Action OnComponentsCloned;

        #endregion

        #region Variables & Properties

        private string _vesselId;

        private string _parentId;

        private string _categoryId;

        private string _componentId;
        /// <summary>
        /// Ids of components already mapped; rows whose ComponentId is in this list come back with
        /// IsComponentSelectable set to false.
        /// </summary>
        private List<string> _componentIds;

        /// <summary>
        /// A request set by a constructor or by RefreshComponentdetails is reused for every page;
        /// when it is null, GetItems builds one from the filters and drops it again once results
        /// return.
        /// </summary>
        private SearchJobMapComponentRequest _searchRequest;

        /// <summary>
        /// These four flags describe the job interval's counter types; Select compares running
        /// hours, revolutions and events against each picked row, and a calendar interval skips
        /// that check.
        /// </summary>
        private bool _isRunningHours;

        private bool _isRevolutions;

        private bool _isEvents;

        private bool _isCalendar;

        /// <summary>
        /// While true, the next GetItems returns an empty page without querying and then clears the
        /// flag, so the first automatic load shows nothing until a search or refresh runs.
        /// </summary>
        private bool _isFirstTimeLoad;
        private string _topSystemAreaId;
        private string _moduleId;
        private string _componentName;
        private bool _isSearchAllText;
        private bool _canSearchAllText;
        private SpecialisedObservableCollection<Criticality> _criticality;
        private Criticality? _selectedCriticality;
        private RelayCommand _selectCommand;
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;

        public RelayCommand SelectCommand
        {
            get
            {
                // Created on first use with CanSelect as its guard; RaiseCommandChanges
                // re-evaluates that guard when row selection changes.
                return _selectCommand ?? (_selectCommand = new RelayCommand(Select, CanSelect));
            }
        }

        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(SearchComponent));
            }
        }
        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(Clear));
            }
        }

        /// <summary>
        /// When false, Select sends the picked rows without checking counter types. The first
        /// constructor clears it, the third keeps it true and the last takes it from the caller.
        /// </summary>
        private bool _isValidate = true;

        #endregion

        #region Constructors

        /// <summary>
        /// Passing isFirstTimeLoadNotRequired as true turns off the first-load skip, so the very
        /// first GetItems already queries the service.
        /// </summary>
        public CommonComponentDetailsScrollCollectionViewModel(INavigationContext context, string vesselId, List<string> componentIds, string parentId, SearchJobMapComponentRequest searchRequest, bool isFirstTimeLoadNotRequired = false) : base(context, false)
        {
            _isFirstTimeLoad = !isFirstTimeLoadNotRequired;
            _isValidate = false;

            // Store the passed variables
            _vesselId = vesselId;
            _parentId = parentId;
            _componentIds = componentIds;
            _searchRequest = searchRequest;

            GetCriticalityList();

            // Create the design time data (if required)
            if (IsInDesignMode)
            {
                ComponentName = "Gears";
            }
        }

        /// <summary>
        /// Leaves the vessel id and criticality unset: GetItems returns empty pages while the
        /// vessel id is blank, and no criticality filter is added because SelectedCriticality stays
        /// null.
        /// </summary>
        public CommonComponentDetailsScrollCollectionViewModel(INavigationContext context, string parentId) : base(context, false)
        {
            _isFirstTimeLoad = true;
            _parentId = parentId;
        }

        /// <summary>
        /// Keeps validation on and records the job interval's counter types for Select to check
        /// against.
        /// </summary>
        public CommonComponentDetailsScrollCollectionViewModel(INavigationContext context, string vesselId, List<string> componentIds, string parentId, SearchJobMapComponentRequest searchRequest, bool isCalendar, bool isRunningHours, bool isRevolution, bool isEvents) : base(context, false)
        {
            _isFirstTimeLoad = true;
            // Store the passed variables
            _vesselId = vesselId;
            _parentId = parentId;
            _componentIds = componentIds;
            _searchRequest = searchRequest;
            _isCalendar = isCalendar;
            _isEvents = isEvents;
            _isRevolutions = isRevolution;
            _isRunningHours = isRunningHours;
            GetCriticalityList();

            // Create the design time data (if required)
            if (IsInDesignMode)
            {
                ComponentName = "Gears";
            }
        }

        /// <summary>
        /// Leaves the first-load flag false, so the first page is queried at once when a vessel id
        /// is given.
        /// </summary>
        public CommonComponentDetailsScrollCollectionViewModel(INavigationContext context, string vesselId, string parentId, bool isValidate) : base(context, false)
        {
            _vesselId = vesselId;
            _parentId = parentId;
            _isValidate = isValidate;
            GetCriticalityList();
        }

        #endregion

        #region Command Functions

        private bool CanSelect()
        {
            return Items != null && Items.Any(x => x.IsSelected);
        }

        private void Select()
        {
            // Check if any have been selected first
            if (Items != null && Items.Any(x => x.IsSelected))
            {
                // Every picked row must be active; one inactive row stops the whole selection with
                // an alert.
                var isActiveComponent = Items.Where(x => x.IsSelected).All(component => component.IsActive);
                var isRevolutionValid = false;
                if (!isActiveComponent)
                {
                    VMService.DialogService.AlertOnUI(MessageType.AlertMessage, "Inactive component cannot be mapped.");
                }
                else
                {
                    // Check the component counter types against the job interval
                    if (_isValidate)
                    {
                     // A calendar interval needs no counter match, so the selection passes as it
                     // is.
                     if(_isCalendar)
                        {
                            isRevolutionValid = true;
                        }
                        else if (!isRevolutionValid)
                        {
                            isRevolutionValid = true;
                            foreach (var item in Items.Where(x => x.IsSelected).ToList())
                            {
                                // Counts how many of the job's counter types this row also
                                // carries. For example, a job on running hours and a row with only
                                // an event counter gives 0 and rejects the selection, while a row
                                // with a running-hour counter gives 1 and passes.
                                var isValid = 0;

                                if (_isRunningHours && item.RunningHourCounter.HasValue && item.RunningHourCounter.Value)
                                {

                                    isValid++;
                                }

                                if (_isRevolutions && item.RevolutionCounter.HasValue && item.RevolutionCounter.Value)
                                {
                                    isValid++;
                                }

                                if (_isEvents && item.EventCounter.HasValue && item.EventCounter.Value)
                                {
                                    isValid++;
                                }

                                if (isValid == 0)
                                {
                                    VMService.DialogService.AlertOnUI(MessageType.AlertMessage, "One or more component counter type does not match with job interval counter type. Select another component.");
                                    isRevolutionValid = false;
                                    // One mismatch rejects all picks, so the remaining rows are
                                    // not checked.
                                    break;
                                }
                            }
                        }
                    }
                    // Only continue if the selection is valid or no validation is required
                    if (isRevolutionValid || !_isValidate)
                    {
                        // The parent id is the messenger token, so only recipients registered with
                        // that token receive the list.
                        Messenger.Default.Send(Items.Where(x => x.IsSelected).ToList(), _parentId);

                        // Execute additional code
                        OnComponentsAdded?.Invoke();
                    }
                }
            }
        }

        /// <summary>
        /// Stores the new scope and reloads; leaving searchRequest null makes GetItems build its
        /// request from these values and the current filter properties.
        /// </summary>
        public void RefreshComponentdetails(string categoryId, string componentId, string topSystemAreaId, string moduleId ,SearchJobMapComponentRequest searchRequest = null)
        {
            _categoryId = categoryId;
            _componentId = componentId;
            _topSystemAreaId = topSystemAreaId;
            _moduleId = moduleId;
            _searchRequest = searchRequest;
            SearchComponent();
        }

        private void RaiseCommandChanges()
        {
            // Raised only when the command already exists, so the getter does not create it just
            // to notify.
            if (_selectCommand != null)
                SelectCommand.RaiseCanExecuteChanged();
        }

        private void GetCriticalityList()
        {
            // Fills the list with every Criticality value in enum declaration order and selects
            // the first one.
            Criticality = new SpecialisedObservableCollection<Criticality>(Enum.GetValues(typeof(Criticality)).OfType<Criticality>().ToList());

            if (Criticality != null && Criticality.Any())
            {
                SelectedCriticality = Criticality.FirstOrDefault();
            }
        }

        /// <summary>
        /// Resets only the filter inputs; the shown results stay until the next search.
        /// </summary>
        private void Clear()
        {
            ComponentName = null;
            IsSearchAllText = false;
            SelectedCriticality = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.Criticality.All;
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Called by the base collection for each page; request carries the paging data and token
        /// cancels the service call.
        /// </summary>
        protected override async Task<ScrollResult<List<SearchJobMapComponentResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            if (!_isFirstTimeLoad)
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // Track number of requests executing in the background
                    AddIsBusy();

                    PagedResponse<List<SearchJobMapComponentResponse>> result = null;
                    // Remembers whether the request is built here, so it can be discarded after
                    // the results arrive and rebuilt from the current filters next time.
                    var isRequestBuilt = _searchRequest == null;

                    // Build the search command (if not already)
                    if (_searchRequest == null)
                    {
                        _searchRequest = new SearchJobMapComponentRequest
                        {
                            VesselId = _vesselId,
                            IsFullTextSearch = IsSearchAllText,
                            ComponentName = ComponentName,
                            ComponentId = _componentId,
                            SyatemAreaId = _categoryId,
                            OnlyWithClassCode = -1,
                            TopSystemAreaId = _topSystemAreaId,
                            IsAssigned = -1,
                            ModuleId = _moduleId
                        };

                        if (SelectedCriticality != null)
                        {
                            // The selected criticality's key value from GetKeyValue is converted
                            // to a short for the request.
                            _searchRequest.IsCritical = Convert.ToInt16(SelectedCriticality.Value.GetKeyValue());
                        }
                    }

                    try
                    {
                        // Combines the paging data with the search criteria for the service call.
                        var corePagedRequest = new CorePagedRequest<SearchJobMapComponentRequest>(request, _searchRequest);

                        result = await VMService.DataService.VesselServiceCoreAPI.GetComponentsForJob(corePagedRequest, token);
                    }
                    catch (OperationCanceledException)
                    {
                        // Ignore any cancelled operations
                    }
                    finally
                    {
                        // Stop tracking request
                        RemoveIsBusy();
                    }

                    // Check if anything was returned
                    if (result?.Result != null)
                    {
                        // Each row's SelectionChanged is hooked so that picking or clearing a row
                        // updates the Select command.
                        var data = result.Result.Select(x => new SearchJobMapComponentResponseViewModel(x, NavigationContext)).ToList();

                        data.ForEach(x => x.SelectionChanged += OnSelectedComponentChanged);

                        if (_componentIds != null && _componentIds.Any())
                        {
                            data.Where(y => _componentIds.Contains(y.ComponentId)).ToList().ForEach(x => x.IsComponentSelectable = false);
                        }

                        // Re-evaluates the Select guard for the newly loaded rows.
                        OnSelectedComponentChanged();

                        // Reset the variables after search results return
                        if (isRequestBuilt)
                            _searchRequest = null;

                        // Paging totals come straight from the service response.
                        return new ScrollResult<List<SearchJobMapComponentResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
                    }
                }
            }
            // Reached on the skipped first load, a blank vessel id, cancellation or an empty
            // response; each returns an empty page.
            _isFirstTimeLoad = false;
            // Something went wrong or nothing found
            return ScrollResult<List<SearchJobMapComponentResponseViewModel>>.EmptyResult();
        }

        #endregion

        #region ICleanup
        public override void Cleanup()
        {
            if (_searchRequest != null)
            {
                _searchRequest = null;
            }

            // Dropping the handler keeps the owner from being called back after cleanup.
            if (OnComponentsAdded != null)
            {
                OnComponentsAdded = null;
            }

            if (Criticality != null)
            {
                // The items are cleaned first, then the collection is emptied and cleaned itself.
                Criticality.CleanupItems();
                Criticality.Clear();
                Criticality.Cleanup();

                Criticality = null;
            }

            if (SelectedCriticality != null)
            {
                SelectedCriticality = null;
            }

            // Nulled commands are created again by their getters if they are used later.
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
        #endregion
        /// <summary>
        /// Declared partial so the implementation below can be hooked to each row's
        /// SelectionChanged event.
        /// </summary>
        partial void OnSelectedComponentChanged();

        /// <summary>
        /// A row was picked or cleared: the Select command is re-evaluated.
        /// </summary>
        partial void OnSelectedComponentChanged()
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Loads the components of the chosen category or system area again, from the first page.
        /// </summary>
        private void SearchComponent()
        {
            // Hands reloading to the base collection, which asks for pages again through GetItems.
            Refresh();
        }

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public string ComponentId
        {
            get { return _componentId; }
            set
            {
                _componentId = value;
                RaisePropertyChanged(() => ComponentId);
            }
        }

        public string TopSystemAreaId
        {
            get { return _topSystemAreaId; }
            set
            {
                _topSystemAreaId = value;
                RaisePropertyChanged(() => TopSystemAreaId);
            }
        }

        public string ModuleId
        {
            get { return _moduleId; }
            set
            {
                _moduleId = value;
                RaisePropertyChanged(() => ModuleId);
            }
        }

        public string ComponentName
        {
            get { return _componentName; }
            set
            {
                _componentName = value;
                RaisePropertyChanged(() => ComponentName);
            }
        }

        public bool IsSearchAllText
        {
            get { return _isSearchAllText; }
            set
            {
                _isSearchAllText = value;
                RaisePropertyChanged(() => IsSearchAllText);
            }
        }

        public SpecialisedObservableCollection<Criticality> Criticality
        {
            get { return _criticality; }
            set
            {
                _criticality = value;
                RaisePropertyChanged(() => Criticality);
            }
        }

        public Criticality? SelectedCriticality
        {
            get { return _selectedCriticality; }
            set
            {
                _selectedCriticality = value;
                RaisePropertyChanged(() => SelectedCriticality);
            }
        }
    }
}
