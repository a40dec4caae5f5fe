/*
 * Lists the findings of one inspection, lets the user filter them, and gates and launches the
 * actions that can be taken on each finding. A refresh loads the findings from the inspection
 * manager service and sorts them by Order. It then reapplies the stored filter and reselects any
 * finding requested through RefreshCollection, ExecuteDelete or ReopenFindingAsync. Commands check
 * the selection, the inspection's deleted and closed state, per-action permission keys, the
 * report's editing side and the vessel's management status. Most of them open the add/edit
 * findings dialog with flags from GetEditViewFindingParameters. Linking fetches the finding's
 * existing links before opening a link dialog, while Add Defect waits for a Messenger reply keyed
 * to this instance's ID.
 */
using Microsoft.Practices.ObjectBuilder2;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using EvraTo.Framework.Common.Module.ViewModel.InspectionManager;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Inspections;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Inspections;
using LinkedOrderRequisitionDetail = EvraTo.Framework.Common.Model.Marine.PMSOrders.LinkedOrderRequisitionDetail;
using VesModuleAssociationDetail = EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail;
using EvraTo.Framework.Inspection.ViewModel.Start.Findings;

namespace EvraTo.Framework.Inspection.ViewModel.Data
{
    public partial class FindingsCollectionViewModel : BaseEntityCollection<FindingListForInspectionResponseViewModel>
    {
        #region Private Variables...

        /// <summary>
        /// Inspection whose findings are listed; supplies the ids for every request and the deleted
        /// and closed state read by the guards. Cleanup cleans it up and sets it to null.
        /// </summary>
        private VesselInspectionItemViewModel _inspection;
        /// <summary>
        /// Defects already linked to the selected finding. GetDefectList fills it just before Link
        /// Defect, and LinkDefectAsync and GetDialogParameters read it.
        /// </summary>
        private List<LinkedDefectWorkOrderDetail> _defectList;
        /// <summary>
        /// Orders already linked to the selected finding. GetRequisitionList fills it just before
        /// the requisition dialog opens, and GetDialogParameters turns it into the
        /// LinkedRequisition id list.
        /// </summary>
        private List<LinkedOrderRequisitionDetail> _requisitionList;
        /// <summary>
        /// Set once in the constructor. When false it disables add, edit, unlink, delete, manage
        /// actions, reopen, add defect and close; view, view links, link defect and link
        /// requisition ignore it.
        /// </summary>
        private bool _isVesselInManagement = false;
        /// <summary>
        /// Form label passed to the add-defect dialog. The constructor fixes it from the global
        /// DefectFormName setting, or from the literal fallback when that setting is blank.
        /// </summary>
        private string _damageFormLabel;
        /// <summary>
        /// Id of the row to reselect after the next reload. RefreshCollection, ExecuteDelete and
        /// ReopenFindingAsync set it, and SetSelectedItem clears it once a reload finishes.
        /// </summary>
        private string _selectedfindingId;
        /// <summary>
        /// Last filter stored by RefreshCollection and reapplied after every reload. Its default
        /// has key 0, so before any RefreshCollection call every row stays visible.
        /// </summary>
        private KeyValuePair<int, string> _selectedFilter;
        /// <summary>
        /// Parent id given by the creator. It goes to the link dialogs and to the add-defect
        /// dialog, whereas the system area tree dialog gets this instance's own ID so the reply
        /// comes back here.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// One-shot request to open Manage Actions for the reselected finding; SetSelectedItem
        /// resets it after use.
        /// </summary>
        private bool _isManageActionsSelected;
        /// <summary>
        /// Result of SetButtonsAccessibility. CanAdd, CanEdit, CanDelete, CanNavigateManageActions,
        /// CanReopenFinding, CanAddDefect and CanCloseFinding all require it to be true.
        /// </summary>
        private bool _areButtonsAccessible;
        /// <summary>
        /// True only when the report status is Completed. It blocks CanAdd and nothing else, so a
        /// completed report still allows edit, delete and close.
        /// </summary>
        private bool _isReportCompleted;
        /// <summary>
        /// Text for the report alert; null when the summary imposes no edit restriction.
        /// </summary>
        private string _alertMessage;
        /// <summary>
        /// Written as a side effect each time CanDelete is evaluated, so the delete button's
        /// visibility is refreshed whenever commands are re-queried.
        /// </summary>
        private bool _isdeleteVisible;
        /// <summary>
        /// Holds the last computed count; the FindingsCount getter overwrites it on every read.
        /// </summary>
        private int _findingsCount;
        /// <summary>
        /// Five items built in InitialiseLinkMenuItem. Cleanup cleans each item up and then drops
        /// the list.
        /// </summary>
        private List<MenuItem> _linkMenu;
        /// <summary>
        /// Command fields are created lazily by their property getters and set back to null in
        /// Cleanup.
        /// </summary>
        private RelayCommand _viewFindingCommand;
        private RelayCommand _navigateManageActionsCommand;
        private RelayCommand<FindingListForInspectionResponseViewModel> _manageActionsCommand;
        private RelayCommand _reopenFindingCommand;
        private RelayCommand<FindingListForInspectionResponseViewModel> _openAttachmentCommand;
        private RelayCommand _addDefectCommand;
        private RelayCommand _linkDefectCommand;
        private RelayCommand _linkRequisitionCommand;
        private RelayCommand _unlinkCommand;
        private RelayCommand _viewLinksCommand;
        private RelayCommand _closeFindingCommand;
        private RelayCommand<FindingListForInspectionResponseViewModel> _openLinksCommand;
        #endregion

        #region Public Properties...

        /// <summary>
        /// MvvmLight's Set raises PropertyChanged only when the value actually changes.
        /// </summary>
        public bool AreButtonsAccessible
        {
            get
            {
                return _areButtonsAccessible;
            }
            set
            {
                Set(() => AreButtonsAccessible, ref _areButtonsAccessible, value);
            }
        }

        /// <summary>
        /// Set by SetButtonsAccessibility and reset to null at the start of each call.
        /// </summary>
        public string AlertMessage
        {
            get
            {
                return _alertMessage;
            }
            set
            {
                Set(() => AlertMessage, ref _alertMessage, value);
            }
        }

        /// <summary>
        /// Bound to the delete button's visibility and updated from CanDelete, not set from
        /// anywhere else.
        /// </summary>
        public bool IsDeleteVisible
        {
            get
            {
                return _isdeleteVisible;
            }
            set
            {
                Set(() => IsDeleteVisible, ref _isdeleteVisible, value);
            }
        }

