/*
 * Loads, shows and edits the corrective actions of one inspection finding, and sends add, edit,
 * view, close and reopen requests to dialogs whose callbacks return here. A non-blank source id
 * taken from the request decides the save mode. With one, each saved action goes to the marine
 * data service through SaveInspectionFindingAction, then the list is reloaded and the owner's save
 * callback runs. Without one, changes stay in the grid as new or updated rows and the collection
 * is marked dirty. Close-and-continue chains closure dialogs over the remaining open or
 * in-progress actions. In server mode it waits on _isCloseSaveAndContinueEnabled until Refresh has
 * reloaded the rows.
 */
#region Using Directives
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.DrillCampaignMaintainer;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DrillCampaignMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using LinkedDefectWorkOrderDetailViewModel = EvraTo.Framework.Common.Module.ViewModelBase.LinkedDefectWorkOrderDetailViewModel;
using LinkedOrderRequisitionDetailViewModel = EvraTo.Framework.Common.Module.ViewModel.PMSOrders.LinkedOrderRequisitionDetailViewModel;
#endregion

namespace EvraTo.Framework.Inspection.ViewModel.Data
{
    public class InspectionFindingActionDetailCollection : BaseEntityCollection<InspectionFindingActionDetailViewModel>
    {
        #region Public Action Member
        /// <summary>
        /// Owner callback invoked first in RaiseCommandChanges, so the owner can re-query its own
        /// commands whenever this collection's commands change; Cleanup sets it to null.
        /// </summary>
        public Action OnRaiseCommandChange;
        /// <summary>
        /// Passed to every row view model built in Refresh; when it is null, rows are built with
        /// the shorter constructor and get no finding detail or inspection type.
        /// </summary>
        private Action _onLinksDataLoaded;
        /// <summary>
        /// Invoked at the end of SaveAndRefresh, after the server save and the refresh call, so it
        /// only fires in server mode.
        /// </summary>
        private Action _onSaveAction;
        #endregion Public Action Member

        #region Private Member
        /// <summary>
        /// Load query; Refresh calls the service only when its SourceId and VesId are both
        /// non-blank, and Cleanup drops it.
        /// </summary>
        private MarineCorrectiveActionDetailRequest _request;
        private string _vesselId;
        private string _vesselName;
        /// <summary>
        /// Copied from the request's SourceId. Non-blank means saves, deletes and edits are sent to
        /// the server; blank means they only change rows held in Items.
        /// </summary>
        private string _defId;
        private InspectionFindingDetail _detail;
        private string _inspectionTypeName;
        /// <summary>
        /// Set by OnEditSaveChanged's continue variant in server mode, read by Refresh after rows
        /// are reloaded, and cleared by ContinueClosureCorrectiveAction so the chain advances once
        /// per reload.
        /// </summary>
        private bool _isCloseSaveAndContinueEnabled;
        /// <summary>
        /// After a load it holds the number of returned rows; after local changes SetHeaderCount
        /// sets it to the number of rows not flagged deleted.
        /// </summary>
        private int _actionListCount;
        #endregion Private Member

        #region Public Properties Member
        /// <summary>
        /// Bound count of actions; the setter goes through Set, which stores the value and raises
        /// property change.
        /// </summary>
        public int ActionListCount
        {
            get
            {
                return _actionListCount;
            }
            set
            {
                Set(() => ActionListCount, ref _actionListCount, value);
            }
        }

        #endregion

        #region Command Handling Declaration
        private RelayCommand _viewCorrectiveActionCommand;
        /// <summary>
        /// Built on first read; its can-execute is re-queried in RaiseCommandChanges, which is also
        /// where the property is first read in most flows.
        /// </summary>
        public RelayCommand ViewCorrectiveActionCommand
        {
            get
            {
                return _viewCorrectiveActionCommand ?? (_viewCorrectiveActionCommand = new RelayCommand(
                    ViewCorrectiveAction,
                    CanViewCorrectiveAction));
            }
        }

        private RelayCommand _closureCorrectiveActionCommand;
        /// <summary>
        /// Built on first read; opens the closure dialog for the selected open or in-progress
        /// action.
        /// </summary>
        public RelayCommand ClosureCorrectiveActionCommand
        {
            get
            {
                return _closureCorrectiveActionCommand ?? (_closureCorrectiveActionCommand = new RelayCommand(
                    ClosureCorrectiveAction,
                    CanClosureCorrectiveAction));
            }
        }

        private RelayCommand _reopenCorrectiveActionCommand;
        /// <summary>
        /// Built on first read; opens the reopen dialog for a closed action that already has a
        /// server id.
        /// </summary>
        public RelayCommand ReopenCorrectiveActionCommand
        {
            get
            {
                return _reopenCorrectiveActionCommand ?? (_reopenCorrectiveActionCommand = new RelayCommand(
                    ReopenCorrectiveAction,
                    CanReopenCorrectiveAction));
            }
        }
        #endregion Command Handling Declaration

        #region Constructor Declaration
        /// <summary>
        /// Stores the context for loading and saving. Vessel id and source id come only from the
        /// request, so a null request leaves both null: CanAdd, CanEdit, view, close and reopen
        /// then return false, and every save stays local.
        /// </summary>
        public InspectionFindingActionDetailCollection(INavigationContext context, MarineCorrectiveActionDetailRequest request, InspectionFindingDetail detail, string inspectionTypeName, string vesselName, Action onLinksDataLoaded, Action onSaveAction)
            : base(context)
        {
            _request = request;
            _detail = detail;
            _inspectionTypeName = inspectionTypeName;
            _vesselName = vesselName;
            _onLinksDataLoaded = onLinksDataLoaded;
            _onSaveAction = onSaveAction;
            if (_request != null)
            {
                _vesselId = _request.VesId;
                _defId = _request.SourceId;
            }
        }

        /// <summary>
        /// Leaves every field null, so Refresh loads nothing and sets the count to 0, and the add,
        /// edit, view, close and reopen checks all return false.
        /// </summary>
        public InspectionFindingActionDetailCollection(INavigationContext context)
            : base(context)
        { }

        /// <summary>
        /// Design-time constructor built on the design navigation context; it sets no fields.
        /// </summary>
        public InspectionFindingActionDetailCollection()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            { }
        }
        #endregion Constructor Declarion

