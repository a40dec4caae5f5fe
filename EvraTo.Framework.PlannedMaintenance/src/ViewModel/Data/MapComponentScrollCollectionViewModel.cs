/*
 * Pages a scrollable list of components that the user filters by name, full-text flag and
 * criticality, then selects and hands back to the caller. GetItems builds a
 * SearchJobMapComponentRequest from the filter fields when no request was supplied, calls the core
 * API, wraps each response in a row view model, and marks rows whose ids are already in the given
 * id list as not selectable. It also hooks each row's SelectionChanged so the Select command
 * re-checks whether it can run. Select requires every chosen component to be active and, unless
 * validation is off or the job is standing or calendar based, each to share a counter type with
 * the job's interval flags. On success it sends the selected rows through Messenger, using the
 * parent id as token, and raises OnComponentsAdded.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class MapComponentScrollCollectionViewModel : BaseScrollCollection<SearchJobMapComponentResponseViewModel>
    {
        #region Events
        /// <summary>
        /// Invoked after Select has sent the selected rows; Cleanup sets it to null.
        /// </summary>
        public Action OnComponentsAdded;
        public Action OnComponentsCloned;
        #endregion

        #region Fields
        private string _vesselId;
        private string _parentId;
        private string _categoryId;
        private string _componentId;
        private List<string> _componentIds;
        /// <summary>
        /// Request used as-is for the next fetch. GetItems sets it to null after a fetch that
        /// returns a result, so later pages and refreshes build a new request from the current
        /// filter fields.
        /// </summary>
        private SearchJobMapComponentRequest _searchRequest;
        /// <summary>
        /// The four counter flags and _isStandingWO describe the job's interval and decide which
        /// checks Select runs.
        /// </summary>
        private bool _isRunningHours;
        private bool _isRevolutions;
        private bool _isEvents;
        private bool _isCalendar;
        /// <summary>
        /// While true, the next GetItems call skips the API, returns an empty result and clears the
        /// flag, so data arrives only on a later refresh.
        /// </summary>
        private bool _isFirstTimeLoad;
        private string _topSystemAreaId;
        private bool _isStandingWO;
        private string _moduleId;
        private string _componentName;
        private bool _isSearchAllText;
        private bool _canSearchAllText;
        private SpecialisedObservableCollection<Criticality> _criticality;
        private Criticality? _selectedCriticality;
        private RelayCommand _selectCommand;
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;
        #endregion

        #region Properties
        public string ComponentName
        {
            get { return _componentName; }
            set
            {
                if (Set(() => ComponentName, ref _componentName, value))
                {
                    // Full-text search needs a non-blank name. For example, setting "  " makes
                    // CanSearchAllText false and also turns IsSearchAllText off.
                    CanSearchAllText = !string.IsNullOrWhiteSpace(ComponentName);
                    if (!CanSearchAllText)
                    {
                        IsSearchAllText = false;
                    }
                }
            }
        }

        public bool IsSearchAllText
        {
            get { return _isSearchAllText; }
            set { Set(() => IsSearchAllText, ref _isSearchAllText, value); }
        }

        public bool CanSearchAllText
        {
            get { return _canSearchAllText; }
            set { Set(() => CanSearchAllText, ref _canSearchAllText, value); }
        }

        public SpecialisedObservableCollection<Criticality> Criticality
        {
            get { return _criticality; }
            set { Set(() => Criticality, ref _criticality, value); }
        }

        public Criticality? SelectedCriticality
        {
            get { return _selectedCriticality; }
            set { Set(() => SelectedCriticality, ref _selectedCriticality, value); }
        }

        public RelayCommand SelectCommand
        {
            get
            {
                // Created on first access; CanSelect decides whether it is enabled, and
                // RaiseCommandChanges re-queries that.
                return
                    _selectCommand
                    ?? (_selectCommand = new RelayCommand(Select, CanSelect));
            }
        }

        public RelayCommand SearchCommand
        {
            get
            {
                return
                    _searchCommand
                    ?? (_searchCommand = new RelayCommand(SearchComponent));
            }
        }

        public RelayCommand ClearCommand
        {
            get
            {
                return
                    _clearCommand
                    ?? (_clearCommand = new RelayCommand(Clear));
            }

        }
        #endregion
        /// <summary>
        /// Only the third constructor can set this to false; when false, Select skips every
        /// active-state-independent counter check and always sends the selection.
        /// </summary>
        private bool _isValidate = true;

        #region Constructor
        public MapComponentScrollCollectionViewModel(INavigationContext context, string vesselId, List<string> componentIds,string parentId, SearchJobMapComponentRequest searchRequest, bool isFirstTimeLoadNotRequired = false)
            : base(context, autoDownload: false)
        {
            // Passing true for isFirstTimeLoadNotRequired lets the very first GetItems call fetch
            // data.
            _isFirstTimeLoad = !isFirstTimeLoadNotRequired;
            _vesselId = vesselId;
            _parentId = parentId;
            _componentIds = componentIds;
            _searchRequest = searchRequest;
            // Fills the criticality choices and selects the first enum value before any search
            // builds a request.
            GetCriticalityList();
            if (IsInDesignMode)
            {
                // Sample value shown only in the designer.
                ComponentName = "Gears";
            }
        }

        public MapComponentScrollCollectionViewModel(INavigationContext context, string vesselId, List<string> componentIds, string parentId, SearchJobMapComponentRequest searchRequest, bool isCalendar, bool isRunningHours, bool isRevolution, bool isEvents, bool isStandingWO)
            : base(context, autoDownload: false)
        {
            // This constructor always defers the first load until a later refresh.
            _isFirstTimeLoad = true;

            _vesselId = vesselId;
            _parentId = parentId;
            _componentIds = componentIds;
            _searchRequest = searchRequest;
            _isCalendar = isCalendar;
            _isEvents = isEvents;
            _isRevolutions = isRevolution;
            _isRunningHours = isRunningHours;
            _isStandingWO = isStandingWO;
            GetCriticalityList();
            if (IsInDesignMode)
            {
                ComponentName = "Gears";
            }
        }

        /// <summary>
        /// To validate component against counter
        /// </summary>
        public MapComponentScrollCollectionViewModel(INavigationContext context, string vesselId, string parentId, bool isValidate)
            : base(context, autoDownload: false)
        {
            // _isFirstTimeLoad keeps its default of false here, so the first GetItems call fetches
            // immediately; no excluded ids or preset request are supplied.
            _vesselId = vesselId;
            _parentId = parentId;
            _isValidate = isValidate;
            GetCriticalityList();
        }
        #endregion

        #region CheckIfComponentsSelected
        private bool CanSelect()
        {
            // Enabled only when at least one loaded row is ticked.
            return this.Items != null && this.Items.Any(x => x.IsSelected);
        }
        #endregion

        #region Select
        private void Select()
        {
            if (Items == null) return;

            List<SearchJobMapComponentResponseViewModel> selectedComponents = Items.Where(x => x.IsSelected).ToList();

            // Any() is needed because All() on an empty list returns true; an empty selection is
            // treated as not active and shows the warning.
            bool isActiveComponent = selectedComponents.Any() && selectedComponents.All(component => component.IsActive);

            if (!isActiveComponent)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Inactive component cannot be mapped.");
                return;
            }

            bool isValid = false;
            if (_isValidate)
            {
                // No validation required
                if (_isStandingWO)
                {
                    isValid = true;
                }
                // No validation required
                else if (_isCalendar)
                {
                    isValid = true;
                }
                else if (!isValid)
                {
                    isValid = true;
                    // A component passes when at least one of its counters is true and the job
                    // uses that same counter type. For example, a running-hours job and a
                    // component with only RevolutionCounter true gives a count of 0, shows the
                    // error and stops at that component.
                    foreach (SearchJobMapComponentResponseViewModel component in selectedComponents)
                    {
                        int cntTypeCount = 0;
                        if (_isRunningHours && component.RunningHourCounter.HasValue && component.RunningHourCounter.Value)
                        {
                            cntTypeCount++;
                        }
                        if (_isRevolutions && component.RevolutionCounter.HasValue && component.RevolutionCounter.Value)
                        {
                            cntTypeCount++;
                        }
                        if (_isEvents && component.EventCounter.HasValue && component.EventCounter.Value)
                        {
                            cntTypeCount++;
                        }
                        if (cntTypeCount == 0)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "One or more component counter type does not match with job interval counter type. Select another component.");
                            isValid = false;
                            break;
                        }
                    }
                }
            }
            // With validation off the selection is sent without the counter checks.
            if (isValid || !_isValidate)
            {
                // The parent id is the Messenger token, so only recipients registered with that
                // same token receive the list.
                Messenger.Default.Send(Items.Where(x => x.IsSelected).ToList(), _parentId);
                if (OnComponentsAdded != null)
                {
                    OnComponentsAdded();
                }
            }
        }
        #endregion

        #region RefreshComponentdetails
        /// <summary>
        /// searchRequest defaults to null, which replaces any stored request so GetItems builds one
        /// from these ids and the filter fields.
        /// </summary>
        public void RefreshComponentdetails(string categoryId, string componentId, string topSystemAreaId, string moduleId, SearchJobMapComponentRequest searchRequest = null)
        {
            _categoryId = categoryId;
            _componentId = componentId;
            _topSystemAreaId = topSystemAreaId;
            _moduleId = moduleId;
            _searchRequest = searchRequest;
            SearchComponent();
        }
        #endregion

        public void OnSelectedComponentChanged()
        {
            RaiseCommandChanges();
        }

        private void RaiseCommandChanges()
        {
            // Checks the field so that raising does not create the command just to notify it.
            if (_selectCommand != null)
            {
                SelectCommand.RaiseCanExecuteChanged();
            }
        }

        private void GetCriticalityList()
        {
            // Enum.GetValues returns the values in numeric order, so FirstOrDefault selects the
            // lowest-valued criticality.
            Criticality = new SpecialisedObservableCollection<Criticality>(Enum.GetValues(typeof(Criticality)).OfType<Criticality>().ToList());
            if (Criticality != null && Criticality.Any())
            {
                SelectedCriticality = Criticality.FirstOrDefault();
            }
        }

        private void SearchComponent()
        {
            Refresh();
        }

        private void Clear()
        {
            ComponentName = null;
            IsSearchAllText = false;
            // Resets the filters only; a new search runs only when SearchCommand is executed.
            SelectedCriticality = Enumerations.Criticality.All;
        }

        #region Overrides

        protected override void OnSelectedItemChanged()
        {
            base.OnSelectedItemChanged();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Supplies each page for the base scroll collection, with the page request passed through
        /// to the API.
        /// </summary>
        protected async override Task<ScrollResult<List<SearchJobMapComponentResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            if (!_isFirstTimeLoad)
            {
                // With no vessel id, nothing is fetched and an empty result is returned.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    AddIsBusy();

                    PagedResponse<List<SearchJobMapComponentResponse>> result = null;

                    if (_searchRequest == null)
                    {
                        // Snapshot of the current filter fields, taken only when the caller did
                        // not provide a request.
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
                        // IsCritical is set only when a criticality is selected; its helper key is
                        // converted to a 16-bit integer.
                        if (SelectedCriticality != null)
                        {
                            _searchRequest.IsCritical = Convert.ToInt16(EnumsHelper.GetKeyValue(SelectedCriticality.Value));
                        }
                    }

                    try
                    {
                        var corePagedRequest = new CorePagedRequest<SearchJobMapComponentRequest>(request, _searchRequest);
                        result = await VMService.DataService.VesselServiceCoreAPI.GetComponentsForJob(corePagedRequest, token);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        // Balances AddIsBusy whether the call succeeds, is cancelled or throws.
                        RemoveIsBusy();
                    }


                    if (result != null && result.Result != null)
                    {
                        List<SearchJobMapComponentResponseViewModel> data = result.Result.Select(x => new SearchJobMapComponentResponseViewModel(x, NavigationContext)).ToList();

                        // Ticking or unticking a row re-evaluates the Select command.
                        data.ForEach(x => x.SelectionChanged += OnSelectedComponentChanged);

                        if (_componentIds != null && _componentIds.Any())
                        {
                            // Components already in the given id list stay visible but cannot be
                            // selected again.
                            data.Where(y => _componentIds.Contains(y.ComponentId)).ToList().ForEach(x => x.IsComponentSelectable = false);
                        }

                        // Refreshes the Select command state for the newly loaded rows.
                        OnSelectedComponentChanged();

                        _searchRequest = null;

                        return new ScrollResult<List<SearchJobMapComponentResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
                    }
                }
            }
            // Reached on the skipped first load, a missing vessel id, a cancelled call or a null
            // result; clearing the flag lets later calls fetch.
            _isFirstTimeLoad = false;
            return ScrollResult<List<SearchJobMapComponentResponseViewModel>>.EmptyResult();
        }
        #endregion

        #region Cleanup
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
                // The items are cleaned up before the collection is emptied and disposed, then the
                // property is released.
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
        #endregion
    }
}