        /// <summary>
        /// Read-only. Views learn of new values only when SetSelectedItem or
        /// ToggleVisibilityBasedOnFilter raises the change.
        /// </summary>
        public int FindingsCount
        {
            get
            {
                // Counts only rows left visible by the current filter; the backing field is
                // overwritten on every read, so raise FindingsCount after changing IsHidden.
                return _findingsCount = Items == null ? 0 : Items.Count(x => !x.IsHidden);
            }
        }

        /// <summary>
        /// Holds the link drop-down's items. Each item enables itself through its own command's
        /// CanExecute.
        /// </summary>
        public List<MenuItem> LinkMenu
        {
            get
            {
                return _linkMenu;
            }
            set
            {
                Set(() => LinkMenu, ref _linkMenu, value);
            }
        }

        /// <summary>
        /// Enabled whenever a row is selected, whatever the inspection or report state, because the
        /// dialog it opens is read-only.
        /// </summary>
        public RelayCommand ViewFindingCommand
        {
            get
            {
                return _viewFindingCommand ?? (_viewFindingCommand = new RelayCommand(ViewFinding, CanViewFinding));
            }
        }

        /// <summary>
        /// Works on SelectedItem; ManageActionsCommand below is the row-parameter variant.
        /// </summary>
        public RelayCommand NavigateManageActionsCommand
        {
            get
            {
                return _navigateManageActionsCommand ?? (_navigateManageActionsCommand = new RelayCommand(NavigateManageActions, CanNavigateManageActions));
            }
        }

        /// <summary>
        /// Has no CanExecute, so it is always enabled. ManageActions itself picks read-only mode
        /// for cleared findings or closed inspections and ignores a null row.
        /// </summary>
        public RelayCommand<FindingListForInspectionResponseViewModel> ManageActionsCommand
        {
            get
            {
                return _manageActionsCommand ?? (_manageActionsCommand = new RelayCommand<FindingListForInspectionResponseViewModel>(ManageActions));
            }
        }

        /// <summary>
        /// Wired to CanReopenFinding, so only a selected, cleared finding can be reopened.
        /// </summary>
        public RelayCommand ReopenFindingCommand
        {
            get
            {
                return _reopenFindingCommand ?? (_reopenFindingCommand = new RelayCommand(ReopenFinding, CanReopenFinding));
            }
        }

        /// <summary>
        /// Has no CanExecute; a null row is ignored inside OpenAttachment.
        /// </summary>
        public RelayCommand<FindingListForInspectionResponseViewModel> OpenAttachmentCommand
        {
            get
            {
                return _openAttachmentCommand ?? (_openAttachmentCommand = new RelayCommand<FindingListForInspectionResponseViewModel>(OpenAttachment));
            }
        }

        /// <summary>
        /// First entry of LinkMenu; it opens the system area tree rather than the defect dialog
        /// directly.
        /// </summary>
        public RelayCommand AddDefectCommand
        {
            get
            {
                return _addDefectCommand ?? (_addDefectCommand = new RelayCommand(AddDefect, CanAddDefect));
            }
        }

        /// <summary>
        /// Link menu entry; the single-defect rule is checked only after the command runs.
        /// </summary>
        public RelayCommand LinkDefectCommand
        {
            get
            {
                return _linkDefectCommand ?? (_linkDefectCommand = new RelayCommand(LinkDefect, CanLinkDefect));
            }
        }

        /// <summary>
        /// Link menu entry with its own permission key.
        /// </summary>
        public RelayCommand LinkRequisitionCommand
        {
            get
            {
                return _linkRequisitionCommand ?? (_linkRequisitionCommand = new RelayCommand(LinkRequisition, CanLinkRequisition));
            }
        }

        /// <summary>
        /// Enabled by the same rules as edit, through CanUnlink.
        /// </summary>
        public RelayCommand UnlinkCommand
        {
            get
            {
                return _unlinkCommand ?? (_unlinkCommand = new RelayCommand(Unlink, CanUnlink));
            }
        }

        /// <summary>
        /// Enabled on selection alone; opens the links tab read-only.
        /// </summary>
        public RelayCommand ViewLinksCommand
        {
            get
            {
                return _viewLinksCommand ?? (_viewLinksCommand = new RelayCommand(ViewLinks, CanViewLinks));
            }
        }

        /// <summary>
        /// CloseFinding may divert to the corrective actions tab instead of closing.
        /// </summary>
        public RelayCommand CloseFindingCommand
        {
            get
            {
                return _closeFindingCommand ?? (_closeFindingCommand = new RelayCommand(CloseFinding, CanCloseFinding));
            }
        }

        /// <summary>
        /// Row-parameter command with no CanExecute; it selects the row before opening its links
        /// read-only.
        /// </summary>
        public RelayCommand<FindingListForInspectionResponseViewModel> OpenLinksCommand
        {
            get
            {
                return _openLinksCommand ?? (_openLinksCommand = new RelayCommand<FindingListForInspectionResponseViewModel>(OpenLinks));
            }
        }
        #endregion

        #region Public Methods...

        /// <summary>
        /// The summary DTO is used only to compute button accessibility and is not kept. The order
        /// matters: the reply handler is registered first, then SetButtonsAccessibility raises
        /// command changes (its getters build the commands), then the menu reuses those same
        /// command instances.
        /// </summary>
        public FindingsCollectionViewModel(INavigationContext context, VesselInspectionItemViewModel inspection, EvraTo.Contracts.DtoClasses.Inspection _inspectionSummary, bool isVesselInManagement, string parentId)
            : base(context)
        {
            _inspection = inspection;
            _isVesselInManagement = isVesselInManagement;
            _parentId = parentId;
            // The token is this instance's ID, so only the tree dialog opened by AddDefect (which
            // passes ParentId = ID) answers here; other collections on screen ignore its reply.
            Messenger.Default.Register<Dictionary<string, object>>(this, ID, NavigateAddDefect);
            SetButtonsAccessibility(_inspectionSummary);
            InitialiseLinkMenuItem();
            // Example: with no module service, no global settings or a blank DefectFormName, the
            // literal fallback label is used.
            _damageFormLabel = VMService.ModuleService != null && VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.DefectFormName) ? VMService.ModuleService.GlobalSettings.DefectFormName : "TEC01";
        }
        #endregion

        #region Base...

        /// <summary>
        /// Base refresh hook. The busy flag that GetFindingListForInspection removes in its finally
        /// is left to the base to add.
        /// </summary>
        protected override async Task Refresh(System.Threading.CancellationToken token)
        {
            await GetFindingListForInspection(token);
        }

