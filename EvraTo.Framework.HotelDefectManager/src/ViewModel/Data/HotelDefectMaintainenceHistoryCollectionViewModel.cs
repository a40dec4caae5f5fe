/*
 * Presents the maintenance history of hotel defect work orders for one vessel as a paged,
 * scrollable list with a two-entry context menu. Whenever the base collection asks for a page,
 * GetItems builds a search request from the vessel id and the current filter properties. It wraps
 * each returned row so that selecting the row refreshes command availability. Selection changes
 * from the base collection or from a row both lead to RaiseCommandChanges, which re-evaluates the
 * two commands. The view command routes to a different screen depending on the row's indication
 * type, status and job id, while the edit command depends on a permission read once at
 * construction and on a seven-day window after closing.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data
{
    public class HotelDefectMaintainenceHistoryCollectionViewModel : BaseScrollCollection<HotelDefectMaintenanceHistoryResponseViewModel>
    {
        #region Properties

        /// <summary>
        /// Optional callback invoked on every selection change before the command states are
        /// refreshed; Cleanup clears it.
        /// </summary>
        public Action SelectedItemChanged;
        /// <summary>
        /// Passed as the parent id to the report-work-done and add/edit navigations.
        /// </summary>
        private string _parentId;
        private bool _isMaintenanceHistory;
        /// <summary>
        /// Read once in the constructor, so a permission change made later is not seen by
        /// CanNavigateToEditReportWorkDone.
        /// </summary>
        private bool _hasEditRwdRights;
        /// <summary>
        /// Gets or Sets the Vessel Id
        /// </summary>
        public string VesselId
        {
            get
            {
                return _vesselId;
            }
            set
            {
                Set<string>(() => this.VesselId, ref _vesselId, value);
            }
        }

        /// <summary>
        /// Gets or Sets the Vessel Name
        /// </summary>
        public string VesselName
        {
            get
            {
                return _vesselName;
            }
            set
            {
                Set<string>(() => this.VesselName, ref _vesselName, value);
            }
        }

        /// <summary>
        /// Also read directly by GetItems and the navigation methods; GetItems makes no request
        /// while it is null or whitespace.
        /// </summary>
        private string _vesselId;
        private string _vesselName;
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        /// <summary>
        /// Gets or sets the selected category component
        /// </summary>

        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get
            {
                return _selectedCategoryComponent;
            }
            set
            {
                Set<ComponentCategoryTreeResponseViewModel>(() => this.SelectedCategoryComponent, ref _selectedCategoryComponent, value);
            }
        }
        /// <summary>
        /// This property is used to store the context menu items
        /// </summary>
        private List<MenuItem> _contextMenu;
        /// <summary>
        /// Built once by the constructor; its entries hold the same command instances that the two
        /// command properties return.
        /// </summary>
        public List<MenuItem> ContextMenu
        {
            get
            {
                return _contextMenu;
            }
            set
            {
                Set<List<MenuItem>>(() => ContextMenu, ref _contextMenu, value);
            }
        }

        /// <summary>
        /// Gets or sets the System Area ID
        /// </summary>
        private string _systemAreaId;
        /// <summary>
        /// SystemAreaId, ComponentId and TopSystemAreaId are read by GetItems on each page load and
        /// passed into the search request unchanged, null included.
        /// </summary>
        public string SystemAreaId
        {
            get
            {
                return _systemAreaId;
            }
            set
            {
                Set<string>(() => SystemAreaId, ref _systemAreaId, value);
            }
        }
        /// <summary>
        /// Gets or sets the Component ID
        /// </summary>
        private string _componentId;
        public string ComponentId
        {
            get
            {
                return _componentId;
            }
            set
            {
                Set<string>(() => ComponentId, ref _componentId, value);
            }
        }
        /// <summary>
        /// This property is used to store the from date value
        /// </summary>
        private DateTime? _fromDate;
        /// <summary>
        /// FromDate and ToDate are copied as they stand into every page request; null values are
        /// passed through.
        /// </summary>
        public DateTime? FromDate
        {
            get
            {
                return _fromDate;
            }
            set
            {
                Set<DateTime?>(() => FromDate, ref _fromDate, value);
            }
        }
        /// <summary>
        /// This property is used to store the to date value
        /// </summary>
        private DateTime? _toDate;
        public DateTime? ToDate
        {
            get
            {
                return _toDate;
            }
            set
            {
                Set<DateTime?>(() => ToDate, ref _toDate, value);
            }
        }
        /// <summary>
        /// Gets or Sets if the Hotel Defect Data is Critical
        /// </summary>
        private bool _isCritical;
        /// <summary>
        /// Always included in the search request; when it has never been set, false is sent.
        /// </summary>
        public bool IsCritical
        {
            get
            {
                return _isCritical;
            }
            set
            {
                Set<bool>(() => IsCritical, ref _isCritical, value);
            }
        }
        /// <summary>
        /// Gets or Sets if the Hotel Defect Data is Temporary Fix
        /// </summary>
        private bool _isTemporaryFix;
        public bool IsTemporaryFix
        {
            get
            {
                return _isTemporaryFix;
            }
            set
            {
                Set<bool>(() => IsTemporaryFix, ref _isTemporaryFix, value);
            }
        }
        /// <summary>
        /// This property is used to store the TopSystemAreaId value
        /// </summary>
        private string _topSystemAreaId;
        public string TopSystemAreaId
        {
            get
            {
                return _topSystemAreaId;
            }
            set
            {
                Set<string>(() => TopSystemAreaId, ref _topSystemAreaId, value);
            }
        }

        /// <summary>
        /// This property is used to store the priority value
        /// </summary>
        private List<string> _priority;
        public List<string> Priority
        {
            get
            {
                return _priority;
            }
            set
            {
                Set<List<string>>(() => Priority, ref _priority, value);
            }
        }

        /// <summary>
        /// This property is used to store the status value
        /// </summary>
        private List<string> _status;
        /// <summary>
        /// Copied into the search request on each page load; a null list is passed through as it
        /// is.
        /// </summary>
        public List<string> Status
        {
            get
            {
                return _status;
            }
            set
            {
                Set<List<string>>(() => Status, ref _status, value);
            }
        }

        /// <summary>
        /// This property is used to store the type value
        /// </summary>
        private List<string> _type;
        public List<string> Type
        {
            get
            {
                return _type;
            }
            set
            {
                Set<List<string>>(() => Type, ref _type, value);
            }
        }


        /// <summary>
        /// This property is used to store the planned for value
        /// </summary>
        private List<string> _plannedFor;
        public List<string> PlannedFor
        {
            get
            {
                return _plannedFor;
            }
            set
            {
                Set<List<string>>(() => PlannedFor, ref _plannedFor, value);
            }
        }

        /// <summary>
        /// This property is used to store the Due value
        /// </summary>
        private bool _showDue;
        public bool ShowDue
        {
            get
            {
                return _showDue;
            }
            set
            {
                Set<bool>(() => ShowDue, ref _showDue, value);
            }
        }

        /// <summary>
        /// This property is used to store the Overdue value
        /// </summary>
        private bool _showOverdue;
        public bool ShowOverdue
        {
            get
            {
                return _showOverdue;
            }
            set
            {
                Set<bool>(() => ShowOverdue, ref _showOverdue, value);
            }
        }

        #endregion

        #region Command

        /// <summary>
        /// Executes when clicking NavigateViewWODetails Command
        /// </summary>
        RelayCommand _navigateViewWODetailsCommand;
        /// <summary>
        /// Created on first access with CanNavigateToViewWODetails as its guard, so it is enabled
        /// whenever a row is selected.
        /// </summary>
        public RelayCommand NavigateViewWODetailsCommand
        {
            get
            {
                return _navigateViewWODetailsCommand ?? (_navigateViewWODetailsCommand = new RelayCommand(NavigateToViewWODetails, CanNavigateToViewWODetails));
            }
        }

        /// <summary>
        /// Executes when clicking NavigateEditReportWorkDone Command
        /// </summary>
        RelayCommand _navigateEditReportWorkDone;
        /// <summary>
        /// Created on first access; it is enabled only when CanNavigateToEditReportWorkDone passes,
        /// which RaiseCommandChanges re-checks after each selection change.
        /// </summary>
        public RelayCommand NavigateEditReportWorkDone
        {
            get
            {
                return _navigateEditReportWorkDone ?? (_navigateEditReportWorkDone = new RelayCommand(NavigateToEditReportWorkDone, CanNavigateToEditReportWorkDone));
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Fields are set directly rather than through the properties, so no change notifications
        /// fire during construction. Building the context menu here also creates both commands, and
        /// the edit permission is fetched a single time from the module service.
        /// </summary>
        public HotelDefectMaintainenceHistoryCollectionViewModel(INavigationContext context, string vesselId, string vesselName, string parentId, bool isMaintenanceHistory)
            : base(context, false)
        {
            AutoPage = true;
            _vesselId = vesselId;
            _parentId = parentId;
            _vesselName = vesselName;
            _isMaintenanceHistory = isMaintenanceHistory;
            ContextMenu = GetHistoryContextMenu();
            _hasEditRwdRights = VMService.ModuleService.GetSecurityKey("HotelDefectManager", "A91EF71E-D767-4E22-AD3F-F77CEE3F0A2F").Permission;
        }

        /// <summary>
        /// Parameterless constructor for design time; outside design mode it leaves the collection
        /// empty, and in design mode it adds one sample row so that the designer has something to
        /// render.
        /// </summary>
        public HotelDefectMaintainenceHistoryCollectionViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            if (IsInDesignMode)
            {
                var nav = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                this.Add(new HotelDefectMaintenanceHistoryResponseViewModel(new HotelDefectMaintenanceHistoryResponse
                {
                    HotelDefectNumber = "CP/01/17",
                    DueDate = new DateTime(2018, 8, 4),
                    CabinName = "1001",
                    DepartmentShortCode = "ELEC",
                    DepartmentName = "Electrical",
                    EquipmentName = "Nespresso",
                    DefectDescription = "Coffee Machine Not Working",
                    StatusDescription = "Open",
                    CrewFirstName = "Alex B",
                    CrewLastName = "Sampleton"
                }, nav)
                );
            }
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Without a vessel id, no request is made and an empty result is returned.
        /// </summary>
        protected override async Task<ScrollResult<List<HotelDefectMaintenanceHistoryResponseViewModel>>>
        GetItems(PagedRequest request, CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                // The busy count raised here is lowered in the finally block, so a cancelled or
                // failing call still clears the busy state.
                AddIsBusy();

                PagedResponse<List<HotelDefectMaintenanceHistoryResponse>> result = null;
                // A fresh search request is built for every page, so the filter values current at
                // that moment are used; paging details come from the base class request and are
                // combined with it in the call below.
                var searchRequest = new HotelDefectMaintenanceHistoryRequest
                {
                    VesselId = _vesselId,
                    FromDate = FromDate,
                    ToDate = ToDate,
                    TopSystemAreaId = TopSystemAreaId,
                    SystemAreaId = SystemAreaId,
                    ComponentId = ComponentId,
                    Status = Status,
                    IsCritical = IsCritical
                };

                try
                {
                    // Cancellation is swallowed, leaving result null, so the method returns an
                    // empty page.
                    result = await VMService.DataService.VesselHDMService.GetHDMMaintenanceHistory(new CorePagedRequest<HotelDefectMaintenanceHistoryRequest>(request, searchRequest), token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (result != null && result.Result != null)
                {
                    // Each row's OnSelected is wired to RaiseCommandChanges, so selecting a row
                    // updates the enabled state of both menu commands.
                    var data = result.Result.Select(x => new HotelDefectMaintenanceHistoryResponseViewModel(x, NavigationContext) { OnSelected = RaiseCommandChanges }).ToList();
                    return new ScrollResult<List<HotelDefectMaintenanceHistoryResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
                }
            }
            return ScrollResult<List<HotelDefectMaintenanceHistoryResponseViewModel>>.EmptyResult();
        }


        /// <summary>
        /// Runs the external callback first, then re-evaluates both commands for the new selection.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if (SelectedItemChanged != null)
                SelectedItemChanged();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Branches are checked in order and only the first match runs. A rounds-report row opens
        /// the rounds report view whatever its status. Otherwise, a closed row with a job id opens
        /// the history detail, a closed row without one opens the report-work-done screen with true
        /// as its last argument, and an open row opens the add/edit view with isEdit and isViewMode
        /// set. Any other row leads to no navigation.
        /// </summary>
        private void NavigateToViewWODetails()
        {
            if (SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.IndicationTypeId) && SelectedItem.IndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.RoundsReport))
            {
                VMService.ModuleNavigationService.HotelDefectManager.NavigateViewRoundsReportWorkOrder(NavigationContext, new UserMenuItem() { Identifier = _vesselId, DisplayText = _vesselName, UserMenuItemType = UserMenuItemType.Vessel }, SelectedItem.HdwId, SelectedItem.HrwId, SelectedItem.PtrId);
            }
            else if (SelectedItem != null && SelectedItem.StatusId == EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.Closed) && !string.IsNullOrWhiteSpace(SelectedItem.HjbId))
            {
                VMService.ModuleNavigationService.HotelDefectManager.NavigateHdmHistoryWODetail(NavigationContext, new UserMenuItem() { Identifier = _vesselId, DisplayText = _vesselName, UserMenuItemType = UserMenuItemType.Vessel }, SelectedItem.HdwId, SelectedItem.HrwId, null, SelectedItem.PtrId, null);

            }
            else if (SelectedItem != null && SelectedItem.StatusId == EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.Closed) && string.IsNullOrWhiteSpace(SelectedItem.HjbId))
            {
                VMService.ModuleNavigationService.HotelDefectManager.NavigateEditReportWorkDone(
                                                                        NavigationContext,
                                                                        _parentId,
                                                                        _vesselId,
                                                                        SelectedItem.PtrId,
                                                                        SelectedItem.HdwId,
                                                                        true);
            }
            else if (SelectedItem != null && SelectedItem.StatusId == EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.Open))
            {
                VMService.ModuleNavigationService.HotelDefectManager.NavigateAddEditHotelDefectNavigationView(NavigationContext, _vesselId, null, _parentId, new HotelDefectManagerStartParameter { HdwId = SelectedItem.HdwId, StatusId = SelectedItem.StatusId, }, isEdit: true, isViewMode: true);
            }
        }

        /// <summary>
        /// Checks only that a row is selected; the choice of screen is made in
        /// NavigateToViewWODetails.
        /// </summary>
        private bool CanNavigateToViewWODetails()
        {
            return SelectedItem != null;
        }

        /// <summary>
        /// A rounds-report row goes to the rounds report edit, using ID from the base class. Other
        /// rows are routed by job id: without one, the report-work-done screen is opened with false
        /// as its last argument; with one, the report-work-done navigation is keyed by ID and the
        /// row's HrwId.
        /// </summary>
        private void NavigateToEditReportWorkDone()
        {
            if (SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.IndicationTypeId) && SelectedItem.IndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.RoundsReport))
            {
                VMService.ModuleNavigationService.HotelDefectManager.NavigateEditRoundReportWorkDone(NavigationContext,
                                                                          ID,
                                                                          new UserMenuItem { DisplayText = _vesselName, Identifier = _vesselId, UserMenuItemType = UserMenuItemType.Vessel },
                                                                          SelectedItem.PtrId,
                                                                          SelectedItem.HdwId, SelectedItem.HrwId);
            }
            else if (SelectedItem != null && string.IsNullOrWhiteSpace(SelectedItem.HjbId))
            {
                VMService.ModuleNavigationService.HotelDefectManager.NavigateEditReportWorkDone(
                                                                        NavigationContext,
                                                                        _parentId,
                                                                        _vesselId,
                                                                        SelectedItem.PtrId,
                                                                        SelectedItem.HdwId,
                                                                        false);
            }
            else if (SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.HjbId))
            {
                // Built from the properties and, unlike the other navigations here, leaves
                // UserMenuItemType unset.
                var rUserMenuItem = new UserMenuItem() { DisplayText = VesselName, Identifier = VesselId };
                VMService.ModuleNavigationService.HotelDefectManager.NavigateReportWorkDone(ID, SelectedItem.HdwId, rUserMenuItem, SelectedItem.HrwId, true);
            }
        }

        /// <summary>
        /// Enabled only when the permission is held, a row is selected and its status is Closed.
        /// When the row also has a closed date, fewer than seven days must have passed between the
        /// closing and midnight today.
        /// </summary>
        private bool CanNavigateToEditReportWorkDone()
        {
            var permission = _hasEditRwdRights;
            if (SelectedItem != null && SelectedItem.ClosedDate.HasValue && permission)
            {
                // TotalDays is rounded to the nearest integer, with halves going to the even
                // number. Closed 6.4 days before today's midnight gives 6 and is allowed, 6.6
                // gives 7 and is refused, and 6.5 gives 6. A closed date later than today gives a
                // negative value and passes.
                var limitDays = Convert.ToInt32((DateTime.Today - ((DateTime)SelectedItem.ClosedDate)).TotalDays);
                permission = limitDays < 7;
            }
            // SelectedItem is tested again here because the date check is skipped when it is null.
            return permission && SelectedItem != null && SelectedItem.StatusId == EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.Closed);
        }

        #endregion

        #region Method
        /// <summary>
        /// Each call builds new menu items that are bound to the same lazily created command
        /// instances, so their enabled state follows RaiseCommandChanges.
        /// </summary>
        public List<MenuItem> GetHistoryContextMenu()
        {
            return new List<MenuItem>
            {
                new MenuItem{ Label = "View WO Details",Command= NavigateViewWODetailsCommand,Icon=new ResourceIcon("ViewWorkOrderGeometry")},
                new MenuItem{ Label = "Edit Report Work Done",Command= NavigateEditReportWorkDone,Icon=new ResourceIcon(Constant.EditGeometry)}
            };
        }

        /// <summary>
        /// Raises the Command Changes.
        /// </summary>
        private void RaiseCommandChanges()
        {
            // Reading the properties creates the commands if they do not exist yet, so both checks
            // always pass and both commands are re-evaluated.
            if (NavigateEditReportWorkDone != null)
                NavigateEditReportWorkDone.RaiseCanExecuteChanged();
            if (NavigateViewWODetailsCommand != null)
                NavigateViewWODetailsCommand.RaiseCanExecuteChanged();
        }
        #endregion

        #region cleanup

        /// <summary>
        /// Clears the callback, the selected component, the menu and the list filters, and drops
        /// the command fields; a later read of a command property would then create a fresh
        /// command.
        /// </summary>
        public override void Cleanup()
        {
            #region null properties

            if (SelectedItemChanged != null)
            {
                SelectedItemChanged = null;
            }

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
            _navigateViewWODetailsCommand = null;
            _navigateEditReportWorkDone = null;
            #endregion

            // Base cleanup runs last, after this class has released its own references.
            base.Cleanup();
        }
        #endregion
    }
}
