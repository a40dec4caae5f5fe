/*
 * Lists the findings of one inspection and drives the actions on them. Refresh loads the findings
 * from the inspection API, wraps each in a row view model ordered by Order, and then runs the
 * inspection's OnSaveAction. Each command is enabled only for certain selection and cleared
 * states, some also need the inspection to be open and a security permission. Most actions open
 * the same findings dialog through GetEditViewFindingParameters, with flags that choose read-only
 * mode and the starting tab. Messenger registrations let other views request a reload or return a
 * component choice for a new defect. _selectedfindingId carries the selection across a reload.
 */
using EvraTo.DataServices.Shared.Contracts;
using DevExpress.Dashboard.Model;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel.InspectionManager;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Localize;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Inspections;
using EvraTo.Framework.Inspection.ViewModel.Start.Findings;

namespace EvraTo.Framework.Inspection.ViewModel.Data
{
    public partial class ReportFindingsCollectionViewModel : BaseEntityCollection<FindingListForInspectionResponseViewModel>
    {
        #region Fields
        /// <summary>
        /// Holds the inspection, vessel, rating and system area ids, the closed and deleted state,
        /// and the OnSaveAction callback. Nearly every command and dialog builder reads it. Cleanup
        /// sets it to null.
        /// </summary>
        private InspectionNavigationParameter _inspectionNavigationParameter;
        /// <summary>
        /// Defect form name passed to defect navigation. It is set only inside Refresh, after the
        /// list loads, so it stays null until the first refresh finishes.
        /// </summary>
        private string _damageFormLabel;
        /// <summary>
        /// Id of the finding to reselect after the next reload; GetFindingListForInspection reads
        /// it and then clears it. Example: reopening "F1" stores "F1", the reload rebuilds Items,
        /// SelectedItem becomes the row whose DefId is "F1", and the field goes back to null.
        /// </summary>
        private string _selectedfindingId;
        private List<MenuItem> _linkMenu;
        #endregion

        #region Properties
        /// <summary>
        /// Menu entries for adding a defect, unlinking and viewing links. The list is built once in
        /// the constructor.
        /// </summary>
        public List<MenuItem> LinkMenu
        {
            get { return _linkMenu; }
            // Set raises property-changed, so bindings pick up a replaced list.
            set { Set(() => LinkMenu, ref _linkMenu, value); }
        }
        #endregion

        #region Command Declarations
        /// <summary>
        /// Backing fields for lazily built commands. Cleanup nulls them all, and a later read of a
        /// public getter would build a new instance.
        /// </summary>
        private RelayCommand _viewFindingCommand;
        private RelayCommand _navigateManageActionsCommand;
        private RelayCommand<FindingListForInspectionResponseViewModel> _manageActionsCommand;
        private RelayCommand<FindingListForInspectionResponseViewModel> _openAttachmentCommand;
        private RelayCommand _addDefectCommand;
        private RelayCommand<FindingListForInspectionResponseViewModel> _viewDefectDetailsCommand;
        private RelayCommand _unlinkCommand;
        private RelayCommand _viewLinksCommand;
        private RelayCommand _closeFindingCommand;
        private RelayCommand _reopenFindingCommand;
        private RelayCommand<FindingListForInspectionResponseViewModel> _openLinksCommand;
        #endregion

        #region Command Declarations - Public
        /// <summary>
        /// View Finding Details
        /// </summary>
        public RelayCommand ViewFindingCommand
        {
            get
            {
                // The first read creates the command and later reads return the same instance, so
                // RaiseCanExecuteChanged reaches the command the view is bound to.
                return _viewFindingCommand ?? (_viewFindingCommand = new RelayCommand(
                    () => ViewFinding(),
                    () => CanViewFinding()));
            }
        }

        /// <summary>
        /// Works on the selected row, unlike ManageActionsCommand, which takes the row as its
        /// parameter.
        /// </summary>
        public RelayCommand NavigateManageActionsCommand
        {
            get
            {
                return _navigateManageActionsCommand ?? (_navigateManageActionsCommand = new RelayCommand(
                    () => NavigateManageActions(),
                    () => CanNavigateManageActions()));
            }
        }       

        /// <summary>
        /// Has no CanExecute predicate, so it is always enabled and ManageActions gets whatever the
        /// binding passes.
        /// </summary>
        public RelayCommand<FindingListForInspectionResponseViewModel> ManageActionsCommand
        {
            get
            {
                return _manageActionsCommand ?? (_manageActionsCommand = new RelayCommand<FindingListForInspectionResponseViewModel>(
                    (finding) => ManageActions(finding)));
            }
        }