        /// <summary>
        /// Each getter builds its command if needed, so every listed command is re-queried.
        /// ManageActionsCommand and OpenLinksCommand are not listed, and they have no CanExecute to
        /// re-query.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (NavigateManageActionsCommand != null)
            {
                NavigateManageActionsCommand.RaiseCanExecuteChanged();
            }
            if (ViewFindingCommand != null)
            {
                ViewFindingCommand.RaiseCanExecuteChanged();
            }
            if (ReopenFindingCommand != null)
            {
                ReopenFindingCommand.RaiseCanExecuteChanged();
            }
            if (OpenAttachmentCommand != null)
            {
                OpenAttachmentCommand.RaiseCanExecuteChanged();
            }
            if (AddDefectCommand != null)
            {
                AddDefectCommand.RaiseCanExecuteChanged();
            }
            if (LinkDefectCommand != null)
            {
                LinkDefectCommand.RaiseCanExecuteChanged();
            }
            if (LinkRequisitionCommand != null)
            {
                LinkRequisitionCommand.RaiseCanExecuteChanged();
            }
            if (UnlinkCommand != null)
            {
                UnlinkCommand.RaiseCanExecuteChanged();
            }
            if (ViewLinksCommand != null)
            {
                ViewLinksCommand.RaiseCanExecuteChanged();
            }
            if (CloseFindingCommand != null)
            {
                CloseFindingCommand.RaiseCanExecuteChanged();
            }
            // Base call last, so the base's own commands are re-queried after these.
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Needs no selection. The same permission-style check appears in every guard:
        /// GetSecurityKey with the module name and a key, using its Permission flag.
        /// </summary>
        protected override bool CanAdd()
        {
            // A closed or deleted inspection blocks adding, as does a vessel not in management.
            return _inspection != null && !_inspection.IsDeleted && !_inspection.Entity.DateClosed.HasValue && VMService.ModuleService.GetSecurityKey("Inspection", "211CB626-8D18-4702-8E2F-0A5986392398").Permission && AreButtonsAccessible && !_isReportCompleted && _isVesselInManagement;
        }

        /// <summary>
        /// Guards the null inspection or entity because GetEditViewFindingParameters dereferences
        /// _inspection directly.
        /// </summary>
        protected override void ExecuteAdd()
        {
            if (_inspection == null || _inspection.Entity == null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to open Dialog window, parameters missing.");
                return;
            }
            // Opens the dialog for a new finding; GetAddFindingParameters clears DefId so the
            // selection is not carried over.
            VMService.ModuleNavigationService.Inspection.NavigateToAddEditFindingsDialogView(NavigationContext, GetAddFindingParameters());
        }

        protected override bool CanEdit()
        {
            // Cleared findings are read-only; edit also needs report access and management status.
            return SelectedItem != null && !SelectedItem.DateCleared.HasValue && !_inspection.IsDeleted && !_inspection.Entity.DateClosed.HasValue && VMService.ModuleService.GetSecurityKey("Inspection", "59E86A3F-BA46-409F-8500-6D8608AA427C").Permission && AreButtonsAccessible && _isVesselInManagement;
        }

        /// <summary>
        /// The item argument is not read; a null defId makes GetEditViewFindingParameters use
        /// SelectedItem instead.
        /// </summary>
        protected override void ExecuteEdit(FindingListForInspectionResponseViewModel item)
        {
            if (_inspection == null || _inspection.Entity == null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to open Dialog window, parameters missing.");
                return;
            }
            // Flags: editable, default tab, no forced finding id, not on links, no close option.
            VMService.ModuleNavigationService.Inspection.NavigateToAddEditFindingsDialogView(NavigationContext, GetEditViewFindingParameters(false, false, null, false, false));
        }

        protected override bool CanDelete()
        {
            // IsDeleteVisible ignores whether the finding is cleared, so the button stays visible
            // for a cleared finding but is disabled by the return below.
            IsDeleteVisible = SelectedItem != null && SelectedItem.Entity != null && _inspection != null && !_inspection.IsDeleted
                && VMService.ModuleService.GetSecurityKey("Inspection", "FC792529-9310-43B2-80CE-8E79E36E37DA").Permission
                && !string.IsNullOrEmpty(SelectedItem.Entity.DefId) && !_inspection.Entity.DateClosed.HasValue && AreButtonsAccessible && _isVesselInManagement;

            // Example: an open finding on an open inspection with permission, report access and
            // management gives true; the same finding once cleared gives false while
            // IsDeleteVisible stays true.
            return IsDeleteVisible && !SelectedItem.DateCleared.HasValue;
        }

        /// <summary>
        /// The delete runs as a chain: confirm, then ValidateCanDeleteFindingAsync, then
        /// DeleteFindingDetail, then Refresh and the inspection listing message.
        /// </summary>
        protected override Task ExecuteDelete(FindingListForInspectionResponseViewModel item)
        {
            // Kept so SetSelectedItem can reselect this row after the refresh; if the finding was
            // deleted, no row matches and selection stays empty.
            _selectedfindingId = item.DefId;
            // The callback receives a nullable bool; only an explicit true goes on, while false or
            // a dismissed dialog (null) does nothing.
            VMService.DialogService.Confirm("Are you sure you want to delete the selected finding?", result =>
            {
                if (result.HasValue && result.Value)
                {
                    // Fire-and-forget: the confirm callback cannot await, and the delete runs only
                    // if the server validation passes.
                    var task = ValidateCanDeleteFindingAsync(item.DefId);
                }
            });
            // Returns at once; deletion completes later inside the confirmation callback.
            return Task.CompletedTask;
        }
        #endregion

