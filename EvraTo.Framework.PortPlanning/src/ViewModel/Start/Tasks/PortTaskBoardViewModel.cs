/*
 * Builds a port task board from six expander view models (orders, certificates, crew lineup,
 * environmental waste, port activities and inspection port activities). Each expander loads its
 * own data, and five of them turn their results into cards in Tasks. Callers first pass the port,
 * vessel and dates through SetParameters and then call Refresh. Refresh creates any missing
 * expanders, empties Tasks, and pushes the stored values into each expander before reloading it.
 * Each RefreshCompleted callback maps items to cards, choosing the category and tag by a fixed
 * index, so the order of entries in Categories and Tags must match those indices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls.TaskBoard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PortPlanning.ViewModel.Start.Tasks.Expanders;
using EvraTo.Framework.PortPlanning.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using System.Windows.Media;

namespace EvraTo.Framework.PortPlanning.ViewModel.Start.Tasks
{
    public class PortTaskBoardViewModel : BaseViewModel
    {
        /// <summary>
        /// Raised when the orders or certificates expander reports a selection change; those two
        /// are the only expanders wired to RaiseOnSelectionChanged. Cleanup sets it to null.
        /// </summary>
        public Action OnSelectionChanged;

        /// <summary>
        /// Port and position identifiers are set by the constructor and again by SetParameters.
        /// RefreshExpanders passes them on to the expanders.
        /// </summary>
        private string _portId;
        private string _posId;

        /// <summary>
        /// The dates and vessel values are set only through SetParameters and stay null until it is
        /// called, so a Refresh before that gives null values to every expander. The filter dates
        /// reach only the inspection expander.
        /// </summary>
        private DateTime? _startDate;
        private DateTime? _filterstartDate;
        private DateTime? _filterendDate;
        private DateTime? _endDate;
        private string _vesselId;
        private string _vesselName;

        /// <summary>
        /// Column states for the cards: port activities and crew lineups start In Progress, orders
        /// and certificates start Planned, and inspection activities start Recommended.
        /// </summary>
        private const string RECOMMENDED = "Recommended";
        private const string PLANNED = "Planned";
        private const string IN_PROGRESS = "In Progress";
        private const string COMPLETED = "Completed";

        #region Command

        private RelayCommand _refreshCommand;

        public RelayCommand RefreshCommand
        {
            // Created lazily on first read; CanRefresh always returns true, so the command is
            // always enabled.
            get { return _refreshCommand ?? (_refreshCommand = new RelayCommand(Refresh, CanRefresh)); }
        }

        private RelayCommand _collapseAllCommand;

        public RelayCommand CollapseAllCommand
        {
            // Created lazily and always enabled, because CanCollapseAll returns true.
            get { return _collapseAllCommand ?? (_collapseAllCommand = new RelayCommand(CollapseAll, CanCollapseAll)); }
        }

        #endregion

        #region Property

        private string _fullPortName;

        public string FullPortName
        {
            get { return _fullPortName; }
            set { Set(() => FullPortName, ref _fullPortName, value); }
        }

        #region Expanders

        private OrdersExpanderViewModel _ordersExpander;

        public OrdersExpanderViewModel OrdersExpander
        {
            get { return _ordersExpander; }
            set { Set(() => OrdersExpander, ref _ordersExpander, value); }
        }

        private CertificatesExpanderViewModel _certificatesExpander;

        public CertificatesExpanderViewModel CertificatesExpander
        {
            get { return _certificatesExpander; }
            set { Set(() => CertificatesExpander, ref _certificatesExpander, value); }
        }

        private CrewLineupExpanderViewModel _crewLineupExpander;

        public CrewLineupExpanderViewModel CrewLineupExpander
        {
            get { return _crewLineupExpander; }
            set { Set(() => CrewLineupExpander, ref _crewLineupExpander, value); }
        }


        private EnvironmentalWasteExpanderViewModel _environmentalWasteExpander;

        public EnvironmentalWasteExpanderViewModel EnvironmentalWasteExpander
        {
            get { return _environmentalWasteExpander; }
            set { Set(() => EnvironmentalWasteExpander, ref _environmentalWasteExpander, value); }
        }

        private PortActivitiesExpanderViewModel _portActivitiesExpander;

        public PortActivitiesExpanderViewModel PortActivitiesExpander
        {
            get { return _portActivitiesExpander; }
            set { Set(() => PortActivitiesExpander, ref _portActivitiesExpander, value); }
        }

        private InspPortActivitiesExpanderViewModel _inspPortActivitiesExpander;

        public InspPortActivitiesExpanderViewModel InspPortActivitiesExpander
        {
            get { return _inspPortActivitiesExpander; }
            set { Set(() => InspPortActivitiesExpander, ref _inspPortActivitiesExpander, value); }
        }

        #endregion

        /// <summary>
        /// Index order matters: each RefreshCompleted handler reads a fixed position, from 0 for
        /// port activities to 5 for inspection. Inserting or reordering entries in
        /// InitialiseCategories would put cards under the wrong category.
        /// </summary>
        private CategoryCollection _categories;

        public CategoryCollection Categories
        {
            get { return _categories; }
            set { Set(() => Categories, ref _categories, value); }
        }

        /// <summary>
        /// Each handler pairs _tags[i] with _categories[i], so both lists must keep the same order
        /// and length.
        /// </summary>
        private List<TagModel> _tags;

        public List<TagModel> Tags
        {
            get { return _tags; }
            set { Set(() => Tags, ref _tags, value); }
        }

        /// <summary>
        /// Refresh empties this list and the expander callbacks fill it. It is created only by the
        /// main constructor, so it is null after the design-time constructor and after Cleanup, and
        /// every callback then adds nothing.
        /// </summary>
        private SpecialisedObservableCollection<PortPlanningTaskBoardCardModel> _tasks;

        public SpecialisedObservableCollection<PortPlanningTaskBoardCardModel> Tasks
        {
            get { return _tasks; }
            set { Set(() => Tasks, ref _tasks, value); }
        }

        private bool _hasPurchasingAcccess;

        /// <summary>
        /// Read only when an orders or crew lineup expander is created, through
        /// GetModuleAccessParameter. Changing it after the first Refresh does not reach expanders
        /// that already exist, so set it before then.
        /// </summary>
        public bool HasPurchasingAccess
        {
            get { return _hasPurchasingAcccess; }
            set
            {
                Set(() => HasPurchasingAccess, ref _hasPurchasingAcccess, value);
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Sets up categories, tasks and tags but no expanders, which are first created on Refresh.
        /// The vessel and dates must still come from SetParameters.
        /// </summary>
        public PortTaskBoardViewModel(INavigationContext context, string portId, string posId) : base(context)
        {
            _portId = portId;
            _posId = posId;

            InitialiseCategories();
            InitialiseTasks();
            InitialiseTags();
        }

        /// <summary>
        /// Design-time constructor: it builds none of the collections, so Categories, Tags and
        /// Tasks stay null.
        /// </summary>
        public PortTaskBoardViewModel() : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region Commands

        private bool CanCollapseAll()
        {
            return true;
        }

        /// <summary>
        /// Collapses each expander created so far and skips the missing ones, so calling it before
        /// the first Refresh does nothing.
        /// </summary>
        private void CollapseAll()
        {
            if (_ordersExpander != null)
            {
                _ordersExpander.CollapseExpander();
            }

            if (_certificatesExpander != null)
            {
                _certificatesExpander.CollapseExpander();
            }

            if (_crewLineupExpander != null)
            {
                _crewLineupExpander.CollapseExpander();
            }

            if (_environmentalWasteExpander != null)
            {
                _environmentalWasteExpander.CollapseExpander();
            }

            if (_portActivitiesExpander != null)
            {
                _portActivitiesExpander.CollapseExpander();
            }

            if (_inspPortActivitiesExpander != null)
            {
                _inspPortActivitiesExpander.CollapseExpander();
            }
        }

        private bool CanRefresh()
        {
            return true;
        }

        /// <summary>
        /// Order matters: the expanders must exist before RefreshExpanders, which skips null ones.
        /// Tasks is cleared first because every callback only appends. For example, two refreshes
        /// that each load three orders leave three order cards, not six.
        /// </summary>
        public void Refresh()
        {
            InitialiseExpanders();
            if (_tasks != null)
            {
                _tasks.Clear();
            }
            RefreshExpanders();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Only stores values and reloads nothing until Refresh. A null selectedVessel leaves both
        /// the vessel id and the vessel name null.
        /// </summary>
        public void SetParameters(string portId, string posId, UserMenuItem selectedVessel, DateTime? startDate, DateTime? endDate, DateTime? filterstartDate, DateTime? filterendDate)
        {
            _portId = portId;
            _posId = posId;

            _startDate = startDate;
            _endDate = endDate;
            _filterstartDate = filterstartDate;
            _filterendDate = filterendDate;

            _vesselId = selectedVessel?.Identifier;
            _vesselName = selectedVessel?.DisplayText;
        }

        /// <summary>
        /// Creates only the expanders that are still null, so repeated refreshes reuse the same
        /// instances and callbacks. Orders and crew lineup receive the purchasing flag here. The
        /// environmental waste expander gets no RefreshCompleted handler, so it never adds cards.
        /// </summary>
        private void InitialiseExpanders()
        {
            if (_ordersExpander == null)
            {
                // Orders and certificates share RaiseOnSelectionChanged, so a selection change in
                // either one reaches the single OnSelectionChanged subscriber.
                OrdersExpander = new OrdersExpanderViewModel(NavigationContext, GetModuleAccessParameter()) { OnSelectionChanged = RaiseOnSelectionChanged, RefreshCompleted = OnOrdersRefreshCompleted };
            }

            if (_certificatesExpander == null)
            {
                CertificatesExpander = new CertificatesExpanderViewModel(NavigationContext) { OnSelectionChanged = RaiseOnSelectionChanged, RefreshCompleted = OnCertificatesRefreshCompleted };
            }

            if (_crewLineupExpander == null)
            {
                CrewLineupExpander = new CrewLineupExpanderViewModel(NavigationContext, GetModuleAccessParameter()) { RefreshCompleted = OnCrewLineupRefreshCompleted };
            }

            if (_environmentalWasteExpander == null)
            {
                EnvironmentalWasteExpander = new EnvironmentalWasteExpanderViewModel(NavigationContext);
            }

            if (_portActivitiesExpander == null)
            {
                PortActivitiesExpander = new PortActivitiesExpanderViewModel(NavigationContext) { RefreshCompleted = OnPortActivitiesRefreshCompleted };
            }

            if (_inspPortActivitiesExpander == null)
            {
                InspPortActivitiesExpander = new InspPortActivitiesExpanderViewModel(NavigationContext) { RefreshCompleted = OnInspPortActivitiesRefreshCompleted };
            }
        }

        /// <summary>
        /// Crew lineups use category and tag 3, the crew lineup entry. Cards are appended here
        /// without clearing; Refresh empties the list before reloading.
        /// </summary>
        private void OnCrewLineupRefreshCompleted()
        {
            // Returns without adding anything when the expander, its list or Tasks is null, or
            // when the list is empty.
            if (_crewLineupExpander != null && _crewLineupExpander.CrewLineups != null && _crewLineupExpander.CrewLineups.Any() && _tasks != null)
            {
                foreach (PortCrewLineupDetailViewModel item in _crewLineupExpander.CrewLineups)
                {
                    // Only the crew member's full name goes on the card; no description or status
                    // is set.
                    PortPlanningTaskBoardCardModel card = new PortPlanningTaskBoardCardModel(_categories[3].CategoryName, item.CrewFullName) { ShowCategoryIndicator = true, State = IN_PROGRESS };
                    card.Tags.Add(_tags[3]);
                    _tasks.Add(card);
                }
            }
        }

        private void OnEnvironmentalWasteRefreshCompleted()
        {
        }

        /// <summary>
        /// Port activities use index 0 and start in the In Progress column. Existing cards are not
        /// removed here; Refresh empties the list before reloading.
        /// </summary>
        private void OnPortActivitiesRefreshCompleted()
        {
            if (_portActivitiesExpander != null && _portActivitiesExpander.Activities != null && _portActivitiesExpander.Activities.Any() && _tasks != null)
            {
                foreach (PortPlanningActivityDetailViewModel item in _portActivitiesExpander.Activities)
                {
                    PortPlanningTaskBoardCardModel card = new PortPlanningTaskBoardCardModel(_categories[0].CategoryName, item.Title) { ShowCategoryIndicator = true, State = IN_PROGRESS };
                    card.Tags.Add(_tags[0]);
                    _tasks.Add(card);
                }
            }
        }
        /// <summary>
        /// Inspection activities use category and tag 5 and go into the Recommended column. Cards
        /// are appended, so this relies on Refresh having emptied Tasks.
        /// </summary>
        private void OnInspPortActivitiesRefreshCompleted()
        {
            if (_inspPortActivitiesExpander != null && _inspPortActivitiesExpander.Activities != null && _inspPortActivitiesExpander.Activities.Any() && _tasks != null)
            {
                foreach (PortPlanningActivityDetailViewModel item in _inspPortActivitiesExpander.Activities)
                {
                    PortPlanningTaskBoardCardModel card = new PortPlanningTaskBoardCardModel(_categories[5].CategoryName, item.Title) { ShowCategoryIndicator = true, State = RECOMMENDED };
                    card.Tags.Add(_tags[5]);
                    _tasks.Add(card);
                }
            }
        }

        /// <summary>
        /// Orders use category and tag 2 and go into the Planned column, and they carry order
        /// status details as well as the title.
        /// </summary>
        private void OnOrdersRefreshCompleted()
        {
            if (_ordersExpander != null && _ordersExpander.Orders != null && _ordersExpander.Orders.Any() && _tasks != null)
            {
                foreach (PortOrderDetailViewModel item in _ordersExpander.Orders)
                {
                    // Description joins name and type with a space: name "A" and type "B" give "A
                    // B". Status and StatusShortCode come from the nullable OrderStatus and stay
                    // null when it is null; StatusColor is copied as is.
                    PortPlanningTaskBoardCardModel card = 
                        new PortPlanningTaskBoardCardModel(_categories[2].CategoryName, item.OrderNumberAndCoyId) {
                            ShowCategoryIndicator = true,
                            State = PLANNED,
                            Description = item.OrderName + " " + item.OrderTypeName,
                            Status = item.OrderStatus?.GetDescription(),
                            StatusColor = item.OrderStatusColor,
                            StatusShortCode = item.OrderStatus?.GetKeyValue()
                        };
                    
                    card.Tags.Add(_tags[2]);
                    _tasks.Add(card);

                }
            }
        }

        /// <summary>
        /// Certificates use category and tag 1 and go into the Planned column, with the certificate
        /// type as the description.
        /// </summary>
        private void OnCertificatesRefreshCompleted()
        {
            if (_certificatesExpander != null && _certificatesExpander.Certificates != null && _certificatesExpander.Certificates.Any() && _tasks != null)
            {
                foreach (PortCertificateViewModel item in _certificatesExpander.Certificates)
                {
                    PortPlanningTaskBoardCardModel card = new PortPlanningTaskBoardCardModel(_categories[1].CategoryName, item.CertificateFullName) { ShowCategoryIndicator = true, State = PLANNED, Description = item.CertificateType };
                    card.Tags.Add(_tags[1]);
                    _tasks.Add(card);
                }
            }
        }

        /// <summary>
        /// Builds a new parameter from the current purchasing flag each time it is called, so each
        /// expander gets the value as it stood when it was created.
        /// </summary>
        private ModuleAccessParameter GetModuleAccessParameter()
        {
            return new ModuleAccessParameter()
            {
                HasPurchasingAccess = _hasPurchasingAcccess
            };
        }

        /// <summary>
        /// Pushes the stored values into each existing expander and then refreshes it. Each
        /// expander takes a different subset: certificates get only the vessel, start date and
        /// position, while the inspection expander also gets the vessel name and filter dates.
        /// SetParameters comes before Refresh so that the reload uses the current values.
        /// </summary>
        private void RefreshExpanders()
        {
            if (_ordersExpander != null)
            {
                OrdersExpander.SetParameters(_vesselId, _portId, _startDate, _endDate, _posId);
                OrdersExpander.Refresh();
            }

            if (_certificatesExpander != null)
            {
                CertificatesExpander.SetParameters(_vesselId, _startDate, _posId);
                CertificatesExpander.Refresh();
            }

            if (_crewLineupExpander != null)
            {
                CrewLineupExpander.SetParameters(_vesselId, _vesselName, _startDate, _endDate);
                CrewLineupExpander.Refresh();
            }

            if (_environmentalWasteExpander != null)
            {
                EnvironmentalWasteExpander.SetParameters(_vesselId, _portId, _startDate, _endDate);
                EnvironmentalWasteExpander.Refresh();
            }

            if (_portActivitiesExpander != null)
            {
                PortActivitiesExpander.SetParameters(_vesselId, _posId, _startDate, _endDate);
                PortActivitiesExpander.Refresh();
            }
            if (_inspPortActivitiesExpander != null)
            {
                InspPortActivitiesExpander.SetParameters(_vesselId, _vesselName, _posId, _startDate, _endDate, _filterstartDate, _filterendDate);
                InspPortActivitiesExpander.Refresh();
            }
        }

        /// <summary>
        /// False until the first Refresh has created the orders expander; after that, the orders
        /// expander decides.
        /// </summary>
        public bool CanComplete()
        {
            return _ordersExpander != null && _ordersExpander.CanComplete();
        }

        /// <summary>
        /// Only orders can be completed, and nothing happens before the first Refresh.
        /// </summary>
        public void Complete()
        {
            if (_ordersExpander != null)
            {
                OrdersExpander.Complete();
            }
        }

        /// <summary>
        /// Same rule as CanComplete: false without an orders expander, otherwise that expander
        /// decides.
        /// </summary>
        public bool CanPostPoneToNextPort()
        {
            return _ordersExpander != null && _ordersExpander.CanPostPoneToNextPort();
        }

        public void PostPoneToNextPort()
        {

        }

        /// <summary>
        /// Delegates to the orders expander in the same way and is false before the first Refresh.
        /// </summary>
        public bool CanCancel()
        {
            return _ordersExpander != null && _ordersExpander.CanCancel();
        }

        public void Cancel()
        {

        }

        /// <summary>
        /// Forwards an expander's selection change to OnSelectionChanged, and does nothing when no
        /// handler is set.
        /// </summary>
        private void RaiseOnSelectionChanged()
        {
            if (OnSelectionChanged != null) OnSelectionChanged();
        }

        /// <summary>
        /// Fills the six categories once; each brush colour matches the tag at the same index in
        /// InitialiseTags.
        /// </summary>
        private void InitialiseCategories()
        {
            if (_categories == null)
            {
                Categories = new CategoryCollection();
                Categories.Add(new CategoryModel() { CategoryName = "PortActivities", CategoryBrush = new SolidColorBrush(Color.FromRgb(249, 243, 223)) });
                Categories.Add(new CategoryModel() { CategoryName = "Certificates", CategoryBrush = new SolidColorBrush(Color.FromRgb(225, 229, 234)) });
                Categories.Add(new CategoryModel() { CategoryName = "Orders", CategoryBrush = new SolidColorBrush(Color.FromRgb(253, 239, 239)) });
                Categories.Add(new CategoryModel() { CategoryName = "CrewLineup", CategoryBrush = new SolidColorBrush(Color.FromRgb(255, 222, 222)) });
                Categories.Add(new CategoryModel() { CategoryName = "EnvironmentalWaste", CategoryBrush = new SolidColorBrush(Color.FromRgb(215, 233, 247)) });
                Categories.Add(new CategoryModel() { CategoryName = "InspectionPortActivities", CategoryBrush = new SolidColorBrush(Color.FromRgb(201, 228, 197)) });
            }
        }

        /// <summary>
        /// The tag order and colours mirror InitialiseCategories one for one, which the card
        /// handlers rely on when they pair indices.
        /// </summary>
        private void InitialiseTags()
        {
            if (_tags == null)
            {
                Tags = new List<TagModel>();
                Tags.Add(new TagModel("Port Activities", new SolidColorBrush(Color.FromRgb(249, 243, 223))));
                Tags.Add(new TagModel("Certificates", new SolidColorBrush(Color.FromRgb(225, 229, 234))));
                Tags.Add(new TagModel("Orders", new SolidColorBrush(Color.FromRgb(253, 239, 239))));
                Tags.Add(new TagModel("Crew Lineup", new SolidColorBrush(Color.FromRgb(255, 222, 222))));
                Tags.Add(new TagModel("Environmental Waste", new SolidColorBrush(Color.FromRgb(215, 233, 247))));
                Tags.Add(new TagModel("Inspection", new SolidColorBrush(Color.FromRgb(201, 228, 197))));
            }
        }

        /// <summary>
        /// Created once, and later calls keep the existing collection with its cards.
        /// </summary>
        private void InitialiseTasks()
        {
            if (_tasks == null)
            {
                Tasks = new SpecialisedObservableCollection<PortPlanningTaskBoardCardModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Cleans up and drops every expander and the tasks collection, then clears the commands
        /// and OnSelectionChanged before calling the base class. The fields are set to null
        /// directly, so no property-change notifications are raised, and Tags is left in place.
        /// </summary>
        public override void Cleanup()
        {
            if (_ordersExpander != null)
            {
                _ordersExpander.Cleanup();
                _ordersExpander = null;
            }

            if (_certificatesExpander != null)
            {
                _certificatesExpander.Cleanup();
                _certificatesExpander = null;
            }

            if (_crewLineupExpander != null)
            {
                _crewLineupExpander.Cleanup();
                _crewLineupExpander = null;
            }

            if (_environmentalWasteExpander != null)
            {
                _environmentalWasteExpander.Cleanup();
                _environmentalWasteExpander = null;
            }

            if (_portActivitiesExpander != null)
            {
                _portActivitiesExpander.Cleanup();
                _portActivitiesExpander = null;
            }

            if (_inspPortActivitiesExpander != null)
            {
                _inspPortActivitiesExpander.Cleanup();
                _inspPortActivitiesExpander = null;
            }

            if (_categories != null)
            {
                _categories = null;
            }

            if (_tasks != null)
            {
                _tasks.Cleanup();
                _tasks = null;
            }

            _refreshCommand = null;
            _collapseAllCommand = null;
            OnSelectionChanged = null;
            base.Cleanup();
        }
        #endregion
    }
}
