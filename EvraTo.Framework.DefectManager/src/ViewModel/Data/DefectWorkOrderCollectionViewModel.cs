/*
 * Drives a paged, scrolling list of defect work orders for one vessel and the actions a user can
 * take on the selected rows. The filter properties are read again on every page load by GetItems,
 * which sends them to the server, wraps each returned row in a view model wired back to this list,
 * and reselects a pending work order. Each selection change re-evaluates every command's enabled
 * state through RaiseCommandChanges. When reschedule rules are on, a selection change also starts
 * an asynchronous fetch of the approve rights for the selected defect. Most commands open a dialog
 * through the navigation service, and several first run server checks that share one cancellation
 * token, which each check releases and recreates. The messenger registrations made by the first
 * constructor trigger reloads and are removed again in Cleanup.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Resource;
using EvraTo.Framework.DefectManager.View;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Shared;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Framework.DefectManager.ViewModel.Data;
using static EvraTo.Framework.DefectManager.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.DefectManager.ViewModel.Data
{
    /// <summary>
    /// The base collection calls GetItems for each page it needs and passes its own paging request
    /// and token. The selection members used throughout (SelectedItem, SelectedItems,
    /// SelectedItemCount), the busy counter and the shared cancellation token are inherited.
    /// </summary>
    public class DefectWorkOrderCollectionViewModel : BaseScrollCollection<DefectWorkBasketResponseViewModel>
    {
        /// <summary>
        /// Receives a new list built from the current multi-selection each time that selection
        /// changes and is not null. Cleanup sets it to null.
        /// </summary>
        public Action<List<DefectWorkBasketResponseViewModel>> RaiseSelectedItemsChanged;

        /// <summary>
        /// LocateDefect passes it the single row whose IsSelected flag is set. The owner decides
        /// what locating means; this class only picks the row.
        /// </summary>
        public Action<DefectWorkBasketResponseViewModel> LocateDefectAction;
        /// <summary>
        /// ClearCommand only forwards to this callback. No filter property is reset in this class,
        /// so the owner has to reset them and reload.
        /// </summary>
        public Action ResetFilterAction;

        /// <summary>
        /// Passed as the save callback to the VOI dialog in UpdateVOIAsync. Only the first
        /// constructor sets it, so it stays null when the list is built from landing-page
        /// parameters.
        /// </summary>
        private Action _onVOIUpdate;

        /// <summary>
        /// Every loaded row is given RaiseOnSelectionChanged, so a selection change reported by any
        /// row reaches whoever set this.
        /// </summary>
        public Action OnSelectionChanged;

        /// <summary>
        /// Serves as the messenger token for reopen refreshes and as ParentId for the edit,
        /// reschedule, due-date and COC-request dialogs. The dictionary constructor does not set
        /// it, so it is null there.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Set with _editedDefectWorkOrderId just before a dialog opens from Edit, ReopenDefect,
        /// UpdateCausationAction or NavigateToCorrectiveAction. GetDefectToBeSelected reads both on
        /// the next load and resets them.
        /// </summary>
        private bool _isEditButtonClicked = false;
        private string _editedDefectWorkOrderId;
        /// <summary>
        /// Holds the action keys the server returned for the currently selected defect. It is
        /// cleared at the start of each fetch, and CanApproveRescheduleWorkOrder looks for the
        /// Approve key in it.
        /// </summary>
        private List<string> _availableActionRights;
        private bool _isNavigateToApproveReschedule;
        private DefectRescheduleRulesResponse _rescheduleRule;

        private string _damageFormLabel;
        /// <summary>
        /// Views bind to this name, while the navigation calls read the backing field
        /// _damageFormLabel. Both hold the same value because the setter writes that field.
        /// </summary>
        public string DamagerFormLabel
        {
            get
            {
                return _damageFormLabel;
            }
            set
            {

                // MVVM Light's Set changes the field and raises PropertyChanged only when the new
                // value differs from the old one.
                Set(() => DamagerFormLabel, ref _damageFormLabel, value);
            }
        }

        private string _vesselId;
        /// <summary>
        /// GetItems and most navigation calls read the field _vesselId. Assigning this property
        /// takes effect on the next page load or command, not on rows already shown.
        /// </summary>
        public string VesselId
        {
            get
            {
                return _vesselId;
            }
            set
            {
                Set(() => VesselId, ref _vesselId, value);
            }
        }
        private string _vesselName;
        /// <summary>
        /// A blank vessel name disables double-click, reschedule, approve-reschedule,
        /// report-work-done and require-COC, because their CanExecute checks test _vesselName.
        /// </summary>
        public string VesselName
        {
            get
            {
                return _vesselName;
            }
            set
            {
                Set(() => VesselName, ref _vesselName, value);
            }
        }

        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        /// <summary>
        /// Its CategoryId, ComponentId and ParentComponentId are passed to every add/edit defect
        /// dialog opened from this list. GetItems builds a new category view model for each row
        /// from this one's Entity.
        /// </summary>
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get
            {
                return _selectedCategoryComponent;
            }
            set
            {
                Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value);
            }
        }

        private List<MenuItem> _contextMenu;
        /// <summary>
        /// Only the first constructor fills this. The dictionary constructor leaves it null, and
        /// Cleanup clears it and sets it to null.
        /// </summary>
        public List<MenuItem> ContextMenu
        {
            get
            {
                return _contextMenu;
            }
            set
            {
                Set(() => ContextMenu, ref _contextMenu, value);
            }
        }

        private string _systemAreaId;
        /// <summary>
        /// Sent as SystemAreaId in each page request, separately from DefectSystemAreaIds, which is
        /// sent as a list.
        /// </summary>
        public string SystemAreaId
        {
            get
            {
                return _systemAreaId;
            }
            set
            {
                Set(() => SystemAreaId, ref _systemAreaId, value);
            }
        }

        private string _componentId;
        /// <summary>
        /// Sent as ComponentId in each page request. The setter only notifies the view; a reload is
        /// needed before results change.
        /// </summary>
        public string ComponentId
        {
            get
            {
                return _componentId;
            }
            set
            {
                Set(() => ComponentId, ref _componentId, value);
            }
        }

        private DateTime? _fromDate;
        /// <summary>
        /// Null is sent as is in the request. SetupDetails sets it to null for VOI and open or
        /// approved COC landings.
        /// </summary>
        public DateTime? FromDate
        {
            get
            {
                return _fromDate;
            }
            set
            {
                Set(() => FromDate, ref _fromDate, value);
            }
        }

        private DateTime? _toDate;
        public DateTime? ToDate
        {
            get
            {
                return _toDate;
            }
            set
            {
                Set(() => ToDate, ref _toDate, value);
            }
        }

        private bool _showDue;
        /// <summary>
        /// Sent as IsDue. SetupDetails turns it on for most landing types and off only for some COC
        /// landings.
        /// </summary>
        public bool ShowDue
        {
            get
            {
                return _showDue;
            }
            set
            {
                Set(() => ShowDue, ref _showDue, value);
            }
        }

        private bool _showOverdue;
        /// <summary>
        /// Sent as IsOverdue, paired with ShowDue in each SetupDetails branch.
        /// </summary>
        public bool ShowOverdue
        {
            get
            {
                return _showOverdue;
            }
            set
            {
                Set(() => ShowOverdue, ref _showOverdue, value);
            }
        }

        private bool _addInDamageForm;
        /// <summary>
        /// Sent to the server as AddedInDamageForm.
        /// </summary>
        public bool AddInDamageForm
        {
            get
            {
                return _addInDamageForm;
            }
            set
            {
                Set(() => AddInDamageForm, ref _addInDamageForm, value);
            }
        }
        private bool _isCritical;
        public bool IsCritical
        {
            get
            {
                return _isCritical;
            }
            set
            {
                Set(() => IsCritical, ref _isCritical, value);
            }
        }

        private bool _isDefectCreatedOnCriticalComponent;
        /// <summary>
        /// Unlike DefectNumber, this setter raises command changes even when the value has not
        /// changed, because RaiseCommandChanges is called unconditionally after Set.
        /// </summary>
        public bool IsDefectCreatedOnCriticalComponent
        {
            get
            {
                return _isDefectCreatedOnCriticalComponent;
            }
            set
            {
                // The search command's enabled state depends on this flag.
                Set(() => IsDefectCreatedOnCriticalComponent, ref _isDefectCreatedOnCriticalComponent, value);
                RaiseCommandChanges();
            }
        }

        private List<string> _priority;
        /// <summary>
        /// The list filters are sent by reference. Changing a list's contents without reassigning
        /// the property raises no notification, but the next load still sends the current contents.
        /// </summary>
        public List<string> Priority
        {
            get
            {
                return _priority;
            }
            set
            {
                Set(() => Priority, ref _priority, value);
            }
        }

        private List<string> _status;
        public List<string> Status
        {
            get
            {
                return _status;
            }
            set
            {
                Set(() => Status, ref _status, value);
            }
        }

        private List<string> _type;
        public List<string> Type
        {
            get
            {
                return _type;
            }
            set
            {
                Set(() => Type, ref _type, value);
            }
        }


        private string _topSystemAreaId;
        public string TopSystemAreaId
        {
            get
            {
                return _topSystemAreaId;
            }
            set
            {
                Set(() => TopSystemAreaId, ref _topSystemAreaId, value);
            }
        }

        private bool _isGuaranteeClaim;
        /// <summary>
        /// Sent as GuaranteeClaimRequired in the request.
        /// </summary>
        public bool IsGuaranteeClaim
        {
            get
            {
                return _isGuaranteeClaim;
            }
            set
            {
                Set(() => IsGuaranteeClaim, ref _isGuaranteeClaim, value);
            }
        }

        private bool _isDefect;
        public bool IsDefect
        {
            get
            {
                return _isDefect;
            }
            set
            {
                Set(() => IsDefect, ref _isDefect, value);
            }
        }

        private List<string> _category;
        public List<string> Category
        {
            get
            {
                return _category;
            }
            set
            {
                Set(() => Category, ref _category, value);
            }
        }

        private bool _isOffHire;
        public bool IsOffHire
        {
            get
            {
                return _isOffHire;
            }
            set
            {
                Set(() => IsOffHire, ref _isOffHire, value);
            }
        }
        private string _defectWorkOrderId;
        /// <summary>
        /// When no edit marker is pending, the work order that GetDefectToBeSelected reselects on
        /// each load. SearchDefect clears the backing field directly, which raises no property
        /// change.
        /// </summary>
        public string DefectWorkOrderId
        {
            get
            {
                return _defectWorkOrderId;
            }
            set
            {
                Set(() => DefectWorkOrderId, ref _defectWorkOrderId, value);
            }
        }


        private List<string> _defectSystemAreaIds;
        /// <summary>
        /// SetupDetails fills the field from the landing parameters' SystemAreaIds, when present.
        /// It is sent as DefectSystemAreaId.
        /// </summary>
        public List<string> DefectSystemAreaIds
        {
            get
            {
                return _defectSystemAreaIds;
            }
            set
            {
                Set(() => DefectSystemAreaIds, ref _defectSystemAreaIds, value);
            }
        }

        private string _defectNumber;
        public string DefectNumber
        {
            get
            {
                return _defectNumber;
            }
            set
            {
                // The search command's enabled state depends on the defect number, so it is
                // re-evaluated only when the value actually changes.
                if (Set(() => DefectNumber, ref _defectNumber, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private bool _isShowOpenCoc;
        /// <summary>
        /// This and IsShowApprovedCoc are turned into status keys by GetCocStatusIds for each
        /// request.
        /// </summary>
        public bool IsShowOpenCoc
        {
            get
            {
                return _isShowOpenCoc;
            }
            set
            {
                Set(() => IsShowOpenCoc, ref _isShowOpenCoc, value);
            }
        }

        private bool _isShowApprovedCoc;
        public bool IsShowApprovedCoc
        {
            get
            {
                return _isShowApprovedCoc;
            }
            set
            {
                Set(() => IsShowApprovedCoc, ref _isShowApprovedCoc, value);
            }
        }
        private bool _isShowOpenFlag;
        /// <summary>
        /// This and IsShowApprovedFlag feed GetFlagStatusIds, which uses the same status keys as
        /// the COC filters.
        /// </summary>
        public bool IsShowOpenFlag
        {
            get
            {
                return _isShowOpenFlag;
            }
            set
            {
                Set(() => IsShowOpenFlag, ref _isShowOpenFlag, value);
            }
        }

        private bool _isShowApprovedFlag;
        public bool IsShowApprovedFlag
        {
            get
            {
                return _isShowApprovedFlag;
            }
            set
            {
                Set(() => IsShowApprovedFlag, ref _isShowApprovedFlag, value);
            }
        }

        private bool _isShowRescheduled;
        /// <summary>
        /// Sent as IsShowRescheduledDefects.
        /// </summary>
        public bool IsShowRescheduled
        {
            get
            {
                return _isShowRescheduled;
            }
            set
            {
                Set(() => IsShowRescheduled, ref _isShowRescheduled, value);
            }
        }

        private List<string> _voiRatings;
        /// <summary>
        /// Sent as VoiRatingIds. Setting it from the VOIId landing parameter also clears the date
        /// range in SetupDetails.
        /// </summary>
        public List<string> VoiRatings
        {
            get
            {
                return _voiRatings;
            }
            set
            {
                Set(() => VoiRatings, ref _voiRatings, value);
            }
        }

        private DateTime? _newReportedDate;
        public DateTime? NewReportedDate
        {
            get
            {
                return _newReportedDate;
            }
            set
            {
                Set(() => NewReportedDate, ref _newReportedDate, value);
            }
        }

        private bool _canCheckDefectRescheduleRules;
        /// <summary>
        /// OnSelectedItemChanged reads the field: when it is true, each selection starts a rights
        /// fetch. It is also passed to the reschedule and approve-reschedule dialogs.
        /// </summary>
        public bool CanCheckDefectRescheduleRules
        {
            get
            {
                return _canCheckDefectRescheduleRules;
            }
            set
            {
                Set(() => CanCheckDefectRescheduleRules, ref _canCheckDefectRescheduleRules, value);
            }
        }

        private bool _defectRiskAndSafetyMandatory;
        /// <summary>
        /// When true, CheckCanReportWorkDone requires a valid risk and safety header for Open
        /// defects. The value is also passed to the report-work-done screen.
        /// </summary>
        public bool DefectRiskAndSafetyMandatory
        {
            get
            {
                return _defectRiskAndSafetyMandatory;
            }
            set
            {
                Set(() => DefectRiskAndSafetyMandatory, ref _defectRiskAndSafetyMandatory, value);
            }
        }

        private RelayCommand _defectDoubleClickCommand;
        /// <summary>
        /// Each command is built on the first read of its property and cached in the field.
        /// RaiseCommandChanges and GetContextMenu read these properties, so both create any command
        /// not yet built.
        /// </summary>
        public RelayCommand DefectDoubleClickCommand
        {
            get
            {
                return _defectDoubleClickCommand
                    ?? (_defectDoubleClickCommand = new RelayCommand(DefectDoubleClick, CanDefectDoubleClick));
            }
        }

        private RelayCommand _reportWorkDoneCommand;
        public RelayCommand ReportWorkDoneCommand
        {
            get
            {
                return _reportWorkDoneCommand
                    ?? (_reportWorkDoneCommand = new RelayCommand(ReportWorkDone, CanReportWorkDone));
            }
        }

        private RelayCommand _closeWorkDoneCommand;
        public RelayCommand CloseWorkDoneCommand
        {
            get
            {
                return _closeWorkDoneCommand
                    ?? (_closeWorkDoneCommand = new RelayCommand(CloseWorkDone, CanCloseWorkDone));
            }
        }

        private RelayCommand _cocupdateCommand;
        public RelayCommand COCUpdateCommand
        {
            get
            {
                return _cocupdateCommand
                    ?? (_cocupdateCommand = new RelayCommand(COCUpdate, CanCOCUpdate));
            }
        }

        private RelayCommand _rescheduleWorkOrderCommand;
        public RelayCommand RescheduleWorkOrderCommand
        {
            get
            {
                return _rescheduleWorkOrderCommand
                    ?? (_rescheduleWorkOrderCommand = new RelayCommand(RescheduleWorkOrder, CanRescheduleWorkOrder));
            }
        }

        private RelayCommand _approveRescheduleWorkOrderCommand;
        public RelayCommand ApproveRescheduleWorkOrderCommand
        {
            get
            {
                return _approveRescheduleWorkOrderCommand
                       ?? (_approveRescheduleWorkOrderCommand = new RelayCommand(ApproveRescheduleWorkOrder, CanApproveRescheduleWorkOrder));
            }
        }

        private RelayCommand _editCommand;
        public RelayCommand EditCommand
        {
            get
            {
                return _editCommand
                    ?? (_editCommand = new RelayCommand(Edit, CanEdit));
            }
        }

        private RelayCommand _viewDefectHistoryCommand;
        public RelayCommand ViewDefectHistoryCommand
        {
            get
            {
                return _viewDefectHistoryCommand
                    ?? (_viewDefectHistoryCommand = new RelayCommand(ViewHistory, CanViewHistory));
            }
        }

        private RelayCommand _viewDefectDetailCommand;
        public RelayCommand ViewDefectDetailCommand
        {
            get
            {
                return _viewDefectDetailCommand
                    ?? (_viewDefectDetailCommand = new RelayCommand(ViewDefectDetail, CanViewDetail));
            }
        }

        private RelayCommand _moveToLayoverCommand;
        public RelayCommand MoveToLayoverCommand
        {
            get
            {
                return _moveToLayoverCommand
                    ?? (_moveToLayoverCommand = new RelayCommand(MoveToLayover, CanMoveToLayover));
            }
        }

        private RelayCommand _moveToDrydockCommand;
        public RelayCommand MoveToDrydockCommand
        {
            get
            {
                return _moveToDrydockCommand
                    ?? (_moveToDrydockCommand = new RelayCommand(MoveToDrydock, CanMoveToDrydock));
            }
        }

        private RelayCommand _moveToTaskListCommand;
        public RelayCommand MoveToTaskListCommand
        {
            get
            {
                return _moveToTaskListCommand
                    ?? (_moveToTaskListCommand = new RelayCommand(MoveToTaskList, CanMoveToTaskList));
            }
        }


        private RelayCommand _acceptGuaranteeClaimCommand;
        public RelayCommand AcceptGuaranteeClaimCommand
        {
            get
            {
                return _acceptGuaranteeClaimCommand
                    ?? (_acceptGuaranteeClaimCommand = new RelayCommand(AcceptGuaranteeClaim, CanAcceptGuaranteeClaim));
            }
        }

        private RelayCommand _rejectGuaranteeClaimCommand;
        public RelayCommand RejectGuaranteeClaimCommand
        {
            get
            {
                return _rejectGuaranteeClaimCommand
                    ?? (_rejectGuaranteeClaimCommand = new RelayCommand(RejectGuaranteeClaim, CanRejectGuaranteeClaim));
            }
        }

        private RelayCommand _rejectDefectWorkOrderCommand;
        public RelayCommand RejectDefectWorkOrderCommand
        {
            get
            {
                return _rejectDefectWorkOrderCommand
                    ?? (_rejectDefectWorkOrderCommand = new RelayCommand(RejectDefectWorkOrder, CanRejectDefectWorkOrder));
            }
        }


        private RelayCommand _changeDefectDueDateCommand;
        public RelayCommand ChangeDefectDueDateCommand
        {
            get
            {
                return _changeDefectDueDateCommand
                       ?? (_changeDefectDueDateCommand = new RelayCommand(ChangeDueDate, CanChangeDefectDueDate));
            }
        }

        private RelayCommand _locateDefectCommand;
        public RelayCommand LocateDefectCommand
        {
            get
            {
                return _locateDefectCommand ?? (_locateDefectCommand = new RelayCommand(LocateDefect,
                    CanLocateDefect));
            }
        }

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand
                    ?? (_searchCommand = new RelayCommand(SearchDefect, CanSearchDefect));
            }
        }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get
            {
                // No CanExecute predicate is given, so the command can always execute, and
                // RaiseCommandChanges does not touch it.
                return _clearCommand
                    ?? (_clearCommand = new RelayCommand(ResetFilter));
            }
        }

        private RelayCommand _requireCocApprovalCommand;
        public RelayCommand RequireCocApprovalCommand
        {
            get
            {
                return _requireCocApprovalCommand
                    ?? (_requireCocApprovalCommand = new RelayCommand(NavigateRequireCocApproval, CanNavigateRequireCocApproval));
            }
        }

        private RelayCommand _updateVOICommand;
        public RelayCommand UpdateVOICommand
        {
            get
            {
                return _updateVOICommand ?? (_updateVOICommand = new RelayCommand(UpdateVOI, CanUpdateVOI));
            }
        }


        private RelayCommand _ReopenDefectCommand;
        public RelayCommand ReopenDefectCommand
        {
            get
            {
                return _ReopenDefectCommand
                       ?? (_ReopenDefectCommand = new RelayCommand(ReopenDefect, CanReopenDefect));
            }
        }

        private RelayCommand<DefectWorkBasketResponseViewModel> _navigateToCorrectiveActionCommand;
        /// <summary>
        /// Takes the row as the command parameter instead of reading the selection. It has no
        /// CanExecute, so every check happens inside NavigateToCorrectiveAction.
        /// </summary>
        public RelayCommand<DefectWorkBasketResponseViewModel> NavigateToCorrectiveActionCommand
        {
            get
            {
                return _navigateToCorrectiveActionCommand
                       ?? (_navigateToCorrectiveActionCommand = new RelayCommand<DefectWorkBasketResponseViewModel>(NavigateToCorrectiveAction));
            }
        }

        private RelayCommand _updateCausationActionCommand;
        public RelayCommand UpdateCausationActionCommand
        {
            get
            {
                return _updateCausationActionCommand
                       ?? (_updateCausationActionCommand = new RelayCommand(UpdateCausationAction, CanUpdateCausationAction));
            }
        }

        private RelayCommand _addHseSafetyPrecautionsCommand;
        public RelayCommand AddHseSafetyPrecautionsCommand
        {
            get
            {
                return _addHseSafetyPrecautionsCommand
                       ?? (_addHseSafetyPrecautionsCommand = new RelayCommand(AddHseSafetyPrecautions, CanAddHseSafetyPrecautions));
            }
        }

        /// <summary>
        /// Used when the list is hosted for a known vessel. It does not call Refresh itself, unlike
        /// the dictionary constructor, which loads at the end of SetupDetails.
        /// </summary>
        public DefectWorkOrderCollectionViewModel(INavigationContext context, string vesselId, string vesselName,
            string damageFormLabel, string parentId, Action onVOIUpdate)
            : base(context, false)
        {
            // Both message tokens go to the same handler, which only rebroadcasts a refresh
            // request. Cleanup must unregister each token with the same handler.
            Messenger.Default.Register<bool>(this, "RefreshPendingReviewToken", OnPortCallsAdded);
            Messenger.Default.Register<bool>(this, "OnPortCallsAdded", OnPortCallsAdded);
            // The parent id is used as the message token, so only messages addressed to this
            // parent trigger a reload.
            Messenger.Default.Register<bool>(this, parentId, RefreshOnDefectReopen);
            // Set before the other fields; the base class uses it to decide paging.
            AutoPage = true;
            // These fields are written directly, so no PropertyChanged is raised for them during
            // construction.
            _vesselId = vesselId;
            _parentId = parentId;
            _vesselName = vesselName;
            DamagerFormLabel = damageFormLabel;
            // Building the menu reads the command properties, which creates every command shown in
            // the menu at this point.
            ContextMenu = GetContextMenu();
            _onVOIUpdate = onVOIUpdate;
        }

        /// <summary>
        /// Built from landing-page parameters. It registers no messenger handlers, builds no
        /// context menu and leaves _parentId and _onVOIUpdate null, so Cleanup's unregister calls
        /// have nothing to remove for this instance.
        /// </summary>
        public DefectWorkOrderCollectionViewModel(INavigationContext navigationContext, Dictionary<string, object> parameter)
            : base(navigationContext, false)
        {
            SetupDetails(parameter);
        }

        /// <summary>
        /// Builds the server query from the current filter state, maps each row to a view model
        /// wired back to this list, then reselects a work order if one is pending.
        /// </summary>
        protected override async Task<ScrollResult<List<DefectWorkBasketResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Stays null when the request is cancelled, which sends the method to the empty result
            // at the end.
            PagedResponse<List<DefectWorkBasketResponse>> result = null;
            // The filter state is read at the moment each page loads. A filter changed after rows
            // were shown affects only pages fetched after the next Refresh or scroll.
            var searchRequest = new DefectWorkBasketResquest
            {
                VesselId = _vesselId,
                FromDate = FromDate,
                ToDate = ToDate,
                IsDue = ShowDue,
                IsOverdue = ShowOverdue,
                IsCritical = IsCritical,
                AddedInDamageForm = AddInDamageForm,
                ComponentId = _componentId,
                SystemAreaId = _systemAreaId,
                Priority = Priority,
                Status = Status,
                Type = Type,
                Category = Category,
                TopSystemAreaId = _topSystemAreaId,
                GuaranteeClaimRequired = IsGuaranteeClaim,
                IsDefect = IsDefect,
                IsOffHire = IsOffHire,
                DefectSystemAreaId = DefectSystemAreaIds,
                DefectNumber = DefectNumber,
                IsDefectCreatedOnCriticalComponent = IsDefectCreatedOnCriticalComponent,
                CocStatus = GetCocStatusIds(),
                FlagStatus = GetFlagStatusIds(),
                IsShowRescheduledDefects = IsShowRescheduled,
                VoiRatingIds = VoiRatings,
                NewReportedDate = NewReportedDate
            };
            try
            {
                // The shared token is not used here; the base class passes its own token for
                // paging.
                var corePagedRequest = new CorePagedRequest<DefectWorkBasketResquest>(request, searchRequest);
                result = await VMService.DataService.VesselServiceCoreAPI.GetDefectWorkBasket(corePagedRequest,
                    token);
            }
            catch (OperationCanceledException)
            {
                //Operation cancelled mostly due to quick successive operation
            }
            // A cancelled request leaves result null, and an empty page gives the same empty
            // result, so the list shows no rows in both cases.
            if (result?.Result != null && result.Result.Any())
            {
                // Each row gets a new category view model built from the list's current Entity, or
                // from an empty response when nothing is selected. Each row is also given the
                // selection callback and a reload callback that refreshes this whole list.
                var data = result.Result.Select(x => new DefectWorkBasketResponseViewModel(x, NavigationContext)
                {
                    VesselId = _vesselId,
                    SelectedCategoryComponent = new ComponentCategoryTreeResponseViewModel(SelectedCategoryComponent != null ? SelectedCategoryComponent.Entity : new ComponentCategoryTreeResponse(),
                        NavigationContext),
                    OnSelectionChanged = RaiseOnSelectionChanged,
                    RefreshListOnChanged = RefreshListing
                }).ToList();
                // Port call data is set up after construction because it needs the fully
                // initialised row.
                data.ForEach(d => d.InitialisePortCallout());
                // Reselection is tried on every page load, so a later page containing
                // DefectWorkOrderId can also set the selection.
                var selected = GetDefectToBeSelected(data);
                if (selected != null)
                {
                    // Both the row flag and SelectedItem are set. CanLocateDefect counts the
                    // IsSelected flags, not SelectedItem.
                    selected.IsSelected = true;
                    SelectedItem = selected;
                }
                // The paging figures come straight from the server response, so the base
                // collection's page count matches the server's.
                return new ScrollResult<List<DefectWorkBasketResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }
            // Covers a cancelled request, a null result list and an empty page alike.
            return ScrollResult<List<DefectWorkBasketResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Every selection change re-evaluates all command states, because most Can* checks depend
        /// on the selection count.
        /// </summary>
        protected override void OnSelectedItemsChanged(IEnumerable<DefectWorkBasketResponseViewModel> selectedItems)
        {
            // A null selection skips the owner callback, but the commands are still re-evaluated
            // below.
            if (selectedItems != null)
            {
                RaiseSelectedItemsChanged?.Invoke(selectedItems.ToList());
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Command states are refreshed first and then again when the rights fetch ends, so
        /// approve-reschedule is re-checked once the rights arrive.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            RaiseCommandChanges();
            if (SelectedItem != null)
            {
                // Sent only when an item is selected, so the payload is always true.
                Messenger.Default.Send(SelectedItem != null, "SelectedItemChanged");

                if (_canCheckDefectRescheduleRules)
                {
                    // This is deliberately not awaited so the selection change returns at once.
                    // The rights fetch calls RaiseCommandChanges itself when it finishes.
                    var _ = GetDefectApproveRescheduleRuleAsync();
                }
            }
        }

        /// <summary>
        /// SelectedItem is read before the first await, so the request targets the row that was
        /// selected when the call started, even if the selection changes during the fetch.
        /// </summary>
        private async Task GetDefectApproveRescheduleRuleAsync()
        {
            // Paired with RemoveIsBusy in the finally block, so the busy count returns to its
            // previous value whichever way the try exits.
            AddIsBusy();
            // The old rights are cleared first, so a previous defect's rights never enable
            // approval for the newly selected one while the fetch runs.
            _availableActionRights?.Clear();
            // Releasing the shared token cancels any request still in flight from this view model.
            // A quick reselection then cannot apply stale rights.
            ReleaseCurrentCancelationToken();
            // Stored as the shared current token. A later reschedule, COC validation or another
            // selection that releases it cancels this fetch.
            var cancelToken = CreateCurrentCancelationToken();
            var request = new DefectWorkflowRequest
            {
                VesselId = SelectedItem.VesselId,
                DwoId = SelectedItem.DwoId
            };

            try
            {
                // If the work order or vessel id is blank, no request is made and
                // _availableActionRights stays cleared.
                if(request != null && !string.IsNullOrWhiteSpace(request.DwoId) && !string.IsNullOrWhiteSpace(request.VesselId))
                {
                    // The returned list replaces the cleared one. A null response leaves the field
                    // null, which CanApproveRescheduleWorkOrder treats as having no rights.
                    _availableActionRights =
                    await VMService.DataService.SSDefectManagerAPI.GetDefectApproveRescheduleControlRights(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Runs after a cancellation as well, so commands are re-checked against whatever
            // rights are held at that moment.
            RaiseCommandChanges();
        }

        /// <summary>
        /// A false payload is ignored. A true payload is passed on under a different token; this
        /// class does not listen to that token.
        /// </summary>
        private void OnPortCallsAdded(bool shouldRefresh)
        {
            if (shouldRefresh)
            {
                Messenger.Default.Send(true, "DefectReportWorkDoneToken");
            }
        }

        /// <summary>
        /// The edit marker is one-shot. After an edit, reopen or corrective-action navigation, the
        /// next load reselects that work order and clears the marker. Later loads fall back to
        /// DefectWorkOrderId.
        /// </summary>
        private DefectWorkBasketResponseViewModel GetDefectToBeSelected(List<DefectWorkBasketResponseViewModel> data)
        {
            // Only the loaded page is searched, so the result is null when the work order is not
            // on it.
            DefectWorkBasketResponseViewModel selected = null;
            if (_isEditButtonClicked)
            {
                // Only the page just loaded is searched. If the edited work order lands on another
                // page, nothing is selected and the marker is still consumed.
                selected = data.Where(x => x.DwoId == _editedDefectWorkOrderId).FirstOrDefault();
                _isEditButtonClicked = false;
                _editedDefectWorkOrderId = null;
            }
            else
            {
                // Compared with the property value on every load until SearchDefect clears it, so
                // repeated refreshes keep reselecting the same work order while it appears.
                selected = data.Where(x => x.DwoId == DefectWorkOrderId).FirstOrDefault();
            }

            return selected;
        }

        /// <summary>
        /// Applies landing-page parameters in a fixed order where later steps overwrite earlier
        /// ones. Example: Type DefectList_Due with no other keys gives ShowDue true and ShowOverdue
        /// false. Adding a CategoryId key turns both on. Type FleetDefect_COC_ApprovedCount then
        /// sets due only, with a seven-day range and IsShowApprovedCoc set.
        /// </summary>
        private void SetupDetails(Dictionary<string, object> parameter)
        {
            if (parameter != null)
            {
                // When parameters are given, the "Details" key is required; without it the indexer
                // throws.
                var details = parameter["Details"] as LandingPageDetails;
                // If the "Details" value is not a LandingPageDetails, the as-cast gives null and
                // this line throws.
                var data = details.ParametersData;
                if (data != null)
                {
                    // Convert.ToString turns a null value into an empty string. A blank vessel
                    // name then disables the commands that test _vesselName.
                    _vesselId = Convert.ToString(data["VesselId"]);
                    _vesselName = Convert.ToString(data["VesselName"]);

                    if(data.ContainsKey("SystemAreaIds"))
                    {
                        // The as-cast gives null when the value is not a List<string>, which
                        // leaves the system-area filter unset.
                        _defectSystemAreaIds = data["SystemAreaIds"] as List<string>;
                    }
                }
                // FromDate and ToDate keys are required as well. A null value converts to
                // DateTime.MinValue, not to null.
                FromDate = Convert.ToDateTime(parameter["FromDate"]);
                ToDate = Convert.ToDateTime(parameter["ToDate"]);
                // The steps below run in order and later ones overwrite earlier ones. Any landing
                // type other than Due or OverDue starts with both due and overdue shown.
                ShowDue = details.Type.Equals(DefectManagerType.DefectList_Due);
                ShowOverdue = details.Type.Equals(DefectManagerType.DefectList_OverDue);
                if (!details.Type.Equals(DefectManagerType.DefectList_Due) && !details.Type.Equals(DefectManagerType.DefectList_OverDue))
                {
                    ShowDue = true;
                    ShowOverdue = true;
                }
                if (parameter.ContainsKey("WorkOrderStatusId"))
                {
                    // A value of another type becomes null through the as-cast, so no status
                    // filter is sent.
                    Status = parameter["WorkOrderStatusId"] as List<string>;
                }
                if (parameter.ContainsKey("CategoryId"))
                {
                    ShowDue = true;
                    ShowOverdue = true;
                    Category = parameter["CategoryId"] as List<string>;
                }
                if (parameter.ContainsKey("SiteTypeId"))
                {
                    ShowDue = true;
                    ShowOverdue = true;
                    Type = parameter["SiteTypeId"] as List<string>;
                }
                // A VOI rating filter drops the date range, so ratings are matched across all
                // dates.
                if (parameter.ContainsKey("VOIId"))
                {
                    FromDate = null;
                    ToDate = null;
                    ShowDue = true;
                    ShowOverdue = true;
                    VoiRatings = parameter["VOIId"] as List<string>;
                }
                if (parameter.ContainsKey("IsOffHire"))
                {
                    // Convert.ToBoolean gives false for a null value and parses strings such as
                    // "true".
                    IsOffHire = Convert.ToBoolean(parameter["IsOffHire"]);
                }

                // The COC landing types come last so their date and due settings win over anything
                // set by the parameter keys above.
                if (details.Type.Equals(DefectManagerType.VesselDefect_COC_OpenCount))
                {
                    ShowDue = false;
                    ShowOverdue = false;
                    // default(DateTime?) is null, so the open COC landing sends no date bounds.
                    FromDate = default(DateTime?);
                    ToDate = default(DateTime?);
                    IsShowOpenCoc = true;
                }

                if (details.Type.Equals(DefectManagerType.VesselDefect_COC_ApprovedCount))
                {
                    // The approved COC landing for a single vessel matches the open one: no date
                    // range and neither due flag.
                    ShowDue = false;
                    ShowOverdue = false;
                    FromDate = default(DateTime?);
                    ToDate = default(DateTime?);
                    IsShowApprovedCoc = true;
                }

                if (details.Type.Equals(DefectManagerType.FleetDefect_COC_ApprovedCount))
                {
                    ShowDue = true;
                    ShowOverdue = false;
                    // The range is seven calendar days including today. Run on the 10th, it spans
                    // the 10th to the 16th.
                    FromDate = DateTime.Now.Date;
                    ToDate = DateTime.Now.Date.AddDays(6).Date;
                    IsShowApprovedCoc = true;
                }
            }
            // This loads even when parameter is null; the filters then keep their defaults.
            Refresh();

        }



        /// <summary>
        /// A vessel name is required because the dialog is opened with it; a list built with a
        /// blank name never allows opening a defect.
        /// </summary>
        private bool CanDefectDoubleClick()
        {
            return SelectedItemCount == 1 && SelectedItem != null
                   && !string.IsNullOrWhiteSpace(SelectedItem.VesselId)
                   && !string.IsNullOrWhiteSpace(_vesselName)
                   && !string.IsNullOrWhiteSpace(SelectedItem.DwoId);
        }

        private void DefectDoubleClick()
        {
            // Opens the add/edit dialog read-only for the first selected row.
            // GuaranteeClaimRequired null is sent as false.
            var parameter = new AddDefectNavigationViewParameters
            {
                ParentId = ID,
                SystemAreaId = SelectedCategoryComponent.CategoryId,
                ComponentId = SelectedCategoryComponent.ComponentId,
                VesselId = _vesselId,
                VesselName = _vesselName,
                DefectWorkOrderId = SelectedItems.FirstOrDefault().DwoId,
                DamageFormLabel = _damageFormLabel,
                ParentComponentIdKey = SelectedCategoryComponent.ParentComponentId,
                IsGuaranteeClaim = SelectedItems.FirstOrDefault().GuaranteeClaimRequired ?? false,
                IsViewMode = true
            };
            VMService.ModuleNavigationService.DefectManager.NavigateToAddEditDefectDialog(NavigationContext, parameter);
        }

        private bool CanMoveToTaskList()
        {
            // Uses the same permission key as the Assign To Task List menu entry, so the entry's
            // visibility and enabled state stay consistent.
            return VMService.ModuleService.GetSecurityKey("DefectManager", "DE7734EA-6144-45B1-8F6D-C9B85FE41CE6").Permission &&
                   SelectedItems != null && SelectedItems.Any();
        }

        private void MoveToTaskList()
        {
            // Sends every selected work order id, so this is one of the few commands that act on a
            // multi-selection.
            VMService.ModuleNavigationService.DefectManager
                .NavigateDefectTaskMapping(NavigationContext, _vesselId, SelectedItems.Select(x => x.DwoId).ToList());
        }

        private bool CanViewHistory()
        {
            // History is available only for WorkDone or Closed defects.
            return SelectedItemCount == 1 && SelectedItems != null && SelectedItems.FirstOrDefault() != null
                                          && !string.IsNullOrWhiteSpace(SelectedItems.FirstOrDefault().StatusId) &&
                                          (SelectedItems.FirstOrDefault().StatusId.Equals(EvraTo.DataServices
                                               .Shared.Enumerations.EnumsHelper
                                               .GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.WorkDone)) ||
                                           SelectedItems.FirstOrDefault().StatusId.Equals(EvraTo.DataServices.Shared
                                               .Enumerations.EnumsHelper
                                               .GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.Closed)));
        }

        /// <summary>
        /// Any non-blank status allows viewing. The other checks only require exactly one selected
        /// row.
        /// </summary>
        private bool CanViewDetail()
        {
            return SelectedItemCount == 1 && SelectedItems != null && SelectedItems.FirstOrDefault() != null
                && !string.IsNullOrWhiteSpace(SelectedItems.FirstOrDefault().StatusId);
        }

        private void ViewHistory()
        {
            // GuaranteeClaimRequired is passed as the nullable value, not defaulted to false as
            // the dialog parameters are elsewhere.
            VMService.ModuleNavigationService.DefectManager.NavigateDefectHistory(NavigationContext, _vesselId,
                _vesselName, _damageFormLabel, SelectedItems.FirstOrDefault().DwoId,
                SelectedItems.FirstOrDefault().GuaranteeClaimRequired);
        }

        private void ViewDefectDetail()
        {
            // Attachments are allowed in view mode only for Closed or WorkDone rows. For example,
            // a WorkDone row gives CanAddAttachmentInViewMode true, and an Open row gives false.
            var defectSelectedItem = SelectedItems.FirstOrDefault();
            var parameter = new AddDefectNavigationViewParameters
            {
                ParentId = ID,
                SystemAreaId = SelectedCategoryComponent.CategoryId,
                ComponentId = SelectedCategoryComponent.ComponentId,
                VesselId = _vesselId,
                VesselName = _vesselName,
                DefectWorkOrderId = defectSelectedItem.DwoId,
                DamageFormLabel = _damageFormLabel,
                ParentComponentIdKey = SelectedCategoryComponent.ParentComponentId,
                IsGuaranteeClaim = defectSelectedItem.GuaranteeClaimRequired ?? false,
                IsViewMode = true,
                IsFromBreakInPassage = defectSelectedItem.IsOffHireLinked ?? false,
                CanAddAttachmentInViewMode = defectSelectedItem.StatusId.Equals(EnumsHelper.GetKeyValue<DefectWorkOrderStatus>(EvraTo.DataServices.Shared.Enumerations.Vessel.DefectWorkOrderStatus.Closed))
                || defectSelectedItem.StatusId.Equals(EnumsHelper.GetKeyValue<DefectWorkOrderStatus>(EvraTo.DataServices.Shared.Enumerations.Vessel.DefectWorkOrderStatus.WorkDone))
            };
            VMService.ModuleNavigationService.DefectManager.NavigateToAddEditDefectDialog(NavigationContext, parameter);
        }

        /// <summary>
        /// Each property getter creates its command on first access, so these checks also create
        /// any command not yet built. The search command is read through its field, so it is
        /// refreshed only once it exists.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (EditCommand != null)
                EditCommand.RaiseCanExecuteChanged();
            if (LocateDefectCommand != null)
                LocateDefectCommand.RaiseCanExecuteChanged();
            if (ReportWorkDoneCommand != null)
                ReportWorkDoneCommand.RaiseCanExecuteChanged();
            if (CloseWorkDoneCommand != null)
                CloseWorkDoneCommand.RaiseCanExecuteChanged();
            if (RescheduleWorkOrderCommand != null)
                RescheduleWorkOrderCommand.RaiseCanExecuteChanged();
            if (ApproveRescheduleWorkOrderCommand != null)
                ApproveRescheduleWorkOrderCommand.RaiseCanExecuteChanged();
            if (ViewDefectHistoryCommand != null)
                ViewDefectHistoryCommand.RaiseCanExecuteChanged();
            if (MoveToLayoverCommand != null)
                MoveToLayoverCommand.RaiseCanExecuteChanged();
            if (MoveToDrydockCommand != null)
                MoveToDrydockCommand.RaiseCanExecuteChanged();
            if (MoveToTaskListCommand != null)
                MoveToTaskListCommand.RaiseCanExecuteChanged();
            if (DefectDoubleClickCommand != null)
                DefectDoubleClickCommand.RaiseCanExecuteChanged();
            if (AcceptGuaranteeClaimCommand != null)
                AcceptGuaranteeClaimCommand.RaiseCanExecuteChanged();
            if (RejectGuaranteeClaimCommand != null)
                RejectGuaranteeClaimCommand.RaiseCanExecuteChanged();
            if (ViewDefectDetailCommand != null)
                ViewDefectDetailCommand.RaiseCanExecuteChanged();
            if (ChangeDefectDueDateCommand != null)
                ChangeDefectDueDateCommand.RaiseCanExecuteChanged();
            if (RejectDefectWorkOrderCommand != null)
                RejectDefectWorkOrderCommand.RaiseCanExecuteChanged();
            if (COCUpdateCommand != null)
                COCUpdateCommand.RaiseCanExecuteChanged();
            if (_searchCommand != null)
                _searchCommand.RaiseCanExecuteChanged();
            if (RequireCocApprovalCommand != null)
                RequireCocApprovalCommand.RaiseCanExecuteChanged();
            if (UpdateVOICommand != null)
                UpdateVOICommand.RaiseCanExecuteChanged();
            if (ReopenDefectCommand != null)
                ReopenDefectCommand.RaiseCanExecuteChanged();
            if (UpdateCausationActionCommand != null)
                UpdateCausationActionCommand.RaiseCanExecuteChanged();
            if (AddHseSafetyPrecautionsCommand != null)
                AddHseSafetyPrecautionsCommand.RaiseCanExecuteChanged();
        }

        private List<MenuItem> GetContextMenu()
        {
            // Visibility permissions are read once, when the menu is built in the constructor. A
            // later permission change does not update these entries.
            return new List<MenuItem>() {
                    new MenuItem{
                        // The Layover, Drydock and history entries below are built hidden with
                        // IsVisible false. Their commands are still re-evaluated by
                        // RaiseCommandChanges.
                        Label = Constant.ViewDefect,
                        Command = ViewDefectDetailCommand,
                        Icon = new ResourceIcon("ViewGeometry")
                    },
                    new MenuItem{
                        Label = Constant.MoveToLayover,
                        Command = MoveToLayoverCommand,
                        Icon = new ResourceIcon(Constant.MoveToLayoverGeometry),
                        IsVisible = false
                    },
                    new MenuItem{
                        Label = Constant.MoveToDrydock,
                        Command = MoveToDrydockCommand,
                        Icon = new ResourceIcon(Constant.MoveToDrydockGeometry),
                        IsVisible = false
                    },
                    new MenuItem{
                        Label = "View Defect History",
                        Command = ViewDefectHistoryCommand,
                        Icon = new ResourceIcon("ViewGeometry"),
                        IsVisible = false
                    },
                    new MenuItem{
                        Label = "Edit",
                        Command = EditCommand,
                        Icon = new ResourceIcon(Constant.EditGeometry),
                        IsVisible = VMService.ModuleService.GetSecurityKey(null, "02D1AE79-46BC-4417-B4B9-BD2135B1AE45").Permission
                    },
                    new MenuItem{
                        Label = "Locate Defect",
                        Command = LocateDefectCommand,
                        Icon = new ResourceIcon("LinkSupplier")
                    },
                    new MenuItem{
                        Label = "Accept Claim",
                        Command = AcceptGuaranteeClaimCommand,
                        Icon = new ResourceIcon(Constant.AcceptClaimGeometry),
                         IsVisible = VMService.ModuleService.GetSecurityKey("DefectManager", "7BE997BE-1CA2-4305-B7B7-C63012EB9016").Permission
                    },
                    new MenuItem{
                        Label = "Reject Claim",
                        Command = RejectGuaranteeClaimCommand,
                        Icon = new ResourceIcon(Constant.RejectClaimGeometry),
                         IsVisible = VMService.ModuleService.GetSecurityKey("DefectManager", "6FB56381-07F8-4533-B321-327D1C4B38FD").Permission
                    },
                    new MenuItem{
                        Label = Constant.ReportWorkDoneLabel,
                        Command = ReportWorkDoneCommand,
                        Icon = new ResourceIcon(Constant.ReportWorkDoneGeometry),
                         IsVisible = VMService.ModuleService.GetSecurityKey("DefectManager", "37CBAF77-465E-4DBC-A238-D138D8123BFB").Permission
                    },
                    new MenuItem{
                        Label = Constant.CloseLabel,
                        Command = CloseWorkDoneCommand,
                        Icon = new ResourceIcon(Constant.CompleteWorkOrderGeometry),
                         IsVisible = VMService.ModuleService.GetSecurityKey("DefectManager", "431CDCDE-5274-4266-A719-0245E568AD06").Permission
                    },
                    new MenuItem{
                        Label = Constant.RescheduleLabel,
                        Command = RescheduleWorkOrderCommand,
                        Icon = new ResourceIcon(Constant.RescheduleWorkOrderGeometry),
                         IsVisible = VMService.ModuleService.GetSecurityKey("DefectManager", "12161429-E026-4BD9-B26C-3002CA76CD88").Permission
                    },
                    new MenuItem{
                        Label = Constant.ApproveRescheduleLabel,
                        Command = ApproveRescheduleWorkOrderCommand,
                        Icon = new ResourceIcon(Constant.ApproveRescheduleWorkOrderGeometry),
                         IsVisible = VMService.ModuleService.GetSecurityKey("DefectManager", "E95C9BFD-BCEC-495A-8AB0-96FFB76C1679").Permission
                    },
                    new MenuItem{
                        Label = Constant.RequireCocApprovalLabel,
                        Command = RequireCocApprovalCommand,
                        Icon = new ResourceIcon(Constant.ApproveRescheduleWorkOrderGeometry),
                         IsVisible = VMService.ModuleService.GetSecurityKey("DefectManager", "6C624EFE-D58D-4233-AF66-030B1E10CC76").Permission
                    },
                    new MenuItem{
                        Label = Constant.ChangeDueDateTitle,
                        Command = ChangeDefectDueDateCommand,
                        Icon = new ResourceIcon("ChangeDueDateGeometry"),
                        IsVisible = VMService.ModuleService.GetSecurityKey("DefectManager", "C1CADE8E-EF48-42A1-AE2D-F113D8046912").Permission
                    },
                    new MenuItem{
                        Label = Constant.AssignToTaskList,
                        Command = MoveToTaskListCommand,
                        Icon = new ResourceIcon(Constant.AssignToTaskListGeometry),
                        IsVisible = VMService.ModuleService.GetSecurityKey("DefectManager", "DE7734EA-6144-45B1-8F6D-C9B85FE41CE6").Permission
                    },
                    new MenuItem{
                        Label = Constant.UpdateVOI,
                        Command = UpdateVOICommand,
                        Icon = new ResourceIcon(Constant.ApproveRescheduleWorkOrderGeometry),
                         IsVisible = VMService.ModuleService.GetSecurityKey(null, "D228AA40-ABD5-4CE5-B83D-C54B047072F8").Permission
                    },
            };
        }


        private bool CanApproveRescheduleWorkOrder()
        {

            // The base conditions: exactly one selected defect in Reschedule status.
            var canApprove = SelectedItemCount == 1 && SelectedItem != null
                   && !string.IsNullOrWhiteSpace(SelectedItem.VesselId)
                   && !string.IsNullOrWhiteSpace(_vesselName)
                   && !string.IsNullOrWhiteSpace(SelectedItem.DwoId)
                   && !string.IsNullOrWhiteSpace(SelectedItem.StatusId)
                   && SelectedItem.StatusId.Equals(EvraTo.DataServices
                          .Shared.Enumerations.EnumsHelper
                          .GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.Reschedule));

            // When reschedule rules apply and the defect has no COC status or a rejected one,
            // approval depends on the server-supplied action rights instead of the static
            // permission key. Those rights load asynchronously on selection, so the command stays
            // disabled until they arrive.
            if (_canCheckDefectRescheduleRules && SelectedItem != null &&
                (string.IsNullOrWhiteSpace(SelectedItem.DalIdCocStatus) || SelectedItem.DalIdCocStatus == EnumsHelper.GetKeyValue<DefectCocStatus>(DefectCocStatus.Rejected)))
            {
                // A null rights list, either still loading or never fetched, counts as having no
                // approve right.
                canApprove = canApprove && _availableActionRights != null && _availableActionRights.Any(action => action == EnumsHelper.GetKeyValue<DefectWorkOrderRescheduleStatus>(DefectWorkOrderRescheduleStatus.Approve));
            }
            else
            {
                // Without reschedule rules, or when the COC status is set and not Rejected,
                // approval falls back to the same permission key that decides the menu entry's
                // visibility.
                canApprove = canApprove && VMService.ModuleService.GetSecurityKey("DefectManager", "E95C9BFD-BCEC-495A-8AB0-96FFB76C1679").Permission;
            }
          
            return canApprove;
        }

        private void ApproveRescheduleWorkOrder()
        {
            // Passes the row's reschedule count and the rules flag, so the approval dialog can
            // apply the same rules.
            VMService.ModuleNavigationService.DefectManager.NavigateDefectApproveReschedule(NavigationContext,
                SelectedItem.VesselId, _vesselName, SelectedItem.DwoId, SelectedItem.RescheduleCount,_parentId, _canCheckDefectRescheduleRules);
        }

        /// <summary>
        /// Requires an Open defect whose GuaranteeClaimRequired is not true, so null and false both
        /// qualify.
        /// </summary>
        private bool CanRescheduleWorkOrder()
        {
            return VMService.ModuleService.GetSecurityKey("DefectManager", "12161429-E026-4BD9-B26C-3002CA76CD88").Permission &&
                   SelectedItemCount == 1 && SelectedItem != null &&
                   !string.IsNullOrWhiteSpace(SelectedItem.VesselId)
                   && !string.IsNullOrWhiteSpace(_vesselName)
                   && !string.IsNullOrWhiteSpace(SelectedItem.DwoId)
                   && !string.IsNullOrWhiteSpace(SelectedItem.StatusId)
                   && SelectedItem.StatusId.Equals(EvraTo.DataServices
                          .Shared.Enumerations.EnumsHelper
                          .GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.Open))
                   && SelectedItem.GuaranteeClaimRequired !=true;
        }

        private void RescheduleWorkOrder()
        {
            // The task is discarded so the command returns at once. Progress shows through the
            // busy counter.
            var _ = GetRescheduleWorkOrder();
        }

        private async Task GetRescheduleWorkOrder()
        {
            // Validation and the follow-up CheckCanReschedule each release and recreate the shared
            // token. Any other pending request from this view model is cancelled when a reschedule
            // starts.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            // Stays false when the validation is cancelled, so the follow-up check is skipped.
            var result = false;
            AddIsBusy();
            try
            {
                result = await
                    VMService.DataService.VesselServiceCoreAPI.ValidateDefectRescheduleWO(SelectedItem.DwoId,
                        cancelToken);
            }
            catch (OperationCanceledException)
            {
                //Operation cancelled mostly due to quick successive operation
            }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled or failed validation leaves result false, so nothing further happens and
            // no message is shown.
            if (result)
            {
                // CheckCanReschedule is started, not awaited. It releases the token created above,
                // which has finished its work by then.
                var _ = CheckCanReschedule();
            }
        }

        private async Task CheckCanReschedule()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            var alertMsg = string.Empty;
            AddIsBusy();
            try
            {
                // The action is identified by the Reschedule status key. The server decides
                // whether that transition is allowed for this work order.
                alertMsg = await VMService.DataService.VesselPMSService.CheckCanExecuteDefectAction(EnumsHelper.GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.Reschedule), SelectedItem.DwoId, SelectedItem.VesselId, token);
            }
            catch (OperationCanceledException)
            {
                // Returning here skips both the alert and the navigation. The finally block still
                // removes the busy count.
                return;
            }
            finally
            {
                RemoveIsBusy();
            }
            // A non-empty message from the server blocks the action and is shown instead of
            // navigating.
            if (!string.IsNullOrWhiteSpace(alertMsg))
            {
                VMService.DialogService.Alert(alertMsg);
            }
            else
            {
                // The list's _parentId goes to the reschedule dialog, with the rules flag.
                VMService.ModuleNavigationService.DefectManager.NavigateDefectReschedule(NavigationContext, SelectedItem.VesselId,
                _vesselName, SelectedItem.DwoId, _parentId, _canCheckDefectRescheduleRules);
            }
        }

        /// <summary>
        /// Tests only SelectedItem, not the selection count, so with several rows selected the
        /// state follows SelectedItem alone.
        /// </summary>
        private bool CanCloseWorkDone()
        {
            return VMService.ModuleService.GetSecurityKey("DefectManager", "431CDCDE-5274-4266-A719-0245E568AD06").Permission && SelectedItem != null
                   && SelectedItem.StatusId.Equals(EvraTo.DataServices
                          .Shared.Enumerations.EnumsHelper
                          .GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.WorkDone));
        }

        private void CloseWorkDone()
        {
            // Passes ID here rather than _parentId, as CloseWorkDone's parent argument.
            if (SelectedItem != null)
                VMService.ModuleNavigationService.Common.NavigateCloseDefectWorkOrder(NavigationContext, _vesselId, SelectedItem.DwoId,
                    ID);
        }

        private bool CanCOCUpdate()
        {
            // COC updates are blocked in the vessel view, and only Open defects that already have
            // a COC id qualify.
            return VMService.ModuleService.GetSecurityKey("DefectManager", "EC1301DB-C952-4EC5-A6B9-0EACFE92E2FC").Permission
                   && !IsVesselView && SelectedItemCount == 1 && SelectedItem != null
                   && !string.IsNullOrWhiteSpace(SelectedItem.DwcId)
                   && SelectedItem.StatusId.Equals(EvraTo.DataServices
                          .Shared.Enumerations.EnumsHelper
                          .GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.Open));
        }

        private void COCUpdate()
        {
            if (SelectedItem != null)
            {
                // The COC dialog gets the row's COC and flag statuses along with ids taken from
                // the list and its category component, and opens with IsViewMode true.
                var parameter = new Dictionary<string, object>
                    {
                        {"VesselId", _vesselId},
                        {"ParentId", ID},
                        {"VesselName", _vesselName},
                        { "SystemAreaKey", SelectedCategoryComponent.CategoryId },
                        {"ComponentId",SelectedCategoryComponent.ComponentId },
                        {"DefectWorkOrderId",SelectedItem.DwoId },
                        {"DefectCOCId",SelectedItem.DwcId },
                        { "ParentComponentIdKey", SelectedCategoryComponent.ParentComponentId },
                        {"IsViewMode",true },
                        {"Status",SelectedItem.DalIdCocStatus },
                        {"FlagStatus",SelectedItem.DalIdFlagStatus }
                    };
                VMService.ModuleNavigationService.DefectManager.NavigateUpdateDefectCOC(NavigationContext, parameter);
            }
        }

        private bool CanReportWorkDone()
        {
            // By operator precedence, Open or Reopen defects qualify only when
            // GuaranteeClaimRequired is exactly false, so null is excluded. Rejected defects
            // qualify whatever their guarantee-claim flag is.
            return VMService.ModuleService.GetSecurityKey("DefectManager", "37CBAF77-465E-4DBC-A238-D138D8123BFB").Permission &&
                   SelectedItemCount == 1 && SelectedItem != null
                   && !string.IsNullOrWhiteSpace(SelectedItem.VesselId)
                   && !string.IsNullOrWhiteSpace(_vesselName)
                   && !string.IsNullOrWhiteSpace(SelectedItem.DwoId)
                   && (((SelectedItem.StatusId.Equals(EvraTo.DataServices.Shared.Enumerations.EnumsHelper
                       .GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.Open)) || SelectedItem.StatusId.Equals(EvraTo.DataServices.Shared.Enumerations.EnumsHelper
                       .GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.Reopen))) && SelectedItem.GuaranteeClaimRequired==false)
                   || SelectedItem.StatusId.Equals(EvraTo.DataServices.Shared.Enumerations.EnumsHelper
                       .GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.Rejected)));
        }

        private void ReportWorkDone()
        {
            // Defects without a guarantee claim (null or false) go through the risk,
            // corrective-action and server checks. Guarantee-claim defects go straight to the
            // guarantee-claim report screen.
            if (SelectedItem != null && (!SelectedItem.GuaranteeClaimRequired.HasValue || !SelectedItem.GuaranteeClaimRequired.Value))
            {
                // The task is discarded. The HSE, corrective-action and server checks then run in
                // sequence, and each may stop the flow.
                var _ = CheckCanReportWorkDone();
            }
            else
            {
                // Given CanReportWorkDone, this branch is reached by a Rejected defect whose
                // GuaranteeClaimRequired is true.
                VMService.ModuleNavigationService.DefectManager.NavigateGuaranteeClaimReportWorkOrder(NavigationContext, SelectedItem.DwoId,
                    SelectedItem.VesselId);
            }
        }

        private void NavigateToMapRiskAssessment()
        {
            var dialogParameters = new DialogParameters()
            {
                Header = "Alert",
                Content = "Risk assessment Or additional hazard is \nmandatory when defect VOI rating is less than 3.",
                OkButtonContent = "Map RA",
                Closed = delegate (bool? response)
                {
                    // The callback receives true only for the OK button; cancel and close give
                    // false or null.
                    if (response.HasValue && response.Value == true)
                    {
                        // CanEdit is checked again when the dialog closes, because the selection
                        // or status may have changed while the dialog was open.
                        if (CanEdit())
                        {
                            _editedDefectWorkOrderId = SelectedItems.FirstOrDefault().DwoId;
                            _isEditButtonClicked = true;
                            var parameter = new AddDefectNavigationViewParameters
                            {
                                ParentId = _parentId,
                                SystemAreaId = SelectedCategoryComponent.CategoryId,
                                ComponentId = SelectedCategoryComponent.ComponentId,
                                VesselId = _vesselId,
                                VesselName = _vesselName,
                                DefectWorkOrderId = SelectedItems.FirstOrDefault().DwoId,
                                DamageFormLabel = _damageFormLabel,
                                ParentComponentIdKey = SelectedCategoryComponent.ParentComponentId,
                                IsGuaranteeClaim = SelectedItems.FirstOrDefault().GuaranteeClaimRequired ?? false,
                                IsNavigateToRiskMappingTab = true,
                            };
                            VMService.ModuleNavigationService.DefectManager.NavigateToAddEditDefectDialog(NavigationContext, parameter);
                        }
                    }
                }
            };
            VMService.DialogService.Confirm(dialogParameters);
        }

        /// <summary>
        /// Three gates run in order: the HSE risk and safety check, the corrective-action
        /// validation, and the server's WorkDone action check. Example: mandatory is on, the defect
        /// is Open and the server finds no valid risk header, so only the HSE prompt appears and
        /// nothing is navigated.
        /// </summary>
        private async Task CheckCanReportWorkDone()
        {
            // The name reads backwards. True here means the HSE prompt must be shown. That happens
            // only when risk and safety are mandatory, the defect is Open, and the server check
            // below is not yet met.
            var riskAndSafetyComplied=DefectRiskAndSafetyMandatory  &&  SelectedItem !=null && SelectedItem.StatusId.Equals(EvraTo.DataServices.Shared.Enumerations.EnumsHelper
                       .GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.Open));

            // The server check runs only when the cheap local conditions already hold, which saves
            // a request for non-Open defects.
            if (riskAndSafetyComplied)
                riskAndSafetyComplied  = !await CheckDefectRiskAndSafetyValidAsync(SelectedItem.DwoId);

            if (riskAndSafetyComplied)
            {
                // Choosing OK opens the HSE link view. Report work done does not resume
                // afterwards, so the user has to start it again.
                var dialogParameters = new DialogParameters()
                {
                    Header = "Alert",
                    Content = "At least one HSE Risk and Safety precaution is required before proceeding with Report work done.",
                    OkButtonContent = "Review HSE/Safety Precaution",
                    Closed = delegate (bool? response)
                    {
                        if (response.HasValue && response.Value == true)
                        {
                            AddHseSafetyPrecautions();
                        }
                    }
                };
                VMService.DialogService.Confirm(dialogParameters);
            }
            else
            {
                // This returns true only when the server confirms the corrective action is valid.
                // When it shows its own dialog, or gets no response, it returns false, so report
                // work done stops here.
                if (await CheckIsNavigateToCorrectiveActionAsync())
                {
                    // The corrective-action check used the current token without replacing it. A
                    // fresh token is made here for the action check.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    var alertMsg = string.Empty;
                    AddIsBusy();
                    try
                    {
                        // The same server check as for reschedule, keyed by the WorkDone status.
                        alertMsg = await VMService.DataService.VesselPMSService.CheckCanExecuteDefectAction(EnumsHelper.GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.WorkDone), SelectedItem.DwoId, SelectedItem.VesselId, token);
                    }
                    catch (OperationCanceledException)
                    {
                        return;
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    // A blank or whitespace message counts as permission to proceed.
                    if (!string.IsNullOrWhiteSpace(alertMsg))
                    {
                        VMService.DialogService.Alert(alertMsg);
                    }
                    else
                    {
                        var isEditMode = false;
                        // A reopened defect opens the report screen in edit mode; an Open or
                        // Rejected defect opens a fresh report.
                        if (SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.StatusId) && SelectedItem.StatusId.Equals(DefectWorkOrderStatus.Reopen.GetKeyValue()))
                        {
                            isEditMode = true;
                        }
                        // The report screen reads these keys. IsOffHireLinked null is sent as
                        // false.
                        var parameter = new Dictionary<string, object>
                        {
                            { "VesselId", SelectedItem.VesselId },
                            { "VesselName", _vesselName },                        
                            { "DefectWorkOrderId", SelectedItem.DwoId },
                            { "IsEditMode", isEditMode },
                            { "IsFromBreakInPassage", SelectedItem.IsOffHireLinked ?? false },
                            { "DefectRiskAndSafetyMandatory", DefectRiskAndSafetyMandatory }
                        };
                        VMService.ModuleNavigationService.DefectManager.NavigateDefectReportWorkOrder(NavigationContext, parameter);
                    }
                }
            }
        }

        private bool CanEdit()
        {
            // Editing is allowed only for Open or Reopen defects with the edit permission key.
            return VMService.ModuleService.GetSecurityKey(null, "02D1AE79-46BC-4417-B4B9-BD2135B1AE45").Permission && SelectedItemCount == 1 &&
                   SelectedItems != null
                   && SelectedItems.FirstOrDefault() != null
                   && !string.IsNullOrWhiteSpace(SelectedItems.FirstOrDefault().StatusId) &&
                   (SelectedItems.FirstOrDefault().StatusId.Equals(EvraTo.DataServices
                        .Shared.Enumerations.EnumsHelper
                        .GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.Open)) ||
                    SelectedItems.FirstOrDefault().StatusId.Equals(EvraTo.DataServices
                        .Shared.Enumerations.EnumsHelper
                        .GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.Reopen)));
        }

        private void Edit()
        {
            // Records the work order so the next reload reselects it after the dialog saves.
            _editedDefectWorkOrderId = SelectedItems.FirstOrDefault().DwoId;
            _isEditButtonClicked = true;
            // The same row whose id was just recorded as the edit marker.
            var defect = SelectedItems.FirstOrDefault();
            var parameter = new AddDefectNavigationViewParameters
            {
                ParentId = _parentId,
                SystemAreaId = SelectedCategoryComponent.CategoryId,
                ComponentId = SelectedCategoryComponent.ComponentId,
                VesselId = _vesselId,
                VesselName = _vesselName,
                DefectWorkOrderId = defect.DwoId,
                DamageFormLabel = _damageFormLabel,
                ParentComponentIdKey = SelectedCategoryComponent.ParentComponentId,
                IsGuaranteeClaim = defect.GuaranteeClaimRequired ?? false,
                IsFromBreakInPassage = defect.IsOffHireLinked ?? false
            };
            // A reopened defect opens read-only with the reopen-edit flag set, so the dialog
            // limits what can change.
            if (defect.StatusId == DefectWorkOrderStatus.Reopen.GetKeyValue())
            {
                parameter.IsViewMode = true;
                parameter.IsEditReopenedDefect = true;
            }
            VMService.ModuleNavigationService.DefectManager.NavigateToAddEditDefectDialog(NavigationContext, parameter);
        }

        private bool CanMoveToLayover()
        {
            // Allowed only when none of the selected defects is already at the Layover site type;
            // a blank site type counts as not at Layover.
            return SelectedItems != null && SelectedItems.Any() && !SelectedItems.Any(x => !string.IsNullOrWhiteSpace(x.SiteTypeId) && x.SiteTypeId.Equals(
                       EnumsHelper.GetKeyValue<DefectSiteType>(DefectSiteType.Layover)));
        }

        private void MoveToLayover()
        {
        }

        private bool CanMoveToDrydock()
        {
            // Same rule as CanMoveToLayover, applied to the Drydock site type.
            return SelectedItems != null && SelectedItems.Any() && !SelectedItems.Any(x => !string.IsNullOrWhiteSpace(x.SiteTypeId) && x.SiteTypeId.Equals(
                       EnumsHelper.GetKeyValue<DefectSiteType>(DefectSiteType.Drydock)));
        }

        private void MoveToDrydock()
        {
        }

        /// <summary>
        /// A guarantee claim can be rejected only when the claim flag is true and the status is
        /// Open or Rejected.
        /// </summary>
        private bool CanRejectGuaranteeClaim()
        {
            return VMService.ModuleService.GetSecurityKey("DefectManager", "6FB56381-07F8-4533-B321-327D1C4B38FD").Permission
                   && SelectedItemCount == 1
                   && SelectedItems != null &&
                   SelectedItems.FirstOrDefault() != null &&
                   SelectedItems.FirstOrDefault().GuaranteeClaimRequired == true && !string.IsNullOrWhiteSpace(SelectedItems.FirstOrDefault().StatusId)
                   && (SelectedItems.FirstOrDefault().StatusId.Equals(
                           EvraTo.DataServices.Shared.Enumerations.EnumsHelper
                           .GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.Open)) ||
                       SelectedItems.FirstOrDefault().StatusId.Equals(
                           EvraTo.DataServices.Shared.Enumerations.EnumsHelper
                           .GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.Rejected)));
        }

        private void RejectGuaranteeClaim()
        {
            // The final argument is false here and true in AcceptGuaranteeClaim; that is the only
            // difference between the two calls.
            VMService.ModuleNavigationService.DefectManager.NavigateGuaranteeClaimApproval(NavigationContext,
                SelectedItems.FirstOrDefault().DwoId, false);
        }

        private bool CanRejectDefectWorkOrder()
        {
            // Rejection needs GuaranteeClaimRequired exactly false and Open status.
            // Guarantee-claim defects go through the claim commands instead.
            return SelectedItemCount == 1 && SelectedItem != null &&
                SelectedItems.FirstOrDefault().GuaranteeClaimRequired == false && !string.IsNullOrWhiteSpace(SelectedItems.FirstOrDefault().StatusId)
                   && SelectedItems.FirstOrDefault().StatusId.Equals(
                           EvraTo.DataServices.Shared.Enumerations.EnumsHelper
                           .GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.Open));
        }

        private void RejectDefectWorkOrder()
        {
            // An Open COC status on a defect that has a COC id blocks rejection, because the class
            // society still has to approve it.
            if(SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.DwcId) && SelectedItem.DalIdCocStatus == EnumsHelper.GetKeyValue<DefectCocStatus>(DefectCocStatus.Open))
            {
                VMService.DialogService.Alert("This defect cannot be rejected as there is a COC awaiting approval from the class society.");
            }
            else
            {
                VMService.ModuleNavigationService.DefectManager
               .NavigateToRejectDefectView(NavigationContext, SelectedItem.DwoId, SelectedItem.PtrId, _vesselId);
            }
        }

        private bool CanAcceptGuaranteeClaim()
        {
            // A claim can be accepted from Open or Cancelled. Rejecting it, by contrast, needs
            // Open or Rejected.
            return VMService.ModuleService.GetSecurityKey("DefectManager", "7BE997BE-1CA2-4305-B7B7-C63012EB9016").Permission
                   && SelectedItemCount == 1
                   && SelectedItems != null && SelectedItems.FirstOrDefault() != null &&
                   !string.IsNullOrWhiteSpace(SelectedItems.FirstOrDefault().StatusId)
                   && (SelectedItems.FirstOrDefault().StatusId.Equals(
                           EvraTo.DataServices.Shared.Enumerations.EnumsHelper
                           .GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.Open)) ||
                       SelectedItems.FirstOrDefault().StatusId.Equals(
                           EvraTo.DataServices.Shared.Enumerations.EnumsHelper
                           .GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.Cancelled))) &&
                   SelectedItems.FirstOrDefault().GuaranteeClaimRequired == true;
        }

        private void AcceptGuaranteeClaim()
        {
            VMService.ModuleNavigationService.DefectManager.NavigateGuaranteeClaimApproval(NavigationContext,
                SelectedItems.FirstOrDefault().DwoId, true);
        }

        /// <summary>
        /// Needs exactly one Open row. No permission key is tested here; only the menu entry's
        /// visibility depends on one.
        /// </summary>
        private bool CanChangeDefectDueDate()
        {
            return SelectedItemCount == 1 && SelectedItems != null
                   && SelectedItems.FirstOrDefault() != null
                   && !string.IsNullOrWhiteSpace(SelectedItems.FirstOrDefault().StatusId) &&
                   SelectedItems.FirstOrDefault().StatusId.Equals(EvraTo.DataServices.Shared
                       .Enumerations.EnumsHelper
                       .GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.Open));
        }

        private void ChangeDueDate()
        {
            // The same Open-COC rule blocks due-date changes.
            if(SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.DwcId) && SelectedItem.DalIdCocStatus == EnumsHelper.GetKeyValue<DefectCocStatus>(DefectCocStatus.Open))
            {
                VMService.DialogService.Alert("This defect due date cannot be changed as there is a COC awaiting approval from the class society.");
            }
            else
            {
                VMService.ModuleNavigationService.DefectManager
                   .NavigateUpdateDefectDueDate(NavigationContext, _vesselId,
                       SelectedItems.FirstOrDefault().DwoId, _parentId, _vesselName);
            }
        }

        private bool CanLocateDefect()
        {
            // Counts rows flagged IsSelected inside SelectedItems, so exactly one must carry the
            // flag, and that row must have a component id.
            return SelectedItems != null &&
                   SelectedItems.Count(defect => defect.IsSelected) == 1 &&
                   !string.IsNullOrWhiteSpace(SelectedItems
                       .FirstOrDefault(defect => defect.IsSelected)
                       .PtrId);
        }

        private void LocateDefect()
        {
            // CanLocateDefect ensures exactly one flagged row with a component id, so the action
            // receives that row.
            LocateDefectAction?.Invoke(SelectedItems.FirstOrDefault(defect => defect.IsSelected));

        }

        private bool CanSearchDefect()
        {
            // Search is enabled only when a defect number is entered or the critical-component
            // filter is on.
            return !string.IsNullOrWhiteSpace(DefectNumber) || IsDefectCreatedOnCriticalComponent;
        }

        private void SearchDefect()
        {
            // Clearing the preselected work order stops the landing-page defect from being
            // reselected in the search results.
            _defectWorkOrderId = null;
            Refresh();
        }

        private void ResetFilter()
        {
            // The clear command does nothing more than call the owner's reset callback, if one is
            // set.
            ResetFilterAction?.Invoke();
        }

        /// <summary>
        /// Returns null, not an empty list, when neither COC filter is set. Open and Approved are
        /// added in that order.
        /// </summary>
        public List<string> GetCocStatusIds()
        {
            // Example: with only IsShowApprovedCoc on, the result is a one-item list holding the
            // Approved key; with neither on, it is null.
            List<string> ids = null;
            if (IsShowOpenCoc || IsShowApprovedCoc)
            {
                ids = new List<String>();
                if (IsShowOpenCoc)
                {
                    ids.Add(EnumsHelper.GetKeyValue<DefectCocStatus>(DefectCocStatus.Open));
                }

                if (IsShowApprovedCoc)
                {
                    ids.Add(EnumsHelper.GetKeyValue<DefectCocStatus>(DefectCocStatus.Approved));
                }
            }
            return ids;
        }

        /// <summary>
        /// Flag status filters use the same DefectCocStatus keys as the COC filters.
        /// </summary>
        public List<string> GetFlagStatusIds()
        {
            // Like the COC list, null when no flag filter is set, so the request carries no flag
            // filter.
            List<string> ids = null;
            if (IsShowOpenFlag || IsShowApprovedFlag)
            {
                ids = new List<String>();
                if (IsShowOpenFlag)
                {
                    ids.Add(EnumsHelper.GetKeyValue<DefectCocStatus>(DefectCocStatus.Open));
                }

                if (IsShowApprovedFlag)
                {
                    ids.Add(EnumsHelper.GetKeyValue<DefectCocStatus>(DefectCocStatus.Approved));
                }
            }
            return ids;
        }

        /// <summary>
        /// Requires an Open defect whose guarantee-claim flag is not true, plus the key that also
        /// decides the menu entry's visibility.
        /// </summary>
        private bool CanNavigateRequireCocApproval()
        {
            return VMService.ModuleService.GetSecurityKey("DefectManager", "6C624EFE-D58D-4233-AF66-030B1E10CC76").Permission &&
                               SelectedItemCount == 1 && SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.VesselId)
                   && !string.IsNullOrWhiteSpace(_vesselName)
                   && !string.IsNullOrWhiteSpace(SelectedItem.DwoId)
                   && !string.IsNullOrWhiteSpace(SelectedItem.StatusId) && SelectedItem.StatusId.Equals(EvraTo.DataServices
                          .Shared.Enumerations.EnumsHelper
                          .GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.Open)) && SelectedItem.GuaranteeClaimRequired != true;
        }

        private void NavigateRequireCocApproval()
        {
            // The task is discarded. Validation then navigation happen asynchronously under the
            // busy counter.
            var _ = ValidateRequireCOCApprovalRequestAsync();
        }

        private async Task ValidateRequireCOCApprovalRequestAsync()
        {
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            var result = false;
            AddIsBusy();
            try
            {
                // SelectedItem is read before the await, so the validated work order is the one
                // selected when the command ran.
                var request = new RequireCOCApprovalRequest
                {
                    DwoId = SelectedItem.DwoId,
                    VesselId = SelectedItem.VesselId
                };
                result =
                      await VMService.DataService.SSDefectManagerAPI.ValidateRequireCOCApprovalRequest(request, cancelToken);

            }
            catch (OperationCanceledException)
            {
                //Operation cancelled mostly due to quick successive operation
            }
            finally
            {
                RemoveIsBusy();
            }

            // The selection is checked again because it may have cleared while validation was
            // awaited.
            if (result && SelectedItem != null)
            {
                // Built from SelectedItem as it is after the await, so the ids come from the row
                // selected at that point.
                var parameter = new DefectManagerStartParameter
                {
                    VesselId = SelectedItem.VesselId,
                    ParentId = _parentId,
                    DwoId = SelectedItem.DwoId
                };
                VMService.ModuleNavigationService.DefectManager.NavigateRequireCOCRequestNavigationView(NavigationContext, parameter);
            }
        }

        private bool CanUpdateVOI()
        {
            // VOI can be updated only for a defect that already has a rating and is not WorkDone,
            // Closed or Cancelled.
            return VMService.ModuleService.GetSecurityKey(null, "D228AA40-ABD5-4CE5-B83D-C54B047072F8").Permission && SelectedItemCount == 1 && SelectedItem != null
                   && !string.IsNullOrWhiteSpace(SelectedItem.VesselId)
                   && !string.IsNullOrWhiteSpace(SelectedItem.VoiRatingId)
                   && !string.IsNullOrWhiteSpace(SelectedItem.DwoId)
                   && !string.IsNullOrWhiteSpace(SelectedItem.StatusId)
                   && !SelectedItem.StatusId.Equals(EvraTo.DataServices
                          .Shared.Enumerations.EnumsHelper
                          .GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.WorkDone))
                   && !SelectedItem.StatusId.Equals(EvraTo.DataServices
                          .Shared.Enumerations.EnumsHelper
                          .GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.Closed))
                   && !SelectedItem.StatusId.Equals(EvraTo.DataServices
                          .Shared.Enumerations.EnumsHelper
                          .GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.Cancelled));
        }

        private void UpdateVOI()
        {
            var _ = UpdateVOIAsync();
        }

        /// <summary>
        /// Loads the full work order, because the VOI dialog takes a DefectWorkOrderViewModel built
        /// from it as its template.
        /// </summary>
        private async Task UpdateVOIAsync()
        {
            DefectWorkOrder defectDetails = null;
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                defectDetails =
                    await VMService.DataService.VesselServiceCoreAPI.GetDefectWorkOrderDetail(SelectedItem.DwoId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled or failed detail load shows nothing. The VOI dialog needs the loaded
            // work order as its template.
            if (defectDetails != null)
            {
                // OnSaveAction may be null when the list was built from landing parameters. The
                // module id is fixed to the DefectManager VOI source.
                CommonViewNavigationParameter param = new CommonViewNavigationParameter
                {
                    VesselId = _vesselId,
                    SourcePrimaryKeyId = SelectedItem.DwoId,
                    ModuleId = EnumsHelper.GetKeyValue<VOISource>(VOISource.DefectManager),
                    OnSaveAction = _onVOIUpdate,
                    TemplateViewModel = new DefectWorkOrderViewModel(defectDetails, NavigationContext),
                    IsEditMode = true
                };
                VMService.ModuleNavigationService.Common.NavigateVesselOperationalIndexDialogView(NavigationContext, param);
            }
        }

        private bool CanReopenDefect()
        {
            // Reopening is allowed only from WorkDone.
            return VMService.ModuleService.GetSecurityKey("DefectManager", "1A51BE14-ED2E-42C7-9B68-9F5373517B63").Permission && SelectedItemCount == 1
                && SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.VesselId)
                && !string.IsNullOrWhiteSpace(SelectedItem.DwoId)
                && !string.IsNullOrWhiteSpace(SelectedItem.StatusId)
                && SelectedItem.StatusId.Equals(DefectWorkOrderStatus.WorkDone.GetKeyValue());
        }

        private void ReopenDefect()
        {
            // Records the reopened work order so the next reload reselects it.
            _editedDefectWorkOrderId = SelectedItems.FirstOrDefault().DwoId;
            _isEditButtonClicked = true;
            var defect = SelectedItems.FirstOrDefault();
            // Opens the dialog read-only with IsFromReopenDefect set.
            var parameter = new AddDefectNavigationViewParameters
            {
                ParentId = _parentId,
                SystemAreaId = SelectedCategoryComponent.CategoryId,
                ComponentId = SelectedCategoryComponent.ComponentId,
                VesselId = _vesselId,
                VesselName = _vesselName,
                DefectWorkOrderId = defect.DwoId,
                DamageFormLabel = _damageFormLabel,
                ParentComponentIdKey = SelectedCategoryComponent.ParentComponentId,
                IsGuaranteeClaim = defect.GuaranteeClaimRequired ?? false,
                IsFromBreakInPassage = defect.IsOffHireLinked ?? false,
                IsViewMode = true,
                IsFromReopenDefect = true
            };

            VMService.ModuleNavigationService.DefectManager.NavigateToAddEditDefectDialog(NavigationContext, parameter);

        }

        /// <summary>
        /// Registered under _parentId, so only messages sent with that token reach it. A false
        /// payload is ignored.
        /// </summary>
        private void RefreshOnDefectReopen(bool obj)
        {
            if (obj)
            {
                this.Refresh();
            }
        }

        /// <summary>
        /// Given to every row as RefreshListOnChanged and to the HSE link view as its SaveAction.
        /// Each call reloads the whole list.
        /// </summary>
        private void RefreshListing()
        {
            this.Refresh();
        }

        /// <summary>
        /// Does nothing when the row or SelectedCategoryComponent is null, the edit key is missing
        /// or the status is blank. Open and Reopen rows open editable on the corrective-action tab;
        /// any other status opens read-only, so a Closed row gives IsViewMode true.
        /// </summary>
        public void NavigateToCorrectiveAction(DefectWorkBasketResponseViewModel defectSelectedItem)
        {
            if (defectSelectedItem != null && SelectedCategoryComponent != null)
            {
                // The edit permission key is checked here because this path is reached both from a
                // command with no CanExecute and from the report-work-done flow.
                if (VMService.ModuleService.GetSecurityKey(null, "02D1AE79-46BC-4417-B4B9-BD2135B1AE45").Permission && !string.IsNullOrWhiteSpace(defectSelectedItem.StatusId))
                {
                    _editedDefectWorkOrderId = defectSelectedItem.DwoId;
                    _isEditButtonClicked = true;

                    var parameter = new AddDefectNavigationViewParameters
                    {
                        ParentId = _parentId,
                        SystemAreaId = SelectedCategoryComponent.CategoryId,
                        ComponentId = SelectedCategoryComponent.ComponentId,
                        VesselId = _vesselId,
                        VesselName = _vesselName,
                        DefectWorkOrderId = defectSelectedItem.DwoId,
                        DamageFormLabel = _damageFormLabel,
                        ParentComponentIdKey = SelectedCategoryComponent.ParentComponentId,
                        IsGuaranteeClaim = defectSelectedItem.GuaranteeClaimRequired ?? false,
                        IsSelectedCorrectiveActionTab = true,
                        IsViewMode = !defectSelectedItem.StatusId.Equals(DefectWorkOrderStatus.Open.GetKeyValue()) && !defectSelectedItem.StatusId.Equals(DefectWorkOrderStatus.Reopen.GetKeyValue()),
                        IsFromBreakInPassage = defectSelectedItem.IsOffHireLinked ?? false
                    };
                    VMService.ModuleNavigationService.DefectManager.NavigateToAddEditDefectDialog(NavigationContext, parameter);
                }
            }
        }

        /// <summary>
        /// Returns false on cancellation, because the response then stays null. Example: a
        /// description of "0 - None" parses to 0 and fails, while "2 - Medium" with one safety
        /// precaution passes.
        /// </summary>
        private async Task<bool> CheckDefectRiskAndSafetyValidAsync(string dwoId)
        {
            var isValid = false;
            MaxRiskAndSafetyHeaderResponse response = null;
            var request = new MaxRiskAndSafetyHeaderRequest
            {
                SourceId = dwoId,
                RiskAssessmentSourceTypeId = EnumsHelper.GetKeyValue<RiskAssessmentSource>(RiskAssessmentSource.Defect),
                SafetyPrecautionsSourceTypeId = EnumsHelper.GetKeyValue<SafetyPrecautionSource>(SafetyPrecautionSource.Defect),
                VesselId = _vesselId
            };

            AddIsBusy();
            try
            {
                // Uses the current shared token without replacing it, so releasing that token
                // elsewhere cancels this check.
                response = await VMService.DataService.VesselServiceCoreAPI.GetMaxRiskAndSafetyForHeader(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // The first character of MaxRiskFactorDesc is read as the risk level, so "3 - High"
            // gives 3. The check passes only when that level is above 0 and at least one safety
            // precaution exists. A null or empty description, or one starting with a non-digit,
            // fails the check.
            int riskFactor;
            if(response!=null && !string.IsNullOrEmpty(response.MaxRiskFactorDesc) && int.TryParse(response.MaxRiskFactorDesc.Substring(0,1), out riskFactor) && riskFactor>0 && response.SafetyPrecautionsCount > 0)
            {
                isValid = true;
            }

            return isValid;
        }

        private async Task<bool> CheckIsNavigateToCorrectiveActionAsync()
        {
            // Requires a selected row with a work order id and a list vessel id. Otherwise no
            // request is made and the method returns false.
            if (SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.DwoId) && !string.IsNullOrWhiteSpace(_vesselId))
            {
                AddIsBusy();
                ValidateDefectCorrectiveActionResponse _validateCorrectiveActionRWT = null;
                try
                {
                    // Like the risk check, this runs under the current shared token rather than a
                    // newly created one.
                    _validateCorrectiveActionRWT = await VMService.DataService.SSDefectManagerAPI.ValidateDefectCorrectiveAction(
                        new ValidateDefectCorrectiveActionRequest { DwoId = SelectedItem.DwoId, VesselId = _vesselId }, 
                        GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                if (_validateCorrectiveActionRWT != null)
                {
                    // An invalid result that comes with an alert text shows a confirm dialog that
                    // can take the user to the corrective action tab. The method then falls
                    // through to return false.
                    if (!_validateCorrectiveActionRWT.IsValid && !string.IsNullOrWhiteSpace(_validateCorrectiveActionRWT.Alert))
                    {
                        var dialogParameters = new DialogParameters()
                        {
                            Header = "Alert",
                            Content = _validateCorrectiveActionRWT.Alert,
                            OkButtonContent = _validateCorrectiveActionRWT.ButtonContent,
                            Closed = delegate (bool? response)
                            {
                                if (response.HasValue && response.Value == true)
                                {
                                    // SelectedItem is read when the dialog closes, so a selection
                                    // changed while the dialog was open decides which row is
                                    // opened.
                                    NavigateToCorrectiveAction(SelectedItem);
                                }
                            }
                        };
                        VMService.DialogService.Confirm(dialogParameters);
                    }
                    else
                    {
                        // Reached when the result is valid, or invalid with no alert text; in the
                        // second case the flow stops with no message.
                        return _validateCorrectiveActionRWT.IsValid;
                    }
                }
            }

            // Also covers a missing selection, a missing vessel, and a cancelled request.
            return false;
        }

        private bool CanUpdateCausationAction()
        {
            // Causation updates apply only to Closed defects and use their own permission key.
            return VMService.ModuleService.GetSecurityKey(null, "0130143F-7853-44B6-9DD8-DD523A404530").Permission && SelectedItemCount == 1
                && SelectedItems != null && SelectedItems.FirstOrDefault() != null
                && !string.IsNullOrWhiteSpace(SelectedItems.FirstOrDefault().StatusId)
                && SelectedItems.FirstOrDefault().StatusId.Equals(DefectWorkOrderStatus.Closed.GetKeyValue());
        }

        /// <summary>
        /// Records the marker and opens the dialog read-only with IsFromUpdateCausationAction,
        /// which marks the causation-update entry.
        /// </summary>
        private void UpdateCausationAction()
        {
            _editedDefectWorkOrderId = SelectedItems.FirstOrDefault().DwoId;
            _isEditButtonClicked = true;
            var defect = SelectedItems.FirstOrDefault();
            var parameter = new AddDefectNavigationViewParameters
            {
                ParentId = _parentId,
                SystemAreaId = SelectedCategoryComponent.CategoryId,
                ComponentId = SelectedCategoryComponent.ComponentId,
                VesselId = _vesselId,
                VesselName = _vesselName,
                DefectWorkOrderId = defect.DwoId,
                DamageFormLabel = _damageFormLabel,
                ParentComponentIdKey = SelectedCategoryComponent.ParentComponentId,
                IsGuaranteeClaim = defect.GuaranteeClaimRequired ?? false,
                IsFromBreakInPassage = defect.IsOffHireLinked ?? false,
                IsViewMode = true,
                IsFromUpdateCausationAction=true
            };

            VMService.ModuleNavigationService.DefectManager.NavigateToAddEditDefectDialog(NavigationContext, parameter);

        }
        /// <summary>
        /// Wired into every row by GetItems, so it forwards row selection changes to the owner's
        /// callback.
        /// </summary>
        private void RaiseOnSelectionChanged()
        {
            OnSelectionChanged?.Invoke();
        }

        private bool CanAddHseSafetyPrecautions()
        {
            // Counts SelectedItems directly, unlike most checks that use SelectedItemCount.
            return SelectedItems != null && SelectedItems.Count == 1 && SelectedItems.FirstOrDefault() != null
                && !string.IsNullOrWhiteSpace(SelectedItems.FirstOrDefault().StatusId) && SelectedItems.FirstOrDefault().StatusId == DefectWorkOrderStatus.Open.GetKeyValue()
                && VMService.ModuleService.GetSecurityKey(null, "02D1AE79-46BC-4417-B4B9-BD2135B1AE45").Permission;
        }

        /// <summary>
        /// Passes the row's PtrId as ComponentId and PgrId as SystemAreaId. SaveAction reloads the
        /// list when the HSE view saves.
        /// </summary>
        private void AddHseSafetyPrecautions()
        {
            var item = SelectedItems.FirstOrDefault();
            var navigationContext = new PMSNavigationParameter()
            {
                VesselId = item.VesselId,
                ComponentId = item.PtrId,
                SystemAreaId = item.PgrId,
                SourceId = item.DwoId,
                SourceTypeId = EnumsHelper.GetKeyValue<RiskAssessmentSource>(RiskAssessmentSource.Defect),
                ParentId = ID,
                SaveAction = RefreshListing,
                SafetyPrecautionSourceTypeId = EnumsHelper.GetKeyValue<SafetyPrecautionSource>(SafetyPrecautionSource.Defect)
            };

            VMService.ModuleNavigationService.Common.NavigateToLinkHSEAssessment(NavigationContext, navigationContext);
        }
        /// <summary>
        /// Unregistering must use the same tokens and handlers as the constructor, or the messenger
        /// keeps delivering to this instance after cleanup.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, "RefreshPendingReviewToken", OnPortCallsAdded);
            Messenger.Default.Unregister<bool>(this, "OnPortCallsAdded", OnPortCallsAdded);
            Messenger.Default.Unregister<bool>(this, _parentId, RefreshOnDefectReopen);
            // Setting a command field to null does not stop its property from building a new
            // command if the property is read after cleanup.
            if (_moveToTaskListCommand != null)
                _moveToTaskListCommand = null;
            // Only the list's own category view model is cleaned. Each row holds a separate one
            // built in GetItems.
            if (SelectedCategoryComponent != null)
            {
                SelectedCategoryComponent.Cleanup();
                SelectedCategoryComponent = null;
            }

            if (_acceptGuaranteeClaimCommand != null)
                _acceptGuaranteeClaimCommand = null;
            if (_rejectGuaranteeClaimCommand != null)
                _rejectGuaranteeClaimCommand = null;
            if (_editCommand != null)
                _editCommand = null;
            if (_viewDefectDetailCommand != null)
                _viewDefectDetailCommand = null;
            if (RaiseSelectedItemsChanged != null)
                RaiseSelectedItemsChanged = null;
            if (_reportWorkDoneCommand != null)
                _reportWorkDoneCommand = null;
            if (_closeWorkDoneCommand != null)
                _closeWorkDoneCommand = null;
            if (_rescheduleWorkOrderCommand != null)
                _rescheduleWorkOrderCommand = null;
            if (_approveRescheduleWorkOrderCommand != null)
                _approveRescheduleWorkOrderCommand = null;
            if (_moveToLayoverCommand != null)
                _moveToLayoverCommand = null;
            if (_moveToDrydockCommand != null)
                _moveToDrydockCommand = null;
            if (_locateDefectCommand != null)
                _locateDefectCommand = null;
            if (_requireCocApprovalCommand != null)
                _requireCocApprovalCommand = null;
            if (_updateCausationActionCommand != null)
                _updateCausationActionCommand = null;
            if (_addHseSafetyPrecautionsCommand != null)
                _addHseSafetyPrecautionsCommand = null;

            // The lists are cleared before being released, which also empties any list shared by
            // reference, such as a status list taken from the landing parameters.
            if (ContextMenu != null)
            {
                ContextMenu?.Clear();
                ContextMenu = null;
            }
            if (Priority != null)
            {
                Priority?.Clear();
                Priority = null;
            }
            if (Status != null)
            {
                Status?.Clear();
                Status = null;
            }
            if (Type != null)
            {
                Type?.Clear();
                Type = null;
            }
            if (DefectSystemAreaIds != null)
            {
                DefectSystemAreaIds?.Clear();
                DefectSystemAreaIds = null;
            }
            if (_viewDefectHistoryCommand != null)
                _viewDefectHistoryCommand = null;
            if (_changeDefectDueDateCommand != null)
                _changeDefectDueDateCommand = null;
            if (LocateDefectAction != null)
            {
                LocateDefectAction = null;
            }
            // Cleared through the field, so no PropertyChanged is raised for VoiRatings.
            if (_voiRatings != null)
            {
                _voiRatings.Clear();
                _voiRatings = null;
            }

            if (_navigateToCorrectiveActionCommand != null)
            {
                _navigateToCorrectiveActionCommand = null;
            }
            // Unlike the checks above, these are set to null without a test; the result is the
            // same.
            OnSelectionChanged = null;
            _rejectDefectWorkOrderCommand = null;
            _searchCommand = null;
            _clearCommand = null;
            _updateVOICommand = null;
            _onVOIUpdate = null;
            _ReopenDefectCommand = null;
            // Runs last so base-class teardown happens after this class has released its own
            // references.
            base.Cleanup();
        }
    }
}