        #region Base Members Overriding
        #region Refresh
        /// <summary>
        /// Loads actions for the request and wraps each in a row view model. The busy counter
        /// brackets only the service call. A cancelled load is swallowed and leaves responseList
        /// null, so the else branch sets the count to 0. Any other exception leaves this method
        /// after RemoveIsBusy. Rows are added to whatever Items already holds through AddRange.
        /// </summary>
        protected override async Task Refresh(CancellationToken token)
        {
            AddIsBusy();
            List<MarineCorrectiveActionDetail> responseList = null;
            try
            {
                // Both ids must be non-blank; otherwise no call is made and the count becomes 0.
                if (_request != null && !string.IsNullOrWhiteSpace(_request.SourceId) && !string.IsNullOrWhiteSpace(_request.VesId))
                {
                    responseList = await VMService.DataService.SSMarineAPI.GetMarineCorrectiveActionDetail(_request, token);
                }
            }
            catch (OperationCanceledException oce)
            {

            }
            finally
            {
                // In finally so the busy counter drops even when the call throws.
                RemoveIsBusy();
            }

            if (responseList != null && responseList.Any())
            {
                // Gives each loaded row a fresh RowIdentifier. This is the property
                // SaveInspectionFindingAction uses to find the saved row in the server's response
                // and read its MacId.
                responseList.ForEach(x => x.RowIdentifier = Guid.NewGuid());
                // The first constructor also passes the links-loaded callback, the finding detail
                // and the inspection type.
                if (_onLinksDataLoaded != null)
                {
                    AddRange(responseList.Select(x => new InspectionFindingActionDetailViewModel(x, NavigationContext, _onLinksDataLoaded, _detail, _inspectionTypeName)));
                }
                else
                {
                    AddRange(responseList.Select(x => new InspectionFindingActionDetailViewModel(x, NavigationContext)));
                }
                // Counts every returned row, unlike SetHeaderCount, which leaves out rows flagged
                // deleted.
                ActionListCount = responseList.Count();
                // Resumes a deferred close-and-continue now that Items hold the reloaded statuses.
                // Example: two OPN actions; closing the first with continue saves it and reloads.
                // The first now comes back closed, so ContinueClosureCorrectiveAction selects the
                // second and opens its closure dialog.
                if (_isCloseSaveAndContinueEnabled)
                    ContinueClosureCorrectiveAction();
            }
            else
            {
                ActionListCount = 0;
            }
        }
        #endregion Refresh

        /// <summary>
        /// Order: owner callback, then the view, closure and reopen commands, then the base
        /// commands. Reading each command property builds the command if it has not been built yet.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (OnRaiseCommandChange != null)
            {
                OnRaiseCommandChange.Invoke();
            }
            if (ViewCorrectiveActionCommand != null)
            {
                ViewCorrectiveActionCommand.RaiseCanExecuteChanged();
            }
            if (ClosureCorrectiveActionCommand != null)
            {
                ClosureCorrectiveActionCommand.RaiseCanExecuteChanged();
            }
            if (ReopenCorrectiveActionCommand != null)
            {
                ReopenCorrectiveActionCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #region Override Base Methods
        #region CanAdd
        /// <summary>
        /// Adding needs the vessel id, inspection type, finding detail and the add permission from
        /// the module security key, but not a source id. It therefore also works in grid-only mode.
        /// </summary>
        protected override bool CanAdd()
        {
            return Items != null && !string.IsNullOrWhiteSpace(_vesselId) && 
                    !string.IsNullOrWhiteSpace(_inspectionTypeName) && _detail != null &&
                    VMService.ModuleService.GetSecurityKey("Inspection", "E72CFCE9-EEE6-4DEF-95C4-0B80E5EBF5AD").Permission;
        }
        #endregion CanAdd

        #region ExecuteAdd
        /// <summary>
        /// Opens the add dialog with two callbacks. OnSaveChanged saves once. OnSaveContinue saves
        /// and then calls this method again to open a fresh add dialog.
        /// </summary>
        protected override void ExecuteAdd()
        {
            VMService.ModuleNavigationService.Inspection.NavigateToAddEditInspectionCorrectiveActionDialogView(NavigationContext, new InspectionNavigationParameter()
            {
                Detail = _detail,
                InspectionType = _inspectionTypeName,
                VesselId = _vesselId,
                OnSaveChanged = OnSaveChanged,
                OnSaveContinueChanged = OnSaveContinue
            });
        }
        #endregion ExecuteAdd

        #region CanEdit
        /// <summary>
        /// Editing is allowed only for a selected row that is not flagged deleted and whose status
        /// is OPN or INP. A CLS row must go through the reopen command, whose check requires CLS.
        /// </summary>
        protected override bool CanEdit()
        {
            return Items != null && Items.Any() && SelectedItem != null && !SelectedItem.IsDeleted &&
                    !string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_inspectionTypeName) && _detail != null && 
                    (SelectedItem.VlkIdStatus == Enumerations.CorrectiveActionStatus.OPN.GetKeyValue() || SelectedItem.VlkIdStatus == Enumerations.CorrectiveActionStatus.INP.GetKeyValue()) && 
                    VMService.ModuleService.GetSecurityKey("Inspection", "32D33941-290E-4F07-916D-1526F03C1139").Permission;
        }
        #endregion CanEdit

        #region ExecuteEdit
        /// <summary>
        /// Sends SelectedItem as the shared object in edit mode. OnEditSaveChanged either saves it
        /// to the server or copies the dialog values back onto SelectedItem.
        /// </summary>
        protected override void ExecuteEdit(InspectionFindingActionDetailViewModel item)
        {
            VMService.ModuleNavigationService.Inspection.NavigateToAddEditInspectionCorrectiveActionDialogView(NavigationContext, new InspectionNavigationParameter()
            {
                Detail = _detail,
                InspectionType = _inspectionTypeName,
                SharedObject = SelectedItem,
                VesselId = _vesselId,
                IsEditMode = true,
                OnSaveChanged = OnEditSaveChanged
            });
        }
        #endregion ExecuteEdit

        #region CanDelete
        /// <summary>
        /// Unlike edit and close, deleting checks neither status nor vessel id, only a selected
        /// non-deleted row and the delete permission.
        /// </summary>
        protected override bool CanDelete()
        {
            return Items != null && Items.Any() && SelectedItem != null && !SelectedItem.IsDeleted && VMService.ModuleService.GetSecurityKey("Inspection", "FC792529-9310-43B2-80CE-8E79E36E37DA").Permission;
        }
        #endregion CanDelete

