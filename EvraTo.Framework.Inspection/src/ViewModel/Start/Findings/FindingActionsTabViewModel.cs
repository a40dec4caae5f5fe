/*
 * A view-model for a finding's actions tab. It loads the finding's actions from the vessel service
 * into an observable list, counts the uncleared ones and offers add, edit, clear and delete
 * commands. Each command is enabled by the selected action, whether the finding already has a
 * DateCleared, and a module security key. After an action changes, the list is reloaded and the
 * finding's DateCleared is set when no action has IsClear 0, or reset when one does, and the
 * finding is saved. Actions without a DacId live only in the list until SaveActionsData writes
 * them under a finding id. Most async steps share the base class's current cancellation token and
 * busy counter.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using System.Collections.Generic;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using DevExpress.Mvvm;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using GalaSoft.MvvmLight.Messaging;


namespace EvraTo.Framework.Inspection.ViewModel.Start.Findings
{
    /// <summary>
    /// Tab titled "ACTIONS". It is built with the finding's dialog parameters and an optional
    /// callback that lets the owning view-model refresh its own commands whenever this tab's
    /// command states may have changed.
    /// </summary>
    public class FindingActionsTabViewModel : TabItemViewModel
    {
        #region Variables

        /// <summary>
        /// Owner's callback. RaiseCommandChanges invokes it after refreshing this tab's commands,
        /// and the clear paths invoke it directly.
        /// </summary>
        Action _raiseCommandChanges;
        FindingsDialogParameters _findingParameter;
        FindingActionLite _selectedAction;
        SpecialisedObservableCollection<FindingActionLite> _actions;
        /// <summary>
        /// Number of actions whose IsClear byte is 0, as last computed from Actions.
        /// </summary>
        int _UnClearedActionCount;
        bool _isClear;
        bool _isViewMode;
        InspectionFindingLite _findingEntity;

        #endregion

        #region Properties

        /// <summary>
        /// Setting a different action goes through OnSelectedActionChanged, which refreshes command
        /// states and the IsClear flag. Assigning the same instance again does neither.
        /// </summary>
        public FindingActionLite SelectedAction
        {
            get
            {
                return this._selectedAction;
            }
            set
            {
                if (this.Set(() => this.SelectedAction, ref _selectedAction, value))
                {

                    this.OnSelectedActionChanged();
                }

            }
        }

        /// <summary>
        /// Gets or sets the list of actions associating with finding/inspection item
        /// </summary>
        public SpecialisedObservableCollection<FindingActionLite> Actions
        {
            get
            {
                return this._actions;
            }
            set
            {
                // GetActions and CallFindingActionSave replace the whole collection rather than
                // editing it, so views must bind to this property, not keep the old instance.
                this.Set(() => this.Actions, ref _actions, value);
            }
        }

        /// <summary>
        /// Count of uncleared actions.
        /// </summary>
        public int UnClearedActionCount
        {
            get
            {
                return this._UnClearedActionCount;
            }
            set
            {
                // GetActions and the clear/delete paths recompute this; a reload that returns an
                // empty list leaves the previous value in place.
                this.Set(() => this.UnClearedActionCount, ref _UnClearedActionCount, value);
            }
        }

        /// <summary>
        /// To specify the mode(Clear or unclear) associated with 
        /// the selected action.
        /// </summary>
        public bool IsClear
        {
            get
            {
                return this._isClear;
            }
            set
            {
                // Mirrors the selected action's IsClear byte as a bool; ClearAction uses it to
                // word the confirmation as clear or unclear.
                this.Set(() => this.IsClear, ref _isClear, value);
            }
        }

        #region View Mode

        /// <summary>
        /// Determines whether the view is represented in view mode or not.
        /// </summary>
        public bool IsViewMode
        {
            get { return this._isViewMode; }
            set
            {
                this.Set(() => this.IsViewMode, ref _isViewMode, value);
            }
        }

        #endregion
        public InspectionFindingLite FindingEntity
        {
            get { return this._findingEntity; }
            set
            {
                this.Set(() => this.FindingEntity, ref _findingEntity, value);
            }
        }

        #endregion

        #region Defining commands

        GalaSoft.MvvmLight.Command.RelayCommand _addActionCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand AddActionCommand
        {
            get
            {
                // Commands are created lazily on first access; RaiseCommandChanges only refreshes
                // the ones that already exist.
                return this._addActionCommand ?? (this._addActionCommand = new RelayCommand(this.AddAction, this.CanAddAction));
            }
        }

        GalaSoft.MvvmLight.Command.RelayCommand _editActionCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand EditActionCommand
        {
            get
            {
                return this._editActionCommand ?? (this._editActionCommand = new RelayCommand(this.EditAction, this.CanEditAction));
            }
        }
        GalaSoft.MvvmLight.Command.RelayCommand _clearActionCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand ClearActionCommand
        {
            get
            {
                return this._clearActionCommand ?? (this._clearActionCommand = new RelayCommand(this.ClearAction, this.CanClearAction));
            }
        }
        GalaSoft.MvvmLight.Command.RelayCommand _deleteActionCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand DeleteActionCommand
        {
            get
            {
                return this._deleteActionCommand ?? (this._deleteActionCommand = new RelayCommand(this.DeleteAction, this.CanDeleteAction));
            }
        }
        #endregion

        /// <summary>
        /// A null raiseCommandChanges leaves the callback field null. The finding entity is taken
        /// from the parameters, so a null parameter object gives a tab with no finding, where add
        /// and clear stay disabled.
        /// </summary>
        public FindingActionsTabViewModel(INavigationContext navigationContext, FindingsDialogParameters findingParameter, Action raiseCommandChanges)
            : base(navigationContext, "ACTIONS", true, false)
        {

            if (raiseCommandChanges != null)
            {
                _raiseCommandChanges = raiseCommandChanges;

            }
            this._findingParameter = findingParameter;
            this._findingEntity = this._findingParameter?.Finding;
            this.Refresh(this._findingParameter);
            // When the finding has no DefId, GetActions fetches nothing, so this empty collection
            // is what the tab shows and what SetActionList adds to.
            this.Actions = new SpecialisedObservableCollection<FindingActionLite>(this.NavigationContext);

            // Any FindingActionLite sent through the default messenger with the
            // "FindingActionEntity" token is appended to the list by SetActionList.
            Messenger.Default.Register<FindingActionLite>(this, "FindingActionEntity", this.SetActionList);



        }


        /// <summary>
        /// Async void, so callers cannot await the load. The argument is ignored; view mode and the
        /// finding come from the stored _findingParameter, and view mode is false when that is
        /// null.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            this.IsViewMode = this._findingParameter != null ? this._findingParameter.IsInViewMode : false;

            await this.GetActions();

        }

        /// <summary>
        /// Copies the received action field by field into a new instance, so the list never holds
        /// the sender's object. Null messages, or a null Actions list, are ignored.
        /// UnClearedActionCount is not recomputed here.
        /// </summary>
        private void SetActionList(FindingActionLite findingActionLite)
        {
            if (findingActionLite != null && this.Actions != null)
            {
                this.Actions.Add(new FindingActionLite()
                {
                    ActionDate = findingActionLite.ActionDate,
                    ActionDescription = findingActionLite.ActionDescription,
                    DacId = findingActionLite.DacId,
                    FindingId = findingActionLite.FindingId,
                    InspectionId = findingActionLite.InspectionId,
                    IsClear = findingActionLite.IsClear,
                    IsDeleted = findingActionLite.IsDeleted,
                    ReportedBy = findingActionLite.ReportedBy,
                    ReportedByUserId = findingActionLite.ReportedByUserId,
                    UpdatedBy = findingActionLite.UpdatedBy,
                    UpdatedOn = findingActionLite.UpdatedOn,
                    VesselId = findingActionLite.VesselId,
                    VesselName = findingActionLite.VesselName
                });

                this.RaisePropertyChanged(() => this.Actions);
            }

        }

        #region Delete Action

        /// <summary>
        /// Deleting needs a selected action that is not cleared (IsClear other than 1) and the
        /// delete security key's permission.
        /// </summary>
        public bool CanDeleteAction()
        {
            return this._selectedAction != null &&
                   this._selectedAction.IsClear != 1 &&
                   this.VMService.ModuleService.GetSecurityKey("Inspection", "FC792529-9310-43B2-80CE-8E79E36E37DA").Permission;
        }
        public void DeleteAction()
        {
            // The actual delete only runs from the confirmation callback.
            this.VMService.DialogService.Confirm("Are you sure you want to delete the action?", this.OnDeleteConfirmationClosed);
        }
        private void OnDeleteConfirmationClosed(bool? shouldDelete)
        {
            if (shouldDelete == true)
            {

                // Fire-and-forget; the dialog callback is synchronous, so the task is discarded
                // and its outcome is reported through alerts.
                _ = this.DeleteActionDetail();

            }
        }
        private async Task DeleteActionDetail()
        {
            if (this._selectedAction == null)
            {
                return;
            }

            // Swaps the shared current cancellation token before the request, the same pattern
            // used by the other service calls here.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            EvraTo.DataServices.Shared.Contracts.UpdateResponse<FindingActionLite> response = null;

            // An action without a DacId was never stored on the server, so it is only removed from
            // the list and the uncleared count recomputed, with no service call.
            if (this._selectedAction != null && string.IsNullOrWhiteSpace(_selectedAction.DacId))
            {
                this.Actions.Remove(_selectedAction);
                this.RaisePropertyChanged(() => this.Actions);
                this.UnClearedActionCount = this.Actions.Where(x => x.IsClear == 0).Count();
                this.VMService.DialogService.AlertOnUI(MessageType.Info, "Action deleted successfully.");
                return;
            }

            try
            {
                this.AddIsBusy();
                response = await this.VMService.DataService.VesselServiceCoreAPI.DeleteFindingAction(_selectedAction, token);
            }

            catch (System.OperationCanceledException) {; }
            finally
            {
                this.RemoveIsBusy();
            }

            // A cancelled request leaves response null, which falls through to the error alert, as
            // does a response with zero records affected.
            if (response?.RecordsAffected > 0)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Info, "Action deleted successfully.");
                // Reloads the list and may clear the finding if every remaining action is cleared.
                await this.ActionEdited();
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Error, "Action failed to delete."); ;
            }

        }

        /// <summary>
        /// Called after an add, edit or delete. It reloads the actions, then clears the finding
        /// only if it has no DateCleared and a non-empty list has every IsClear equal to 1. For
        /// example, three actions all at 1 clear the finding; two of three leave it as is. This
        /// path never unclears a finding.
        /// </summary>
        private async Task ActionEdited()
        {
            await this.GetActions();
            if (_findingEntity != null && _findingEntity.DateCleared == null && this.Actions != null && this.Actions.Count > 0 && this.Actions.Count == this.Actions.Where(x => x.IsClear == 1).Count())
            {
                await this.ClearFinding();
            }

            this.RaiseCommandChanges();
        }

        #endregion

        #region Clear Action 
        /// <summary>
        /// Once the finding has a DateCleared, no action can be cleared or uncleared from this tab.
        /// </summary>
        private bool CanClearAction()
        {
            return this._selectedAction != null && this._findingEntity != null && this._findingEntity.DateCleared == null &&
                   this.VMService.ModuleService.GetSecurityKey("Inspection", "4A710EC0-DACF-4F9B-A3E0-A6A85801830B").Permission;
        }

        private void ClearAction()
        {
            // Offers clearing the whole finding only when the selected action is uncleared, there
            // is more than one action, it is the latest by ActionDate (matched by DacId), and
            // every action has a DacId. With two saved uncleared actions dated day 1 and day 2 and
            // the day-2 one selected, the dialog appears; Yes clears all, No toggles just this
            // one.
            if (this._selectedAction.IsClear == 0 && this.Actions.Count > 1 && this._selectedAction.DacId == this.Actions.OrderByDescending(x => x.ActionDate).Select(x => x.DacId).First() && !this.Actions.Any(x => string.IsNullOrWhiteSpace(x.DacId)))
            {
                var parameter = new DialogParametersExtended("Confirm Clear All", "Do you want the full Finding to be cleared?", "InspectionGeometry", new[] {new ButtonCommand("Yes", this.ClearAllActions, null),                                                                                                      new ButtonCommand("No",this.ClearUnlcearSingleAction, null)});
                this.VMService.DialogService.Custom(parameter);
                
            }
            else
            {
                // Any other case is a plain toggle, and the current IsClear state picks the
                // question's wording.
                this.VMService.DialogService.Confirm(this.IsClear
                                                ? "Are you sure you want to unclear the action?"
                                                : "Are you sure you want to clear the action?", this.OnClearConfirmationClosed);
            }

            // Runs as soon as the dialog is shown, before the user answers.
            this._raiseCommandChanges.Invoke();
       }

        private void ClearAllActions()
        {
            // Fire-and-forget; the owner callback below runs before the saves finish.
            _ = this.ClearAllActionsAsync();
            this._raiseCommandChanges.Invoke();
        }

        /// <summary>
        /// Marks every uncleared action with IsClear 1 and saves each one, then reloads and
        /// recomputes the finding's cleared state. SaveActionAsync reloads Actions after each
        /// success, but foreach keeps enumerating the collection instance it started with.
        /// </summary>
        private async Task ClearAllActionsAsync()
        {
            foreach (FindingActionLite action in this.Actions)
            {
                if (action.IsClear != 1)
                {
                    action.IsClear = 1;
                    await this.SaveActionAsync(action);
                }
            }

            if (this._findingEntity != null)
            {
                await this.GetActions();
                await this.ClearFinding();
            }
        }

        /// <summary>
        /// Only an explicit true proceeds; false or a dismissed dialog (null) changes nothing.
        /// </summary>
        private void OnClearConfirmationClosed(bool? shouldClear)
        {
            if (shouldClear == true)
            {
                this.ClearUnlcearSingleAction();
            }
        }

        /// <summary>
        /// Toggles the clear state of the selected action.
        /// </summary>
        public void ClearUnlcearSingleAction()
        {
            // Toggles locally first: 1 becomes 0, and any other value becomes 1. The count and
            // IsClear flag are updated before the server save.
            if (this._selectedAction != null)
            { 
                this._selectedAction.IsClear = this._selectedAction.IsClear == 1
                                                   ? Convert.ToByte(0)
                                                   : Convert.ToByte(1);

                this.RaisePropertyChanged(() => this.Actions);
                this.RaisePropertyChanged(() => this._selectedAction.IsClear);
                this.UnClearedActionCount = this.Actions.Where(x => x.IsClear == 0).Count();
                this.OnSelectedActionChanged();
            }

            // Actions with no FindingId belong to a finding not yet saved, so they stay local
            // until SaveActionsData stores them.
            if (this._selectedAction != null && !string.IsNullOrWhiteSpace(_selectedAction.FindingId))
            {
                _ = this.SaveActionAndFindingAsync();
            }


        }

        /// <summary>
        /// Saves the selected action and updates the finding.
        /// </summary>
        /// <returns></returns>
        private async Task SaveActionAndFindingAsync()
        {
            // After the action is saved, ClearFinding recomputes the finding state from the
            // reloaded list, so unclearing an action also resets a finding's DateCleared.
            await this.SaveActionAsync(this._selectedAction);
            if (this._findingEntity != null)
            {
                await this.ClearFinding();
            }
            this._raiseCommandChanges.Invoke();

        }

        /// <summary>
        /// A null action is a no-op. A null result, which a cancelled call also produces, or zero
        /// records affected shows the failure alert; success reloads the list.
        /// </summary>
        private async Task SaveActionAsync(FindingActionLite action)
        {
            if (action == null)
            {
                return;
            }

            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            EvraTo.DataServices.Shared.Contracts.UpdateResponse<FindingActionLite> result = null;
            try
            {
                result = await this.VMService.DataService.VesselServiceCoreAPI.SaveFindingAction(action, token);
            }
            catch (System.OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }
            if (result == null || result.RecordsAffected == 0)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Error, "Save Action operation failed.");
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Info, "Save Action operation successful.");
                await this.GetActions();
            }

            this.RaiseCommandChanges();


        }
        #endregion

        #region Edit Action
        /// <summary>
        /// Editing needs a selected action that is not cleared and the edit security key's
        /// permission.
        /// </summary>
        private bool CanEditAction()
        {
            return this._selectedAction != null && this._selectedAction.IsClear != 1 &&
                   this.VMService.ModuleService.GetSecurityKey("Inspection", "32D33941-290E-4F07-916D-1526F03C1139").Permission;
        }
        private void EditAction()
        {
            ActionsDialogParameters parameterExtended = null;
            // A local action without a DacId is passed to the edit view directly, with no
            // ActionEdited callback, and removed from the list.
            if (this._selectedAction != null && string.IsNullOrWhiteSpace(_selectedAction.DacId))
            {
                this.VMService.ModuleNavigationService.Inspection.NavigateToAddEditActionsView(this.NavigationContext, _selectedAction);
                if (this.Actions != null && this.Actions.Any())
                {
                    this.Actions.Remove(_selectedAction);
                }
                return;
            }
            // Saved actions open the edit view with a callback that reloads the list and rechecks
            // the finding's cleared state after the edit.
            parameterExtended = new ActionsDialogParameters(() => { _ = this.ActionEdited(); }, this._selectedAction, false);

            this.VMService.ModuleNavigationService.Inspection.NavigateToAddEditActionsView(this.NavigationContext, parameterExtended);
        }
        #endregion

        #region Actions data retrieval
        /// <summary>
        /// Gets the list of actions associated with the finding.
        /// </summary>
        /// <returns></returns>
        private async Task GetActions()
        {
            // Only a finding with a non-empty DefId is queried. A cancelled or skipped call leaves
            // result null, and the current list is kept.
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            List<FindingActionLite> result = null;

            try
            {

                if (this._findingEntity != null && !string.IsNullOrWhiteSpace(this._findingEntity.DefId))
                {
                    result = await this.VMService.DataService.VesselServiceCoreAPI.GetFindingActionsByFindingId(this._findingEntity.DefId, token);

                }

            }
            catch (System.OperationCanceledException) { ; }
            finally
            {
                this.RemoveIsBusy();
            }

            if (result != null)
            {
                // A fetched list replaces the collection entirely, which discards any unsaved
                // local actions that were in it.
                this.Actions = new SpecialisedObservableCollection<FindingActionLite>(this.NavigationContext, result);
            }

            if (this.Actions != null && this.Actions.Any())
            {
                this.UnClearedActionCount = this.Actions.Where(x => x.IsClear == 0).Count();
            }

            this.RaiseCommandChanges();

        }

        #endregion

        #region Action Selection Changed
        /// <summary>
        /// Runs on every selection change, so command states and the IsClear flag always follow the
        /// current selection.
        /// </summary>
        private void OnSelectedActionChanged()
        {
            this.RaiseCommandChanges();
            this.UpdateIsClearVisibility();
        }

        /// <summary>
        /// Change Isclear visibilty
        /// </summary>
        private void UpdateIsClearVisibility()
        {
            // Any non-zero IsClear byte reads as true; no selection reads as false.
            this.IsClear = this._selectedAction != null ? Convert.ToBoolean(this._selectedAction.IsClear) : false;

        }
        #endregion

        #region Add Action

        /// <summary>
        /// Determines whether the action can be added or not.
        /// </summary>
        private bool CanAddAction()
        {
            // Adding needs a loaded finding that is not yet cleared and the add security key's
            // permission.
            return this._findingEntity != null &&
                   this._findingEntity.DateCleared == null &&
                   this.VMService.ModuleService.GetSecurityKey("Inspection", "E72CFCE9-EEE6-4DEF-95C4-0B80E5EBF5AD").Permission;
        }

        private void AddAction()
        {
            if (this._findingEntity != null)
            {
                // The new action carries the finding's vessel and inspection, with FindingId set
                // to the finding's DefId; it has no DacId until it is saved.
                var ActionEntity = new FindingActionLite
                {
                    VesselId = this._findingEntity.VesselId,
                    VesselName= this._findingEntity.VesselName,
                    InspectionId = this._findingEntity.InspectionId,
                    FindingId = this._findingEntity.DefId
                };

                var actionParameter = new ActionsDialogParameters(() => { _ = this.ActionEdited(); }, ActionEntity, false);

                this.VMService.ModuleNavigationService.Inspection.NavigateToAddEditActionsView(this.NavigationContext, actionParameter);
            }



        }
        #endregion

        #region Clear Finding
        /// <summary>
        /// Clears or unclears the finding depending on its actions and saves it.
        /// </summary>
        private async Task ClearFinding()
        {
            // Recomputes DateCleared from the list: cleared now when the list is non-empty and no
            // action has IsClear 0, otherwise null. The old value is kept so a failed save can
            // restore it.
            if (this._findingEntity != null)
            {
                var previousDateCleared = this._findingEntity.DateCleared;
                // Convert.ToByte(false) is 0, so this looks for any uncleared action.
                if (this.Actions.Count > 0 && !this.Actions.Where(x => x.IsClear == Convert.ToByte(false)).Any())
                {
                    this._findingEntity.DateCleared = DateTime.Now;
                }
                else
                {
                    this._findingEntity.DateCleared = null;
                }

                // A finding without a DefId only gets the in-memory change; nothing is sent.
                if (!string.IsNullOrWhiteSpace(_findingEntity.DefId))
                {
                    this.AddIsBusy();
                    this.ReleaseCurrentCancelationToken();
                    // A default CancellationToken is never cancelled, so this save cannot be
                    // stopped through the shared token.
                    var token = new CancellationToken();


                    EvraTo.DataServices.Shared.Contracts.UpdateResponse<InspectionFindingLite> result = null;

                    try
                    {
                        result = await this.VMService.DataService.VesselServiceCoreAPI.SaveInspectionFinding(this._findingEntity, token); ;

                    }
                    catch (System.OperationCanceledException) { }
                    finally
                    {
                        this.RemoveIsBusy();
                    }

                    if (result != null && result.OperationSuccess)
                    {
                        // On success the finding is reloaded from the server, which replaces
                        // FindingEntity and so changes what the Can methods see.
                        await this.GetFindingDetailEntity();
                        this.RaiseCommandChanges();

                    }
                    else
                    {
                        // A failed finding save puts the cleared date back and tells the user.
                        this._findingEntity.DateCleared = previousDateCleared;
                        this.RaiseCommandChanges();
                        this.VMService.DialogService.AlertOnUI(MessageType.Error, "Save Finding operation failed.");
                    }
                }

            }
        }
        #endregion

        #region Save Actions
        /// <summary>
        /// Saves this tab's local actions under the given finding id. Any failure is logged and
        /// rethrown to the caller, and the busy state is released either way.
        /// </summary>
        public async Task SaveActionsData(string findingId)
        {
            try
            {
                await this.CallFindingActionSave(findingId);
            }
            catch (Exception ex)
            {
                this.VMService.LoggerService.Error(string.Format("An error occurred calling SaveFindingAction"), ex.Message, ex);
                throw ex;
            }
            finally
            {
                this.RemoveIsBusy();
            }




        }

        /// <summary>
        /// Only actions without a DacId are sent, each stamped with findingId. If three are local
        /// and one fails, the two saved ones come back from a fresh server query, the failed one is
        /// appended so it stays in the list, and then an exception is thrown. A cancelled item is
        /// kept as unsaved but does not count as a failure; other exceptions stop the loop.
        /// </summary>
        private async Task CallFindingActionSave(string findingId)
        {
            this.ReleaseCurrentCancelationToken();
            var token = new CancellationToken();
            if (this.Actions != null && this.Actions.Any())
            {
                var unsavedItems = new List<FindingActionLite>();
                bool anySaved = false;
                bool anyFailed = false;
                foreach (FindingActionLite item in this.Actions)
                {
                    if (string.IsNullOrWhiteSpace(item.DacId))
                    {
                        item.FindingId = findingId;
                        try
                        {
                            var result = await this.VMService.DataService.VesselServiceCoreAPI.SaveFindingAction(item, token); ;
                            if (result == null || result.RecordsAffected == 0)
                            {
                                anyFailed = true;
                                unsavedItems.Add(item);
                            }
                            else
                            {
                                anySaved = true;
                            }

                        }
                        catch (System.OperationCanceledException) { unsavedItems.Add(item); }
                    }

                }

                if (anySaved)
                {
                    // The list is rebuilt from the server only if at least one save succeeded; if
                    // this query returns null the old list stays.
                    List<FindingActionLite> savedActions = await this.VMService.DataService.VesselServiceCoreAPI.GetFindingActionsByFindingId(findingId, token);
                    if (savedActions != null)
                    {
                        savedActions.AddRange(unsavedItems);
                        this.Actions = new SpecialisedObservableCollection<FindingActionLite>(this.NavigationContext, savedActions);
                    }
                }

                if (anyFailed)
                {
                    throw new Exception("Save Action operation failed.");
                }
            }



        }

        #endregion

        #region Raise Commands
        /// <summary>
        /// Re-evaluates CanExecute only on commands that were already created, because reading a
        /// property such as AddActionCommand would create one. The owner callback is invoked last,
        /// if one was given.
        /// </summary>
        public void RaiseCommandChanges()
        {
            if (this._addActionCommand != null)
            {
                this.AddActionCommand.RaiseCanExecuteChanged();
            }
            if (this._clearActionCommand != null)
            {
                this.ClearActionCommand.RaiseCanExecuteChanged();
            }
            if (this._deleteActionCommand != null)
            {
                this.DeleteActionCommand.RaiseCanExecuteChanged();
            }
            if (this._editActionCommand != null)
            {
                this.EditActionCommand.RaiseCanExecuteChanged();
            }

            if (this._raiseCommandChanges != null)
            {
                this._raiseCommandChanges.Invoke();
            }
        }
        #endregion

        #region Updated Finding Entity

        /// <summary>
        /// Reads the id from the original dialog parameters, not from the current FindingEntity.
        /// Setting FindingEntity raises change notification, and a null reply leaves the tab with
        /// no finding, which disables add and clear.
        /// </summary>
        private async Task GetFindingDetailEntity()
        {
            var findingId = !(this._findingParameter is null) && !(this._findingParameter.Finding is null) ?
                            this._findingParameter.Finding.DefId :
                             null;
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var cancelToken = this.CreateCurrentCancelationToken();

            try
            {

                if (!string.IsNullOrWhiteSpace(findingId))
                {
                    this.FindingEntity = await this.VMService.DataService.VesselServiceCoreAPI.GetInspectionFindingById(findingId, cancelToken);
                }

            }
            catch (System.OperationCanceledException) { ; }
            finally
            {
                this.RemoveIsBusy();

            }



        }

        #endregion


        /// <summary>
        /// The action collection gets its own Cleanup before the references are dropped, and the
        /// base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (this._selectedAction != null)
            {
                this._selectedAction = null;
            }
            if (this._actions != null)
            {
                this._actions.Cleanup();
                this._actions = null;
            }
            if (this._findingEntity != null)
            {
                this._findingEntity = null;
            }

            base.Cleanup();
        }
    }
}
