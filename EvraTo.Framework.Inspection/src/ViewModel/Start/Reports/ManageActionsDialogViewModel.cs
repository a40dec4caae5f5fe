/*
 * Drives a dialog that shows the actions of one inspection finding. From it the user can add,
 * edit, delete, clear or unclear actions, and can link defects and orders to the finding.
 * RefreshAsync copies the navigation parameter into fields, then loads the finding, its actions
 * and the linked defect and order lists in turn. Every command and CanExecute check afterwards
 * reads those fields. Whenever an action's clear flag changes, the finding's DateCleared is worked
 * out again from all the action flags and saved. Each service call shows a busy indicator and gets
 * a fresh cancellation token. A cancelled call leaves its result null, and the code treats that
 * the same as an empty list or a failed save.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Inspection.ViewModel.Start.Findings;
using LinkedOrderRequisitionDetail = EvraTo.Framework.Common.Model.Marine.PMSOrders.LinkedOrderRequisitionDetail;
using VesModuleAssociationDetail = EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail;

namespace EvraTo.Framework.Inspection.ViewModel.Start.Reports
{
    public class ManageActionsDialogViewModel : BaseNavigationViewModel
    {
        #region Members

        /// <summary>
        /// Navigation parameter from the last RefreshAsync. It is null if the parameter was of
        /// another type. The add, edit, delete and clear checks all need it non-null and read
        /// IsInspectionDeleted from it.
        /// </summary>
        private InspectionNavigationParameter param;
        /// <summary>
        /// ExtractParameters copies these fields from param. If param is null they keep their
        /// earlier values.
        /// </summary>
        private string _vesselId;
        private string _parentId;
        private string _findingId;
        private string _inspectionId;
        private string _vesselName;
        /// <summary>
        /// Any value here blocks adding and editing actions.
        /// </summary>
        private DateTime? _inspectionClosedDate;
        /// <summary>
        /// Only CanAddDefect reads this. It comes from the parameter and is not updated when this
        /// dialog clears the finding.
        /// </summary>
        private DateTime? _findingClearedDate;
        private bool _isLinking;
        private InspectionFindingLite _findingEntity;
        private FindingActionLite _selectedAction;
        private SpecialisedObservableCollection<FindingActionLite> _actions;
        private bool _isClear;
        private bool _isInspectionClosed;
        private string _damageFormLabel;
        private SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel> _defectList;
        private SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> _requisitionList;
        /// <summary>
        /// Sum of linked defect and order counts. RefreshLinkedListing resets it to zero before
        /// both loaders add to it.
        /// </summary>
        private int _linkedCount;
        private bool _isDropdownOpen;
        private bool _isViewMode;
        private int _UnClearedActionCount;

        #endregion

        #region Properties
        /// <summary>
        /// GetFindingDetailEntity loads this. Its DateCleared decides whether actions can still be
        /// added or cleared, and ClearFinding rewrites it.
        /// </summary>
        public InspectionFindingLite FindingEntity
        {
            get { return _findingEntity; }
            set { Set(() => FindingEntity, ref _findingEntity, value); }
        }

        /// <summary>
        /// The setter calls OnSelectedActionChanged only when the reference actually changes. That
        /// call re-queries the commands and updates IsClear.
        /// </summary>
        public FindingActionLite SelectedAction
        {
            get { return _selectedAction; }
            set
            {
                if (Set(() => SelectedAction, ref _selectedAction, value))
                {
                    OnSelectedActionChanged();
                }
            }
        }

        public SpecialisedObservableCollection<FindingActionLite> Actions
        {
            get { return _actions; }
            set { Set(() => Actions, ref _actions, value); }
        }

        /// <summary>
        /// Mirrors the selected action's clear flag. ClearAction uses it to pick between clear and
        /// unclear wording.
        /// </summary>
        public bool IsClear
        {
            get { return _isClear; }
            set { Set(() => IsClear, ref _isClear, value); }
        }
        public bool IsInspectionClosed
        {
            get { return _isInspectionClosed; }
            set { Set(() => IsInspectionClosed, ref _isInspectionClosed, value); }
        }
        /// <summary>
        /// The setter raises no change notification. The value is set once in the constructor and
        /// passed to the defect form.
        /// </summary>
        public string DamageFormLabel
        {
            get { return _damageFormLabel; }
            set { _damageFormLabel = value; }
        }

        public SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel> DefectList
        {
            get { return _defectList; }
            set { Set(() => DefectList, ref _defectList, value); }
        }

        public SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> RequisitionList
        {
            get { return _requisitionList; }
            set { Set(() => RequisitionList, ref _requisitionList, value); }
        }

        public int LinkedCount
        {
            get { return _linkedCount; }
            set { Set(() => LinkedCount, ref _linkedCount, value); }
        }

        public bool IsDropdownOpen
        {
            get { return _isDropdownOpen; }
            set { Set(() => IsDropdownOpen, ref _isDropdownOpen, value); }
        }

        /// <summary>
        /// This property has no setter, so ExtractParameters raises the change notification by hand
        /// after writing the field.
        /// </summary>
        public bool IsViewMode
        {
            get { return _isViewMode; }
        }

        /// <summary>
        /// GetActions works this out only when the list is non-empty. An empty reload keeps the
        /// previous count.
        /// </summary>
        public int UnClearedActionCount
        {
            get { return _UnClearedActionCount; }
            set { Set(() => UnClearedActionCount, ref _UnClearedActionCount, value); }
        }
        #endregion

        #region Commands

        /// <summary>
        /// Each command is created on first access. RaiseCommandChanges checks the backing fields
        /// so it does not create commands that nothing has bound yet.
        /// </summary>
        private RelayCommand _closeDialogCommand;
        public RelayCommand CloseDialogCommand
        {
            get
            {
                return _closeDialogCommand ?? (_closeDialogCommand = new RelayCommand(CloseDialog));
            }
        }

        private RelayCommand _addActionCommand;
        public RelayCommand AddActionCommand
        {
            get
            {
                return _addActionCommand ?? (_addActionCommand = new RelayCommand(AddAction, CanAddAction));
            }
        }
       
        private RelayCommand _editActionCommand;
        public RelayCommand EditActionCommand
        {
            get
            {
                return _editActionCommand ?? (_editActionCommand = new RelayCommand(EditAction, CanEditAction));
            }
        }

        private RelayCommand _clearActionCommand;
        public RelayCommand ClearActionCommand
        {
            get
            {
                return _clearActionCommand ?? (_clearActionCommand = new RelayCommand(ClearAction, CanClearAction));
            }
        }

        private RelayCommand _deleteActionCommand;
        public RelayCommand DeleteActionCommand
        {
            get { return _deleteActionCommand ?? (_deleteActionCommand = new RelayCommand(DeleteAction, CanDeleteAction)); }
        }

        private RelayCommand _addDefectCommand;
        public RelayCommand AddDefectCommand
        {
            get
            {
                return _addDefectCommand ?? (_addDefectCommand = new RelayCommand(AddDefect, CanAddDefect));
            }
        }

        /// <summary>
        /// RaiseCommandChanges does not re-query the link commands. Their CanExecute depends only
        /// on a security permission.
        /// </summary>
        private RelayCommand _linkDefectCommand;

        public RelayCommand LinkDefectCommand
        {
            get { return _linkDefectCommand ?? (_linkDefectCommand = new RelayCommand(LinkDefect, CanLinkDefect)); }
        }

        private RelayCommand _linkOrderCommand;

        public RelayCommand LinkOrderCommand
        {
            get { return _linkOrderCommand ?? (_linkOrderCommand = new RelayCommand(LinkOrder, CanLinkOrder)); }            
        }
        #endregion

        #region Constructor

        /// <summary>
        /// A Dictionary message on this instance's ID token is the component tree's reply that
        /// AddDefect asked for. A bool on the ID token or on "RefreshLinkedListing" reloads the
        /// linked lists.
        /// </summary>
        public ManageActionsDialogViewModel()
            : base("Manage Actions", "Manage actions dialog view", null)
        {
            Messenger.Default.Register<Dictionary<string, object>>(this, ID, NavigateAddDefect);
            Messenger.Default.Register<bool>(this, ID, RefreshTabs);
            Messenger.Default.Register<bool>(this, "RefreshLinkedListing", RefreshTabs);

            // Uses the configured defect form name when global settings exist and the name is not
            // blank. Otherwise it falls back to the fixed label.
            DamageFormLabel = (VMService.ModuleService != null && VMService.ModuleService.GlobalSettings != null && !String.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.DefectFormName)) ? VMService.ModuleService.GlobalSettings.DefectFormName : "TEC01";
        }

        #endregion

        #region Methods

        /// <summary>
        /// Order matters: ExtractParameters must run first because every loader reads _findingId
        /// and _vesselId. Each loader awaits in turn and replaces the shared token before its call.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            await GetFindingDetailEntity();
            await GetActions();
            await RefreshLinkedListing();
        }

        /// <summary>
        /// Re-queries CanExecute for the five action and defect commands, skipping any not yet
        /// created, then lets the base class do its own.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_addActionCommand != null)
            {
                AddActionCommand.RaiseCanExecuteChanged();
            }

            if (_clearActionCommand != null)
            {
                ClearActionCommand.RaiseCanExecuteChanged();
            }

            if (_deleteActionCommand != null)
            {
                DeleteActionCommand.RaiseCanExecuteChanged();
            }

            if (_editActionCommand != null)
            {
                EditActionCommand.RaiseCanExecuteChanged();
            }

            if(_addDefectCommand != null)
            {
                AddDefectCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// If parameter is not an InspectionNavigationParameter, nothing is copied and the fields
        /// keep their earlier values.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            param = parameter as InspectionNavigationParameter;
            if (param != null)
            {
                _vesselId = param.VesselId;
                _parentId = param.ParentId;
                _findingId = param.FindingId;
                _inspectionId = param.InspectionId;
                _vesselName = param.VesselName;
                _inspectionClosedDate = param.InspectionClosedDate;
                _findingClearedDate = param.FindingClearedDate;
                _isViewMode = param.IsViewMode;
                RaisePropertyChanged(() => IsViewMode);
            }
            // With no closed date IsInspectionClosed becomes false. When a closed date exists the
            // property is left as it was.
            if (!_inspectionClosedDate.HasValue)
                IsInspectionClosed = false;
        }

        /// <summary>
        /// Example: 1 linked defect and 2 linked orders make LinkedCount 0 + 1 + 2 = 3.
        /// </summary>
        private async Task RefreshLinkedListing()
        {
            LinkedCount = 0;
            await GetDefectList();
            await GetRequisitionList();
        }

        /// <summary>
        /// A blank finding id or a cancelled call leaves result null, and Actions becomes an empty
        /// collection. Actions is always replaced with a new collection, never updated in place.
        /// </summary>
        private async Task GetActions()
        {
            this.AddIsBusy();
            // Replaces the view model's current token with a new one just before this call.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            List<FindingActionLite> result = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_findingId))
                {
                    result = await this.VMService.DataService.VesselServiceCoreAPI.GetFindingActionsByFindingId(_findingId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (result != null)
            {
                Actions = new SpecialisedObservableCollection<FindingActionLite>(NavigationContext, result);
                
            }
            else
            {
                Actions = new SpecialisedObservableCollection<FindingActionLite>(NavigationContext);
            }

            // Example: three actions with clear flags 0, 1, 0 give an UnClearedActionCount of 2.
            if(Actions != null && Actions.Any())
            {
                UnClearedActionCount = Actions.Where(x => x.IsClear == 0).Count();
            }
        }

        /// <summary>
        /// FindingEntity is left untouched when the id is blank or the call is cancelled. Otherwise
        /// it takes whatever the service returns.
        /// </summary>
        private async Task GetFindingDetailEntity()
        {
            this.AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            try
            {

                if (!string.IsNullOrWhiteSpace(_findingId))
                {
                    FindingEntity = await this.VMService.DataService.VesselServiceCoreAPI.GetInspectionFindingById(_findingId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        private void OnSelectedActionChanged()
        {
            RaiseCommandChanges();
            UpdateIsClearVisibility();
        }

        /// <summary>
        /// Adding needs an open inspection, a loaded and uncleared finding, an inspection that is
        /// not deleted, and the security permission for this key.
        /// </summary>
        private bool CanAddAction()
        {
            return !_inspectionClosedDate.HasValue && _findingEntity != null && !_findingEntity.DateCleared.HasValue &&
                    param != null && !param.IsInspectionDeleted && this.VMService.ModuleService.GetSecurityKey("Inspection", "E72CFCE9-EEE6-4DEF-95C4-0B80E5EBF5AD").Permission;
        }

        /// <summary>
        /// Builds a new action prefilled with the vessel, inspection and finding ids. After the
        /// edit view runs the callback, ActionEdited reloads the actions without being awaited.
        /// </summary>
        private void AddAction()
        {
            FindingActionLite action = new FindingActionLite { VesselId = _vesselId, VesselName = _vesselName, InspectionId = _inspectionId, FindingId = _findingId };
            ActionsDialogParameters p = new ActionsDialogParameters(() => { _ = ActionEdited(); }, action, false);
            this.VMService.ModuleNavigationService.Inspection.NavigateToAddEditActionsView(NavigationContext, p);
        }

        /// <summary>
        /// Cleared actions (IsClear 1) and actions with a blank DacId cannot be edited, nor can any
        /// action once the inspection has a closed date.
        /// </summary>
        private bool CanEditAction()
        {
            return _selectedAction != null &&
                !_inspectionClosedDate.HasValue &&
                param != null && !param.IsInspectionDeleted &&
                _selectedAction.IsClear != 1 && !string.IsNullOrWhiteSpace(_selectedAction.DacId) && this.VMService.ModuleService.GetSecurityKey("Inspection", "32D33941-290E-4F07-916D-1526F03C1139").Permission;
        }

        private void EditAction()
        {
            ActionsDialogParameters p = new ActionsDialogParameters(() => { _ = ActionEdited(); }, _selectedAction, false);
            this.VMService.ModuleNavigationService.Inspection.NavigateToAddEditActionsView(NavigationContext, p);
        }

        /// <summary>
        /// Unlike CanEditAction, this check ignores the inspection closed date.
        /// </summary>
        public bool CanDeleteAction()
        {
            return _selectedAction != null &&
                _selectedAction.IsClear != 1 &&
                param != null && !param.IsInspectionDeleted &&
                !string.IsNullOrWhiteSpace(_selectedAction.DacId) && this.VMService.ModuleService.GetSecurityKey("Inspection", "FC792529-9310-43B2-80CE-8E79E36E37DA").Permission;
        }

        /// <summary>
        /// The delete runs only on an explicit true. A dismissed dialog passes false or null, and
        /// nothing happens.
        /// </summary>
        public void DeleteAction()
        {
            this.VMService.DialogService.Confirm("Are you sure you want to delete the action?", OnDeleteConfirmationClosed);
        }

        private void OnDeleteConfirmationClosed(bool? shouldDelete)
        {
            if (shouldDelete == true)
            {            
                _= DeleteActionDetail();
            }
        }

        /// <summary>
        /// Success means the service reported at least one record affected. ActionEdited then
        /// reloads the list and may clear the finding.
        /// </summary>
        private async Task DeleteActionDetail()
        {
            if (_selectedAction == null)
            {
                return;
            }

            this.AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            UpdateResponse<FindingActionLite> response = null;
            try
            {
                response = await this.VMService.DataService.VesselServiceCoreAPI.DeleteFindingAction(_selectedAction, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (response != null && response.RecordsAffected > 0)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Information, "Action deleted successfully.");
                await ActionEdited();
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Failure, "Action failed to delete.");
            }
        }

        /// <summary>
        /// After the reload, clears the finding only when it is not yet cleared and every action
        /// has IsClear 1. Example: flags 1, 1 clear it; flags 1, 0 change nothing. This method
        /// never unclears a finding.
        /// </summary>
        private async Task ActionEdited()
        {
            await GetActions();
            if (_findingEntity != null && !_findingEntity.DateCleared.HasValue && Actions != null && Actions.Count > 0 && Actions.Count == Actions.Where(x => x.IsClear == 1).Count())
            {
                await ClearFinding();
            }
        }

        /// <summary>
        /// Needs a selected action and an uncleared finding. Unlike edit and delete, it checks
        /// neither DacId nor the inspection closed date.
        /// </summary>
        private bool CanClearAction()
        {
            return _selectedAction != null &&
                param != null &&
                !param.IsInspectionDeleted &&
                _findingEntity != null &&
                !_findingEntity.DateCleared.HasValue &&
                this.VMService.ModuleService.GetSecurityKey("Inspection", "4A710EC0-DACF-4F9B-A3E0-A6A85801830B").Permission;
        }

        /// <summary>
        /// A linked defect that needs a COC blocks clearing entirely. Otherwise, if the selected
        /// action is still uncleared, other actions exist, and it has the latest ActionDate, the
        /// user is offered to clear every action. Example: with uncleared A (earlier) and B
        /// (later), selecting B opens the custom dialog and selecting A opens the plain
        /// confirmation. On equal dates, the action first in the list counts as latest.
        /// </summary>
        private void ClearAction()
        {
            if (DefectList != null && DefectList.Any(x => x.IsCocRequired))
            {
                this.VMService.DialogService.Alert("Finding is linked with Defect which has approved COC. Kindly report the defect in order to clear the action.");
                return;
            }

            if (_selectedAction.IsClear == 0 && Actions.Count > 1 && _selectedAction.DacId == Actions.OrderByDescending(x => x.ActionDate).Select(x => x.DacId).First())
            {
                // "Yes" clears every action. "No" still toggles the single selected action, with
                // no further confirmation.
                DialogParametersExtended p = new DialogParametersExtended("Confirm Clear All", "Do you want the full Finding to be cleared?", "InspectionGeometry",
                    new ButtonCommand("Yes", ClearAllActions),
                    new ButtonCommand("No", ClearUnlcearSingleAction));
                this.VMService.DialogService.Custom(p);
            }
            else
            {
                this.VMService.DialogService.Confirm(IsClear ? "Are you sure you want to unclear the action?" : "Are you sure you want to clear the action?",
                        OnClearConfirmationClosed);
            }
        }

        private void ClearAllActions()
        {
            _ = ClearAllActionsAsync();
        }

        /// <summary>
        /// Saves each uncleared action in turn. A successful save replaces Actions, but the foreach
        /// keeps going through the collection it started with. ClearFinding then works from the
        /// reloaded list.
        /// </summary>
        private async Task ClearAllActionsAsync()
        {
            foreach (var action in Actions)
            {
                if (action.IsClear != 1)
                {
                    action.IsClear = 1;
                    await SaveActionAsync(action);
                }
            }

            if (_findingEntity != null)
            {
                await ClearFinding();
            }
        }

        private void OnClearConfirmationClosed(bool? shouldClear)
        {
            if (shouldClear == true)
            {
                ClearUnlcearSingleAction();
            }
        }

        /// <summary>
        /// Toggles the flag: 1 becomes 0, and any other value becomes 1. Saving the action and then
        /// the finding is started without being awaited.
        /// </summary>
        public void ClearUnlcearSingleAction()
        {
            if (_selectedAction != null)
            {
                _selectedAction.IsClear = _selectedAction.IsClear == 1 ? Convert.ToByte(0) : Convert.ToByte(1);
            }
            _ = SaveActionAndFindingAsync();            
        }

        /// <summary>
        /// ClearFinding runs whatever the save result. If the save failed, SaveActionAsync has
        /// already restored the flag, so the recomputed date matches the unchanged actions.
        /// </summary>
        private async Task SaveActionAndFindingAsync()
        {
            await SaveActionAsync(_selectedAction);

            if (_findingEntity != null)
            {
                await ClearFinding();
            }
        }

        /// <summary>
        /// A null action does nothing. A null result or zero records affected counts as failure;
        /// otherwise the actions are reloaded.
        /// </summary>
        private async Task SaveActionAsync(FindingActionLite action)
        {
            if (action == null)
            {
                return;
            }

            this.AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            UpdateResponse<FindingActionLite> result = null;
            try
            {
                result = await this.VMService.DataService.VesselServiceCoreAPI.SaveFindingAction(action, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (result == null || result.RecordsAffected == 0)
            {
                // Both callers flip the flag before saving, so a failed save flips it back.
                action.IsClear = action.IsClear == 1 ? Convert.ToByte(0) : Convert.ToByte(1);
                this.VMService.DialogService.AlertOnUI(MessageType.Failure, "Save Action operation failed.");
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Information, "Save Action operation successful.");
                await GetActions();
            }
        }

        /// <summary>
        /// DateCleared becomes now only if at least one action exists and none has flag 0
        /// (Convert.ToByte(false) is 0). Otherwise it is set to null, which also reopens a cleared
        /// finding. Example: flags 1, 1 set now; flags 1, 0 and an empty list both set null. On
        /// failure the previous value is restored.
        /// </summary>
        private async Task ClearFinding()
        {
            DateTime? previousDateCleared = _findingEntity.DateCleared;
            if (Actions.Count > 0 && !Actions.Where(x => x.IsClear == Convert.ToByte(false)).Any())
            {
                _findingEntity.DateCleared = DateTime.Now;
            }
            else
            {
                _findingEntity.DateCleared = null;
            }
            this.AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = new CancellationToken();
            UpdateResponse<InspectionFindingLite> result = null;
            try
            {
                result = await this.VMService.DataService.VesselServiceCoreAPI.SaveInspectionFinding(_findingEntity, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                this.RemoveIsBusy();
            }

            // Finding saves are judged by OperationSuccess, while action saves use
            // RecordsAffected. On success the finding is reloaded and the commands are re-queried,
            // because most CanExecute checks read DateCleared.
            if (result != null && result.OperationSuccess)
            {
                await GetFindingDetailEntity();
                RaiseCommandChanges();
            }
            else
            {
                _findingEntity.DateCleared = previousDateCleared;
                this.VMService.DialogService.AlertOnUI(MessageType.Failure, "Save Finding operation failed.");
            }
        }

        /// <summary>
        /// Sends true on the parent's id token before closing, so any recipient registered there
        /// can refresh.
        /// </summary>
        private void CloseDialog()
        {
            Messenger.Default.Send(true, this._parentId);
            this.Close();
        }
        /// <summary>
        /// Convert.ToBoolean treats any non-zero byte as cleared.
        /// </summary>
        private void UpdateIsClearVisibility()
        {
            IsClear = _selectedAction != null && Convert.ToBoolean(_selectedAction.IsClear);
        }

        /// <summary>
        /// Asks for work-order links whose source is this finding. The association fields match
        /// those in GetDefectParameters, so links made through the link dialog show up here.
        /// </summary>
        private async Task GetDefectList()
        {
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.CreateCurrentCancelationToken();
            LinkedModuleDetailRequest request = new LinkedModuleDetailRequest
            {
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkOrder),
                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.DefectWorkOrder),
                SourceId = _findingId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.InspectionFinding),
                VesselId = _vesselId,
                IsSource = true
            };
            List<LinkedDefectWorkOrderDetail> result = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_findingId))
                {
                    result = await this.VMService.DataService.VesselServiceCoreAPI.GetLinkedDefectWorkOrders(request, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                this.RemoveIsBusy();
            }

            // Any failure or empty result still replaces DefectList with an empty collection.
            // Defects listed here are given CanUnlinkCocDefect false.
            if (result != null && result.Any())
            {
                DefectList = new SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel>(
                    result.Select(wo => new LinkedDefectWorkOrderDetailViewModel(wo, NavigationContext) { VesselId = _vesselId, CanUnlinkCocDefect = false }));
            }
            else
            {
                DefectList = new SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel>();
            }

            LinkedCount += result != null ? result.Count : 0;
        }

        /// <summary>
        /// Same pattern as GetDefectList, for order line-item links fetched through the purchasing
        /// service. This request does not set IsSource.
        /// </summary>
        private async Task GetRequisitionList()
        {
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.CreateCurrentCancelationToken();
            LinkedModuleDetailRequest request = new LinkedModuleDetailRequest
            {
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.LineItem),
                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Order),
                SourceId = _findingId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.InspectionFinding),
                VesselId = _vesselId
            };
            List<LinkedOrderRequisitionDetail> result = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_findingId))
                {
                    result = await this.VMService.DataService.PurchasingDataserviceAPI.GetLinkedOrders(request, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                RequisitionList = new SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>(
                    result.Select(wo => new LinkedOrderRequisitionDetailViewModel(wo, NavigationContext) { VesselId = _vesselId }));
            }
            else
            {
                RequisitionList = new SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>();
            }

            LinkedCount += result != null ? result.Count : 0;
        }

        /// <summary>
        /// Allowed only if the parameter carried no cleared date, the finding is loaded, it has no
        /// DwoId, and the permission is granted.
        /// </summary>
        private bool CanAddDefect()
        {
            return !_findingClearedDate.HasValue && FindingEntity != null && string.IsNullOrWhiteSpace(FindingEntity.DwoId) &&
                this.VMService.ModuleService.GetSecurityKey("Inspection", "FD070605-7744-443C-BCDE-F066877C7BD4").Permission;
        }

        /// <summary>
        /// ParentId is this instance's ID, so the component tree's reply arrives on the ID token
        /// and is handled by NavigateAddDefect. The local param hides the field of the same name.
        /// </summary>
        private void AddDefect()
        {
            Dictionary<string, object> param = new Dictionary<string, object>
            {
                { "VesselId", _vesselId},
                { "VesselName", _vesselName },
                { "ChangeSystemArea", false },
                { "ComponentSelectionMandatory", false },
                { "ParentId", ID },
                { "SystemAreaOriginModule", EnumsHelper.GetKeyValue(VesselModules.Inspection) }
            };

            this.VMService.ModuleNavigationService.Common.NavigateSystemAreaComponentTreeView(NavigationContext, param);
        }

        /// <summary>
        /// The message must contain both keys, with a bool under ComponentSelectionMandatory, or
        /// the indexer or cast throws. FindingEntity must also be loaded. The defect form is
        /// prefilled from the finding and given ID to reply on.
        /// </summary>
        private void NavigateAddDefect(Dictionary<string, object> parameter)
        {
            Dictionary<string, object> param = parameter;
            if (param != null)
            {
                ComponentCategoryTreeResponseViewModel componentTreeResponse = param["ComponentTreeResponse"] as ComponentCategoryTreeResponseViewModel;
                bool selectionMandatory = (bool)param["ComponentSelectionMandatory"];

                if (!string.IsNullOrWhiteSpace(_vesselId) && componentTreeResponse != null)
                {
                    this.VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefectFromInspection(
                        NavigationContext, componentTreeResponse.CategoryId, componentTreeResponse.ComponentId,
                        _vesselId, _vesselName, null,
                        DamageFormLabel, componentTreeResponse.ParentComponentId, selectionMandatory,
                        FindingEntity.Description, FindingEntity.Rank, FindingEntity.RankId, FindingEntity.RiskAssessmentCategoryId, FindingEntity.DateIssued, FindingEntity.DateDue, FindingEntity.DefId, ID, null);
                }
            }
        }

        /// <summary>
        /// The bool payload is ignored. Listeners on "RefreshTabsToken" are told to refresh before
        /// the linked lists reload.
        /// </summary>
        private void RefreshTabs(bool obj)
        {
            Messenger.Default.Send(true, "RefreshTabsToken");
            _ = RefreshLinkedListing();
        }

        /// <summary>
        /// Uses the same security key as CanAddDefect.
        /// </summary>
        private bool CanLinkDefect()
        {
            return this.VMService.ModuleService.GetSecurityKey("Inspection", "FD070605-7744-443C-BCDE-F066877C7BD4").Permission;
        }

        /// <summary>
        /// A finding can have at most one linked defect, so the dialog opens only when none is
        /// listed. The dropdown closes in either case.
        /// </summary>
        private void LinkDefect()
        {
            if (DefectList != null && DefectList.Count > 0)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Warning, "Only 1 defect can be linked to a finding.");
            }
            else
            {
                this.VMService.ModuleNavigationService.Common.NavigateLinkVesselDefectsDialog(NavigationContext, GetDefectParameters());
            }
            IsDropdownOpen = false;
        }

        private bool CanLinkOrder()
        {
            return this.VMService.ModuleService.GetSecurityKey("Inspection", "64C3191C-97C4-4D6C-BF8F-7C07A7FBF849").Permission;
        }

        /// <summary>
        /// No limit is checked here, unlike LinkDefect. The dropdown closes after the dialog is
        /// started.
        /// </summary>
        private void LinkOrder()
        {            
            this.VMService.ModuleNavigationService.Common.NavigateLinkVesselRequisitionDialog(NavigationContext, GetRequisitionParameters());
            IsDropdownOpen = false;
        }

        /// <summary>
        /// DefectIds is null when nothing is linked yet. IsSingleSelect and IsFinalSave are passed
        /// straight to the link dialog.
        /// </summary>
        private Dictionary<string, object> GetDefectParameters()
        {
            VesModuleAssociationDetail assoc = new VesModuleAssociationDetail
            {
                SourceId = _findingId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.InspectionFinding),
                RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.DefectWorkOrder),
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkOrder),
                VesId = _vesselId
            };

            return new Dictionary<string, object>
            {
                { "ParentId", ID },
                { "VesselId", _vesselId},
                { "VesselName", _vesselName },
                { "DefectIds", _defectList != null && _defectList.Any() ? _defectList.Select(defect => defect.DefectId).ToList() : null },
                { "IsFinalSave", true  },
                { "IsSingleSelect", true },
                { "VesModuleAssociation",  assoc}
            };
        }

        /// <summary>
        /// Mirrors GetDefectParameters for orders. The association here matches the request built
        /// in GetRequisitionList.
        /// </summary>
        private Dictionary<string, object> GetRequisitionParameters()
        {
            VesModuleAssociationDetail assoc = new VesModuleAssociationDetail
            {
                SourceId = _findingId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.InspectionFinding),
                RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Order),
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.LineItem),
                VesId = _vesselId
            };

            return new Dictionary<string, object>
            {
                { "ParentId", ID },
                { "VesselId", _vesselId},
                { "VesselName", _vesselName },
                { "LinkedRequisition", _requisitionList != null && _requisitionList.Any() ? _requisitionList.Select(order => order.OrderId).ToList() : null },
                { "IsFinalSave", true  },
                { "IsSingleSelect", true },
                { "VesModuleAssociation",  assoc }
            };
        }

        /// <summary>
        /// Unregisters the two ID-token handlers and cleans up the actions collection. It clears
        /// the command fields so any later access builds fresh commands.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<Dictionary<string, object>>(this, ID, NavigateAddDefect);
            Messenger.Default.Unregister<bool>(this, ID, RefreshTabs);

            if (_actions != null)
            {
                _actions.Cleanup();
                _actions = null;
            }
            if (_findingEntity != null)
            {
                _findingEntity = null;
            }
            _closeDialogCommand = null;            
            _addActionCommand = null;            
            _clearActionCommand = null;            
            _deleteActionCommand = null;
            _editActionCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