        #region ExecuteDelete
        /// <summary>
        /// Deletion is a soft flag set inside the confirm callback. The method itself returns a
        /// completed task and raises command changes as soon as Confirm returns.
        /// </summary>
        protected override Task ExecuteDelete(InspectionFindingActionDetailViewModel item)
        {
            VMService.DialogService.Confirm("Are you sure you want to delete selected item?", confirmed =>
            {
                // The answer is a nullable bool; only an explicit true deletes, while false or
                // null leaves the row untouched.
                if (confirmed.HasValue && confirmed.Value)
                {
                    // The row stays in Items flagged IsDeleted; the server save carries that flag,
                    // and local mode just excludes it from the count.
                    SelectedItem.IsDeleted = true;
                    if (!string.IsNullOrWhiteSpace(_defId))
                    {
                        // In server mode the flagged row is sent through SaveAndRefresh. The task
                        // is kept in a local and not awaited, so the callback returns before the
                        // save finishes.
                        Task res = SaveAndRefresh(SelectedItem);
                    }
                    else
                    {
                        SelectedItem = null;
                        // Recounts without deleted rows, e.g. three rows with one now flagged
                        // gives 2.
                        SetHeaderCount();
                        AddIsDirty();
                    }
                }
            });
            RaiseCommandChanges();
            return Task.FromResult<object>(null);
        }
        #endregion ExecuteDelete
        #endregion Override Base Methods
        #endregion Base Members Overriding

        #region View Action Methods
        #region CanViewCorrectiveAction
        /// <summary>
        /// Viewing needs a selection plus vessel id, inspection type and finding detail. It checks
        /// no permission and no status, so closed rows can be viewed too.
        /// </summary>
        private bool CanViewCorrectiveAction()
        {
            return (!string.IsNullOrWhiteSpace(_vesselId) && Items != null && Items.Any() && SelectedItem != null &&
                !string.IsNullOrWhiteSpace(_inspectionTypeName) && _detail != null);
        }
        #endregion CanViewCorrectiveAction

        #region ViewCorrectiveAction
        /// <summary>
        /// View mode passes no save callbacks, so closing this dialog sends nothing back to the
        /// collection.
        /// </summary>
        private void ViewCorrectiveAction()
        {
            VMService.ModuleNavigationService.Inspection.NavigateToAddEditInspectionCorrectiveActionDialogView(NavigationContext, new InspectionNavigationParameter()
            {
                Detail = _detail,
                InspectionType = _inspectionTypeName,
                SharedObject = SelectedItem,
                VesselId = _vesselId,
                IsViewMode = true,
            });
        }
        #endregion ViewCorrectiveAction
        #endregion View Action Methods

