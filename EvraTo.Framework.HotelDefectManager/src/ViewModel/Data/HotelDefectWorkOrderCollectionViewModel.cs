/*
 * Backs a scrolling list of hotel defect work orders for one vessel. A flag fixed at construction
 * makes it serve either as a crew task list or as an overview. GetHotelDefectWorkOrdersAsync loads
 * every page from one of two work-basket endpoints using the public filter properties, and
 * RefreshListAsync reruns it after status changes or after MVVM Light messenger notifications.
 * Most row actions are RelayCommands whose CanExecute combines rights with the status of the
 * single selected row, and selection changes requery them through RaiseCommandChanges. Most
 * actions navigate to another view, while close, complete and technical-defect cancellation call
 * the data service here and then reload the list.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.HDM;
using EvraTo.Framework.Common.Model.Vessel;
using EvraTo.Framework.Common.Model.VesselHDM;
using EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using Constant = EvraTo.Framework.Resource.Constant;
using HotelDefectWorkBasketResponseViewModel = EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager.HotelDefectWorkBasketResponseViewModel;
using Default = EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data
{
    /// <summary>
    /// Rows are HotelDefectWorkBasketResponseViewModel instances. Selection, the busy counter, the
    /// current cancellation token and list operations such as AddRange and ClearList are inherited
    /// from BaseScrollCollection.
    /// </summary>
    public class HotelDefectWorkOrderCollectionViewModel : BaseScrollCollection<HotelDefectWorkBasketResponseViewModel>
    {
        #region Constructor

        /// <summary>
        /// vesselId scopes every load and most navigations. parentId is forwarded to the add, edit,
        /// report and comment views. isCrewTask picks the crew endpoint over the overview endpoint,
        /// adds the user filter, and makes single-selection changes requery the commands. The three
        /// messenger registrations here must stay in step with the Unregister calls in Cleanup.
        /// </summary>
        public HotelDefectWorkOrderCollectionViewModel(INavigationContext context, string vesselId, string vesselName, string parentId, bool isCrewTask)
            : base(context)
        {
            Messenger.Default.Register<bool>(this, "ResponsibilityChange", ResponsibilityRefreshed);
            // Any sender that uses this instance's ID as the token and sends true triggers a
            // reload. Several navigations below pass ID along to the views they open.
            Messenger.Default.Register<bool>(this, ID, ResponsibilityRefreshed);
            Messenger.Default.Register<bool>(this, "TechnicalDefectReportWorkDone", HDMDefectListRefreshed);
            AutoPage = true;
            _vesselId = vesselId;
            _parentId = parentId;
            _vesselName = vesselName;
            _isCrewTask = isCrewTask;
            // Building the menus reads the command properties, so each command the menus reference
            // is created now rather than on first binding.
            ContextMenu = GetMyTaskContextMenu();
            OverviewContextMenu = GetOverviewContexMenu();
            // These rights are read once. A permission change after construction is not seen by
            // the commands that use the cached flags, unlike CanAddDefect, CanAddStandingWO and
            // the technical-defect checks, which query their key on every evaluation.
            SetRoleRights();
        }
        /// <summary>
        /// Design time
        /// </summary>
        public HotelDefectWorkOrderCollectionViewModel() : base(Default.NavigationContext.DesignContext())
        {
            // The sample row is added only inside a designer. At run time this constructor leaves
            // the list empty, registers no messenger handlers and reads no rights.
            if (IsInDesignMode)
            {
                var context = Default.NavigationContext.DesignContext();
                Add(new HotelDefectWorkBasketResponseViewModel(new HotelDefectWorkBasketResponse
                {
                    HotelDefectNumber = "CP/01/17",
                    DueDate = new DateTime(2018, 8, 4),
                    CabinName = "1001",
                    DepartmentShortCode = "ELEC",
                    DepartmentName = "Electrical",
                    EquipmentName = "Nespresso",
                    DefectDescription = "Coffee Machine Not Working",
                    SiteTypeDescription = "Not Working",
                    Priority = "Must Be Done",
                    StatusDescription = "Open",
                    PlannedFor = "At Sea",
                    PlannedForId = "GLAS00000010",
                    CrewFirstName = "Sam B",
                    CrewLastName = "Sample"
                }, context));
            }
        }

        #endregion

        #region Public Variable
        /// <summary>
        /// Invoked after every single-selection change, after the optional command requery. Cleanup
        /// clears it.
        /// </summary>
        public Action SelectedItemChanged;
        /// <summary>
        /// Raised only after a status update succeeds and the list has been reloaded, so listeners
        /// can recompute counts from fresh data.
        /// </summary>
        public Action OnStatisticsChanged;
        #endregion

        #region Private Variable

        /// <summary>
        /// Rights flags filled by SetRoleRights and read by the CanExecute checks for edit, report
        /// work done, assign, reopen, complete, close, reject, delete, reschedule and approve
        /// reschedule. Each check starts from its flag before looking at the selection.
        /// </summary>
        private bool _hasEditRights;
        private bool _hasRwdRights;
        private bool _hasAssignRights;
        private bool _hasReopenRights;
        private bool _hasCompleteRights;
        private bool _hasCloseRights;
        private bool _hasRejectRights;
        private bool _hasDeleteRights;
        private bool _hasRescheduleRights;
        private bool _hasApproveRescheduleRights;
        /// <summary>
        /// Forwarded to the add/edit, report work done and reject/delete comment navigations. It is
        /// distinct from this instance's own ID, which is used as the messenger token and as the
        /// parent for other views.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Chooses GetHotelDefectWorkBasket over GetHODOverviewWorkBasket and sends UserId in the
        /// search request. It is also forwarded as IsFromCrewTask or IsCrewTaskView to the views
        /// opened from a row.
        /// </summary>
        private bool _isCrewTask;
        private string _damageFormLabel;
        /// <summary>
        /// Component path read by GetComponentHierarchy. Each entry carries an Index, and the entry
        /// with Index 1 is always placed first in any path built from it.
        /// </summary>
        private List<ComponentHierarchyResponse> _componentHierarchy;
        private MenuItemGroup _addItems;
        private string _vesselId;
        private string _vesselName;
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        private List<MenuItem> _contextMenu;
        private List<MenuItem> _overviewContextMenu;
        /// <summary>
        /// These filter fields are copied into the search request each time
        /// GetHotelDefectWorkOrdersAsync runs. Setting one only raises property change and does not
        /// reload the list by itself.
        /// </summary>
        private string _systemAreaId;
        private string _userId;
        private string _rankId;
        private string _componentId;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private bool _isCritical;
        private bool _isTemporaryFix;
        private bool _assignedToMe;
        private bool _reportedByMe;
        private bool _unassigned;
        private string _topSystemAreaId;
        private string _defectWorkOrderId;
        private List<string> _priority;
        private List<string> _status;
        private List<string> _type;
        private List<string> _plannedFor;
        private bool _showDue;
        private bool _showOverdue;
        private string _hdwId;
        /// <summary>
        /// Set from outside this class. While it is false, report work done on an in-progress,
        /// counter-driven job is refused with an alert. ViewDefect also passes it on to the work
        /// order view.
        /// </summary>
        private bool _isComponentCounterUpdated;
        private List<string> _responsibilityRankIds;
        private bool _showRequiredTechnicalDefect;
        private bool _showTechnicalDefect;
        private bool _showAllDefects;
        private bool _hasDeletedDefects;
        /// <summary>
        /// Holds the server's TotalRecords from the first page of the latest load. It is reset to
        /// zero at the start of every load.
        /// </summary>
        private int _totalHotelDefectWorkOrders;
        #endregion

        #region Public Property
        /// <summary>
        /// Filled by GetDamageFormLabel just before a technical defect is created, and passed to
        /// the defect add view as its form label.
        /// </summary>
        public string DamageFormLabel
        {
            get => _damageFormLabel;
            set => Set(() => DamageFormLabel, ref _damageFormLabel, value);
        }
        /// <summary>
        /// Same backing list that GetComponentHierarchy reads. Assign it before adding a defect so
        /// the new defect receives a component path.
        /// </summary>
        public List<ComponentHierarchyResponse> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }
        /// <summary>
        /// Built on first read and then reused. The two entries are bound to the add commands,
        /// whose CanExecute checks permission every time it is evaluated.
        /// </summary>
        public MenuItemGroup AddItems
        {
            get { return _addItems ?? (_addItems = GetAddItems()); }
        }
        public string VesselId
        {
            get => _vesselId;
            set => Set(() => VesselId, ref _vesselId, value);
        }
        public string VesselName
        {
            get => _vesselName;
            set => Set(() => VesselName, ref _vesselName, value);
        }
        /// <summary>
        /// The selected tree node. Its ComponentId goes to new defects, its PmsPtrId filters the
        /// search, and its kind flags drive GetComponentHierarchy. Cleanup calls its own Cleanup.
        /// </summary>
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get { return _selectedCategoryComponent; }
            set { Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value); }
        }
        public List<MenuItem> ContextMenu
        {
            get { return _contextMenu; }
            set { Set(() => ContextMenu, ref _contextMenu, value); }
        }
        public List<MenuItem> OverviewContextMenu
        {
            get { return _overviewContextMenu; }
            set { Set(() => OverviewContextMenu, ref _overviewContextMenu, value); }
        }
        public string SystemAreaId
        {
            get => _systemAreaId;
            set => Set(() => SystemAreaId, ref _systemAreaId, value);
        }
        /// <summary>
        /// Sent to the server only in crew task mode. In overview mode the request carries null
        /// here, whatever value is set.
        /// </summary>
        public string UserId
        {
            get => _userId;
            set => Set(() => UserId, ref _userId, value);
        }
        public string RankId
        {
            get => _rankId;
            set => Set(() => RankId, ref _rankId, value);
        }
        public string ComponentId
        {
            get => _componentId;
            set => Set(() => ComponentId, ref _componentId, value);
        }
        public DateTime? FromDate
        {
            get => _fromDate;
            set => Set(() => FromDate, ref _fromDate, value);
        }
        public DateTime? ToDate
        {
            get => _toDate;
            set => Set(() => ToDate, ref _toDate, value);
        }
        public bool IsCritical
        {
            get => _isCritical;
            set => Set(() => IsCritical, ref _isCritical, value);
        }
        public bool IsTemporaryFix
        {
            get => _isTemporaryFix;
            set => Set(() => IsTemporaryFix, ref _isTemporaryFix, value);
        }
        public bool AssignedToMe
        {
            get => _assignedToMe;
            set => Set(() => AssignedToMe, ref _assignedToMe, value);
        }
        public bool ReportedByMe
        {
            get => _reportedByMe;
            set => Set(() => ReportedByMe, ref _reportedByMe, value);
        }
        public bool Unassigned
        {
            get => _unassigned;
            set => Set(() => Unassigned, ref _unassigned, value);
        }
        public string TopSystemAreaId
        {
            get => _topSystemAreaId;
            set => Set(() => TopSystemAreaId, ref _topSystemAreaId, value);
        }
        public string DefectWorkOrderId
        {
            get => _defectWorkOrderId;
            set => Set(() => DefectWorkOrderId, ref _defectWorkOrderId, value);
        }
        public List<string> Priority
        {
            get => _priority;
            set => Set(() => Priority, ref _priority, value);
        }
        public List<string> Status
        {
            get => _status;
            set => Set(() => Status, ref _status, value);
        }
        public List<string> Type
        {
            get => _type;
            set => Set(() => Type, ref _type, value);
        }
        public List<string> PlannedFor
        {
            get => _plannedFor;
            set => Set(() => PlannedFor, ref _plannedFor, value);
        }
        public bool ShowDue
        {
            get => _showDue;
            set => Set(() => ShowDue, ref _showDue, value);
        }
        public bool ShowOverdue
        {
            get => _showOverdue;
            set => Set(() => ShowOverdue, ref _showOverdue, value);
        }
        public string HdwId
        {
            get => _hdwId;
            set => Set(() => HdwId, ref _hdwId, value);
        }
        public bool IsComponentCounterUpdated
        {
            get => _isComponentCounterUpdated;
            set => Set(() => IsComponentCounterUpdated, ref _isComponentCounterUpdated, value);
        }
        /// <summary>
        /// Sent as CrewIds in the search request.
        /// </summary>
        public List<string> ResponsibilityRankIds
        {
            get => _responsibilityRankIds;
            set => Set(() => ResponsibilityRankIds, ref _responsibilityRankIds, value);
        }
        public bool ShowRequireTechnicalDefect
        {
            get => _showRequiredTechnicalDefect;
            set => Set(() => ShowRequireTechnicalDefect, ref _showRequiredTechnicalDefect, value);
        }
        public bool ShowTechnicalDefect
        {
            get => _showTechnicalDefect;
            set => Set(() => ShowTechnicalDefect, ref _showTechnicalDefect, value);
        }
        public bool ShowAllDefects
        {
            get => _showAllDefects;
            set => Set(() => ShowAllDefects, ref _showAllDefects, value);
        }
        public bool HasDeletedDefects
        {
            get => _hasDeletedDefects;
            set => Set(() => HasDeletedDefects, ref _hasDeletedDefects, value);
        }
        public int TotalHotelDefectWorkOrders
        {
            get => _totalHotelDefectWorkOrders;
            set => Set(() => TotalHotelDefectWorkOrders, ref _totalHotelDefectWorkOrders, value);
        }
        #endregion

        #region Commands

        /// <summary>
        /// Each command is created on first read and cached in its field, with a CanExecute method
        /// declared further down. Cleanup nulls many of these fields, so a later read builds a
        /// fresh command.
        /// </summary>
        private RelayCommand _openSearchJobCommand;
        public RelayCommand OpenSearchJobCommand
        {
            get
            {
                return _openSearchJobCommand ?? (_openSearchJobCommand = new RelayCommand(OpenSearchJob, CanOpenSearchJob));
            }
        }

        private RelayCommand _addHotelDefectCommand;

        public RelayCommand AddHotelDefectCommand
        {
            get
            {
                return _addHotelDefectCommand ?? (_addHotelDefectCommand = new RelayCommand(AddHotelDefect, CanAddDefect));
            }
        }

        private RelayCommand _addStandingWOCommand;

        public RelayCommand AddStandingWOCommand
        {
            get
            {
                return _addStandingWOCommand ?? (_addStandingWOCommand = new RelayCommand(AddStandingWorkOrder, CanAddStandingWO));
            }
        }

        private RelayCommand _editCommand;

        public RelayCommand EditCommand
        {
            get
            {
                return _editCommand ?? (_editCommand = new RelayCommand(Edit, CanEdit));
            }
        }

        private RelayCommand _createTechnicalDefectCommand;

        public RelayCommand CreateTechnicalDefectCommand
        {
            get
            {
                // Its CanExecute pairs with CancelTechnicalDefectCommand. Create needs a blank
                // linked technical defect id and cancel needs a non-blank one, so the two are
                // never enabled for the same row.
                return _createTechnicalDefectCommand ?? (_createTechnicalDefectCommand = new RelayCommand(CreateTechnicalDefect, CanCreateTechnicalDefect));
            }
        }

        private RelayCommand _cancelTechnicalDefectCommand;

        public RelayCommand CancelTechnicalDefectCommand
        {
            get
            {
                return _cancelTechnicalDefectCommand ?? (_cancelTechnicalDefectCommand = new RelayCommand(CancelTechnicalDefect, CanCancelTechnicalDefect));
            }
        }

        private RelayCommand _viewCommand;

        public RelayCommand ViewCommand
        {
            get
            {
                return _viewCommand ?? (_viewCommand = new RelayCommand(ViewDefect, CanViewDefect));
            }
        }

        private RelayCommand _moveToTaskListCommand;

        public RelayCommand MoveToTaskListCommand
        {
            get
            {
                return _moveToTaskListCommand ?? (_moveToTaskListCommand = new RelayCommand(MoveToTaskList, CanMoveToTaskList));
            }
        }

        private RelayCommand _selfAssignedCommand;

        public RelayCommand SelfAssignedCommand
        {
            get
            {
                return _selfAssignedCommand ?? (_selfAssignedCommand = new RelayCommand(SelfAssigned, CanSelfAssigned));
            }
        }

        private RelayCommand _rejectCommand;

        public RelayCommand RejectCommand
        {
            get
            {
                return _rejectCommand ?? (_rejectCommand = new RelayCommand(Reject, CanReject));
            }
        }

        private RelayCommand _deleteCommand;

        public RelayCommand DeleteCommand
        {
            get
            {
                return _deleteCommand ?? (_deleteCommand = new RelayCommand(Delete, CanDelete));
            }
        }

        private RelayCommand _hotelDefectRescheduleCommand;

        public RelayCommand HotelDefectRescheduleCommand
        {
            get
            {
                // Enabled by CanNavigateToRescheduleCommand. The navigation itself can still be
                // blocked by the interval rules or by server validation in
                // NavigateRescheduleAsync.
                return _hotelDefectRescheduleCommand ?? (_hotelDefectRescheduleCommand = new RelayCommand(NavigateToRescheduleCommand, CanNavigateToRescheduleCommand));
            }
        }

        private RelayCommand _hotelDefectApproveRescheduleCommand;

        public RelayCommand HotelDefectApproveRescheduleCommand
        {
            get
            {
                return _hotelDefectApproveRescheduleCommand ?? (_hotelDefectApproveRescheduleCommand = new RelayCommand(NavigateToApproveRescheduleCommand, CanNavigateToApproveRescheduleCommand));
            }
        }

        private RelayCommand _reportWorkDoneCommand;

        public RelayCommand ReportWorkDoneCommand
        {
            get
            {
                return _reportWorkDoneCommand ?? (_reportWorkDoneCommand = new RelayCommand(ReportWorkDone, CanReportWorkDone));
            }
        }

        private RelayCommand _assignResponsiblityCommand;

        public RelayCommand AssignResponsibilityCommand
        {
            get
            {
                return _assignResponsiblityCommand ?? (_assignResponsiblityCommand = new RelayCommand(AssignResponsibility, CanAssignResponsibility));
            }
        }

        private RelayCommand _completeDefectCommand;

        public RelayCommand CompleteDefectCommand
        {
            get
            {
                return _completeDefectCommand ?? (_completeDefectCommand = new RelayCommand(CompleteDefect, CanCompleteDefect));
            }
        }

        private RelayCommand _reopenDefectCommand;

        public RelayCommand ReopenDefectCommand
        {
            get
            {
                return _reopenDefectCommand ?? (_reopenDefectCommand = new RelayCommand(ReopenDefect, CanReopenDefect));
            }
        }

        private RelayCommand _closeDefectCommand;

        public RelayCommand CloseDefectCommand
        {
            get
            {
                return _closeDefectCommand ?? (_closeDefectCommand = new RelayCommand(CloseDefect, CanCloseDefect));
            }
        }
        #endregion

        #region Overwrite Method

        protected override Task<ScrollResult<List<HotelDefectWorkBasketResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            //no need of custom method
            return null;
        }

        /// <summary>
        /// In crew task mode the commands are requeried on every single-selection change. In
        /// overview mode that happens only through OnSelectedItemsChanged and each row's OnSelected
        /// callback.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if (_isCrewTask)
                RaiseCommandChanges();
            SelectedItemChanged?.Invoke();
        }

        /// <summary>
        /// Every multi-selection change requeries all listed commands, because nearly every
        /// CanExecute depends on SelectedItemCount and on the selected rows' status.
        /// </summary>
        protected override void OnSelectedItemsChanged(IEnumerable<HotelDefectWorkBasketResponseViewModel> items)
        {
            RaiseCommandChanges();
            base.OnSelectedItemsChanged(items);
        }

        #endregion

        #region Private Method
        /// <summary>
        /// Handles the technical-defect report work done message. Only a true payload reloads, and
        /// the reload is started without awaiting, so the messenger call returns at once.
        /// </summary>
        private void HDMDefectListRefreshed(bool obj)
        {
            if (obj)
                _ = RefreshListAsync();
        }

        /// <summary>
        /// Reloads everything, then requeries commands. The reload replaces the rows and statuses
        /// that the CanExecute checks read.
        /// </summary>
        private async Task RefreshListAsync()
        {
            await GetHotelDefectWorkOrdersAsync();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Fetches global settings under a new current cancellation token while the busy counter is
        /// raised. A cancelled call, a null result or a blank DefectFormName all fall back to
        /// Constant.Tec01. The label is therefore set whenever no exception other than cancellation
        /// escapes.
        /// </summary>
        private async Task GetDamageFormLabel()
        {
            // Releasing before creating keeps a single current token per instance. The same
            // release-create-busy-try-finally pattern is repeated in every data-service call in
            // this class.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            GlobalSettings globalSetting = null;
            AddIsBusy();
            try
            {
                globalSetting = await VMService.DataService.SSSharedAPI.GetGlobalSettings(token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (globalSetting != null && !string.IsNullOrWhiteSpace(globalSetting.DefectFormName))
                DamageFormLabel = globalSetting.DefectFormName;
            else
                DamageFormLabel = Constant.Tec01;
        }

        #region User Rights
        /// <summary>
        /// Each flag reads one security key of the HotelDefectManager module and keeps only its
        /// Permission value. The key strings are opaque identifiers and must match those the module
        /// service knows.
        /// </summary>
        private void SetRoleRights()
        {
            _hasEditRights = VMService.ModuleService.GetSecurityKey("HotelDefectManager", "84ECECED-BF71-4276-832E-A6E571886FA1").Permission;
            _hasRwdRights = VMService.ModuleService.GetSecurityKey("HotelDefectManager", "01C9FA21-6082-42ED-8BA6-4E947C620FED").Permission;
            _hasAssignRights = VMService.ModuleService.GetSecurityKey("HotelDefectManager", "C3B33EBC-DC09-4ADD-A85A-D0423D8F6E57").Permission;
            _hasReopenRights = VMService.ModuleService.GetSecurityKey("HotelDefectManager", "89190A3E-D04B-4257-A74A-FF8B8FF162AF").Permission;
            _hasCompleteRights = VMService.ModuleService.GetSecurityKey("HotelDefectManager", "AD257C39-46A7-4CD3-A27D-9FA50DC2F42A").Permission;
            _hasCloseRights = VMService.ModuleService.GetSecurityKey("HotelDefectManager", "D6116394-1EA9-41E1-832E-5BD514D9775F").Permission;
            _hasRejectRights = VMService.ModuleService.GetSecurityKey("HotelDefectManager", "F88F9BA1-0FC3-4E8C-B302-96DCF97C2B26").Permission;
            _hasDeleteRights = VMService.ModuleService.GetSecurityKey("HotelDefectManager", "C583D3D4-A77B-405F-9E68-6BEBCD50C54F").Permission;
            _hasRescheduleRights = VMService.ModuleService.GetSecurityKey("HotelDefectManager", "13D006B6-A921-49C7-85F0-010EEC8198A8").Permission;
            _hasApproveRescheduleRights = VMService.ModuleService.GetSecurityKey("HotelDefectManager", "9FD7B91A-587E-49E6-ABEB-238B20A248C1").Permission;
        }
        #endregion
        /// <summary>
        /// Wraps the two add actions in one small-icon drop-down button labelled Add, placed inside
        /// an unnamed group.
        /// </summary>
        private MenuItemGroup GetAddItems()
        {
            var subItems = new List<MenuItem>
            {               
                new MenuItem("Hotel Defect", "Hotel Defect", null, AddHotelDefectCommand)
                {
                    Icon = "ArrowRightGeometry"
                },
                new MenuItem("Standing Work Order", "Standing Work Order", null, AddStandingWOCommand)
                {
                    Icon = "ArrowRightGeometry"
                },
            };

            var group = new MenuItemDropDownButton("Add", "PlusGeometry", subItems.ToArray()) { DisplaySize = DisplaySize.SmallIcon };
            var items = new MenuItemGroup("");
            items.Items.Add(group);
            return items;
        }

        /// <summary>
        /// Requires exactly one selected row that raises a technical defect, has none linked yet
        /// and is not deleted. The permission key is queried on each evaluation rather than cached.
        /// </summary>
        private bool CanCreateTechnicalDefect()
        {
            return SelectedItemCount == 1 && SelectedItems != null && SelectedItems.Any(item => item.RaiseTechnicalDefect && string.IsNullOrWhiteSpace(item.TechnicalDefectDwoId) && !item.IsDeleted)
                && VMService.ModuleService.GetSecurityKey("HotelDefectManager", "10C8B77E-02EF-4D76-B54D-351D936A49DA").Permission;
        }

        #region Close Task
        /// <summary>
        /// Starts from the cached right and a single selection, then ANDs each selected row's
        /// status test into the flag. For example, with the right and one Completed row the result
        /// is true. One ReportedWorkDone row gives false, and two rows give false before the loop
        /// runs.
        /// </summary>
        private bool CanCloseDefect()
        {
            bool canClose = _hasCloseRights && SelectedItemCount == 1;

            if (canClose && SelectedItems != null && SelectedItems.Any())
            {
                SelectedItems.ToList().ForEach(y =>
                {
                    canClose = !string.IsNullOrWhiteSpace(y.StatusId) && y.StatusId == HotelDefectWorkOrderStatus.Completed.GetKeyValue() && canClose;
                });
            }
            return canClose;
        }

        /// <summary>
        /// Ids are gathered inside the confirmation callback, so the selection present when the
        /// callback runs is what gets closed. The status update is started without awaiting.
        /// </summary>
        private void CloseDefect()
        {
            VMService.DialogService.Confirm("Are you sure you want to close selected defect?", (bool? confirmed) =>
            {
                if (confirmed.HasValue && confirmed.Value)
                {
                    List<string> _hdwIds = new List<string>();

                    if (SelectedItems != null && SelectedItems.Any())
                    {
                        SelectedItems.ToList().ForEach(y => _hdwIds.Add(y.HdwId));
                    }

                    if (_hdwIds.Any())
                    {
                        HotelWOStatusUpdateRequest r = new HotelWOStatusUpdateRequest
                        {
                            HdwIds = _hdwIds,
                            WorkOrderStatus = HotelDefectWorkOrderStatus.Closed
                        };

                        _ = UpdateWOStatusAsync(r);
                    }
                }
            });
        }
        #endregion

        #region Reopen Task
        /// <summary>
        /// Needs a non-blank HjbId as well as ReportedWorkDone or Completed status. A row without
        /// HjbId can never be reopened from this list.
        /// </summary>
        private bool CanReopenDefect()
        {
            bool canReopen = _hasReopenRights && SelectedItemCount == 1;

            if (canReopen && SelectedItems != null && SelectedItems.Any())
            {
                SelectedItems.ToList().ForEach(y =>
                {
                    canReopen = !string.IsNullOrWhiteSpace(y.HjbId) && !string.IsNullOrWhiteSpace(y.StatusId) && (y.StatusId == HotelDefectWorkOrderStatus.ReportedWorkDone.GetKeyValue() || y.StatusId == HotelDefectWorkOrderStatus.Completed.GetKeyValue()) && canReopen;
                });
            }
            return canReopen;
        }

        /// <summary>
        /// No status call is made here. The prepared Reopen request is handed to the reopen-comment
        /// navigation together with the navigation context.
        /// </summary>
        private void ReopenDefect()
        {
            VMService.DialogService.Confirm("Are you sure you want to reopen selected defect?", (bool? confirmed) =>
            {
                if (confirmed.HasValue && confirmed.Value)
                {
                    List<string> _hdwIds = new List<string>();

                    if (SelectedItems != null && SelectedItems.Any())
                    {
                        SelectedItems.ToList().ForEach(y => _hdwIds.Add(y.HdwId));
                    }

                    if (_hdwIds.Any())
                    {
                        HotelWOStatusUpdateRequest r = new HotelWOStatusUpdateRequest
                        {
                            HdwIds = _hdwIds,
                            WorkOrderStatus = HotelDefectWorkOrderStatus.Reopen
                        };
                        VMService.ModuleNavigationService.HotelDefectManager.NavigateReopenWOComment(NavigationContext, r);
                    }
                }
            });
        }
        #endregion

        #region Complete Task
        /// <summary>
        /// Only a single, non-deleted row in ReportedWorkDone status can be completed.
        /// </summary>
        private bool CanCompleteDefect()
        {
            bool canComplete = _hasCompleteRights && SelectedItemCount == 1;

            if (canComplete && SelectedItems != null && SelectedItems.Any())
            {
                SelectedItems.ToList().ForEach(y =>
                {
                    canComplete = !string.IsNullOrWhiteSpace(y.StatusId) && y.StatusId == HotelDefectWorkOrderStatus.ReportedWorkDone.GetKeyValue() && canComplete && !y.IsDeleted;
                });
            }
            return canComplete;
        }

        /// <summary>
        /// Rows linked to a technical defect go to the common close-defect view, using the first
        /// selected row's technical defect id and this instance's ID. Other rows get a confirmation
        /// followed by a direct Completed status update.
        /// </summary>
        private void CompleteDefect()
        {
            //if its technical defect then open td script
            if (SelectedItems != null && SelectedItems.Any(item => !string.IsNullOrWhiteSpace(item.TechnicalDefectDwoId)))
            {
                VMService.ModuleNavigationService.Common.NavigateCloseDefectWorkOrder(NavigationContext, _vesselId, SelectedItems.FirstOrDefault().TechnicalDefectDwoId, ID);
            }
            else
            {
                VMService.DialogService.Confirm("Are you sure you want to complete selected defect?",
                               confirmed =>
                               {
                                   if (confirmed.HasValue && confirmed.Value)
                                   {
                                       var _hdwIds = new List<string>();
                                       if (SelectedItems != null && SelectedItems.Any())
                                       {
                                           SelectedItems.ToList().ForEach(y => _hdwIds.Add(y.HdwId));
                                       }
                                       if (_hdwIds.Any())
                                       {
                                           var r = new HotelWOStatusUpdateRequest
                                           {
                                               HdwIds = _hdwIds,
                                               WorkOrderStatus = HotelDefectWorkOrderStatus.Completed
                                           };
                                           _ = UpdateWOStatusAsync(r);
                                       }
                                   }
                               });
            }
        }
        #endregion

        #region Update WO Status
        /// <summary>
        /// Null requests are ignored. Only a successful response shows a message, reloads the list
        /// and raises OnStatisticsChanged, while a cancelled or failed call ends silently once the
        /// busy count is restored. Completed and Closed each get their own success text, and any
        /// other status shows an empty message.
        /// </summary>
        private async Task UpdateWOStatusAsync(HotelWOStatusUpdateRequest request)
        {
            if (request != null)
            {
                UpdateResponse<bool> response = null;
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                AddIsBusy();
                try
                {
                    // Every status update made from this class passes true as the second argument.
                    response = await VMService.DataService.VesselHDMService.UpdateHotelWOStatus(request, true, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                if (response != null && response.OperationSuccess)
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Success, (request != null && request.WorkOrderStatus == HotelDefectWorkOrderStatus.Completed) ? "Defect completed successfully." :
                                                                                                         (request != null && request.WorkOrderStatus == HotelDefectWorkOrderStatus.Closed) ? "Defect closed successfully." : string.Empty);
                    // The reload is awaited before the broadcast and the statistics callback, so
                    // anything they trigger sees the refreshed rows and total.
                    await RefreshListAsync();

                    // Closing also broadcasts true on the RefreshPendingReviews token for other
                    // listeners.
                    if (request != null && request.WorkOrderStatus == HotelDefectWorkOrderStatus.Closed)
                        Messenger.Default.Send(true, "RefreshPendingReviews");

                    OnStatisticsChanged?.Invoke();
                }
            }
        }

        #endregion

        #region Add Defect

        /// <summary>
        /// The selected tree node, if any, supplies the component id, and GetComponentHierarchy
        /// supplies the path. Both are null when no node is selected.
        /// </summary>
        private void AddHotelDefect()
        {
            VMService.ModuleNavigationService.HotelDefectManager.NavigateAddEditHotelDefectNavigationView(NavigationContext, _vesselId, SelectedCategoryComponent?.ComponentId, _parentId,
                new HotelDefectManagerStartParameter() { ComponentHierarchy = GetComponentHierarchy() });
        }
        #endregion

        /// <summary>
        /// Search is available whenever a vessel id is set, regardless of selection or rights.
        /// </summary>
        private bool CanOpenSearchJob()
        {
            return !string.IsNullOrWhiteSpace(_vesselId);
        }

        private void OpenSearchJob()
        {
            VMService.ModuleNavigationService.HotelDefectManager.NavigateSearchDefectsDialog(NavigationContext, _vesselId, ID);
        }

        /// <summary>
        /// For a last component, or a parent or top-level system area, with a loaded hierarchy,
        /// returns the Index 1 entry followed by the other entries in list order. It stops after
        /// the first entry with a non-blank PtrId. Example: entries with Index 1, 2 (no PtrId), 3
        /// (PtrId set) and 4 give [1, 2, 3]. A child system area or a component gets only the Index
        /// 1 entry. With no selected node or none of these kinds, the result is null.
        /// </summary>
        private List<ComponentHierarchyResponse> GetComponentHierarchy()
        {
            List<ComponentHierarchyResponse> componentHierarchies = null;
            if (SelectedCategoryComponent != null && (SelectedCategoryComponent.IsLastComponent || SelectedCategoryComponent.IsParentSystemArea || SelectedCategoryComponent.IsTopLevelSystemArea) &&
                _componentHierarchy != null && _componentHierarchy.Any())
            {
                componentHierarchies = new List<ComponentHierarchyResponse>();
                componentHierarchies.Add(_componentHierarchy.FirstOrDefault(component => component.Index == 1));
                foreach (var ch in _componentHierarchy.Where(com => com.Index != 1))
                {
                    componentHierarchies.Add(ch);
                    // Stop once an entry carries a PtrId. Entries after it are not part of the
                    // path handed to the add view.
                    if (!string.IsNullOrWhiteSpace(ch.PtrId))
                        break;
                }
            }
            else if (SelectedCategoryComponent != null && (SelectedCategoryComponent.IsChildSystemArea || SelectedCategoryComponent.IsComponent))
            {
                componentHierarchies = new List<ComponentHierarchyResponse>();
                componentHierarchies.Add(_componentHierarchy.FirstOrDefault(component => component.Index == 1));
            }
            return componentHierarchies;
        }

        #region Standing Work Order
        /// <summary>
        /// The vessel is passed as a Vessel-typed menu item built from the stored id and name, so
        /// no selection is needed.
        /// </summary>
        private void AddStandingWorkOrder()
        {
            VMService.ModuleNavigationService.HotelDefectManager.NavigateHDMStandingWODialog(NavigationContext,
                new UserMenuItem { Identifier = _vesselId, DisplayText = _vesselName, UserMenuItemType = UserMenuItemType.Vessel });
        }
        #endregion

        #region Reschedule
        /// <summary>
        /// Uses the first selected row. The asynchronous part runs without being awaited.
        /// </summary>
        private void NavigateToRescheduleCommand()
        {
            HotelDefectWorkBasketResponseViewModel selectedItem = null;
            if (SelectedItems != null && SelectedItems.Any())
            {
                selectedItem = SelectedItems.FirstOrDefault();
            }
            if (selectedItem != null)
                _ = NavigateRescheduleAsync(selectedItem);
        }

        /// <summary>
        /// Rolling-interval jobs may be rescheduled only when their frequency is at least one month
        /// or four weeks, and then only after the server validates them. For example, weekly every
        /// 2 gives the warning, while weekly every 4 or monthly every 1 goes to validation. Any
        /// other frequency type is refused. Non-rolling jobs navigate at once without validation.
        /// </summary>
        private async Task NavigateRescheduleAsync(HotelDefectWorkBasketResponseViewModel selectedItem)
        {
            if (selectedItem.JobIntervalTypeId == ScheduleJobIntervalType.Rolling.GetKeyValue())
            {
                if ((selectedItem.FrequencyTypeId == JobIntervalType.Month.GetKeyValue() && selectedItem.FrequencyValue >= 1) || (selectedItem.FrequencyTypeId == JobIntervalType.Week.GetKeyValue() && selectedItem.FrequencyValue >= 4))
                {
                    AddIsBusy();
                    ReleaseCurrentCancelationToken();
                    var cancelToken = CreateCurrentCancelationToken();
                    bool result = false;
                    try
                    {
                        result = await VMService.DataService.VesselHDMService.ValidateRescheduleHMMWorkOrder(new ValidateRescheduleHMMWorkOrderRequest { VesselId = _vesselId, HdwId = selectedItem.HdwId }, cancelToken);
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    // A false result or a cancelled call leaves the user on this view with no
                    // message.
                    if (result)
                    {
                        VMService.ModuleNavigationService.HotelDefectManager.NavigateHotelDefectReschedule(NavigationContext, ID, _vesselId, selectedItem);
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Warning, "Cannot reschedule work order whose interval is less than 1 month/4 Weeks.");
                }
            }
            else
            {
                VMService.ModuleNavigationService.HotelDefectManager.NavigateHotelDefectReschedule(NavigationContext, ID, _vesselId, selectedItem);
            }
        }

        /// <summary>
        /// Only a single in-progress row whose indication type is neither Critical nor Rounds may
        /// be rescheduled.
        /// </summary>
        private bool CanNavigateToRescheduleCommand()
        {
            bool canReschedule = _hasRescheduleRights && SelectedItemCount == 1;

            if (canReschedule && SelectedItems != null && SelectedItems.Any())
            {
                SelectedItems.ToList().ForEach(x =>
                {
                    canReschedule = (x.StatusId == HotelDefectWorkOrderStatus.InProgress.GetKeyValue() && x.IndicationTypeId != WorkOrderIndicationType.Critical.GetKeyValue() && x.IndicationTypeId != WorkOrderIndicationType.Rounds.GetKeyValue()) && canReschedule;
                });
            }
            return canReschedule;
        }
        #endregion

        #region Approve Reschedule Request

        /// <summary>
        /// Approval is offered only for a single row whose status is RescheduleRequest.
        /// </summary>
        private bool CanNavigateToApproveRescheduleCommand()
        {
            bool canApprove = _hasApproveRescheduleRights && SelectedItemCount == 1;

            if (canApprove && SelectedItems != null && SelectedItems.Any())
            {
                SelectedItems.ToList().ForEach(x =>
                {
                    canApprove = x.StatusId == HotelDefectWorkOrderStatus.RescheduleRequest.GetKeyValue() && canApprove;
                });
            }
            return canApprove;
        }

        /// <summary>
        /// Passes the row's id, component, due date, interval type and reschedule count, together
        /// with this instance's ID, to the approval view.
        /// </summary>
        private void NavigateToApproveRescheduleCommand()
        {
            HotelDefectWorkBasketResponseViewModel selectedItem = null;
            if (SelectedItems != null && SelectedItems.Any())
            {
                selectedItem = SelectedItems.FirstOrDefault();
            }

            if (selectedItem != null)
                VMService.ModuleNavigationService.HotelDefectManager.NavigateHotelDefectApproveReschedule(NavigationContext, _vesselId, selectedItem.HdwId, selectedItem.PtrId,
                      selectedItem.DueDate, ID, selectedItem.JobIntervalTypeId, selectedItem.RescheduleCount);
        }
        #endregion

        #region Report Work Done
        /// <summary>
        /// Requires a single non-deleted row in Open or InProgress status. ReportWorkDone then
        /// branches on which of the two statuses it is.
        /// </summary>
        private bool CanReportWorkDone()
        {
            bool canReport = _hasRwdRights && SelectedItemCount == 1;

            if (canReport && SelectedItems != null && SelectedItems.Any())
            {
                SelectedItems.ToList().ForEach(x =>
                {
                    canReport = (x.StatusId == HotelDefectWorkOrderStatus.Open.GetKeyValue() || x.StatusId == HotelDefectWorkOrderStatus.InProgress.GetKeyValue()) && canReport && !x.IsDeleted;
                });
            }
            return canReport;
        }

        /// <summary>
        /// Open rows go through server validation in ReportWorkDoneAsync. In-progress rows are
        /// routed locally: counter-driven interval types are refused while the component counter is
        /// not updated, Rounds rows open the rounds report, and all others open the standard
        /// report.
        /// </summary>
        private void ReportWorkDone()
        {
            HotelDefectWorkBasketResponseViewModel selectedItem = null;
            if (SelectedItems != null && SelectedItems.Any())
                selectedItem = SelectedItems.FirstOrDefault();

            if (selectedItem != null && selectedItem.StatusId == HotelDefectWorkOrderStatus.Open.GetKeyValue())
            {
                _ = ReportWorkDoneAsync();
                return;
            }

            // Running hour, running day, running day-month and running month jobs are the interval
            // types gated on the component counter below.
            if (selectedItem != null && selectedItem.StatusId == HotelDefectWorkOrderStatus.InProgress.GetKeyValue())
            {
                //must update the counter for component before do the report work done
                if ((selectedItem.JobIntervalTypeId == ScheduleJobIntervalType.JobOnRunningHour.GetKeyValue() || selectedItem.JobIntervalTypeId == ScheduleJobIntervalType.JobOnRunningDay.GetKeyValue() ||
                    selectedItem.JobIntervalTypeId == ScheduleJobIntervalType.JobOnRunningDayMonth.GetKeyValue() || selectedItem.JobIntervalTypeId == ScheduleJobIntervalType.RunningMonth.GetKeyValue()) && !_isComponentCounterUpdated)
                    VMService.DialogService.Alert("Component counter is not updated. Update the counters before doing report work done.");
                else if (!string.IsNullOrWhiteSpace(selectedItem.IndicationTypeId) && selectedItem.IndicationTypeId == WorkOrderIndicationType.Rounds.GetKeyValue())
                {
                    VMService.ModuleNavigationService.HotelDefectManager.NavigateRoundsReportWorkOrder(NavigationContext, ID, _vesselId, selectedItem.HdwId);
                }
                else
                {
                    // Built from the public VesselName and VesselId properties rather than from
                    // the constructor fields, so later changes to those properties apply here.
                    var vesselMenu = new UserMenuItem { DisplayText = VesselName, Identifier = VesselId };
                    VMService.ModuleNavigationService.HotelDefectManager.NavigateReportWorkDone(ID, selectedItem.HdwId, vesselMenu);
                }
            }
        }

        /// <summary>
        /// Works on SelectedItem rather than SelectedItems. Only a true validation result
        /// navigates; false or cancellation does nothing. A row that raises a technical defect
        /// opens the defect manager's report for its linked defect id. Any other row opens the
        /// hotel defect report with its component, work order and description fields.
        /// </summary>
        private async Task ReportWorkDoneAsync()
        {
            if (SelectedItem == null) return;
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            bool canReportWorkOrder = false;
            try
            {
                canReportWorkOrder = await VMService.DataService.SSMarineAPI.ValidateHotelDefectReportWorkDone(SelectedItem.HdwId, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            if (canReportWorkOrder)
            {
                //if its technical defect then open td script
                if (SelectedItem.RaiseTechnicalDefect)
                {
                    // VesId was stamped with this list's vessel id when the row was loaded, so
                    // both branches target the same vessel.
                    var parameter = new Dictionary<string, object>
                    {
                        { "VesselId", SelectedItem.VesId },
                        { "VesselName", _vesselName },
                        { "DefectWorkOrderId", SelectedItem.TechnicalDefectDwoId },
                        { "IsEditMode", false }
                    };

                    VMService.ModuleNavigationService.DefectManager.NavigateDefectReportWorkOrder(NavigationContext, parameter);
                }
                else
                {
                    var parameter = new Dictionary<string, object>
                    {
                        { "VesselId", _vesselId },
                        { "ComponentId", SelectedItem.PtrId },
                        { "WorkOrderId", SelectedItem.HdwId },
                        { "ParentId",_parentId },
                        { "HotelDefectNumber", SelectedItem.HotelDefectNumber },
                        { "DefectDescription", SelectedItem.DefectDescription }
                    };

                    VMService.ModuleNavigationService.HotelDefectManager.NavigateHotelDefectReportWorkDone(NavigationContext, parameter);
                }
            }
        }
        #endregion 
               
        #region Edit
        /// <summary>
        /// With the single selection required here, the row must be Open and not deleted.
        /// </summary>
        private bool CanEdit()
        {
            bool canEdit = _hasEditRights && SelectedItemCount == 1;
            if (canEdit && SelectedItems != null && SelectedItems.Any())
            {
                canEdit = !SelectedItems.Any(item => item.StatusId != HotelDefectWorkOrderStatus.Open.GetKeyValue()) && SelectedItems.Any(item => !item.IsDeleted);
            }
            return canEdit;
        }

        /// <summary>
        /// Checked against its security key on every requery instead of being cached by
        /// SetRoleRights; CanAddStandingWO works the same way.
        /// </summary>
        private bool CanAddDefect()
        {
            return VMService.ModuleService.GetSecurityKey("HotelDefectManager", "FCA865ED-00A2-4947-B7A9-77F52D112E8E").Permission;
        }

        private bool CanAddStandingWO()
        {
            return VMService.ModuleService.GetSecurityKey("HotelDefectManager", "A60A1CAE-A7D2-4B15-B4E0-2D22B2D5ECDD").Permission;
        }

        /// <summary>
        /// Reuses the add/edit navigation with no component id. The start parameter identifies the
        /// existing work order, its status and whether it was opened from the crew task list.
        /// </summary>
        private void Edit()
        {
            HotelDefectWorkBasketResponseViewModel selectedItem = null;
            if (SelectedItems != null && SelectedItems.Any())
            {
                selectedItem = SelectedItems.FirstOrDefault();
            }

            if (selectedItem != null)
                VMService.ModuleNavigationService.HotelDefectManager.NavigateAddEditHotelDefectNavigationView(NavigationContext, _vesselId, null, _parentId,
                    new HotelDefectManagerStartParameter()
                    {
                        HdwId = selectedItem.HdwId,
                        StatusId = selectedItem.StatusId,
                        IsFromCrewTask = _isCrewTask,
                        HotelDefectNumber = selectedItem.HotelDefectNumber,
                        DefectDescription = selectedItem.DefectDescription
                    });
        }
        #endregion

        #region Create Technical Defect
        private void CreateTechnicalDefect()
        {
            _ = CreateTechnicalDefectAsync();
        }

        /// <summary>
        /// The form label is loaded first, so the defect view receives the current setting or the
        /// Tec01 fallback. Navigation uses the row's PMSPtrId and HdwId.
        /// </summary>
        private async Task CreateTechnicalDefectAsync()
        {
            await GetDamageFormLabel();
            HotelDefectWorkBasketResponseViewModel selectedItem = null;
            if (SelectedItems != null && SelectedItems.Any())
            {
                selectedItem = SelectedItems.FirstOrDefault();
            }

            if (selectedItem != null)
                VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefects(NavigationContext, ID, null, selectedItem.PMSPtrId, _vesselId, _vesselName, null, DamageFormLabel, null, false, false, selectedItem.HdwId, null, null, false);
        }
        #endregion

        #region View Task

        /// <summary>
        /// No right is checked. Any single row that is neither Closed nor Cancel can be viewed.
        /// </summary>
        private bool CanViewDefect()
        {
            bool canView = SelectedItemCount == 1;

            if (canView && SelectedItems != null && SelectedItems.Any())
            {
                SelectedItems.ToList().ForEach(x =>
                {
                    canView = x.StatusId != HotelDefectWorkOrderStatus.Closed.GetKeyValue() && x.StatusId != HotelDefectWorkOrderStatus.Cancel.GetKeyValue() && canView;
                });
            }
            return canView;
        }

        /// <summary>
        /// Rows without HjbId open in the hotel defect add/edit view with an extra true flag. Rows
        /// with HjbId open the work order view, which receives this instance's ID as ParentId and
        /// the cached counter state.
        /// </summary>
        private void ViewDefect()
        {
            HotelDefectWorkBasketResponseViewModel selectedItem = null;
            if (SelectedItems != null && SelectedItems.Any())
                selectedItem = SelectedItems.FirstOrDefault();

            if (selectedItem != null)
            {

                if (string.IsNullOrWhiteSpace(selectedItem.HjbId))
                {
                    VMService.ModuleNavigationService.HotelDefectManager.NavigateAddEditHotelDefectNavigationView(NavigationContext, _vesselId, null, _parentId, new HotelDefectManagerStartParameter
                    {
                        HdwId = selectedItem.HdwId,
                        StatusId = selectedItem.StatusId,
                        IsFromCrewTask = _isCrewTask,
                        HotelDefectNumber = selectedItem.HotelDefectNumber,
                        DefectDescription = selectedItem.DefectDescription
                    }, true);
                }
                else
                {
                    var navigateWorkOrder = new NavigateWorkOrderViewModel
                    {
                        WorkOrderId = selectedItem.HdwId,
                        ParentId = ID,
                        ComponentId = selectedItem.PtrId,
                        WorkOrderStatusId = selectedItem.StatusId,
                        SelectedVessel = new UserMenuItem
                        {
                            Identifier = _vesselId,
                            DisplayText = _vesselName

                        },
                        IsCrewTaskView = _isCrewTask,
                        RescheduleCount = selectedItem.RescheduleCount,
                        IsComponentCounterUpdated = _isComponentCounterUpdated
                    };

                    VMService.ModuleNavigationService.HotelDefectManager.NavigateWorkOrder(navigateWorkOrder);
                }
            }
        }
        #endregion

        #region Move To Task List
        /// <summary>
        /// Enabled for any selection that contains a non-deleted row, with no count or rights
        /// check.
        /// </summary>
        private bool CanMoveToTaskList()
        {
            return SelectedItems != null && SelectedItems.Any(item => !item.IsDeleted);
        }

        private void MoveToTaskList()
        {

        }
        #endregion

        #region Self Assigned to me
        /// <summary>
        /// Enabled by any non-empty selection.
        /// </summary>
        private bool CanSelfAssigned()
        {
            return SelectedItems != null && SelectedItems.Any();
        }

        private void SelfAssigned()
        {

        }
        #endregion

        #region Reject
        /// <summary>
        /// Same rule as CanDelete except for the right used: a single, non-deleted Open row.
        /// </summary>
        private bool CanReject()
        {
            bool canReject = _hasRejectRights && SelectedItemCount == 1;
            if (canReject && SelectedItems != null && SelectedItems.Any())
            {
                SelectedItems.ToList().ForEach(x =>
                {
                    canReject = x.StatusId == HotelDefectWorkOrderStatus.Open.GetKeyValue() && canReject && !x.IsDeleted;
                });
            }
            return canReject;
        }

        /// <summary>
        /// The loop leaves hdwId holding the last selected row's id, which is the only row because
        /// CanReject demands one. Reject and Delete share the comment navigation and differ only in
        /// its final flag.
        /// </summary>
        private void Reject()
        {
            VMService.DialogService.Confirm("Are you sure you want to reject selected defect?", (bool? confirmed) =>
            {
                if (confirmed.HasValue && confirmed.Value)
                {
                    string hdwId = null;
                    if (SelectedItems != null && SelectedItems.Any())
                    {
                        SelectedItems.ToList().ForEach(y => { hdwId = y.HdwId; });
                    }

                    VMService.ModuleNavigationService.HotelDefectManager.NavigateAddDeleteRejectComment(NavigationContext, hdwId, _parentId, false);

                }
            });
        }
        #endregion

        #region Delete
        /// <summary>
        /// A single, non-deleted Open row together with the cached delete right.
        /// </summary>
        private bool CanDelete()
        {
            bool canDelete = _hasDeleteRights && SelectedItemCount == 1;

            if (canDelete && SelectedItems != null && SelectedItems.Any())
            {
                SelectedItems.ToList().ForEach(x =>
                {
                    canDelete = x.StatusId == HotelDefectWorkOrderStatus.Open.GetKeyValue() && canDelete && !x.IsDeleted;
                });
            }
            return canDelete;
        }

        /// <summary>
        /// Opens the same comment view that Reject uses, with the final flag set to true.
        /// </summary>
        private void Delete()
        {
            VMService.DialogService.Confirm("Are you sure you want to delete selected defect?", (bool? confirmed) =>
            {
                if (confirmed.HasValue && confirmed.Value)
                {
                    string hdwId = null;
                    if (SelectedItems != null && SelectedItems.Any())
                    {
                        SelectedItems.ToList().ForEach(y => { hdwId = y.HdwId; });
                    }

                    VMService.ModuleNavigationService.HotelDefectManager.NavigateAddDeleteRejectComment(NavigationContext, hdwId, _parentId, true);
                }
            });
        }
        #endregion

        #region Assign Responsibility
        /// <summary>
        /// Shared handler for the ResponsibilityChange token and this instance's ID token. Only a
        /// true payload starts a reload, which is not awaited.
        /// </summary>
        private void ResponsibilityRefreshed(bool obj)
        {
            if (obj)
                _ = RefreshListAsync();
        }

        /// <summary>
        /// Unlike most checks here, several rows are allowed, but all of them must share one
        /// status, Open or InProgress, and at least one must be non-deleted. For example, two Open
        /// rows enable it, while one Open and one InProgress row disable it.
        /// </summary>
        private bool CanAssignResponsibility()
        {
            return _hasAssignRights && SelectedItems != null && SelectedItems.Any(item => !item.IsDeleted) && (
                (SelectedItems.Any(item => item.StatusId == HotelDefectWorkOrderStatus.Open.GetKeyValue()) && !SelectedItems.Any(item => item.StatusId != HotelDefectWorkOrderStatus.Open.GetKeyValue()))
                || (SelectedItems.Any(item => item.StatusId == HotelDefectWorkOrderStatus.InProgress.GetKeyValue()) && !SelectedItems.Any(item => item.StatusId != HotelDefectWorkOrderStatus.InProgress.GetKeyValue())));
        }

        /// <summary>
        /// Open selections use the rank of SelectedItem even when several rows are selected. One
        /// row opens the single assign view with id and department, and several rows open the
        /// multiple assign view with the raw entities. An InProgress selection opens the
        /// change-responsibility view for the first selected id only.
        /// </summary>
        private void AssignResponsibility()
        {
            var defectIds = new List<string>();
            List<AssignHDMResponsibility> selectedDefects = new List<AssignHDMResponsibility>();
            List<HotelDefectWorkBasketResponse> selectedDefectList = new List<HotelDefectWorkBasketResponse>();
            if (SelectedItems != null && SelectedItems.Any())
            {
                SelectedItems.ToList().ForEach(y =>
                {
                    defectIds.Add(y.HdwId);
                    selectedDefects.Add(new AssignHDMResponsibility() { HdwId = y.HdwId, DepartmentId = y.DepartmentId, });
                    selectedDefectList.Add(y.Entity);
                });
            }
            // These two branches mirror the status test in CanAssignResponsibility. A mixed
            // selection matches neither branch and nothing happens.
            if (SelectedItems != null && SelectedItems.Any(item => item.StatusId == HotelDefectWorkOrderStatus.Open.GetKeyValue()) && !SelectedItems.Any(item => item.StatusId != HotelDefectWorkOrderStatus.Open.GetKeyValue()))
            {
                SearchCrewRankResponse currentRank = new SearchCrewRankResponse
                {
                    RankId = SelectedItem.RankId,
                    RankShortCode = SelectedItem.RankShortCode,
                    RankDescription = SelectedItem.RankDescription
                };
                if (SelectedItems.Count == 1)
                {
                    VMService.ModuleNavigationService.HotelDefectManager.NavigateAssignResponsibilityView(NavigationContext, selectedDefects, _vesselId, currentRank);
                }
                else if (SelectedItems.Count > 1)
                {
                    VMService.ModuleNavigationService.HotelDefectManager.NavigateAssignMultipleResponsibilityView(NavigationContext, selectedDefectList, _vesselId, currentRank);
                }
            }
            else if (SelectedItems != null && SelectedItems.Any(item => item.StatusId == HotelDefectWorkOrderStatus.InProgress.GetKeyValue()) && !SelectedItems.Any(item => item.StatusId != HotelDefectWorkOrderStatus.InProgress.GetKeyValue()))
            {
                VMService.ModuleNavigationService.HotelDefectManager.NavigateHmmChangeResponsibility(NavigationContext, ID, _vesselId, defectIds.FirstOrDefault());
            }
        }
        #endregion

        /// <summary>
        /// Crew task menu. Compared with the overview menu, it adds the technical defect action and
        /// leaves out assign or change responsibility. Each item follows its command's CanExecute.
        /// </summary>
        public List<MenuItem> GetMyTaskContextMenu()
        {
            return new List<MenuItem>
            {
                new MenuItem
                {
                    Label = "View Defect",
                    Command = ViewCommand,
                    Icon = new ResourceIcon("ViewWorkOrderGeometry")
                },
                new MenuItem
                {
                    Label = "Edit",
                    Command = EditCommand,
                    Icon = new ResourceIcon(Constant.EditGeometry)
                },
                new MenuItem
                {
                    Label = Constant.ReportWorkDoneLabel,
                    Command = ReportWorkDoneCommand,
                    Icon = new ResourceIcon(Constant.ReportWorkDoneGeometry)
                },
                new MenuItem
                {
                    Label = Constant.Complete,
                    Command = CompleteDefectCommand,
                    Icon = new ResourceIcon(Constant.CompleteWorkOrderGeometry)
                },
                new MenuItem
                {
                    Label = Constant.Reject,
                    Command = RejectCommand,
                    Icon = new ResourceIcon(Constant.MarkAsIgnoredGeometry)
                },
                new MenuItem
                {
                    Label = Constant.Delete,
                    Command = DeleteCommand,
                    Icon = new ResourceIcon(Constant.DeleteGeometry)
                },
                new MenuItem
                {
                    Label = "Technical Defect",
                    Command = CreateTechnicalDefectCommand,
                    Icon =  new ResourceIcon("MapGeometry")
                }
            };
        }

        /// <summary>
        /// Overview menu. It offers assign or change responsibility in place of the technical
        /// defect action and otherwise matches the crew task menu.
        /// </summary>
        public List<MenuItem> GetOverviewContexMenu()
        {
            return new List<MenuItem>
            {
                new MenuItem
                {
                    Label = "View Defect",
                    Command = ViewCommand,
                    Icon = new ResourceIcon("ViewWorkOrderGeometry")
                },
                new MenuItem
                {
                    Label = "Edit",
                    Command = EditCommand,
                    Icon = new ResourceIcon(Constant.EditGeometry)
                },
                new MenuItem
                {
                    Label = Constant.ReportWorkDoneLabel,
                    Command = ReportWorkDoneCommand,
                    Icon = new ResourceIcon(Constant.ReportWorkDoneGeometry)
                },
                new MenuItem
                {
                    Label = Constant.AssignChangeResponsibility,
                    Command = AssignResponsibilityCommand,
                    Icon = new ResourceIcon("ChangeResponsibilityGeometry")
                },
                new MenuItem
                {
                    Label = Constant.Complete,
                    Command = CompleteDefectCommand,
                    Icon = new ResourceIcon(Constant.CompleteWorkOrderGeometry)
                },
                new MenuItem
                {
                    Label = Constant.Reject,
                    Command = RejectCommand,
                    Icon = new ResourceIcon(Constant.MarkAsIgnoredGeometry)
                },
                new MenuItem
                {
                    Label = Constant.Delete,
                    Command = DeleteCommand,
                    Icon = new ResourceIcon(Constant.DeleteGeometry)
                }
            };
        }

        /// <summary>
        /// Requeries CanExecute for the commands listed here. It is also set as each loaded row's
        /// OnSelected callback. Reading each property creates its command if it does not exist yet.
        /// </summary>
        public void RaiseCommandChanges()
        {
            if (OpenSearchJobCommand != null)
                OpenSearchJobCommand.RaiseCanExecuteChanged();
            if (EditCommand != null)
                EditCommand.RaiseCanExecuteChanged();
            if (ViewCommand != null)
                ViewCommand.RaiseCanExecuteChanged();
            if (MoveToTaskListCommand != null)
                MoveToTaskListCommand.RaiseCanExecuteChanged();
            if (SelfAssignedCommand != null)
                SelfAssignedCommand.RaiseCanExecuteChanged();
            if (RejectCommand != null)
                RejectCommand.RaiseCanExecuteChanged();
            if (ReportWorkDoneCommand != null)
                ReportWorkDoneCommand.RaiseCanExecuteChanged();
            if (AssignResponsibilityCommand != null)
                AssignResponsibilityCommand.RaiseCanExecuteChanged();
            if (DeleteCommand != null)
                DeleteCommand.RaiseCanExecuteChanged();
            if (CompleteDefectCommand != null)
                CompleteDefectCommand.RaiseCanExecuteChanged();
            if (CreateTechnicalDefectCommand != null)
                CreateTechnicalDefectCommand.RaiseCanExecuteChanged();
            if (CancelTechnicalDefectCommand != null)
                CancelTechnicalDefectCommand.RaiseCanExecuteChanged();
        }
        #region Cancel Technical Defect
        /// <summary>
        /// Requires a single non-deleted row that raised a technical defect and already has a
        /// linked id. The permission key is read on every evaluation.
        /// </summary>
        private bool CanCancelTechnicalDefect()
        {
            return SelectedItemCount == 1 && SelectedItems != null && SelectedItems.Any(item => item.RaiseTechnicalDefect && !string.IsNullOrWhiteSpace(item.TechnicalDefectDwoId) && !item.IsDeleted)
                && VMService.ModuleService.GetSecurityKey("HotelDefectManager", "62C59002-AA04-41F6-9960-42455DF67E0D").Permission;
        }
        private void CancelTechnicalDefect()
        {
            _ = CancelTechnicalDefectAsync();
        }
        /// <summary>
        /// Cancels the technical defect linked to the first selected row. Success shows a
        /// confirmation and reloads the list; a cancelled or failed call only clears the busy
        /// state.
        /// </summary>
        private async Task CancelTechnicalDefectAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            UpdateResponse<bool> response = null;
            try
            {
                if (SelectedItems != null && SelectedItems.Any())
                {
                    var hdwId = SelectedItems.FirstOrDefault().HdwId;
                    response = await VMService.DataService.SSMarineAPI.CancelTechnicalDefect(hdwId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Success, "Linked Technical Defect cancelled.");
                await RefreshListAsync();
            }
        }
        #endregion


        #endregion
        #region API Call
        /// <summary>
        /// Clears the list and total, then fetches every page in turn and appends it, so the list
        /// ends up holding all matching rows rather than a single page. Only cancellation is
        /// swallowed. Any other exception still lowers the busy count through finally but skips
        /// OnRefreshComplete.
        /// </summary>
        public async Task GetHotelDefectWorkOrdersAsync()
        {
            ClearList();
            TotalHotelDefectWorkOrders = 0;
            AddIsBusy();
            // A fresh default token, separate from the shared current token used by the other
            // calls, so ReleaseCurrentCancelationToken elsewhere does not touch this loop.
            CancellationToken token = new CancellationToken();
            try
            {
                // Copies the filter properties into the request. The user id is sent only in crew
                // task mode, and the selected node's PmsPtrId narrows results to that component
                // when a node is selected.
                var searchRequest = new HotelDefectWorkBasketRequest
                {
                    VesselId = _vesselId,
                    FromDate = FromDate,
                    ToDate = ToDate,
                    TopSystemAreaId = TopSystemAreaId,
                    SystemAreaId = SystemAreaId,
                    ComponentId = ComponentId,
                    Priority = Priority,
                    Status = Status,
                    IsCritical = IsCritical,
                    IsTemporaryFixed = IsTemporaryFix,
                    IsDue = ShowDue,
                    IsOverdue = ShowOverdue,
                    IsAssignedToMe = AssignedToMe,
                    IsUnassigned = Unassigned,
                    IsCreatedByMe = ReportedByMe,
                    UserId = _isCrewTask ? UserId : null,
                    CrewIds = ResponsibilityRankIds,
                    IsShowRequireTechnicalDefect = ShowRequireTechnicalDefect,
                    IsShowTechnicalDefect = ShowTechnicalDefect,
                    PmsComponentId = SelectedCategoryComponent?.PmsPtrId,
                    HasDeletedDefects = HasDeletedDefects
                };

                if (ShowAllDefects) //Dont pass To and From date if selected "Show All"
                {
                    searchRequest.FromDate = null;
                    searchRequest.ToDate = null;
                }

                // totalPages stays null until the first successful page, and the loop continues
                // only once it has a value. For example, TotalRecords 250 with TotalPages 3 at
                // page size 100 fetches pages 1, 2 and 3; PageNumber then becomes 4 and the loop
                // ends.
                int? totalPages = null;
                var pageRequest = new PagedRequest
                {
                    PageNumber = 1,
                    PageSize = 100
                };

                do
                {
                    searchRequest.PageNumber = pageRequest.PageNumber;
                    searchRequest.PageSize = pageRequest.PageSize;
                    PagedResponse<List<HotelDefectWorkBasketResponse>> result = null;
                    // Crew task mode reads the crew work basket; otherwise the overview work
                    // basket is used with the same request.
                    if (_isCrewTask)
                    {
                        result = await VMService.DataService.SSMarineAPI.GetHotelDefectWorkBasket(searchRequest, token);
                    }
                    else
                    {
                        result = await VMService.DataService.SSMarineAPI.GetHODOverviewWorkBasket(searchRequest, token);
                    }

                    if (result != null && result.Result != null)
                    {
                        // Each row gets this list's vessel id and calls RaiseCommandChanges when
                        // selected, so row-level selection also requeries commands.
                        AddRange(result.Result.Select(x => new HotelDefectWorkBasketResponseViewModel(x, NavigationContext)
                        {
                            VesId = _vesselId,
                            OnSelected = RaiseCommandChanges,
                        }));
                        // Totals are taken from the first page only; later pages do not overwrite
                        // them.
                        if (!totalPages.HasValue)
                        {
                            totalPages = result.TotalPages;
                            pageRequest.TotalRecords = result.TotalRecords;
                            TotalHotelDefectWorkOrders = result.TotalRecords;
                        }
                    }
                    else
                    {
                        // A missing response or result ends the loop and keeps any rows already
                        // added.
                        totalPages = 0;
                    }

                    pageRequest.PageNumber++;
                } while (totalPages.HasValue && pageRequest.PageNumber <= totalPages && !token.IsCancellationRequested);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // Raised after the busy count drops, whether the load finished or was cancelled.
            OnRefreshComplete?.Invoke();
        }
        #endregion

        /// <summary>
        /// Undoes the constructor's three messenger registrations with the same tokens and
        /// handlers. It then cleans up the selected tree node, empties and drops the context menu
        /// and filter lists, and nulls many command fields before calling the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, "ResponsibilityChange", ResponsibilityRefreshed);
            Messenger.Default.Unregister<bool>(this, ID, ResponsibilityRefreshed);
            Messenger.Default.Unregister<bool>(this, "TechnicalDefectReportWorkDone", HDMDefectListRefreshed);
            if (SelectedItemChanged != null)
                SelectedItemChanged = null;
            if (_selectedCategoryComponent != null)
            {
                _selectedCategoryComponent.Cleanup();
                _selectedCategoryComponent = null;
            }
            if (_contextMenu != null)
            {
                _contextMenu.Clear();
                _contextMenu = null;
            }
            if (_priority != null)
            {
                _priority.Clear();
                _priority = null;
            }
            if (_status != null)
            {
                _status.Clear();
                _status = null;
            }
            if (_type != null)
            {
                _type.Clear();
                _type = null;
            }
            if (_responsibilityRankIds != null)
            {
                _responsibilityRankIds.Clear();
                _responsibilityRankIds = null;
            }
            _addHotelDefectCommand = null;
            _hotelDefectApproveRescheduleCommand = null;
            _hotelDefectRescheduleCommand = null;
            _reportWorkDoneCommand = null;
            _assignResponsiblityCommand = null;
            _editCommand = null;
            _moveToTaskListCommand = null;
            _selfAssignedCommand = null;
            _rejectCommand = null;
            _openSearchJobCommand = null;
            _createTechnicalDefectCommand = null;
            _cancelTechnicalDefectCommand = null;
            base.Cleanup();
        }
    }
}