        /// <summary>
        /// Has no CanExecute predicate; OpenAttachment returns at once for a null finding.
        /// </summary>
        public RelayCommand<FindingListForInspectionResponseViewModel> OpenAttachmentCommand
        {
            get
            {
                return _openAttachmentCommand ?? (_openAttachmentCommand = new RelayCommand<FindingListForInspectionResponseViewModel>(
                    (finding) => OpenAttachment(finding)));
            }
        }

        /// <summary>
        /// Enabled by CanAddDefect; it opens the component tree whose result comes back through
        /// NavigateAddDefect.
        /// </summary>
        public RelayCommand AddDefectCommand
        {
            get
            {
                return _addDefectCommand ?? (_addDefectCommand = new RelayCommand(
                    () => AddDefect(),
                    () => CanAddDefect()));
            }
        }

        /// <summary>
        /// Opens the defect linked to the given row; a null row does nothing.
        /// </summary>
        public RelayCommand<FindingListForInspectionResponseViewModel> ViewDefectDetailsCommand
        {
            get
            {
                return _viewDefectDetailsCommand ?? (_viewDefectDetailsCommand = new RelayCommand<FindingListForInspectionResponseViewModel>(
                    (selectedDefect) => ViewDefectDetails(selectedDefect)));
            }
        }

        /// <summary>
        /// Shares CanEdit's rules through CanUnlink.
        /// </summary>
        public RelayCommand UnlinkCommand
        {
            get
            {
                return _unlinkCommand ?? (_unlinkCommand = new RelayCommand(
                    () => Unlink(),
                    () => CanUnlink()));
            }
        }

        /// <summary>
        /// Needs only a selected finding with a DefId, with no permission check.
        /// </summary>
        public RelayCommand ViewLinksCommand
        {
            get
            {
                return _viewLinksCommand ?? (_viewLinksCommand = new RelayCommand(
                    () => ViewLinks(),
                    () => CanViewLinks()));
            }
        }

        /// <summary>
        /// CanCloseFinding needs an open finding on an open inspection, plus permission.
        /// </summary>
        public RelayCommand CloseFindingCommand
        {
            get
            {
                return _closeFindingCommand ?? (_closeFindingCommand = new RelayCommand(
                    () => CloseFinding(),
                    () => CanCloseFinding()));
            }
        }

        /// <summary>
        /// CanReopenFinding needs a cleared finding on an open inspection, plus permission.
        /// </summary>
        public RelayCommand ReopenFindingCommand
        {
            get
            {
                return _reopenFindingCommand ?? (_reopenFindingCommand = new RelayCommand(
                    () => ReopenFinding(),
                    () => CanReopenFinding()));
            }
        }