        #region Closure Action Methods
        #region CanClosureCorrectiveAction
        /// <summary>
        /// Closing needs the closure permission, the vessel id, inspection type and detail, and a
        /// selected row in OPN or INP status.
        /// </summary>
        private bool CanClosureCorrectiveAction()
        {
            return VMService.ModuleService.GetSecurityKey("Inspection", "4A710EC0-DACF-4F9B-A3E0-A6A85801830B").Permission && (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_inspectionTypeName) && _detail != null && Items!=null && Items.Any() && SelectedItem != null &&
                (SelectedItem.VlkIdStatus == Enumerations.CorrectiveActionStatus.OPN.GetKeyValue() || SelectedItem.VlkIdStatus == Enumerations.CorrectiveActionStatus.INP.GetKeyValue()));
        }
        #endregion CanClosureCorrectiveAction

        #region ClosureCorrectiveAction
        /// <summary>
        /// Builds the closure dialog parameter for SelectedItem, with OnEditSaveChanged as the
        /// single-save callback.
        /// </summary>
        private void ClosureCorrectiveAction()
        {
            InspectionNavigationParameter _parameter = new InspectionNavigationParameter()
            {
                Detail = _detail,
                InspectionType = _inspectionTypeName,
                SharedObject = SelectedItem,
                VesselId = _vesselId,
                OnSaveChanged = OnEditSaveChanged,
            };
            // The count includes the selected row, so continue is offered only when at least one
            // other non-deleted OPN or INP row remains. Example: two open rows give 2, so continue
            // is shown; one gives 1, so it is not.
            if (this.Items.Count(x => !x.IsDeleted && (x.VlkIdStatus == Enumerations.CorrectiveActionStatus.OPN.GetKeyValue() || x.VlkIdStatus == Enumerations.CorrectiveActionStatus.INP.GetKeyValue())) > 1)
            {
                _parameter.IsSaveContinue = true;
                _parameter.OnSaveContinueChanged = OnEditSaveContinueChanged;
            }
            VMService.ModuleNavigationService.Inspection.NavigateToAddEditInspectionFindingActionClosureDialogView(NavigationContext, _parameter);
        }
        #endregion ClosureCorrectiveAction
        #endregion Closure Action Methods

        #region Reopen Action Methods
        #region CanReopenCorrectiveAction
        /// <summary>
        /// Reopening needs the reopen permission, CLS status and a non-blank MacId. A row added
        /// only in the grid has no MacId until a server save assigns it, so it cannot be reopened.
        /// </summary>
        private bool CanReopenCorrectiveAction()
        {
            return VMService.ModuleService.GetSecurityKey("Inspection", "5157E00B-F245-4552-A2B1-22175155A521").Permission && (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_inspectionTypeName) && _detail != null && Items != null && Items.Any() && SelectedItem != null &&
                !string.IsNullOrWhiteSpace(SelectedItem.MacId) &&
                SelectedItem.VlkIdStatus == Enumerations.CorrectiveActionStatus.CLS.GetKeyValue());
        }
        #endregion CanReopenCorrectiveAction

        #region ReopenCorrectiveAction
        /// <summary>
        /// The reopen dialog returns through OnEditSaveChanged, which in local mode sets the status
        /// from whether the returned ClosureDate has a value.
        /// </summary>
        private void ReopenCorrectiveAction()
        {
            InspectionNavigationParameter _parameter = new InspectionNavigationParameter()
            {
                Detail = _detail,
                InspectionType = _inspectionTypeName,
                SharedObject = SelectedItem,
                VesselId = _vesselId,
                OnSaveChanged = OnEditSaveChanged,
            };
            VMService.ModuleNavigationService.Inspection.NavigateToFindingActionReopenDialogView(NavigationContext, _parameter);
        }
        #endregion ReopenCorrectiveAction
        #endregion Reopen Action Methods

        #region Save Methods
        #region OnSaveContinue
        /// <summary>
        /// Applies the closed action first through OnEditSaveChanged. In server mode that starts an
        /// async save and reload, so continuing is deferred to Refresh through the flag. In local
        /// mode SelectedItem already holds the new status, so the next closure opens at once.
        /// </summary>
        private void OnEditSaveContinueChanged(object obj)
        {
            OnEditSaveChanged(obj);
            if (!string.IsNullOrWhiteSpace(_defId))
                _isCloseSaveAndContinueEnabled = true;
            else
                ContinueClosureCorrectiveAction();
        }

        /// <summary>
        /// Clears the flag before anything else so later reloads do not restart the chain. If no
        /// non-deleted OPN or INP row is left, nothing happens and the chain ends.
        /// </summary>
        private void ContinueClosureCorrectiveAction()
        {
            _isCloseSaveAndContinueEnabled = false;
            if (Items.Any(x => !x.IsDeleted && (x.VlkIdStatus == Enumerations.CorrectiveActionStatus.OPN.GetKeyValue() || x.VlkIdStatus == Enumerations.CorrectiveActionStatus.INP.GetKeyValue())))
            {
                // Takes the first matching row in Items order and makes it the selection, because
                // ClosureCorrectiveAction works on SelectedItem.
                SelectedItem = Items.FirstOrDefault(x => !x.IsDeleted && (x.VlkIdStatus == Enumerations.CorrectiveActionStatus.OPN.GetKeyValue() || x.VlkIdStatus == Enumerations.CorrectiveActionStatus.INP.GetKeyValue()));
                ClosureCorrectiveAction();
            }
        }
        #endregion OnSaveContinue

        #region OnSaveContinue
        /// <summary>
        /// Callback for the add dialog's save-and-continue; Save reopens the add dialog afterwards.
        /// The task is not awaited.
        /// </summary>
        private void OnSaveContinue(object obj)
        {
            Task res = Save(obj, true);
        }
        #endregion OnSaveContinue

        #region OnSaveChanged
        /// <summary>
        /// Callback for the add dialog's plain save; the task is not awaited.
        /// </summary>
        private void OnSaveChanged(object obj)
        {
            Task res = Save(obj, false);
        }
        #endregion OnSaveChanged

        #region Save
        /// <summary>
        /// Chooses server or local saving. In server mode a fresh row copy is saved and the list
        /// reloaded. Otherwise, or when obj is not a row view model, AddToGrid adds it locally;
        /// AddToGrid ignores anything that is not a row view model. OnEditSaveChanged also uses
        /// this path in server mode, so edits are saved here too.
        /// </summary>
        private async Task Save(object obj, bool _isContinue)
        {
            if (!string.IsNullOrWhiteSpace(_defId) && obj != null && obj is InspectionFindingActionDetailViewModel)
            {
                await SaveAndRefresh(CreateInspectionFindingActionInstance(obj as InspectionFindingActionDetailViewModel));
            }
            else
            {
                AddToGrid(obj);
            }
            // Runs after the save above has finished; in server mode that means after the await.
            if (_isContinue)
                ExecuteAdd();
            RaiseCommandChanges();
        }
        #endregion Save

        #region CreateInspectionFindingActionInstance
        /// <summary>
        /// Wraps the same Entity object as the dialog's row, passing false as the third constructor
        /// argument. It rebuilds the linked requisitions, defects, work orders, drills, circulars
        /// and both attachment sets as new view models. Null lists stay null, and empty attachment
        /// lists become null.
        /// </summary>
        private InspectionFindingActionDetailViewModel CreateInspectionFindingActionInstance(InspectionFindingActionDetailViewModel objAction)
        {
            return new InspectionFindingActionDetailViewModel(objAction.Entity, NavigationContext, false)
            {
                LinkedRequisition = objAction.LinkedRequisition != null ? GetRequitionList(objAction.LinkedRequisition.ToList()) : null,
                LinkedDefects = objAction.LinkedDefects != null ? GetDefectsList(objAction.LinkedDefects.ToList()) : null,
                LinkedWorkOrder = objAction.LinkedWorkOrder != null ? GetWorkOrderList(objAction.LinkedWorkOrder.ToList()) : null,
                LinkedDrills = objAction.LinkedDrills != null ? GetDrillsList(objAction.LinkedDrills.ToList()) : null,
                LinkedTechnicalCircular = objAction.LinkedTechnicalCircular != null ? GetTechnicalCircularList(objAction.LinkedTechnicalCircular.ToList()) : null,
                ActionAttachment = objAction.ActionAttachment != null ? GetActionAttachmentList(objAction.ActionAttachment.ToList()) : null,
                ActionClosureAttachment = objAction.ActionClosureAttachment != null ? GetActionAttachmentClosureList(objAction.ActionClosureAttachment.ToList()) : null,
                FindingDetail = _detail,
                InspectionTypeName = _inspectionTypeName
            };
        }
        #endregion CreateInspectionFindingActionInstance

        #region SaveAndRefresh
        /// <summary>
        /// Marks this context and its parent as not dirty, awaits the server save, then calls the
        /// base Refresh without awaiting it. Only after that does the owner's save callback run.
        /// </summary>
        private async Task SaveAndRefresh(object obj)
        {
            CleanNavigationContext();
            await SaveInspectionFindingAction(_defId, obj);
            Refresh();
            if (_onSaveAction != null)
            {
                _onSaveAction.Invoke();
            }
        }
        #endregion SaveAndRefresh

        #region CleanNavigationContext
        /// <summary>
        /// Clears dirty state on this navigation context and, when present, its parent; it does
        /// nothing when the context is null.
        /// </summary>
        private void CleanNavigationContext()
        {
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
                if (NavigationContext.ParentNavigationContext != null)
                {
                    NavigationContext.ParentNavigationContext.ClearIsDirty();
                }
            }

        }
        #endregion CleanNavigationContext

        #region SaveInspectionFindingAction
        /// <summary>
        /// Sends one action for the given source id with source type INS. On success it finds the
        /// matching row in the response by RowIdentifier and copies the server-assigned MacId onto
        /// the sent row. It then uploads that row's action and closure attachments under the MacId.
        /// A cancelled call leaves the response null and nothing further happens.
        /// </summary>
        public async Task SaveInspectionFindingAction(string defId, object obj)
        {
            if (obj != null && obj is InspectionFindingActionDetailViewModel && Items != null && !string.IsNullOrWhiteSpace(defId))
            {
                InspectionFindingActionDetailViewModel objAction = (InspectionFindingActionDetailViewModel)obj;
                SaveMarineCorrectiveActionRequest request = new SaveMarineCorrectiveActionRequest();
                request.VesId = _vesselId;
                request.SourceId = defId;
                request.VlkIdSourceType = CorrectiveActionSource.INS.GetKeyValue();
                // The request always carries exactly one detail, the row's own Entity.
                request.CorrectiveActionDetails = new List<MarineCorrectiveActionDetail>() { objAction.Entity };

                if (request != null && request.CorrectiveActionDetails.Any())
                {
                    UpdateResponse<SaveMarineCorrectiveActionRequest> response = null;
                    AddIsBusy();
                    try
                    {
                        response = await VMService.DataService.SSMarineAPI.SaveCorrectiveActionDetail(request, GetCurrentCancellationToken());
                    }
                    catch (OperationCanceledException oce)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // Attachments are handled only after a successful response and while a vessel
                    // id is known.
                    if (response != null && response.OperationSuccess && !string.IsNullOrWhiteSpace(_vesselId))
                    {
                        if (objAction != null && response.Result.CorrectiveActionDetails.Any(x => x.RowIdentifier.Equals(objAction.RowIdentifier)))
                        {
                            // Reads MacId from the response row whose RowIdentifier equals the
                            // sent row's. Rows from GetEntity or Refresh each get a new Guid, so
                            // the match is unique.
                            objAction.MacId = response.Result.CorrectiveActionDetails.FirstOrDefault(x => x.RowIdentifier.Equals(objAction.RowIdentifier)).MacId;
                            if (objAction.ActionAttachment != null && objAction.ActionAttachment.Any() && !string.IsNullOrWhiteSpace(objAction.MacId))
                            {
                                // Stored attachments (non-blank DatId) that are flagged deleted
                                // are marked dirty before the upload call.
                                objAction.ActionAttachment.Where(x => !string.IsNullOrWhiteSpace(x.DatId) && x.IsDeleted).ForEach(x => x.AddIsDirty());
                                // Module details are fetched before uploading; the upload is keyed
                                // by vessel, the new MacId and the action-attachment category.
                                await objAction.ActionAttachment.GetModuleDetailForAttachment();
                                await objAction.ActionAttachment.UploadAttachments(_vesselId, objAction.MacId, DocumentCategory.ACTIONATTACHMENT, null);
                            }
                            // The same two steps for closure attachments, under the closure
                            // category.
                            if (objAction.ActionClosureAttachment != null && objAction.ActionClosureAttachment.Any() && !string.IsNullOrWhiteSpace(objAction.MacId))
                            {
                                objAction.ActionClosureAttachment.Where(x => !string.IsNullOrWhiteSpace(x.DatId) && x.IsDeleted).ForEach(x => x.AddIsDirty());
                                await objAction.ActionClosureAttachment.GetModuleDetailForAttachment();
                                await objAction.ActionClosureAttachment.UploadAttachments(_vesselId, objAction.MacId, DocumentCategory.ACTIONCLOSUREATTACHMENT, null);
                            }
                        }
                    }
                }
            }
        }
        #endregion SaveInspectionFindingAction

        #region AddToGrid
        /// <summary>
        /// Adds a new local row built from a copied entity with a fresh RowIdentifier, passing true
        /// as the third constructor argument. Vessel and source ids come from this collection.
        /// Status is always set to OPN with its color string, whatever the dialog held.
        /// </summary>
        private void AddToGrid(object obj)
        {
            if (obj != null && obj is InspectionFindingActionDetailViewModel && Items != null)
            {
                InspectionFindingActionDetailViewModel objEntity = (InspectionFindingActionDetailViewModel)obj;
                if (objEntity != null)
                {
                    Add(new InspectionFindingActionDetailViewModel(GetEntity(objEntity), NavigationContext, true)
                    {
                        LinkedRequisition = objEntity.LinkedRequisition != null ? GetRequitionList(objEntity.LinkedRequisition.ToList()) : null,
                        LinkedDefects = objEntity.LinkedDefects != null ? GetDefectsList(objEntity.LinkedDefects.ToList()) : null,
                        LinkedWorkOrder = objEntity.LinkedWorkOrder != null ? GetWorkOrderList(objEntity.LinkedWorkOrder.ToList()) : null,
                        LinkedDrills = objEntity.LinkedDrills != null ? GetDrillsList(objEntity.LinkedDrills.ToList()) : null,
                        LinkedTechnicalCircular = objEntity.LinkedTechnicalCircular != null ? GetTechnicalCircularList(objEntity.LinkedTechnicalCircular.ToList()) : null,
                        VesId = _vesselId,
                        SourceId = _defId,
                        ActionAttachment = objEntity.ActionAttachment != null ? GetActionAttachmentList(objEntity.ActionAttachment.ToList()) : null,
                        FindingDetail = _detail,
                        InspectionTypeName = _inspectionTypeName,
                        VlkIdStatus = Enumerations.CorrectiveActionStatus.OPN.GetKeyValue(),
                        Status = Enumerations.CorrectiveActionStatus.OPN.ToString(),
                        StatusColor = "#FFFF8D1F",
                    });
                    // Marks the collection dirty, recounts non-deleted rows and notifies that
                    // Items changed, in that order.
                    AddIsDirty();
                    SetHeaderCount();
                    RaisePropertyChanged(() => Items);
                }
            }
        }
        #endregion AddToGrid

        #region OnEditSaveChanged
        /// <summary>
        /// In server mode the dialog result is saved and the list reloaded through Save. In local
        /// mode the dialog values are copied onto SelectedItem. Nothing is copied when obj is not a
        /// row view model or nothing is selected.
        /// </summary>
        private void OnEditSaveChanged(object obj)
        {
            if (!string.IsNullOrWhiteSpace(_defId))
            {
                Task res = Save(obj, false);
            }
            else
            {
                if (obj != null && obj is InspectionFindingActionDetailViewModel && SelectedItem != null)
                {
                    InspectionFindingActionDetailViewModel objEntity = obj as InspectionFindingActionDetailViewModel;
                    SelectedItem.ActionTitle = objEntity.ActionTitle;
                    SelectedItem.Description = objEntity.Description;
                    SelectedItem.DueDate = objEntity.DueDate;
                    SelectedItem.CreatedDate = objEntity.CreatedDate;
                    SelectedItem.VlkIdResponsibility = objEntity.VlkIdResponsibility;
                    // Rank, role and position values are copied only when their matching selection
                    // flag is set on the dialog row; otherwise they become null.
                    SelectedItem.RankId = objEntity.IsRankSelected ? objEntity.RankId : null;
                    SelectedItem.RankName = objEntity.IsRankSelected ? objEntity.RankName : null;
                    SelectedItem.RoleId = objEntity.IsRoleSelected ? objEntity.RoleId : null;
                    SelectedItem.RoleName = objEntity.IsRoleSelected ? objEntity.RoleName : null;
                    SelectedItem.ThirdPartyPosition = objEntity.IsPositionSelected ? objEntity.ThirdPartyPosition : null;
                    SelectedItem.VlkIdStatus = objEntity.VlkIdStatus;
                    SelectedItem.Status = objEntity.Status;
                    SelectedItem.ClosureComments = objEntity.ClosureComments;
                    SelectedItem.ReopenReason = objEntity.ReopenReason;
                    SelectedItem.ClosureDate = objEntity.ClosureDate;
                    SelectedItem.ClosedBy = objEntity.ClosedBy;
                    SelectedItem.LinksCount = objEntity.LinksCount;
                    SelectedItem.ModuleAssociations = objEntity.ModuleAssociations;
                    // Linked collections and attachments are rebuilt as new view models rather
                    // than taking the dialog's instances; null lists stay null.
                    SelectedItem.LinkedRequisition = objEntity.LinkedRequisition != null ? GetRequitionList(objEntity.LinkedRequisition.ToList()) : null;
                    SelectedItem.LinkedDefects = objEntity.LinkedDefects != null ? GetDefectsList(objEntity.LinkedDefects.ToList()) : null;
                    SelectedItem.LinkedWorkOrder = objEntity.LinkedWorkOrder != null ? GetWorkOrderList(objEntity.LinkedWorkOrder.ToList()) : null;
                    SelectedItem.LinkedDrills = objEntity.LinkedDrills != null ? GetDrillsList(objEntity.LinkedDrills.ToList()) : null;
                    SelectedItem.LinkedTechnicalCircular = objEntity.LinkedTechnicalCircular != null ? GetTechnicalCircularList(objEntity.LinkedTechnicalCircular.ToList()) : null;
                    SelectedItem.ActionAttachment = objEntity.ActionAttachment != null ? GetActionAttachmentList(objEntity.ActionAttachment.ToList()) : null;
                    SelectedItem.ActionClosureAttachment = objEntity.ActionClosureAttachment != null ? GetActionAttachmentClosureList(objEntity.ActionClosureAttachment.ToList()) : null;
                    // Overrides the status copied above: a ClosureDate with a value gives CLS and
                    // its color string, otherwise OPN and the other color. An INP status from the
                    // dialog is therefore replaced with OPN when no ClosureDate is set.
                    SelectedItem.VlkIdStatus = objEntity.ClosureDate.HasValue ? Enumerations.CorrectiveActionStatus.CLS.GetKeyValue() : Enumerations.CorrectiveActionStatus.OPN.GetKeyValue();
                    SelectedItem.Status = objEntity.ClosureDate.HasValue ? Enumerations.CorrectiveActionStatus.CLS.GetDescription() : Enumerations.CorrectiveActionStatus.OPN.GetDescription();
                    SelectedItem.StatusColor = objEntity.ClosureDate.HasValue ? "#FF52A829" : "#FFFF8D1F";
                    SelectedItem.ActionTypeId = objEntity.ActionTypeId;
                    SelectedItem.ActionType = objEntity.ActionType;
                    // Called after the rank, role and position fields above have been set on the
                    // row.
                    SelectedItem.SetResponsibilityName();
                }
            }
            // Runs in both modes, so a local status change to CLS disables close and edit at once.
            // Reopen is enabled only if the row already has a MacId.
            RaiseCommandChanges();
        }
        #endregion OnEditSaveChanged

        #region GetActionAttachmentList
        /// <summary>
        /// Copies each attachment into a new DocumentDetail and view model with action-attachment
        /// parameters. The collection's SourceId is taken from the first item. Null or empty input
        /// returns null, not an empty collection.
        /// </summary>
        private DocumentDetailCollectionViewModel GetActionAttachmentList(List<DocumentDetailViewModel> documentDetailViewModels)
        {
            if (documentDetailViewModels != null && documentDetailViewModels.Any())
            {
                DocumentDetailCollectionViewModel ActionAttachmentList = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters()
                {
                    SourceId = documentDetailViewModels.Select(x => x.SourceId).FirstOrDefault(),
                    VesselId = _vesselId,
                    DocumentSubModule = SubModule.ASCAACTION,
                    Category = DocumentCategory.ACTIONATTACHMENT,
                    EtxId = "GLAS00000231"
                });
                // Every listed field is copied, IsDeleted included, so a deletion made in the
                // dialog is still present when SaveInspectionFindingAction uploads.
                documentDetailViewModels.ForEach(x => ActionAttachmentList.Add(new DocumentDetailViewModel(
                            new DocumentDetail
                            {
                                EttId = x.EttId,
                                DatId = x.DatId,
                                VesId = x.VesId,
                                SsmId = x.SsmId,
                                DctId = x.DctId,
                                SourceId = x.SourceId,
                                FilePath = x.FilePath,
                                UniqueIdentifier = x.UniqueIdentifier,
                                CloudDocumentStatus = x.CloudDocumentStatus,
                                Title = x.Title,
                                Description = x.Description,
                                CreatedOn = x.CreatedOn,
                                CategoryName = x.CategoryName,
                                WebAddress = x.WebAddress,
                                DocumentType = x.DocumentType,
                                IsDeleted = x.IsDeleted,
                                RequiredToSync = x.RequiredToSync,
                                CanRequestDocument = x.CanRequestDocument,
                                CloudFileName = x.CloudFileName,
                                DmfId = x.DmfId,
                                EtxId = x.EtxId,
                                IsNewDocument = x.IsNewDocument,
                                Originator = x.Originator,
                                ReplicateToVessel = x.ReplicateToVessel,
                                ThbId = x.ThbId
                            }, NavigationContext, new AttachmentParameters
                            {
                                SourceId = x.SourceId,
                                VesselId = _vesselId,
                                DocumentSubModule = SubModule.ASCAACTION,
                                Category = DocumentCategory.ACTIONATTACHMENT,
                                EtxId = "GLAS00000231"
                            }, null, false)));
                if (ActionAttachmentList != null && ActionAttachmentList.Any())
                    return ActionAttachmentList;
            }
            return null;
        }
        #endregion GetActionAttachmentList

        #region GetActionAttachmentClosureList
        /// <summary>
        /// Same copy as GetActionAttachmentList, but with the closure submodule, closure category
        /// and its own EtxId on both the collection and each item; it also returns null on null or
        /// empty input.
        /// </summary>
        private DocumentDetailCollectionViewModel GetActionAttachmentClosureList(List<DocumentDetailViewModel> documentDetailViewModels)
        {
            if (documentDetailViewModels != null && documentDetailViewModels.Any())
            {
                DocumentDetailCollectionViewModel ActionAttachmentList = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters()
                {
                    SourceId = documentDetailViewModels.Select(x => x.SourceId).FirstOrDefault(),
                    VesselId = _vesselId,
                    DocumentSubModule = SubModule.ASCAACTIONClosure,
                    Category = DocumentCategory.ACTIONCLOSUREATTACHMENT,
                    EtxId = "GLAS00000232"
                });
                documentDetailViewModels.ForEach(x => ActionAttachmentList.Add(new DocumentDetailViewModel(
                            new DocumentDetail
                            {
                                EttId = x.EttId,
                                DatId = x.DatId,
                                VesId = x.VesId,
                                SsmId = x.SsmId,
                                DctId = x.DctId,
                                SourceId = x.SourceId,
                                FilePath = x.FilePath,
                                UniqueIdentifier = x.UniqueIdentifier,
                                CloudDocumentStatus = x.CloudDocumentStatus,
                                Title = x.Title,
                                Description = x.Description,
                                CreatedOn = x.CreatedOn,
                                CategoryName = x.CategoryName,
                                WebAddress = x.WebAddress,
                                DocumentType = x.DocumentType,
                                IsDeleted = x.IsDeleted,
                                RequiredToSync = x.RequiredToSync,
                                CanRequestDocument = x.CanRequestDocument,
                                CloudFileName = x.CloudFileName,
                                DmfId = x.DmfId,
                                EtxId = x.EtxId,
                                IsNewDocument = x.IsNewDocument,
                                Originator = x.Originator,
                                ReplicateToVessel = x.ReplicateToVessel,
                                ThbId = x.ThbId
                            }, NavigationContext, new AttachmentParameters
                            {
                                SourceId = x.SourceId,
                                VesselId = _vesselId,
                                DocumentSubModule = SubModule.ASCAACTIONClosure,
                                Category = DocumentCategory.ACTIONCLOSUREATTACHMENT,
                                EtxId = "GLAS00000232"

                            }, null, false)));
                if (ActionAttachmentList != null && ActionAttachmentList.Any())
                    return ActionAttachmentList;
            }
            return null;
        }
        #endregion GetActionAttachmentClosureList

        #region SetHeaderCount
        /// <summary>
        /// Counts only rows not flagged deleted, e.g. four rows with one deleted gives 3; an empty
        /// or null Items gives 0.
        /// </summary>
        private void SetHeaderCount()
        {
            if (Items != null && Items.Any())
            {
                ActionListCount = Items.Count(x => !x.IsDeleted);
            }
            else
            {
                ActionListCount = 0;
            }
        }
        #endregion SetHeaderCount

        #region GetEntity
        /// <summary>
        /// Builds a new entity from the dialog row's listed fields with a fresh RowIdentifier.
        /// Responsibility values are gated by the rank, role and position flags, as in
        /// OnEditSaveChanged.
        /// </summary>
        private MarineCorrectiveActionDetail GetEntity(InspectionFindingActionDetailViewModel inspectionFindingActionDetail)
        {
            return new MarineCorrectiveActionDetail()
            {
                ActionTitle = inspectionFindingActionDetail.ActionTitle,
                Description = inspectionFindingActionDetail.Description,
                DueDate = inspectionFindingActionDetail.DueDate,
                CreatedDate = inspectionFindingActionDetail.CreatedDate,
                VlkIdResponsibility = inspectionFindingActionDetail.VlkIdResponsibility,
                RankId = inspectionFindingActionDetail.IsRankSelected ? inspectionFindingActionDetail.RankId : null,
                RankName = inspectionFindingActionDetail.IsRankSelected ? inspectionFindingActionDetail.RankName : null,
                RoleId = inspectionFindingActionDetail.IsRoleSelected ? inspectionFindingActionDetail.RoleId : null,
                RoleName = inspectionFindingActionDetail.IsRoleSelected ? inspectionFindingActionDetail.RoleName : null,
                ThirdPartyPosition = inspectionFindingActionDetail.IsPositionSelected ? inspectionFindingActionDetail.ThirdPartyPosition : null,
                VlkIdStatus = inspectionFindingActionDetail.VlkIdStatus,
                Status = inspectionFindingActionDetail.Status,
                LinksCount = inspectionFindingActionDetail.LinksCount,
                ModuleAssociations = inspectionFindingActionDetail.ModuleAssociations,
                RowIdentifier = Guid.NewGuid(),
                ActionType = inspectionFindingActionDetail.ActionType,
                ActionTypeId = inspectionFindingActionDetail.ActionTypeId
            };
        }
        #endregion GetEntity

        #region GetRequitionList
        /// <summary>
        /// Creates a new requisition link model and view model per item, keeping IsDeleted and
        /// setting this collection's vessel id. Unlike the attachment helpers, an empty list gives
        /// an empty collection; callers check for null before calling.
        /// </summary>
        private SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> GetRequitionList(List<LinkedOrderRequisitionDetailViewModel> linkedOrders)
        {
            return new SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>(linkedOrders.Select(x => { var itm = new LinkedOrderRequisitionDetailViewModel(new LinkedOrderRequisitionDetail() { VmaId = x.VmaId, OrderId = x.OrderId, OrderNumber = x.OrderNumber, OrderDate = x.OrderDate, RequestedDate = x.RequestedDate, PurchaseOrderPriority = x.PurchaseOrderPriority, Status = x.Status, OrderType = x.OrderType, OrderTitle = x.OrderTitle, CoyId = x.CoyId }, NavigationContext) { IsDeleted = x.IsDeleted, VesselId = _vesselId }; return itm; }));
        }
        #endregion GetRequitionList 

        #region GetWorkOrderList
        /// <summary>
        /// Copies each work order's listed fields into a new link model and view model. It carries
        /// IsDeleted, the JSA flags and the reschedule type, and sets this collection's vessel id.
        /// </summary>
        private SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel> GetWorkOrderList(List<LinkedWorkOrderDetailViewModel> linkedWorkOrder)
        {
            return new SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel>(linkedWorkOrder.Select(wo => { var itm = new LinkedWorkOrderDetailViewModel(new Contracts.Custom.Common.LinkedWorkOrderDetail() { VmaId = wo.VmaId, ComponentName = wo.ComponentName, DueDate = wo.DueDate, DwoId = wo.DwoId, IndicationTypeId = wo.IndicationTypeId, IntervalTypeId = wo.IntervalTypeId, IntervalTypeShortCode = wo.IntervalTypeShortCode, IntervalValue = wo.IntervalValue, JobId = wo.JobId, JobTypeDescription = wo.JobTypeDescription, JobTypeId = wo.JobTypeId, ParentPtrId = wo.ParentPtrId, PgrId = wo.PgrId, PstId = wo.PstId, PtrId = wo.PtrId, RescheduleCount = wo.RescheduleCount, ResponsibilityRankDescription = wo.ResponsibilityRankDescription, ResponsibilityRankShortCode = wo.ResponsibilityRankShortCode, StatusDescription = wo.StatusDescription, StatusId = wo.StatusId, WorkOrderId = wo.WorkOrderId, JobTypeShortCode = wo.JobTypeShortCode, WorkOrderName = wo.WorkOrderName, IntervalTypeDescription = wo.IntervalTypeDescription, StatusShortCode = wo.StatusShortCode }, NavigationContext) { JsaPermitRequired = wo.JsaPermitRequired, MappedJsaId = wo.MappedJsaId, JsaRequired = wo.JsaRequired, RescheduleType = wo.RescheduleType, IsDeleted = wo.IsDeleted, VesselId = _vesselId }; return itm; }));
        }
        #endregion GetWorkOrderList 

        #region GetDrillsList
        /// <summary>
        /// Reuses each drill's Entity in a new view model and copies the listed fields. It sets
        /// this collection's vessel id and vessel name.
        /// </summary>
        private SpecialisedObservableCollection<LinkedDrillCampaignResponseViewModel> GetDrillsList(List<LinkedDrillCampaignResponseViewModel> linkedDrills)
        {
            return new SpecialisedObservableCollection<LinkedDrillCampaignResponseViewModel>(linkedDrills.Select(drill => new LinkedDrillCampaignResponseViewModel(drill.Entity, NavigationContext) { VmaId = drill.VmaId, Category = drill.Category, GroupName = drill.GroupName, GroupId = drill.GroupId, RefNo = drill.RefNo, CurrentdueDate = drill.CurrentdueDate, RescheduledDate = drill.RescheduledDate, ReqRescheduledDate = drill.ReqRescheduledDate, ResponsibilityShortCode = drill.ResponsibilityShortCode, IsStanding = drill.IsStanding, VdcDescription = drill.VdcDescription, IsCritical = drill.IsCritical, DueDateBeforeResc = drill.DueDateBeforeResc, LastDoneDate = drill.LastDoneDate, DcdId = drill.DcdId, Remark = drill.Remark, TypeName = drill.TypeName,Reason = drill.Reason, ReasonToDelete = drill.ReasonToDelete, CategoryDeleted = drill.CategoryDeleted, GroupDeleted = drill.GroupDeleted, TypeDeleted = drill.TypeDeleted, MappingDeleted = drill.MappingDeleted, DcdDeleted = drill.DcdDeleted, VesselId = _vesselId , VesselName = _vesselName}));
        }
        #endregion GetDrillsList


        #region GetTechnicalCircularList
        /// <summary>
        /// Builds a new document link per circular, with this collection's vessel id in the model
        /// and IsDeleted on the view model.
        /// </summary>
        private SpecialisedObservableCollection<LinkedDocumentManagerResponseViewModel> GetTechnicalCircularList(List<LinkedDocumentManagerResponseViewModel> linkedDocumentManagerResponseViewModels)
        {
            return new SpecialisedObservableCollection<LinkedDocumentManagerResponseViewModel>(linkedDocumentManagerResponseViewModels.Select(x => { var itm = new LinkedDocumentManagerResponseViewModel(new EvraTo.Framework.Common.Model.DocumentManager.LinkedDocumentManagerResponse() { VmaId = x.VmaId, VesselId = _vesselId, FileName = x.FileName, DmfId = x.DmfId, UpdatedBy = x.UpdatedBy, UpdatedOn = x.UpdatedOn }, NavigationContext) { IsDeleted = x.IsDeleted }; return itm; }));
        }
        #endregion GetTechnicalCircularList 

        #region GetDefectsList
        /// <summary>
        /// Builds a new defect link model and view model per item, keeping IsDeleted and setting
        /// this collection's vessel id.
        /// </summary>
        private SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel> GetDefectsList(List<LinkedDefectWorkOrderDetailViewModel> linkedDefectWorkOrderDetailViewModels)
        {
            return new SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel>(linkedDefectWorkOrderDetailViewModels.Select(x => { var itm = new LinkedDefectWorkOrderDetailViewModel(new LinkedDefectWorkOrderDetail() { VmaId = x.VmaId, DefectId = x.DefectId, DefectNo = x.DefectNo, DefectTitle = x.DefectTitle, DefectCategory = x.DefectCategory, ComponentName = x.ComponentName, PlannedFor = x.PlannedFor, CurrentDueDate = x.CurrentDueDate, Responsibility = x.Responsibility, DefectStatus = x.DefectStatus }, NavigationContext) { IsDeleted = x.IsDeleted, VesselId = _vesselId }; return itm; }));
        }
        #endregion GetDefectsList 
        #endregion Save Methods

        #region Cleanup
        /// <summary>
        /// Drops the request, the three command instances and the owner callback before base
        /// cleanup. Reading a command property afterwards would build a new command.
        /// </summary>
        public override void Cleanup()
        {
            if (_request != null)
            {
                _request = null;
            }
            if (_closureCorrectiveActionCommand != null)
            {
                _closureCorrectiveActionCommand = null;
            }
            if (_closureCorrectiveActionCommand != null)
            {
                _closureCorrectiveActionCommand = null;
            }
            if (_viewCorrectiveActionCommand != null)
            {
                _viewCorrectiveActionCommand = null;
            }
            if (OnRaiseCommandChange != null)
            {
                OnRaiseCommandChange = null;
            }
            _reopenCorrectiveActionCommand = null;

            base.Cleanup();
        }
        #endregion Cleanup
    }
}