        #region Methods...
        /// <summary>
        /// Does nothing when there is no inspection or its InspectionId is blank, so the current
        /// rows stay as they are.
        /// </summary>
        private async Task GetFindingListForInspection(System.Threading.CancellationToken token)
        {
            List<FindingListForInspectionResponse> result = null;
            if (_inspection != null && !string.IsNullOrWhiteSpace(_inspection.InspectionId))
            {

                // The list is scoped by both the inspection and its vessel.
                var request = new FindingListForInspectionRequest
                {

                    InspectionId = _inspection.InspectionId,
                    VesselId = _inspection.VesselId
                };
                try
                {

                    // Only cancellation is caught; any other exception passes through the finally
                    // and up to the refresh caller.
                    result = await VMService.DataService.InspectionManagerAPI.GetFindingListForInspection(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // RemoveIsBusy runs here even though this method never calls AddIsBusy; the
                    // matching add is expected from the base refresh.
                    RemoveIsBusy();
                }
                // A cancelled call leaves result null, so the list is left untouched.
                if (result != null)
                {
                    // Order by server-supplied Order; ties keep response order since OrderBy is
                    // stable.
                    var findings = result.Select(x => new FindingListForInspectionResponseViewModel(x, NavigationContext, true, _inspection.IsRootAndDirectClauseMandatory)).OrderBy(x => x.Order);
                    // findings is a deferred LINQ query, so the view models are created and sorted
                    // when AddRange enumerates it.
                    if (findings != null)
                    {
                        AddRange(findings);
                        // The stored filter is reapplied after each reload, otherwise new rows
                        // would all show as visible.
                        ToggleVisibilityBasedOnFilter(_selectedFilter);
                        // Must follow the filter, because the filter clears SelectedItem and only
                        // visible rows are reselected.
                        SetSelectedItem();
                    }
                }
            }
        }
        /// <summary>
        /// Called only from the constructor. Example: status not Completed, VstReportEditableBy "O"
        /// and the vessel view active gives buttons off, with the alert naming the office; the same
        /// summary in the office view turns the buttons on and keeps the same alert text.
        /// </summary>
        private void SetButtonsAccessibility(EvraTo.Contracts.DtoClasses.Inspection inspection)
        {
            // Reset first so a summary that fails every check leaves buttons off and no stale
            // alert shows.
            AreButtonsAccessible = false;
            _isReportCompleted = false;
            AlertMessage = null;
            // Both a template id and a report status are needed before the report can restrict
            // anything.
            if (inspection != null && !string.IsNullOrWhiteSpace(inspection.TplId) && !string.IsNullOrWhiteSpace(inspection.IalIdReportStatus))
            {
                // A completed report keeps buttons on but warns that no new findings can be added.
                if (inspection.IalIdReportStatus == EnumsHelper.GetKeyValue(InspectionManagerReportStatus.Completed))
                {
                    // The buttons stay on here for either side, because a completed report is no
                    // longer tied to one editor.
                    AreButtonsAccessible = true;
                    _isReportCompleted = true;
                    AlertMessage = "As the review is complete no new findings can be added.";
                }
                else
                {
                    // A report that is not yet completed may be edited only on the side named by
                    // VstReportEditableBy: "V" requires the vessel view, "O" requires the office
                    // view. Any other value leaves buttons off.
                    AreButtonsAccessible = (inspection.VstReportEditableBy == "V" && IsVesselView) || (inspection.VstReportEditableBy == "O" && !IsVesselView);
                    // This message is set even when the current side may edit; the view decides
                    // whether to show it.
                    AlertMessage = string.Format("Currently findings can only be managed by {0}. You can add findings against section from report tab.", inspection.VstReportEditableBy == "V" ? "vessel" : "office");
                }
            }
            else
            {
                // Missing template, missing report status or no summary means no edit restriction
                // from the report.
                AreButtonsAccessible = true;
            }
            // Every CanExecute reads AreButtonsAccessible, so commands must be re-queried after it
            // changes.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Broadcasts the inspection id under the "RefreshSelectedInspection" token so any listener
        /// reloads that inspection; it uses the entity's InspectionId, not the view model's.
        /// </summary>
        private void RefreshInspectionListing()
        {
            Messenger.Default.Send<string>(_inspection.Entity.InspectionId, "RefreshSelectedInspection");
        }
        #region view find

        /// <summary>
        /// No state check, because the dialog opened by ViewFinding is read-only.
        /// </summary>
        private bool CanViewFinding()
        {
            return SelectedItem != null;
        }

        /// <summary>
        /// Opens the selected finding in view mode on the default tab.
        /// </summary>
        private void ViewFinding()
        {
            if (_inspection == null || _inspection.Entity == null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to open Dialog window, parameters missing.");
                return;
            }
            VMService.ModuleNavigationService.Inspection.NavigateToAddEditFindingsDialogView(NavigationContext, GetEditViewFindingParameters(true, false, null, false, false));

        }
        #endregion
        #region finding delete 

        /// <summary>
        /// Reached only from ValidateCanDeleteFindingAsync once the server allows the delete; a
        /// blank id makes it do nothing at all.
        /// </summary>
        private async Task DeleteFindingDetail(string selectedfindingId)
        {
            if (!string.IsNullOrWhiteSpace(selectedfindingId))
            {
                // Reads the current token without replacing it, unlike GetDefectList, so running
                // lookups are not cancelled.
                var token = GetCurrentCancellationToken();
                AddIsBusy();
                var request = new DeleteInspectionFindingRequest
                {
                    FindingId = selectedfindingId,
                    InspectionId = _inspection.InspectionId,
                    VesselId = _inspection.VesselId
                };
                try
                {
                    // Success means at least one record affected; zero records or a null response
                    // shows the failure alert.
                    var response = await VMService.DataService.InspectionManagerAPI.DeleteInspectionFindingDetail(request, token);
                    if (response != null && response.RecordsAffected > 0)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, "Finding deleted successfully.");
                        // Refresh reloads the collection; SetSelectedItem then clears
                        // _selectedfindingId.
                        Refresh();
                        RaiseCommandChanges();
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Finding failed to delete.");
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                // Runs after success, failure or cancellation so the inspection list always
                // refreshes its counts.
                RefreshInspectionListing();
            }
        }
        /// <summary>
        /// Server-side check that runs before any delete. It holds its own busy flag, separate from
        /// the one DeleteFindingDetail adds.
        /// </summary>
        private async Task ValidateCanDeleteFindingAsync(string selectedfindingId)
        {
            if (!string.IsNullOrWhiteSpace(selectedfindingId))
            {
                var token = GetCurrentCancellationToken();
                AddIsBusy();
                try
                {
                    var isValid = await VMService.DataService.VesselServiceCoreAPI.ValidateCanDeleteFinding(selectedfindingId, token);
                    // A false result ends silently, with no message to the user.
                    if (isValid)
                    {
                        // Not awaited: the finally below drops this busy flag at once, while the
                        // delete keeps its own flag until it finishes.
                        var task = DeleteFindingDetail(selectedfindingId);
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }
        #endregion
        #region  manage action

        /// <summary>
        /// No permission key is checked. A cleared finding passes, and ManageActions then opens it
        /// read-only.
        /// </summary>
        private bool CanNavigateManageActions()
        {
            return SelectedItem != null && !_inspection.IsDeleted && !_inspection.Entity.DateClosed.HasValue && AreButtonsAccessible && _isVesselInManagement;
        }
        private void NavigateManageActions()
        {
            // Reuses the parameterised path with the current selection; a null selection is
            // ignored there.
            ManageActions(SelectedItem);
        }

        /// <summary>
        /// Opens the corrective actions tab for the given row's DefId, not the current selection,
        /// so the row-bound command works without selecting first.
        /// </summary>
        private void ManageActions(FindingListForInspectionResponseViewModel finding)
        {
            if (finding != null)
            {
                // Cleared findings or closed or deleted inspections open in read-only mode (first
                // argument true).
                var isEditable = finding != null && !finding.DateCleared.HasValue && _inspection != null && !_inspection.IsDeleted && !_inspection.Entity.DateClosed.HasValue;
                // Example: a cleared finding gives isEditable false, so the first argument (view
                // mode) is true.
                VMService.ModuleNavigationService.Inspection.NavigateToAddEditFindingsDialogView(NavigationContext, GetEditViewFindingParameters(!isEditable, true, finding.DefId, false, false));
            }
        }
        #endregion
        #region reopen finding
        /// <summary>
        /// Besides the cleared check it needs the reopen permission key, report access and
        /// management status.
        /// </summary>
        private bool CanReopenFinding()
        {
            // Only cleared findings can be reopened; unlike close, a closed inspection does not
            // block it.
            return SelectedItem != null && SelectedItem.DateCleared.HasValue && !_inspection.IsDeleted && VMService.ModuleService.GetSecurityKey("Inspection", "2F94CCFC-83D6-4899-BED4-E33723AA5D8C").Permission && AreButtonsAccessible && _isVesselInManagement;
        }
        /// <summary>
        /// Fire-and-forget wrapper, since RelayCommand actions cannot await; exceptions other than
        /// cancellation stay on the returned task.
        /// </summary>
        private void ReopenFinding()
        {
            var result = ReopenFindingAsync();
        }

        /// <summary>
        /// Reopens the selected (cleared) finding, then reloads the findings and the inspection's
        /// counts.
        /// </summary>
        private async Task ReopenFindingAsync()
        {
            if (SelectedItem == null)
            {
                return;
            }

            // Remembered so the reopened row is reselected after the refresh, under the current
            // filter.
            _selectedfindingId = SelectedItem.DefId;
            var token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                // Sends the whole entity of the selected row, not only its id.
                var response = await VMService.DataService.VesselServiceCoreAPI.ReopenFindingAction(SelectedItem.Entity, token);
                if (response != null && response.RecordsAffected > 0)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Finding reopened successfully.");
                    Refresh();
                    RaiseCommandChanges();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Finding failed to reopen.");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Runs after success, failure or cancellation, as in DeleteFindingDetail.
            RefreshInspectionListing();
        }

        /// <summary>
        /// Opens the attachments of the finding; cleared findings keep their documents.
        /// </summary>
        private void OpenAttachment(FindingListForInspectionResponseViewModel finding)
        {
            // A null row does nothing.
            if (finding == null)
            {
                return;
            }

            // OnSaveAction is Refresh, so the list reloads after the attachments dialog saves.
            // ParentId is this instance's ID.
            var parameters = new EvraTo.Framework.Common.Module.ViewModel.Data.ViewDocumentsParameters(NavigationContext)
            {
                AttachmentsParameters = GetAttachmentParameters(finding.DefId, finding.VesselId, finding.DateCleared),
                ParentId = ID,
                SourceId = finding.DefId,
                TemplateViewModel = new EvraTo.Framework.Common.Module.ViewModel.ViewAttachments.AttachmentViewModels.InspectionFindingsAttachmentViewModel(NavigationContext, finding),
                OnSaveAction = Refresh
            };
            // The common attachments dialog receives the template view model built for this
            // finding.
            VMService.ModuleNavigationService.Common.NavigateCommonAttachmentsDialog(NavigationContext, parameters);
        }

        /// <summary>
        /// CanDeleteFunc captures dateCleared when the dialog opens. Example: a finding cleared on
        /// any date returns false for every document, so none can be deleted; an open finding
        /// returns true. IsFinalSave false and the fixed EtxId go through as given.
        /// </summary>
        private AttachmentParameters GetAttachmentParameters(string sourceId, string vesselId, DateTime? dateCleared)
        {
            return new AttachmentParameters
            {
                IsFinalSave = false,
                DocumentSubModule = SubModule.Finding,
                VesselId = vesselId,
                Category = DocumentCategory.General,
                SourceId = sourceId,
                CanDeleteFunc = x => !dateCleared.HasValue,
                EtxId = "GLAS00000192"
            };
        }
        #endregion
        #region  Link Menu

        /// <summary>
        /// Shares its permission key with CanLinkDefect but also requires an open finding, a
        /// non-deleted inspection, report access and management status.
        /// </summary>
        private bool CanAddDefect()
        {
            return SelectedItem != null && _inspection != null && !_inspection.IsDeleted && !SelectedItem.DateCleared.HasValue && VMService.ModuleService.GetSecurityKey("Inspection", "FD070605-7744-443C-BCDE-F066877C7BD4").Permission && AreButtonsAccessible && _isVesselInManagement;
        }

        /// <summary>
        /// Opens the system area and component tree. The tree is expected to reply on the Messenger
        /// with this ID as token, which reaches NavigateAddDefect; it sends
        /// "ComponentSelectionMandatory" false, and the handler reads that key back from the reply.
        /// </summary>
        private void AddDefect()
        {
            Dictionary<string, object> parameters = new Dictionary<string, object> {
                { "VesselId", _inspection.VesselId },
                { "VesselName", _inspection.VesselName},
                { "ChangeSystemArea",false},
                { "ComponentSelectionMandatory",false},
                {"ParentId",ID},
                { "SystemAreaOriginModule", EnumsHelper.GetKeyValue(VesselModules.Inspection) }};
            VMService.ModuleNavigationService.Common.NavigateSystemAreaComponentTreeView(NavigationContext, parameters);
        }

        /// <summary>
        /// Unlike CanAddDefect, a cleared finding or a closed inspection still allows linking.
        /// </summary>
        private bool CanLinkDefect()
        {
            // Linking checks only selection and permission, not inspection or report state.
            return SelectedItem != null && VMService.ModuleService.GetSecurityKey("Inspection", "FD070605-7744-443C-BCDE-F066877C7BD4").Permission;
        }

        /// <summary>
        /// Fire-and-forget wrapper around the async link flow.
        /// </summary>
        private void LinkDefect()
        {
            var task = LinkDefectAsync();
        }

        /// <summary>
        /// Example: one defect already linked gives the warning; none linked opens the dialog with
        /// DefectIds null.
        /// </summary>
        private async Task LinkDefectAsync()
        {
            await GetDefectList();
            // One defect per finding: any existing link blocks linking another.
            if (_defectList != null && _defectList.Count > 0)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, Messages.SingleDefectLinkOnly);
            }
            else
            {
                VMService.ModuleNavigationService.Common.NavigateLinkVesselDefectsDialog(NavigationContext, GetDialogParameters(true, VesselModuleAssociationTable.DefectsAReq, VesselModuleAssociationType.Defect));
            }
        }

        /// <summary>
        /// Replaces the current cancellation token, then fetches the defects linked to the selected
        /// finding.
        /// </summary>
        private async Task GetDefectList()
        {
            AddIsBusy();
            // Cancels any earlier lookup so a slower previous reply cannot overwrite the list.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            var request = GetLinkedModuleDetailRequest(VesselModuleAssociationTable.DefectsAReq, VesselModuleAssociationType.Defect);
            if (_defectList != null)
            {
                // Cleared before the call so a cancelled or skipped request leaves an empty list,
                // not the previous finding's links.
                _defectList.Clear();
            }
            try
            {
                // A null request (no selected finding, blank DefId or blank vessel id) skips the
                // call, leaving the cleared list or null.
                if (request != null)
                {
                    // The reference is replaced rather than filled, and the service's result may
                    // itself be null.
                    _defectList = await VMService.DataService.VesselServiceCoreAPI.GetLinkedDefectWorkOrders(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Its own permission key. Unlike defects, there is no limit on how many requisitions can
        /// be linked.
        /// </summary>
        private bool CanLinkRequisition()
        {
            return SelectedItem != null && VMService.ModuleService.GetSecurityKey("Inspection", "64C3191C-97C4-4D6C-BF8F-7C07A7FBF849").Permission;
        }

        /// <summary>
        /// Delegates to the async void flow.
        /// </summary>
        private void LinkRequisition()
        {
            LinkingRequisition();
        }

        /// <summary>
        /// async void because it is called from a command; exceptions other than cancellation
        /// escape to the dispatcher.
        /// </summary>
        private async void LinkingRequisition()
        {
            // The lookup finishes before the dialog opens, so the dialog gets the current linked
            // orders.
            await GetRequisitionList();
            // The dialog opens even if the lookup was cancelled; already-linked orders are then
            // passed as null.
            VMService.ModuleNavigationService.Common.NavigateLinkVesselRequisitionDialog(NavigationContext, GetDialogParameters(false, VesselModuleAssociationTable.Requisition, VesselModuleAssociationType.Requisition));
        }

        /// <summary>
        /// Same pattern as GetDefectList (new token, clear, then fetch), using the purchasing
        /// service's linked orders.
        /// </summary>
        private async Task GetRequisitionList()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            var request = GetLinkedModuleDetailRequest(VesselModuleAssociationTable.Requisition, VesselModuleAssociationType.Requisition);
            if (_requisitionList != null)
            {
                _requisitionList.Clear();
            }
            try
            {
                if (request != null)
                {
                    _requisitionList = await VMService.DataService.PurchasingDataserviceAPI.GetLinkedOrders(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Returns null when no finding or vessel is known; callers then skip the service call.
        /// </summary>
        private LinkedModuleDetailRequest GetLinkedModuleDetailRequest(VesselModuleAssociationTable relatedTo, VesselModuleAssociationType associationType)
        {
            // Both a selected finding id and a vessel id are needed. SourceName uses the Defects
            // association table key for the finding's id.
            if (_inspection != null && SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.DefId) && !string.IsNullOrWhiteSpace(_inspection.VesselId))
            {
                return new LinkedModuleDetailRequest
                {
                    AssociationTypeId = EnumsHelper.GetKeyValue(associationType),
                    RelatedToName = EnumsHelper.GetKeyValue(relatedTo),
                    SourceId = SelectedItem.DefId,
                    SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Defects),
                    VesselId = _inspection.VesselId,
                    IsSource = true
                };
            }
            // Returning null makes GetDefectList and GetRequisitionList skip the service call.
            return null;
        }

        /// <summary>
        /// Common dialog parameters plus one key chosen by isDefect. Example: two linked orders A
        /// and B give "LinkedRequisition" = [A, B]; no linked orders gives null.
        /// </summary>
        private Dictionary<string, object> GetDialogParameters(bool isDefect, VesselModuleAssociationTable relatedTable, VesselModuleAssociationType associationType)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>{
                { "ParentId", _parentId},
                { "VesselId", _inspection?.VesselId },
                { "VesselName", _inspection?.VesselName},
                { "IsFinalSave", true},
                { "IsSingleSelect", true},
                { "VesModuleAssociation", GetVesModuleAssociationDetail(relatedTable, associationType)}
            };
            if (isDefect)
            {
                // Already-linked ids are passed so the dialog can exclude them; none gives null,
                // not an empty list.
                parameters.Add("DefectIds", _defectList != null && _defectList.Any() ? _defectList.Select(defect => defect.DefectId).ToList() : null);
            }
            else
            {
                // Requisition dialogs get the linked order ids under their own key instead of
                // DefectIds.
                parameters.Add("LinkedRequisition", _requisitionList != null && _requisitionList.Any() ? _requisitionList.Select(order => order.OrderId).ToList() : null); ;
            }
            return parameters;
        }

        /// <summary>
        /// Describes the association the dialog will create, from the selected finding to the
        /// related table; null without a selection or inspection.
        /// </summary>
        private VesModuleAssociationDetail GetVesModuleAssociationDetail(VesselModuleAssociationTable relatedTable, VesselModuleAssociationType associationType)
        {
            if (_inspection != null && SelectedItem != null)
            {
                return new VesModuleAssociationDetail
                {
                    SourceId = SelectedItem.DefId,
                    SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Defects),
                    RelatedTo = EnumsHelper.GetKeyValue(relatedTable),
                    AssociationTypeId = EnumsHelper.GetKeyValue(associationType),
                    VesId = _inspection.VesselId
                };
            }
            return null;
        }

        /// <summary>
        /// Messenger handler registered in the constructor under this instance's ID; it turns the
        /// tree reply into the add-defect dialog for the selected finding.
        /// </summary>
        private void NavigateAddDefect(Dictionary<string, object> parameter)
        {
            Dictionary<string, object> args = parameter;
            if (args != null)
            {
                // Expects both keys from the tree dialog; a missing key throws and a non-bool
                // value fails the cast.
                ComponentCategoryTreeResponseViewModel component = args["ComponentTreeResponse"] as ComponentCategoryTreeResponseViewModel;
                // The flag from the reply is forwarded to the defect dialog unchanged.
                bool componentSelectionMandatory = (bool)args["ComponentSelectionMandatory"];
                // The selection at reply time is used, so changing rows while the tree dialog is
                // open links to the new row.
                if (_inspection != null && !string.IsNullOrWhiteSpace(_inspection.Entity.VesselId) && component != null && SelectedItem != null)
                {
                    // The defect is prefilled from the finding (description, rank, issue and due
                    // dates, DefId) and from the inspection's vessel; the chosen component
                    // supplies category, component and parent ids.
                    VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefectFromInspection(NavigationContext,
                        component.CategoryId,
                        component.ComponentId,
                        _inspection.Entity.VesselId,
                        _inspection.Entity.VesselName,
                        null,
                        _damageFormLabel,
                        component.ParentComponentId,
                        componentSelectionMandatory,
                        SelectedItem.Description,
                        SelectedItem.RankName,
                        SelectedItem.RankId,
                        null,
                        SelectedItem.DateIssued,
                        SelectedItem.DateDue,
                        SelectedItem.DefId,
                        _parentId);
                }
            }
        }
        /// <summary>
        /// Shares the whole edit guard, including the edit permission key.
        /// </summary>
        private bool CanUnlink()
        {
            // Unlinking follows exactly the edit rules.
            return CanEdit();
        }

        /// <summary>
        /// Editable mode on the links tab for the selected finding.
        /// </summary>
        private void Unlink()
        {
            VMService.ModuleNavigationService.Inspection.NavigateToAddEditFindingsDialogView(NavigationContext, GetEditViewFindingParameters(false, false, SelectedItem.DefId, true, false));
        }

        /// <summary>
        /// Selection alone is enough, since the links open read-only.
        /// </summary>
        private bool CanViewLinks()
        {
            return SelectedItem != null;
        }

        /// <summary>
        /// Same as OpenLinks but uses the current selection instead of a clicked row.
        /// </summary>
        private void ViewLinks()
        {
            VMService.ModuleNavigationService.Inspection.NavigateToAddEditFindingsDialogView(NavigationContext, GetEditViewFindingParameters(true, false, SelectedItem.DefId, true, false));
        }

        /// <summary>
        /// Builds the five entries in display order. Each reuses the command property, so enabling
        /// follows the command's CanExecute.
        /// </summary>
        private void InitialiseLinkMenuItem()
        {
            LinkMenu = new List<MenuItem>();
            LinkMenu.Add(new MenuItem() { Command = AddDefectCommand, Label = "Add Defect", ToolTip = "Add Defect", Icon = "PlusGeometry" });
            LinkMenu.Add(new MenuItem() { Command = LinkDefectCommand, Label = "Link Defect", ToolTip = "Link Defect", Icon = "MapGeometry" });
            LinkMenu.Add(new MenuItem() { Command = LinkRequisitionCommand, Label = "Link Requisition", ToolTip = "Link Requisition", Icon = "MapGeometry" });
            LinkMenu.Add(new MenuItem() { Command = UnlinkCommand, Label = "Unlink", ToolTip = "Unlink", Icon = "UnMapGeometry" });
            LinkMenu.Add(new MenuItem() { Command = ViewLinksCommand, Label = "View Links", ToolTip = "View Links", Icon = "ViewGeometry" });
        }
        #endregion
        /// <summary>
        /// Needs an uncleared finding, a non-deleted inspection, the close permission key, report
        /// access and management status; DateClosed is not checked here.
        /// </summary>
        private bool CanCloseFinding()
        {
            return SelectedItem != null && !SelectedItem.DateCleared.HasValue && !_inspection.IsDeleted && VMService.ModuleService.GetSecurityKey("Inspection", "F9ABDEBB-8DE0-4180-9524-E6D21941A178").Permission && AreButtonsAccessible && _isVesselInManagement;
        }

        /// <summary>
        /// Example: 3 actions with 2 cleared takes the second branch; 3 with 3 cleared opens the
        /// dialog on the selected finding with the close option shown; 0 actions takes the first
        /// branch.
        /// </summary>
        private void CloseFinding()
        {
            // Closing needs at least one action, all cleared; otherwise the user is offered the
            // actions screen instead.
            if (SelectedItem != null && SelectedItem.ManageActionCount == 0)
            {
                // The OK button leads to the corrective actions tab; the null defId falls back to
                // the selected finding.
                DialogParameters dialogParameters = new DialogParameters()
                {
                    Header = "Alert",
                    Content = "Finding cannot be closed as there are no actions associated to it.",
                    OkButtonContent = "Add Corrective Action",
                    Closed = response =>
                    {
                        if (response.HasValue && response.Value)
                        {
                            VMService.ModuleNavigationService.Inspection.NavigateToAddEditFindingsDialogView(NavigationContext, GetEditViewFindingParameters(false, true, null, false, false));
                        }
                    }
                };
                // Confirm uses the dialog's Closed callback; only an explicit true navigates.
                VMService.DialogService.Confirm(dialogParameters);
            }
            else if (SelectedItem != null && SelectedItem.ManageActionCount > 0 && SelectedItem.ManageActionCount != SelectedItem.ClearedActionCount)
            {
                // Same dialog shape as above with a different message; the OK button again opens
                // the corrective actions tab.
                DialogParameters dialogParameters = new DialogParameters()
                {
                    Header = "Alert",
                    Content = "Action(s) need to be closed before closing the Finding.",
                    OkButtonContent = "Go to Corrective Action",
                    Closed = response =>
                    {
                        if (response.HasValue && response.Value)
                        {
                            VMService.ModuleNavigationService.Inspection.NavigateToAddEditFindingsDialogView(NavigationContext, GetEditViewFindingParameters(false, true, null, false, false));
                        }
                    }
                };
                VMService.DialogService.Confirm(dialogParameters);
            }
            else
                VMService.ModuleNavigationService.Inspection.NavigateToAddEditFindingsDialogView(NavigationContext, GetEditViewFindingParameters(false, false, SelectedItem.DefId, false, true));
        }

        /// <summary>
        /// Row-parameter path used by the list rows; the dialog opens read-only on the links tab.
        /// </summary>
        private void OpenLinks(FindingListForInspectionResponseViewModel finding)
        {
            // Selects the row first so commands and parameters built from SelectedItem refer to
            // the clicked finding.
            SelectedItem = finding;
            VMService.ModuleNavigationService.Inspection.NavigateToAddEditFindingsDialogView(NavigationContext, GetEditViewFindingParameters(true, false, finding.DefId, true, false));
        }

        /// <summary>
        /// Restores the selection requested through RefreshCollection and, if asked, opens Manage
        /// Actions for it. Both flags are consumed once.
        /// </summary>
        private void SetSelectedItem()
        {
            // With no pending id nothing happens, and FindingsCount is raised by the filter step
            // instead.
            if (!string.IsNullOrWhiteSpace(_selectedfindingId))
            {
                // Hidden rows are skipped. Example: filter 1 (cleared only) with an open target
                // finding finds no match and leaves SelectedItem null.
                SelectedItem = Items.FirstOrDefault(x => x.DefId == _selectedfindingId && !x.IsHidden);
                if (_isManageActionsSelected)
                {
                    _isManageActionsSelected = false;
                    // Runs on the just-selected item; with no match SelectedItem is null and
                    // ManageActions does nothing.
                    NavigateManageActions();
                }

                _selectedfindingId = null;
                // Raised after the selection change so the count shows the reloaded, filtered
                // rows.
                RaisePropertyChanged(() => FindingsCount);
            }
        }
        #endregion

        #region Public Methods...
        /// <summary>
        /// Store filter, target finding and manage-actions flag before Refresh; the reload reads
        /// all three when it completes.
        /// </summary>
        public void RefreshCollection(KeyValuePair<int, string> selectedFilter, string selectedFindingId, bool isManageActionsSelected)
        {
            // Stored before Refresh because GetFindingListForInspection reads all three fields
            // when its reply arrives.
            _selectedFilter = selectedFilter;
            _selectedfindingId = selectedFindingId;
            _isManageActionsSelected = isManageActionsSelected;
            // Refresh returns before the reload completes, so the selection is restored later
            // inside GetFindingListForInspection.
            Refresh();
        }
        /// <summary>
        /// Filter keys: 0 all, 1 cleared only, 2 open with a due date, 3 open and due before today.
        /// Any other key leaves visibility unchanged. Selection is cleared so a hidden row cannot
        /// stay selected.
        /// </summary>
        public void ToggleVisibilityBasedOnFilter(KeyValuePair<int, string> _selectedFilter)
        {
            // An empty or null list changes nothing, keeps the selection and raises no count
            // change. The parameter hides the field, so calling this directly does not change the
            // stored filter, and a later reload reapplies the one stored by RefreshCollection.
            if (Items != null && Items.Any())
            {
                SelectedItem = null;
                // Cases 1 to 3 set IsHidden on every row, so a row hidden by one filter can
                // reappear under another.
                switch (_selectedFilter.Key)
                {
                    case 0:
                        Items.ForEach(x =>
                        {
                            x.IsHidden = false;
                        });
                        break;
                    case 1:
                        Items.ForEach(x =>
                        {
                            if (x.DateCleared.HasValue)
                                x.IsHidden = false;
                            else
                                x.IsHidden = true;
                        });
                        break;
                    case 2:
                        // Example: an open finding due next month shows here; a cleared finding
                        // with a due date hides.
                        Items.ForEach(x =>
                        {
                            if (x.DateDue.HasValue && !x.DateCleared.HasValue)
                                x.IsHidden = false;
                            else
                                x.IsHidden = true;
                        });
                        break;
                    case 3:
                        Items.ForEach(x =>
                        {
                            // Strictly before today, so a finding due today is not overdue; e.g.
                            // due yesterday shows, due today hides.
                            if (x.DateDue.HasValue && x.DateDue < DateTime.Today && !x.DateCleared.HasValue)
                                x.IsHidden = false;
                            else
                                x.IsHidden = true;
                        });
                        break;
                }
                // Raised so the count matches the rows now visible.
                RaisePropertyChanged(() => FindingsCount);
            }
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Releases references and child objects before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_inspection != null)
            {
                // This collection cleans up the inspection it was given, so callers must not use
                // it afterwards.
                _inspection.Cleanup();
                _inspection = null;
            }

            // The lists are dropped, not cleared, so holders of the same list keep its contents.
            if (_defectList != null)
            {
                _defectList = null;
            }

            if (_requisitionList != null)
            {
                _requisitionList = null;
            }

            if (_linkMenu != null)
            {
                // Each menu item is cleaned up before the list is dropped.
                _linkMenu.ForEach(x => x.Cleanup());
                _linkMenu = null;
            }
            // Commands are recreated lazily by their getters if accessed after cleanup.
            _viewFindingCommand = null;
            _navigateManageActionsCommand = null;
            _manageActionsCommand = null;
            _reopenFindingCommand = null;
            _openAttachmentCommand = null;
            _addDefectCommand = null;
            _linkDefectCommand = null;
            _linkRequisitionCommand = null;
            _viewLinksCommand = null;
            _unlinkCommand = null;
            _closeFindingCommand = null;
            _openLinksCommand = null;
            // Base cleanup runs last, after this instance's fields are released.
            base.Cleanup();
        }

        #region Findings dialog parameters

        /// <summary>
        /// Parameters for adding a new finding to the current inspection.
        /// </summary>
        private FindingsDialogParameters GetAddFindingParameters()
        {
            // A null defId argument would still fall back to the selection, so DefId is cleared
            // explicitly afterwards.
            var parameters = GetEditViewFindingParameters(false, false, null, false, false);
            parameters.DefId = null;
            return parameters;
        }

        /// <summary>
        /// Parameters for the findings dialog on the current inspection. A null defId falls back
        /// to the selected finding; the flags pick read-only mode, the tab the dialog opens on
        /// (corrective actions or links) and whether closing the finding is offered.
        /// </summary>
        private FindingsDialogParameters GetEditViewFindingParameters(bool isInViewMode, bool isCorrectiveActionsTabSelected, string defId, bool isLinksTabSelected, bool isCloseFindingVisible)
        {
            // Every findings dialog call goes through here. Example: ViewLinks passes (true,
            // false, id, true, false), which gives view mode on the links tab for that id.
            // IsRootAndDirectCauseMandatory is copied from the inspection's
            // IsRootAndDirectClauseMandatory.
            return new FindingsDialogParameters
            {
                InspectionId = _inspection.InspectionId,
                VesselId = _inspection.VesselId,
                VesselName = _inspection.VesselName,
                DefId = defId ?? SelectedItem?.DefId,
                IsInViewMode = isInViewMode,
                IsCorrectiveActionsTabSelected = isCorrectiveActionsTabSelected,
                IsLinksTabSelected = isLinksTabSelected,
                IsCloseFindingVisible = isCloseFindingVisible,
                IsRootAndDirectCauseMandatory = _inspection.IsRootAndDirectClauseMandatory
            };
        }

        #endregion
        #endregion
    }
}