        /// <summary>
        /// Selects the passed row before opening its links, so the selection matches the dialog.
        /// </summary>
        public RelayCommand<FindingListForInspectionResponseViewModel> OpenLinksCommand
        {
            get
            {
                return _openLinksCommand ?? (_openLinksCommand = new RelayCommand<FindingListForInspectionResponseViewModel>(
                    (finding) => OpenLinks(finding)));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The parameter is stored before InitialiseLinkMenuItem because building the menu reads
        /// the command getters, which creates those commands.
        /// </summary>
        public ReportFindingsCollectionViewModel(INavigationContext context, InspectionNavigationParameter parameter) : base(context)
        {
            // A dictionary sent on this instance's ID token carries a component-tree choice. It
            // arrives here because AddDefect passes ID as ParentId.
            Messenger.Default.Register<Dictionary<string, object>>(this, ID, NavigateAddDefect);
            // This token is not tied to the instance, so one true message reloads every live
            // instance registered on it; false is ignored.
            Messenger.Default.Register<bool>(this, "RefreshTabsToken", RefreshCollection);
            // The same reload, addressed only to this instance through its ID.
            Messenger.Default.Register<bool>(this, ID, RefreshCollection);

            _inspectionNavigationParameter = parameter;
            InitialiseLinkMenuItem();
        }
        #endregion

        #region Base Class Methods
        /// <summary>
        /// Refresh
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        protected override async Task Refresh(CancellationToken token)
        {
            // The list loads first, so the label and the OnSaveAction below run after the items
            // are in place.
            await GetFindingListForInspection(token);

            // The fallback literal is used when ModuleService or GlobalSettings is null or the
            // configured name is blank.
            _damageFormLabel = VMService.ModuleService != null && VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.DefectFormName) ?
                VMService.ModuleService.GlobalSettings.DefectFormName : "TEC01";

            // The callback runs on every refresh, including reloads caused by messages, deletions,
            // reopens and attachment saves.
            if (_inspectionNavigationParameter != null && _inspectionNavigationParameter.OnSaveAction != null)
            {
                _inspectionNavigationParameter.OnSaveAction();
            }
        }//Refresh

        /// <summary>
        /// Raise Command Changes
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            // The getters create commands on demand, so each check passes, and reading the
            // property here builds any command not yet made.
            if (NavigateManageActionsCommand != null)
            {
                NavigateManageActionsCommand.RaiseCanExecuteChanged();
            }

            if (ViewFindingCommand != null)
            {
                ViewFindingCommand.RaiseCanExecuteChanged();
            }

            if (AddDefectCommand != null)
            {
                AddDefectCommand.RaiseCanExecuteChanged();
            }

            if (ReopenFindingCommand != null)
            {
                ReopenFindingCommand.RaiseCanExecuteChanged();
            }

            if (OpenAttachmentCommand != null)
            {
                OpenAttachmentCommand.RaiseCanExecuteChanged();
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

            // The base call comes last, after this class's commands are raised.
            base.RaiseCommandChanges();
        }//RaiseCommandChanges

        /// <summary>
        /// Can run Add command
        /// </summary>
        /// <returns>True if allowed, False if not allowed</returns>
        protected override bool CanAdd()
        {
            // get permissions from security functions
            return _inspectionNavigationParameter != null && !_inspectionNavigationParameter.InspectionClosedDate.HasValue && VMService.ModuleService.GetSecurityKey(
                               "Inspection",
                               "211CB626-8D18-4702-8E2F-0A5986392398").Permission;

        }//CanAdd

        /// <summary>
        /// Execute Add command call edit window
        /// </summary>
        protected override void ExecuteAdd()
        {
            // The dialog needs an inspection id to attach the new finding to, so a missing one
            // stops here with an error alert.
            if (_inspectionNavigationParameter == null || string.IsNullOrWhiteSpace(_inspectionNavigationParameter.InspectionId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to open Dialog window, parameters missing.");
                return;
            }
            // GetAddFindingParameters clears DefId, so the dialog opens empty rather than on the
            // selected finding.
            VMService.ModuleNavigationService.Inspection.NavigateToAddEditFindingsDialogView(NavigationContext, GetAddFindingParameters());
        }//ExecuteAdd

        /// <summary>
        /// Can run edit command
        /// </summary>
        /// <returns></returns>
        protected override bool CanEdit()
        {

            // get permissions from security functions
            return SelectedItem != null &&
                !SelectedItem.DateCleared.HasValue &&
                !string.IsNullOrEmpty(SelectedItem.Entity.DefId) &&
                _inspectionNavigationParameter != null && !_inspectionNavigationParameter.InspectionClosedDate.HasValue &&
                VMService.ModuleService.GetSecurityKey(
                "Inspection",
                "59E86A3F-BA46-409F-8500-6D8608AA427C").Permission;
        }//CanEdit

        /// <summary>
        /// Execute the edit call and open the edit view
        /// </summary>
        protected override void ExecuteEdit(FindingListForInspectionResponseViewModel item)
        {
            // Same guard as ExecuteAdd.
            if (_inspectionNavigationParameter == null || string.IsNullOrWhiteSpace(_inspectionNavigationParameter.InspectionId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to open Dialog window, parameters missing.");
                return;
            }

            // The item argument is not read; the DefId comes from SelectedItem through the null
            // defId fallback.
            VMService.ModuleNavigationService.Inspection.NavigateToAddEditFindingsDialogView(NavigationContext, GetEditViewFindingParameters());
        }//ExecuteEdit

        /// <summary>
        /// Can run Delete command
        /// </summary>
        /// <returns>True if allowed, False if not allowed</returns>
        protected override bool CanDelete()
        {
            // get permissions from security functions
            return SelectedItem != null &&
                    !SelectedItem.DateCleared.HasValue &&
                    !string.IsNullOrEmpty(SelectedItem.Entity.DefId) &&
                    _inspectionNavigationParameter != null && !_inspectionNavigationParameter.InspectionClosedDate.HasValue &&
                    VMService.ModuleService.GetSecurityKey(
                                                       "Inspection",
                                                       "FC792529-9310-43B2-80CE-8E79E36E37DA").Permission;
        }

        /// <summary>
        /// Execute deletion of record
        /// </summary>
        /// <returns></returns>
        protected async override Task ExecuteDelete(FindingListForInspectionResponseViewModel item)
        {
            // Stored so the reload after deletion can reselect. The deleted id is no longer in the
            // list, so SelectedItem becomes null. If the user declines, the id stays stored and
            // the next refresh reselects that finding.
            _selectedfindingId = item.DefId;

            // Only an explicit true continues. A null result or false leaves the finding in place.
            VMService.DialogService.Confirm("Are you sure you want to delete the selected finding?",
                (result) =>
                {
                    if (result.HasValue && result.Value)
                    {
                        // Validation runs first, and deletion starts only if the server says the
                        // finding may be deleted.
                        var task = ValidateCanDeleteFindingAsync(item.DefId);
                    }
                });
        }//ExecuteDelete
        #endregion

        #region Private Methods
        /// <summary>
        /// Handler for both bool messages; a false value does nothing.
        /// </summary>
        private void RefreshCollection(bool isRefresh)
        {
            if (isRefresh)
            {
                // Calls the base class's parameterless Refresh overload.
                Refresh();
            }
        }

        /// <summary>
        /// Returns without adding rows when there is no inspection id, when the call is cancelled,
        /// or when the API returns null. Other exceptions leave the method after the finally block.
        /// </summary>
        private async Task GetFindingListForInspection(
            CancellationToken token)
        {
            // initialise result
            List<FindingListForInspectionResponse> result = null;

            // ensure there is a destination to load
            if (_inspectionNavigationParameter != null
                && !string.IsNullOrWhiteSpace(_inspectionNavigationParameter.InspectionId))
            {
                // The rating id is sent along with the inspection and vessel ids, so the server
                // can narrow the list with it.
                var request = new FindingListForInspectionRequest()
                {
                    InspectionId = _inspectionNavigationParameter.InspectionId,
                    VesselId = _inspectionNavigationParameter.VesselId,
                    RatingId = _inspectionNavigationParameter.RatingId
                };

                // Cancellation is swallowed and leaves result null, so no rows are added.
                try
                {
                    // get result from DataService
                    result = await VMService.DataService.InspectionManagerAPI.GetFindingListForInspection(
                        request, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    // Runs on success, cancellation or an error, but only when an inspection id
                    // was present.
                    RemoveIsBusy();
                }
            }
            // Null here means no inspection id, a cancelled call, or a null API response.
            if (result != null)
            {
                // Each response is wrapped with the navigation context, a true flag and the
                // inspection's root/direct-cause setting, then sorted ascending by Order. Example:
                // orders 3, 1, 2 are added as 1, 2, 3. The query is deferred, so it is not null
                // and the check below always passes.
                var findings = result.Select(x => new FindingListForInspectionResponseViewModel(x, NavigationContext, true, _inspectionNavigationParameter.IsRootAndDirectCauseMandatory)).OrderBy(x => x.Order);

                // if any findings have been returned
                if (findings != null)
                {
                    // add to the item collection
                    AddRange(findings);

                    // Only set after a delete or reopen; a plain reload keeps whatever selection
                    // the base class leaves.
                    if (!string.IsNullOrWhiteSpace(_selectedfindingId))
                    {
                        // FirstOrDefault yields null when the id is gone, for example after a
                        // deletion.
                        SelectedItem = Items.FirstOrDefault(x => x.DefId == _selectedfindingId);
                        _selectedfindingId = null;
                    }
                }
            }
        }

        /// <summary>
        /// Notify Inspection parent of changes made to inspection tabs.
        /// </summary>
        private void RefreshInspectionListing()
        {
            // The parent view listens on this token and reloads the inspection whose id is sent.
            Messenger.Default.Send(_inspectionNavigationParameter.InspectionId, "RefreshSelectedInspection");
        }

        /// <summary>
        /// Can view finding
        /// </summary>
        /// <returns></returns>
        private bool CanViewFinding()
        {
            // Viewing only needs a selection; cleared findings and closed inspections can still be
            // viewed.
            return SelectedItem != null;
        }

        /// <summary>
        /// View the Finding Details Screen
        /// </summary>
        private void ViewFinding()
        {
            // Same inspection-id guard as add and edit.
            if (_inspectionNavigationParameter == null || string.IsNullOrWhiteSpace(_inspectionNavigationParameter.InspectionId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to open Dialog window, parameters missing.");
                return;
            }
            // true opens the dialog read-only on the selected finding.
            VMService.ModuleNavigationService.Inspection.NavigateToAddEditFindingsDialogView(NavigationContext, GetEditViewFindingParameters(true));
        }//ViewFinding

        /// <summary>
        /// Deletes one finding and reports the result. Only RecordsAffected above zero counts as
        /// success and triggers a reload and command refresh. The parent listing is notified
        /// afterwards whatever the outcome.
        /// </summary>
        private async Task DeleteFindingDetail(string selectedfindingId)
        {
            if (!string.IsNullOrWhiteSpace(selectedfindingId))
            {
                // get a cancellation token for this command
                var token = GetCurrentCancellationToken();
                // signal work is being performed and refresh UI
                AddIsBusy();
                // The inspection and vessel ids go with the finding id, so the server can identify
                // which inspection's record to remove.
                var request = new DeleteInspectionFindingRequest()
                {
                    FindingId = selectedfindingId,
                    InspectionId = _inspectionNavigationParameter.InspectionId,
                    VesselId = _inspectionNavigationParameter.VesselId
                };
                // AddIsBusy above is matched by RemoveIsBusy in finally, so the busy state clears
                // on every exit path.
                try
                {
                    // call api
                    var response = await VMService.DataService.InspectionManagerAPI.DeleteInspectionFindingDetail(request, token);
                    // if response was valid and disconnected from any other defects
                    if (response != null && response.RecordsAffected > 0)
                    {
                        // The reload keeps _selectedfindingId from ExecuteDelete, but the deleted
                        // row is gone, so the selection clears.
                        VMService.DialogService.AlertOnUI(MessageType.Success, "Finding deleted successfully.");
                        Refresh();
                        RaiseCommandChanges();
                    }
                    else
                    {
                        // A null response and zero affected records both land here.
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Finding failed to delete.");
                    }
                }
                catch (OperationCanceledException)
                {
                    // user cancelled request, take no further action
                }
                finally
                {
                    RemoveIsBusy();
                }
                // Runs after the finally block on success, failure or cancellation, so the
                // parent's counts are refreshed in each case.
                RefreshInspectionListing();
            }
        }

        /// <summary>
        /// Asks the server whether the finding may be deleted. On false it stops silently, with no
        /// alert. On true it starts DeleteFindingDetail.
        /// </summary>
        private async Task ValidateCanDeleteFindingAsync(string selectedfindingId)
        {
            if (!string.IsNullOrWhiteSpace(selectedfindingId))
            {
                // get a cancellation token for this command
                var token = GetCurrentCancellationToken();
                // signal work is being performed and refresh UI
                AddIsBusy();
                try
                {
                    // Cancellation goes to the catch below, and deletion is never attempted.
                    var isValid= await VMService.DataService.VesselServiceCoreAPI.ValidateCanDeleteFinding(selectedfindingId, token);

                    if (isValid)
                    {
                        // DeleteFindingDetail runs until its first await before returning, so its
                        // own AddIsBusy happens before this method's finally calls RemoveIsBusy.
                        var task = DeleteFindingDetail(selectedfindingId);
                    }
                }
                catch (OperationCanceledException)
                {
                    // user cancelled request, take no further action
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }
        /// <summary>
        /// Navigation only needs a selection; ManageActions then decides whether the dialog is
        /// editable.
        /// </summary>
        private bool CanNavigateManageActions()
        {
            return SelectedItem != null;
        }

        /// <summary>
        /// Go to Action Screen
        /// </summary>
        private void NavigateManageActions() => ManageActions(SelectedItem);

        /// <summary>
        /// The flag is true only when the finding is open, the inspection is neither deleted nor
        /// closed, and AreAccessible is true; a null AreAccessible counts as false. Its negation is
        /// passed as isInViewMode, and the dialog opens on the corrective-actions tab. Example: an
        /// open finding with AreAccessible null opens read-only.
        /// </summary>
        private void ManageActions(FindingListForInspectionResponseViewModel finding)
        {
            bool shouldLoadReadOnly = finding != null && !finding.DateCleared.HasValue &&
                                     _inspectionNavigationParameter != null && !_inspectionNavigationParameter.IsInspectionDeleted &&
                                     !_inspectionNavigationParameter.InspectionClosedDate.HasValue && _inspectionNavigationParameter.AreAccessible.GetValueOrDefault();

            VMService.ModuleNavigationService.Inspection.NavigateToAddEditFindingsDialogView(NavigationContext, GetEditViewFindingParameters(!shouldLoadReadOnly, true, finding.DefId));
        }

        /// <summary>
        /// The vessel id comes from the row and the vessel name from the inspection parameter. ID
        /// is passed as the parent, together with the defect id and the current form label.
        /// </summary>
        private void ViewDefectDetails(FindingListForInspectionResponseViewModel finding)
        {
            if (finding != null)
            {
                VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(NavigationContext, ID, _inspectionNavigationParameter.SystemAreaId, null, finding.VesselId, _inspectionNavigationParameter.VesselName, finding.DefectId, _damageFormLabel, null, false, true);
            }
        }

        /// <summary>
        /// RelayCommand takes a synchronous action, so this only starts ReopenFindingAsync.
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

            // Stored before the call, so the reload after a successful reopen selects the same
            // finding again.
            _selectedfindingId = SelectedItem.DefId;
            var token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                // The row's underlying entity is sent, not just its id.
                var response = await VMService.DataService.VesselServiceCoreAPI.ReopenFindingAction(SelectedItem.Entity, token);
                // Only RecordsAffected above zero counts as success; a null response counts as
                // failure.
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
            // Like deletion, the parent listing is notified whatever the outcome.
            RefreshInspectionListing();
        }

        /// <summary>
        /// Opens the attachments of the finding; cleared findings keep their documents.
        /// </summary>
        private void OpenAttachment(FindingListForInspectionResponseViewModel finding)
        {
            // The command has no CanExecute, so a null row is possible and is ignored here.
            if (finding == null)
            {
                return;
            }

            // SourceId ties the attachments to the finding. OnSaveAction = Refresh reloads the
            // list after the attachments dialog saves.
            var parameters = new EvraTo.Framework.Common.Module.ViewModel.Data.ViewDocumentsParameters(NavigationContext)
            {
                AttachmentsParameters = GetAttachmentParameters(finding.DefId, finding.VesselId, finding.DateCleared),
                ParentId = ID,
                SourceId = finding.DefId,
                TemplateViewModel = new EvraTo.Framework.Common.Module.ViewModel.ViewAttachments.AttachmentViewModels.InspectionFindingsAttachmentViewModel(NavigationContext, finding),
                OnSaveAction = Refresh
            };
            // Opens the shared attachments dialog with the finding-specific template.
            VMService.ModuleNavigationService.Common.NavigateCommonAttachmentsDialog(NavigationContext, parameters);
        }

        /// <summary>
        /// CanDeleteFunc ignores its argument and checks the captured dateCleared. Example: a
        /// finding with a DateCleared value returns false for every document, so none can be
        /// deleted; an open finding returns true.
        /// </summary>
        private AttachmentParameters GetAttachmentParameters(string sourceId, string vesselId, DateTime? dateCleared)
        {
            return new AttachmentParameters()
            {
                IsFinalSave = false,
                DocumentSubModule = SubModule.Inspection,
                VesselId = vesselId,
                Category = DocumentCategory.InspectionFinding,
                SourceId = sourceId,
                CanDeleteFunc = new Func<object, bool>(x => !dateCleared.HasValue),
                EtxId = "GLAS00000192"
            };
        }

        /// <summary>
        /// Enabled only for a selected, open finding with no linked defect, and only with
        /// permission. The inspection's closed date is not checked here.
        /// </summary>
        private bool CanAddDefect()
        {
            return SelectedItem != null && !SelectedItem.DateCleared.HasValue && !SelectedItem.IsDefectLinked &&
                VMService.ModuleService.GetSecurityKey(
                                               "Inspection",
                                               "FD070605-7744-443C-BCDE-F066877C7BD4").Permission;
        }

        /// <summary>
        /// Opens the component tree first. ParentId is this instance's ID, the token
        /// NavigateAddDefect listens on. LocateSystemArea is true only when a system area id is
        /// set, and then PgrId tells the tree where to start.
        /// </summary>
        private void AddDefect()
        {
            var parameters = new Dictionary<string, object>
            {
                { "VesselId", _inspectionNavigationParameter.VesselId },
                { "VesselName", _inspectionNavigationParameter.VesselName },
                { "ChangeSystemArea", false },
                { "ComponentSelectionMandatory", false},
                { "ParentId", ID },
                { "SystemAreaOriginModule", EnumsHelper.GetKeyValue(VesselModules.Inspection)},
                { "PgrId", _inspectionNavigationParameter.SystemAreaId },
                { "LocateSystemArea" , !string.IsNullOrWhiteSpace(_inspectionNavigationParameter.SystemAreaId) }
            };
            VMService.ModuleNavigationService.Common.NavigateSystemAreaComponentTreeView(NavigationContext, parameters);
        }//AddDefect

        /// <summary>
        /// Expects the keys ComponentTreeResponse and ComponentSelectionMandatory. A missing key
        /// makes the indexer throw, and a non-bool mandatory value makes the cast throw. A response
        /// of another type becomes null through "as", so no navigation happens. The defect is
        /// pre-filled from the row selected when the message arrives.
        /// </summary>
        private void NavigateAddDefect(Dictionary<string, object> parameter)
        {
            if (parameter != null)
            {
                var componentTreeResponse = parameter["ComponentTreeResponse"] as ComponentCategoryTreeResponseViewModel;
                var mandatory = (bool)parameter["ComponentSelectionMandatory"];

                if (_inspectionNavigationParameter != null && !string.IsNullOrWhiteSpace(_inspectionNavigationParameter.VesselId) && componentTreeResponse != null && SelectedItem != null)
                {
                    VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefectFromInspection(
                        NavigationContext,
                        componentTreeResponse.CategoryId,
                        componentTreeResponse.ComponentId,
                        _inspectionNavigationParameter.VesselId,
                        _inspectionNavigationParameter.VesselName,
                        null,
                        _damageFormLabel,
                        componentTreeResponse.ParentComponentId,
                        mandatory,
                        SelectedItem.Description,
                        SelectedItem.RankName,
                        SelectedItem.RankId,
                        null,
                        SelectedItem.DateIssued,
                        SelectedItem.DateDue,
                        SelectedItem.DefId,
                        ID);
                }
            }
        }

        /// <summary>
        /// Unlinking follows the same rules as editing: an open finding on an open inspection, plus
        /// permission.
        /// </summary>
        private bool CanUnlink()
        {
            return CanEdit();
        }

        /// <summary>
        /// Editable mode on the links tab, so links can be removed.
        /// </summary>
        private void Unlink()
        {
            VMService.ModuleNavigationService.Inspection.NavigateToAddEditFindingsDialogView(NavigationContext, GetEditViewFindingParameters(false, false, SelectedItem.DefId, true));
        }

        /// <summary>
        /// Only needs a selected finding with a DefId.
        /// </summary>
        private bool CanViewLinks()
        {
            return SelectedItem != null && !string.IsNullOrEmpty(SelectedItem.Entity.DefId);
        }

        private void ViewLinks()
        {
            // Read-only on the links tab.
            VMService.ModuleNavigationService.Inspection.NavigateToAddEditFindingsDialogView(NavigationContext, GetEditViewFindingParameters(true, false, SelectedItem.DefId, true));
        }

        /// <summary>
        /// Each entry uses its command's CanExecute to enable or disable itself.
        /// </summary>
        private void InitialiseLinkMenuItem()
        {
            LinkMenu = new List<MenuItem>();
            LinkMenu.Add(new MenuItem() { Command = AddDefectCommand, Label = "Add Technical Defect", ToolTip = "Add Technical Defect", Icon = "PlusGeometry" });
            LinkMenu.Add(new MenuItem() { Command = UnlinkCommand, Label = "Unlink", ToolTip = "Unlink", Icon = "UnMapGeometry" });
            LinkMenu.Add(new MenuItem() { Command = ViewLinksCommand, Label = "View Links", ToolTip = "View Links", Icon = "ViewGeometry" });
        }

        /// <summary>
        /// The permission lookup runs only when the other conditions pass; otherwise the result
        /// stays false.
        /// </summary>
        private bool CanCloseFinding()
        {
            bool canClose = false;
            if (SelectedItem != null && !SelectedItem.DateCleared.HasValue && _inspectionNavigationParameter != null && !_inspectionNavigationParameter.InspectionClosedDate.HasValue)
                canClose = VMService.ModuleService.GetSecurityKey("Inspection",
                "F9ABDEBB-8DE0-4180-9524-E6D21941A178").Permission;

            return canClose;
        }

        /// <summary>
        /// Closing requires every action to be cleared. Example: ManageActionCount 0 asks the user
        /// to add an action; counts of 3 managed and 2 cleared ask the user to close the remaining
        /// action; 3 and 3 open the dialog with close-finding visible.
        /// </summary>
        private void CloseFinding()
        {
            if (SelectedItem != null && SelectedItem.ManageActionCount == 0)
            {
                var parameters = new DialogParameters
                {
                    Header = "Alert",
                    Content = "Finding cannot be closed as there are no actions associated to it.",
                    OkButtonContent = "Add Corrective Action",
                    Closed = response =>
                    {
                        if (response.HasValue && response.Value)
                        {
                             // Editable dialog on the corrective-actions tab for the selected
                             // finding.
                             VMService.ModuleNavigationService.Inspection.NavigateToAddEditFindingsDialogView(NavigationContext, GetEditViewFindingParameters(false, true));
                        }
                    }
                };
                VMService.DialogService.Confirm(parameters);
            }
            else if (SelectedItem != null && SelectedItem.ManageActionCount > 0 && SelectedItem.ManageActionCount != SelectedItem.ClearedActionCount)
            {
                // Reached when some actions exist but not all are cleared.
                var parameters = new DialogParameters
                {
                    Header = "Alert",
                    Content = "Action(s) need to be closed before closing the Finding.",
                    OkButtonContent = "Go to Corrective Action",
                    Closed = response =>
                    {
                        if (response.HasValue && response.Value)
                        {
                            // Same destination as the no-actions case; only the wording differs.
                            VMService.ModuleNavigationService.Inspection.NavigateToAddEditFindingsDialogView(NavigationContext, GetEditViewFindingParameters(false, true));
                        }
                    }
                };
                VMService.DialogService.Confirm(parameters);
            }
            else
            {
                // All actions are cleared, so the dialog opens editable with the close-finding
                // option shown.
                VMService.ModuleNavigationService.Inspection.NavigateToAddEditFindingsDialogView(NavigationContext, GetEditViewFindingParameters(false, false, SelectedItem.DefId, false, true));
            }
        }

        /// <summary>
        /// Only cleared findings on an open inspection can be reopened; the permission is checked
        /// last.
        /// </summary>
        private bool CanReopenFinding()
        {
            bool canReopen = false;

            if (SelectedItem != null && SelectedItem.DateCleared.HasValue && _inspectionNavigationParameter != null && !_inspectionNavigationParameter.InspectionClosedDate.HasValue)
                canReopen = VMService.ModuleService.GetSecurityKey("Inspection",
                "2F94CCFC-83D6-4899-BED4-E33723AA5D8C").Permission;

            return canReopen;
        }

        /// <summary>
        /// Sets the selection first, so commands and later dialog parameters refer to this row.
        /// </summary>
        private void OpenLinks(FindingListForInspectionResponseViewModel finding)
        {
            SelectedItem = finding;
            VMService.ModuleNavigationService.Inspection.NavigateToAddEditFindingsDialogView(NavigationContext, GetEditViewFindingParameters(true, false, finding.DefId, true));

        }

        /// <summary>
        /// Cleans up each menu item, drops the parameter and the command instances, then lets the
        /// base class clean up.
        /// </summary>
        public override void Cleanup()
        {
            if (_inspectionNavigationParameter != null)
            {
                _inspectionNavigationParameter = null;
            }

            if (_linkMenu != null)
            {
                // Each MenuItem gets its own Cleanup before the list is dropped.
                _linkMenu.ForEach(x => x.Cleanup());
                _linkMenu = null;
            }

            _viewFindingCommand = null;
            _navigateManageActionsCommand = null;
            _manageActionsCommand = null;
            _reopenFindingCommand = null;
            _openAttachmentCommand = null;
            _addDefectCommand = null;
            _viewDefectDetailsCommand = null;
            _viewLinksCommand = null;
            _unlinkCommand = null;
            _closeFindingCommand = null;
            _openLinksCommand = null;
            // Base cleanup runs after this class's references are released.
            base.Cleanup();
        }

        #region Findings dialog parameters

        /// <summary>
        /// Parameters for adding a new finding to the current inspection.
        /// </summary>
        private FindingsDialogParameters GetAddFindingParameters()
        {
            // A null defId would fall back to the selected finding, so DefId is cleared here to
            // give a new, empty finding.
            var parameters = GetEditViewFindingParameters(false, false, null, false, false);
            parameters.DefId = null;
            return parameters;
        }

        /// <summary>
        /// Parameters for the findings dialog on the current inspection. A null defId falls back
        /// to the selected finding; the flags pick read-only mode, the tab the dialog opens on
        /// (corrective actions or links) and whether closing the finding is offered.
        /// </summary>
        private FindingsDialogParameters GetEditViewFindingParameters(bool isInViewMode = false, bool isCorrectiveActionsTabSelected = false, string defId = null, bool isLinksTabSelected = false, bool isCloseFindingVisible = false)
        {
            // Example for DefId: a null defId with a selected finding "F2" gives "F2"; with no
            // selection it gives null. OnSaveAction is forwarded, so saves in the dialog also run
            // the owner's callback.
            return new FindingsDialogParameters
            {
                InspectionId = _inspectionNavigationParameter.InspectionId,
                VesselId = _inspectionNavigationParameter.VesselId,
                VesselName = _inspectionNavigationParameter.VesselName,
                DefId = defId ?? SelectedItem?.DefId,
                IsInViewMode = isInViewMode,
                IsCorrectiveActionsTabSelected = isCorrectiveActionsTabSelected,
                IsLinksTabSelected = isLinksTabSelected,
                IsCloseFindingVisible = isCloseFindingVisible,
                OnSaveAction = _inspectionNavigationParameter.OnSaveAction,
                IsRootAndDirectCauseMandatory = _inspectionNavigationParameter.IsRootAndDirectCauseMandatory
            };
        }

        #endregion
        #endregion
    }//ReportFindingsCollectionViewModel
}
