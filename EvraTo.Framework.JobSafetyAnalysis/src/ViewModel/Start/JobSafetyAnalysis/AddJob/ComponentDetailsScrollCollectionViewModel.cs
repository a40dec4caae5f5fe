namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.AddJob
{
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.DataServices.Shared;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using static EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data.Enumerations;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Component details scroll collection view model.,
    /// </summary>
    public class ComponentDetailsScrollCollectionViewModel : BaseScrollCollection<SearchJobMapComponentResponseViewModel>
    {
        /// <summary>
        /// Invoke on components added.
        /// </summary>
        public Action OnComponentsAdded;

        /// <summary>
        /// On clone invoke..
        /// </summary>
        public Action OnComponentsCloned;

        /// <summary>
        /// Value of the vessel id.,
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Value of the parent id.,
        /// </summary>
        private string _parentId;

        /// <summary>
        /// The category identifier.,
        /// </summary>
        private string _categoryId;

        /// <summary>
        /// The component identifier.,
        /// </summary>
        private string _componentId;

        /// <summary>
        /// List component ids.
        /// </summary>
        private List<string> _componentIds;

        /// <summary>
        /// The search request.,
        /// </summary>
        private SearchJobMapComponentRequest _searchRequest;

        /// <summary>
        /// Whether its for execuction page.,
        /// </summary>
        private bool _isRunningHours;

        /// <summary>
        /// The is revolution.
        /// </summary>
        private bool _isRevolutions;

        /// <summary>
        /// The is events.,
        /// </summary>
        private bool _isEvents;

        /// <summary>
        /// The is calendar.,
        /// </summary>
        private bool _isCalendar;

        /// <summary>
        /// Whether is first time load.,
        /// </summary>
        private bool _isFirstTimeLoad;

        /// <summary>
        /// The top system area identifier.,
        /// </summary>
        private string _topSystemAreaId;

        /// <summary>
        /// The module identifier.,
        /// </summary>
        private string _moduleId;

        /// <summary>
        /// Value of the component name.,
        /// </summary>
        private string _componentName;

        /// <summary>
        /// Whether the search is in all the cores area.,
        /// </summary>
        private bool _isSearchAllText;

        /// <summary>
        /// Whether can search all text.,
        /// </summary>
        private bool _canSearchAllText;

        /// <summary>
        /// Value of the criticality.,
        /// </summary>
        private SpecialisedObservableCollection<Criticality> _criticality;

        /// <summary>
        /// The selected criticality.,
        /// </summary>
        private Criticality? _selectedCriticality;

        /// <summary>
        /// Whether to validate or not.
        /// </summary>
        private bool _isValidate = true;

        /// <summary>
        /// The select command.,
        /// </summary>
        private RelayCommand _selectCommand;

        /// <summary>
        /// The clone command.,
        /// </summary>
        private RelayCommand _cloneCommand;

        /// <summary>
        /// THe search command.,
        /// </summary>
        private RelayCommand _searchCommand;

        /// <summary>
        /// The clear command.,
        /// </summary>
        private RelayCommand _clearCommand;

        /// <summary>
        /// Gets or sets the name of the component.,
        /// </summary>
        /// <value>
        /// The name of the component.,
        /// </value>
        public string ComponentName
        {
            get
            {
                return _componentName;
            }

            set
            {
                // Set returns false when the value is unchanged, so the search-all flags are only
                // recomputed on a real change.
                if (Set(() => ComponentName, ref _componentName, value))
                {
                    // Full-text search needs a non-blank name; clearing the name also turns the
                    // full-text flag off so it cannot stay on with nothing to search.
                    this.CanSearchAllText = !string.IsNullOrWhiteSpace(ComponentName);
                    if (!this.CanSearchAllText)
                    {
                        this.IsSearchAllText = false;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is search all text.,
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is search all text; otherwise, <c>false</c>.,
        /// </value>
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

        /// <summary>
        /// Gets or sets a value indicating whether this instance can search all text.,
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance can search all text; otherwise, <c>false</c>.,
        /// </value>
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

        /// <summary>
        /// Gets or sets the criticality.,
        /// </summary>
        /// <value>
        /// The criticality.,
        /// </value>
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

        /// <summary>
        /// Gets or sets the selected criticality.,
        /// </summary>
        /// <value>
        /// The selected criticality.,
        /// </value>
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
        /// Gets the select command.,
        /// </summary>
        /// <value>
        /// The select command.,
        /// </value>
        public RelayCommand SelectCommand
        {
            get
            {
                // Commands are created lazily, so RaiseCommandChanges checks the backing fields to
                // avoid creating commands that nothing is bound to.
                return _selectCommand ?? (_selectCommand = new RelayCommand(Select, CanSelect));
            }
        }

        /// <summary>
        /// Gets the clone command.,
        /// </summary>
        /// <value>
        /// The clone command.,
        /// </value>
        public RelayCommand CloneCommand
        {
            get
            {
                return _cloneCommand ?? (_cloneCommand = new RelayCommand(CloneResources, CanCloneResources));
            }
        }

        /// <summary>
        /// Gets the search command.,
        /// </summary>
        /// <value>
        /// The search command.,
        /// </value>
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(SearchComponent));
            }
        }

        /// <summary>
        /// Gets the clear command.,
        /// </summary>
        /// <value>
        /// The clear command.,
        /// </value>
        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(ClearComponent));
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentDetailsScrollCollectionViewModel" /> class.,
        /// </summary>
        /// <param name="context">The context.></param>
        /// <param name="vesselId">The vessel identifier.</param>
        /// <param name="componentIds">The component ids.</param>
        /// <param name="parentId">The parent identifier.</param>
        /// <param name="searchRequest">The search request.</param>
        /// <param name="isFirstTimeLoadNotRequired">Whether the data to load first or not.</param>
        public ComponentDetailsScrollCollectionViewModel(INavigationContext context, string vesselId, List<string> componentIds, string parentId, SearchJobMapComponentRequest searchRequest, bool isFirstTimeLoadNotRequired = false)
            : base(context, false)
        {
            // The flag is inverted: by default the first GetItems call returns an empty page
            // instead of querying, and loading starts from the next refresh.
            _isFirstTimeLoad = !isFirstTimeLoadNotRequired;
            _vesselId = vesselId;
            _parentId = parentId;
            _componentIds = componentIds;
            _searchRequest = searchRequest;

            GetCriticalityList();
            if (this.IsInDesignMode)
            {
                ComponentName = "Gears";
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentDetailsScrollCollectionViewModel"/> class.,
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="parentId">The parent identifier.</param>
        public ComponentDetailsScrollCollectionViewModel(INavigationContext context, string parentId)
            : base(context, false)
        {
            // This constructor sets no vessel, so GetItems never queries and every page is empty.
            _isFirstTimeLoad = true;
            _parentId = parentId;
        }

        /// <summary>
        /// Lists the components of the given ids for a schedule kind, with no search request.
        /// </summary>
        public ComponentDetailsScrollCollectionViewModel(INavigationContext context, string vesselId, List<string> componentIds, string parentId, bool isCalendar, bool isRunningHours, bool isRevolutions, bool isEvents)
            : this(context, vesselId, componentIds, parentId, null, isCalendar, isRunningHours, isRevolutions, isEvents)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentDetailsScrollCollectionViewModel" /> class.,
        /// </summary>
        /// <param name="context">The context.></param>
        /// <param name="vesselId">The vessel identifier.</param>
        /// <param name="componentIds">The component ids.</param>
        /// <param name="parentId">The parent identifier.</param>
        /// <param name="searchRequest">The search request.</param>
        /// <param name="isCalendar">Whether its calendar based scheduling or not.</param>
        /// <param name="isRunningHours">Whether its for execution page or not.,</param>
        /// <param name="isRevolution">Whether its for revolution or not.</param>
        /// <param name="isEvents">Whether its for events or not.,</param>
        public ComponentDetailsScrollCollectionViewModel(INavigationContext context, string vesselId, List<string> componentIds, string parentId, SearchJobMapComponentRequest searchRequest, bool isCalendar, bool isRunningHours, bool isRevolution, bool isEvents)
            : base(context, false)
        {
            _isFirstTimeLoad = true;
            _vesselId = vesselId;
            _parentId = parentId;
            _componentIds = componentIds;
            _searchRequest = searchRequest;
            _isCalendar = isCalendar;
            _isEvents = isEvents;
            _isRevolutions = isRevolution;
            _isRunningHours = isRunningHours;

            GetCriticalityList();
            if (this.IsInDesignMode)
            {
                ComponentName = "Gears";
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentDetailsScrollCollectionViewModel" /> class.,
        /// </summary>
        /// <param name="context">The context.></param>
        /// <param name="vesselId">The vessel identifier.</param>
        /// <param name="parentId">The parent identifier.</param>
        /// <param name="isValidate">Whether validation of component counter required or not.</param>
        public ComponentDetailsScrollCollectionViewModel(INavigationContext context, string vesselId, string parentId, bool isValidate)
            : base(context, true)
        {
            _vesselId = vesselId;
            _parentId = parentId;
            _isValidate = isValidate;
            GetCriticalityList();
        }

        /// <summary>
        /// Determines whether this instance can select.,
        /// </summary>
        /// <returns>
        /// Returns whether can select or not.
        /// </returns>
        private bool CanSelect()
        {
            return Items != null && Items.Any(x => x.IsSelected);
        }

        /// <summary>
        /// Method to clone the resources.
        /// </summary>
        private void CloneResources()
        {
            // The selected component ids are broadcast with the parent id as the message token, so
            // only recipients registered with that token receive them.
            Messenger.Default.Send(Items.Where(x => x.IsSelected).Select(y => y.ComponentId).ToList(), _parentId);
            if (OnComponentsCloned != null)
            {
                OnComponentsCloned();
            }
        }

        /// <summary>
        /// Method that says can enable clone button or not.
        /// </summary>
        /// <returns>Returns whether clone can execute or not.</returns>
        private bool CanCloneResources()
        {
            return Items != null && Items.Any(x => x.IsSelected);
        }

        /// <summary>
        /// Select the component.,
        /// </summary>
        private void Select()
        {
            // Does nothing when no item is selected, so the command is harmless if invoked while
            // disabled.
            if (Items != null && Items.Where(x => x.IsSelected).Any())
            {
                bool canContinue = false;
                if (_isValidate)
                {
                    ////Validates the component with job interval anf it has atleast one component minimum,
                    if (_isCalendar)
                    {
                        ////No need to validate for calendar based scheduling,
                        canContinue = true;
                    }
                    else
                    {
                        // canContinue is always false at this point; the check only guards the
                        // loop that follows.
                        if (!canContinue)
                        {
                            canContinue = true;
                            foreach (SearchJobMapComponentResponseViewModel item in Items.Where(x => x.IsSelected).ToList())
                            {
                                int countTypeCount = 0;
                                // A component passes if at least one counter type enabled for the
                                // job is also present on the component; a null counter counts as
                                // absent.
                                if (_isRunningHours && item.RunningHourCounter.HasValue && item.RunningHourCounter.Value)
                                {
                                    countTypeCount++;
                                }

                                if (_isRevolutions && item.RevolutionCounter.HasValue && item.RevolutionCounter.Value)
                                {
                                    countTypeCount++;
                                }

                                if (_isEvents && item.EventCounter.HasValue && item.EventCounter.Value)
                                {
                                    countTypeCount++;
                                }

                                // One mismatching component rejects the whole selection: an error
                                // is shown, the loop stops and nothing is sent.
                                if (countTypeCount == 0)
                                {
                                    this.VMService.DialogService.AlertOnUI(MessageType.Error, "One or more component counter type does not match with job interval counter type. Select another component.");
                                    canContinue = false;
                                    break;
                                }
                            }
                        }
                    }
                }

                // When validation is off, the selection is sent without any counter check.
                if (canContinue || !_isValidate)
                {
                    // The whole selected view models are sent here, whereas CloneResources sends
                    // only their ids; recipients tell the two apart by message type.
                    Messenger.Default.Send(Items.Where(x => x.IsSelected).ToList(), _parentId);
                    if (OnComponentsAdded != null)
                    {
                        OnComponentsAdded();
                    }
                }
            }
        }

        /// <summary>
        /// Refresh the component details.,
        /// </summary>
        /// <param name="categoryId">The category identifier.</param>
        /// <param name="componentId">The component identifier.</param>
        /// <param name="topSystemAreaId">The top system area identifier.</param>
        /// <param name="moduleId">The module identifier.</param>
        /// <param name="searchRequest">The search request.</param>
        public void RefreshComponentdetails(string categoryId, string componentId, string topSystemAreaId, string moduleId, SearchJobMapComponentRequest searchRequest = null)
        {
            _categoryId = categoryId;
            _componentId = componentId;
            _topSystemAreaId = topSystemAreaId;
            _moduleId = moduleId;
            // A null argument clears any earlier request, so GetItems builds a new one from the
            // current filters.
            _searchRequest = searchRequest;
            SearchComponent();
        }

        /// <summary>
        /// Changes will occur in commands when selected component in collection is changed.,
        /// </summary>
        public void OnSelectedComponentChanged()
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Raises the DelegateCommand.CanExecuteChanged event.,
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_selectCommand != null)
            {
                // Both commands share the rule "any item selected", so both are re-evaluated
                // whenever a selection changes.
                this.SelectCommand.RaiseCanExecuteChanged();
            }

            if (_cloneCommand != null)
            {
                this.CloneCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Gets the criticality list.,
        /// </summary>
        private void GetCriticalityList()
        {
            // The list holds every Criticality enum value in declaration order.
            this.Criticality = new SpecialisedObservableCollection<Criticality>(Enum.GetValues(typeof(Criticality)).OfType<Criticality>().ToList());
            if (Criticality != null && Criticality.Any())
            {
                // The first enum value becomes the default filter, while ClearComponent resets to
                // Criticality.All explicitly.
                SelectedCriticality = Criticality.FirstOrDefault();
            }
        }

        /// <summary>
        /// Searches the component.
        /// </summary>
        private void SearchComponent()
        {
            // The search filters are read inside GetItems, so a plain refresh picks up the current
            // name, full-text flag and criticality.
            Refresh();
        }

        /// <summary>
        /// Clears the component.
        /// </summary>
        private void ClearComponent()
        {
            this.ComponentName = null;
            this.IsSearchAllText = false;
            this.SelectedCriticality = EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data.Enumerations.Criticality.All;
        }

        /// <summary>
        /// Gets the items.,
        /// </summary>
        /// <param name="request">Paged request.</param>
        /// <param name="token">Cancellation token.</param>
        /// <returns>
        /// Returns the scroll result of components.
        /// </returns>
        protected override async Task<ScrollResult<List<SearchJobMapComponentResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            if (!_isFirstTimeLoad)
            {
                // With no vessel id nothing is queried; the result is an empty page and the
                // first-load flag is cleared.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    AddIsBusy();
                    PagedResponse<List<SearchJobMapComponentResponse>> result = null;
                    // A request passed in from outside is used as is and ignores the on-screen
                    // filters; one is built only when none is pending.
                    if (_searchRequest == null)
                    {
                        _searchRequest = new SearchJobMapComponentRequest()
                        {
                            VesselId = _vesselId,
                            IsFullTextSearch = IsSearchAllText,
                            ComponentName = this.ComponentName,
                            ComponentId = _componentId,
                            OnlyWithClassCode = -1,
                            SyatemAreaId = _categoryId,
                            TopSystemAreaId = _topSystemAreaId,
                            IsAssigned = -1,
                            ModuleId = _moduleId
                        };
                        if (this.SelectedCriticality.HasValue)
                        {
                            // The criticality's key value is converted to Int16; a key that is not
                            // numeric or falls outside the Int16 range throws here.
                            _searchRequest.IsCritical = Convert.ToInt16(SelectedCriticality.Value.GetKeyValue());
                        }
                    }

                    try
                    {
                        var CorePagedRequest = new EvraTo.Framework.Common.Model.Common.CorePagedRequest<SearchJobMapComponentRequest>(request, _searchRequest);
                        result = await this.VMService.DataService.VesselServiceCoreAPI.GetComponentsForJob(CorePagedRequest, token);
                    }
                    catch (OperationCanceledException)
                    {
                        // A cancelled page yields an empty result; finally still releases the busy
                        // count taken above.
                        return ScrollResult<List<SearchJobMapComponentResponseViewModel>>.EmptyResult();
                    }
                    finally
                    {
                        // RemoveIsBusy pairs with AddIsBusy in every path, including cancellation
                        // and exceptions from the service.
                        RemoveIsBusy();
                    }

                    if (result != null && result.Result != null)
                    {
                        var data = result.Result.Select(x => new SearchJobMapComponentResponseViewModel(x, NavigationContext)).ToList();
                        // Each row reports selection changes back here so the Select and Clone
                        // commands refresh their enabled state.
                        data.ForEach(x => x.SelectionChanged += OnSelectedComponentChanged);
                        if (_componentIds != null && _componentIds.Any())
                        {
                            foreach (string item in _componentIds)
                            {
                                // Components already on the job stay visible but cannot be
                                // selected; ids not on this page are skipped.
                                var id = data.FirstOrDefault(x => x.ComponentId == item);
                                if (id != null)
                                {
                                    id.IsComponentSelectable = false;
                                }
                            }
                        }
                        // A new page may drop or add selected rows, so command states are
                        // re-evaluated after loading.
                        OnSelectedComponentChanged();
                        // The request is cleared after a successful load so the next search
                        // rebuilds it from the current filters; a null result keeps it.
                        _searchRequest = null;
                        return new ScrollResult<List<SearchJobMapComponentResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
                    }
                }
            }

            // This is reached on the skipped first load and on empty or null results alike, so
            // every later call queries normally.
            _isFirstTimeLoad = false;
            return ScrollResult<List<SearchJobMapComponentResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Cleanups this instance.,
        /// </summary>
        public override void Cleanup()
        {
            // Event handlers wired on rows are not detached here; only the added callback is
            // cleared and the clone callback stays.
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
                Criticality.CleanupItems();
                Criticality.Clear();
                Criticality.Cleanup();
                Criticality = null;
            }

            // SelectedCriticality is nullable, so nulling it raises a property change to bindings
            // during cleanup.
            if (SelectedCriticality != null)
            {
                SelectedCriticality = null;
            }

            if (_selectCommand != null)
            {
                _selectCommand = null;
            }

            if (_cloneCommand != null)
            {
                _cloneCommand = null;
            }

            if (_searchCommand != null)
            {
                _searchCommand = null;
            }

            if (_clearCommand != null)
            {
                _clearCommand = null;
            }

            if (_componentIds != null)
            {
                _componentIds = null;
            }
            base.Cleanup();
        }
    }
}
