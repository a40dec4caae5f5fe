/*
 * Drives a pageable list of vessel e-permits. It fetches pages from the data service using a
 * filter supplied through SetParameters, wraps each record in a VesselEPermitResponseViewModel,
 * and exposes commands that act on the selected permit. Each command's availability comes from the
 * selected permit's status and next-step keys and a module security key. For several commands it
 * also requires that the current user holds one of the permit's mapped roles, and selection
 * changes re-evaluate them all. Several actions open the permit detail page, while reopen, reject
 * and delete first confirm through a dialog and then call the marine API directly. The current
 * user is loaded asynchronously at construction, and the counts of COW and vessel permits are
 * re-announced after every refresh.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.VesselEPermit;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Marine.VesselEPermit;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public partial class VesselEPermitResponseCollectionViewModel : BaseScrollCollection<VesselEPermitResponseViewModel>
    {
        #region Public

        /// <summary>
        /// Invoked only after a successful delete, so the owner of this list can reload it; a
        /// status change calls Refresh on this collection instead.
        /// </summary>
        public Action OnRefreshAction;
        /// <summary>
        /// Receives the newly selected permit, or null, after OnSelectedItemChanged has
        /// re-evaluated command availability.
        /// </summary>
        public Action<VesselEPermitResponseViewModel> OnSelectedItemChangedAction;

        #endregion

        #region Private

        /// <summary>
        /// Filled asynchronously by GetCurrentUser from the constructor. While it is null,
        /// CheckMappedRole returns false, so every role-gated command reads as unavailable.
        /// </summary>
        private User _currentUser;
        /// <summary>
        /// Filter for the permit query. GetItems returns an empty page while it is null, so
        /// SetParameters must run before the first load. Its EpmParentId is also passed on in
        /// detail and links navigation.
        /// </summary>
        private VesselEPermitRequest _request;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private bool _isCOWPermitsVisible;
        private int _cowPermitsCount;
        private int _vesselEPermitsCount;
        /// <summary>
        /// Vessel permits are the visible list initially; ShowCOWPermits and ShowVesselEPermits set
        /// this flag and IsCOWPermitsVisible as opposites.
        /// </summary>
        private bool _isVesselEPermitsVisible = true;

        #endregion

        #region Properties

        public VesselHeaderDetailViewModel VesselHeaderDetail {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }

        public bool IsVesselEPermitsVisible {
            get => _isVesselEPermitsVisible;
            set => Set(() => IsVesselEPermitsVisible, ref _isVesselEPermitsVisible, value);
        }

        public bool IsCOWPermitsVisible {
            get => _isCOWPermitsVisible;
            set => Set(() => IsCOWPermitsVisible, ref _isCOWPermitsVisible, value);
        }

        /// <summary>
        /// A permit with a non-blank SsmId counts as a COW permit. Example: SsmIds "S1", "" and
        /// null give 1 here and 2 in VesselEPermitsCount. The value is computed on each read, so
        /// UpdateCount must raise the change after a refresh; the getter also stores its result in
        /// the backing field.
        /// </summary>
        public int COWPermitsCount => _cowPermitsCount = Items is not null && Items.Any(x => !string.IsNullOrWhiteSpace(x.SsmId)) ? Items.Count(x => !string.IsNullOrWhiteSpace(x.SsmId)) : 0;

        /// <summary>
        /// The complement of COWPermitsCount: permits whose SsmId is null, empty or whitespace.
        /// Both counts are 0 when Items is null.
        /// </summary>
        public int VesselEPermitsCount => _vesselEPermitsCount = Items is not null && Items.Any(x => string.IsNullOrWhiteSpace(x.SsmId)) ? Items.Count(x => string.IsNullOrWhiteSpace(x.SsmId)) : 0;

        #endregion

        #region Commands

        #region View E-PERMIT
        private RelayCommand _viewEpermitCommand;
        /// <summary>
        /// Commands are created lazily on first access. RaiseCommandChanges checks the backing
        /// fields so it never creates a command just to notify it, and Cleanup nulls them so a
        /// later access builds a fresh instance.
        /// </summary>
        public RelayCommand ViewEpermitCommand => _viewEpermitCommand ?? (_viewEpermitCommand = new RelayCommand(ViewVesselEpermit, CanViewVesselEpermit));
        #endregion

        #region Edit E-PERMIT
        private RelayCommand _editEpermitCommand;
        public RelayCommand EditEpermitCommand => _editEpermitCommand ?? (_editEpermitCommand = new RelayCommand(EditEpermit, CanEditEpermit));
        #endregion

        #region Submit For Approval
        private RelayCommand _submitForApprovalCommand;
        public RelayCommand SubmitForApprovalCommand => _submitForApprovalCommand ?? (_submitForApprovalCommand = new RelayCommand(SubmitForApproval, CanSubmitForApproval));
        #endregion

        #region Approve
        private RelayCommand _approveCommand;
        public RelayCommand ApproveCommand => _approveCommand ?? (_approveCommand = new RelayCommand(Approve, CanApprove));
        #endregion

        #region Complete
        private RelayCommand _completeCommand;
        public RelayCommand CompleteCommand => _completeCommand ?? (_completeCommand = new RelayCommand(Complete, CanComplete));
        #endregion

        #region Reject
        private RelayCommand _rejectCommand;
        public RelayCommand RejectCommand => _rejectCommand ?? (_rejectCommand = new RelayCommand(Reject, CanReject));
        #endregion

        #region Re-Open
        private RelayCommand _reopenCommand;
        public RelayCommand ReopenCommand => _reopenCommand ?? (_reopenCommand = new RelayCommand(Reopen, CanReopen));
        #endregion

        #region Delete
        private RelayCommand _deleteCommand;
        public RelayCommand DeleteCommand => _deleteCommand ?? (_deleteCommand = new RelayCommand(Delete, CanDelete));
        #endregion

        #region Submit Work Check
        private RelayCommand _submitWorkCheckCommand;
        public RelayCommand SubmitWorkCheckCommand => _submitWorkCheckCommand ?? (_submitWorkCheckCommand = new RelayCommand(SubmitWorkCheck, CanSubmitWorkCheck));
        #endregion

        #region Submit Acceptance
        private RelayCommand _submitAcceptanceCommand;
        public RelayCommand SubmitAcceptanceCommand => _submitAcceptanceCommand ?? (_submitAcceptanceCommand = new RelayCommand(SubmitAcceptance, CanSubmitAcceptance));
        #endregion

        #region Manage Attachments
        private RelayCommand _manageAttachmentsCommand;
        public RelayCommand ManageAttachmentsCommand => _manageAttachmentsCommand ?? (_manageAttachmentsCommand = new RelayCommand(ManageAttachments, CanManageAttachments));
        #endregion

        #region Navigate To Manage Attachments
        private RelayCommand<VesselEPermitResponseViewModel> _navigateToManageAttachmentsCommand;
        /// <summary>
        /// Takes the permit as a command parameter instead of using SelectedItem, which
        /// NavigateToManageAttachments treats as a call from a dialog; it has no CanExecute
        /// predicate.
        /// </summary>
        public RelayCommand<VesselEPermitResponseViewModel> NavigateToManageAttachmentsCommand => _navigateToManageAttachmentsCommand ?? (_navigateToManageAttachmentsCommand = new RelayCommand<VesselEPermitResponseViewModel>(NavigateToManageAttachments));
        #endregion

        #region Print
        private RelayCommand _printCommand;
        public RelayCommand PrintCommand => _printCommand ?? (_printCommand = new RelayCommand(Print, CanPrint));
        #endregion

        #region NavigateToLinksDialogCommand
        private RelayCommand<VesselEPermitResponseViewModel> _navigateToLinksDialogCommand;
        /// <summary>
        /// Acts on the permit passed as the command parameter rather than SelectedItem, and has no
        /// CanExecute predicate.
        /// </summary>
        public RelayCommand<VesselEPermitResponseViewModel> NavigateToLinksDialogCommand => _navigateToLinksDialogCommand ?? (_navigateToLinksDialogCommand = new RelayCommand<VesselEPermitResponseViewModel>(NavigateToLinksDialog));
        #endregion

        #region Show EPermits and COW Permits
        private RelayCommand _showCOWPermitsCommand;
        /// <summary>
        /// The two list toggles have no CanExecute and are not re-raised on selection change.
        /// </summary>
        public RelayCommand ShowCOWPermitsCommand => _showCOWPermitsCommand ?? (_showCOWPermitsCommand = new RelayCommand(ShowCOWPermits));

        private RelayCommand _showVesselEPermitsCommand;
        public RelayCommand ShowVesselEPermitsCommand => _showVesselEPermitsCommand ?? (_showVesselEPermitsCommand = new RelayCommand(ShowVesselEPermits));
        #endregion

        #endregion

        #region Constructors

        public VesselEPermitResponseCollectionViewModel(INavigationContext context) : base(context, false)
        {
            // Fire-and-forget: the constructor does not wait for the user, so commands checked
            // before the load completes see no roles.
            _ = GetCurrentUser();
            // Recomputed counts are announced after every refresh; Cleanup removes this handler
            // again.
            OnRefreshComplete += UpdateCount;
            AutoPage = true;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Wraps the base paging request together with _request into a CorePagedRequest and maps
        /// each returned VesselEPermitResponse into a view model bound to this navigation context.
        /// A missing filter, a cancelled call or a response with no Result all yield the empty
        /// result, so cancellation never surfaces as an error here.
        /// </summary>
        protected override async Task<ScrollResult<List<VesselEPermitResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<VesselEPermitResponse>> response = null;

            if (_request is not null)
            {
                try
                {
                    var vesselEPermitRequest = new CorePagedRequest<VesselEPermitRequest>(request, _request);
                    response = await VMService.DataService.VesselJSAService.GetVesselEPermits(vesselEPermitRequest, token);
                }
                catch (OperationCanceledException)
                {
                }

                if (response is not null && response.Result is not null)
                {
                    var baseScrollItemList = response.Result.Select(x => new VesselEPermitResponseViewModel(x, NavigationContext)).ToList();
                    // The server's page count, record count, page size and page number are passed
                    // through unchanged to the base scroll collection.
                    return new ScrollResult<List<VesselEPermitResponseViewModel>>(baseScrollItemList, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
                }
            }

            return ScrollResult<List<VesselEPermitResponseViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            // Commands are re-evaluated before the external callback and base handling, so
            // anything reacting to the callback already sees current CanExecute states.
            RaiseCommandChanges();
            OnSelectedItemChangedAction?.Invoke(SelectedItem);
            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// Lists only the commands whose CanExecute depends on the selection; the links,
        /// attachment-navigation and list-toggle commands have no predicate and are absent.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_viewEpermitCommand is not null) ViewEpermitCommand.RaiseCanExecuteChanged();
            if (_editEpermitCommand is not null) EditEpermitCommand.RaiseCanExecuteChanged();
            if (_submitForApprovalCommand is not null) SubmitForApprovalCommand.RaiseCanExecuteChanged();
            if (_approveCommand is not null) ApproveCommand.RaiseCanExecuteChanged();
            if (_completeCommand is not null) CompleteCommand.RaiseCanExecuteChanged();
            if (_rejectCommand is not null) RejectCommand.RaiseCanExecuteChanged();
            if (_reopenCommand is not null) ReopenCommand.RaiseCanExecuteChanged();
            if (_deleteCommand is not null) DeleteCommand.RaiseCanExecuteChanged();
            if (_submitWorkCheckCommand is not null) SubmitWorkCheckCommand.RaiseCanExecuteChanged();
            if (_submitAcceptanceCommand is not null) SubmitAcceptanceCommand.RaiseCanExecuteChanged();
            if (_printCommand is not null) PrintCommand.RaiseCanExecuteChanged();
            if (_manageAttachmentsCommand is not null) ManageAttachmentsCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Opens the detail page for the selected permit and does nothing when none is selected.
        /// Edit, submit for approval, approve, complete, work check and acceptance all route here
        /// in edit mode, while View passes true for read-only.
        /// </summary>
        private void NavigateAddVesselEPermitDetail(bool isInViewMode = false)
        {
            PMSNavigationParameter parameter = GetPMSNavigationParameter(SelectedItem, isInViewMode);
            if (parameter is not null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddVesselEPermitDetail(parameter);
            }
        }

        private bool CanViewVesselEpermit()
        {
            // Viewing needs only a selection and the view security key; status and roles are not
            // checked.
            return SelectedItem is not null && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "A02FF884-7F48-47DF-AEE7-4F06C7F85CA1").Permission;
        }

        private void ViewVesselEpermit()
        {
            NavigateAddVesselEPermitDetail(true);
        }

        private bool CanEditEpermit()
        {
            // Editing is allowed only while the permit is in process, the edit key is granted and
            // the user holds a mapped role.
            return CheckMlaIdStatus(VesEPermitStatus.InProcess) && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "34C93573-FBDA-4970-BC47-3BF7FCE6B793").Permission && CheckMappedRole();
        }

        private void EditEpermit()
        {
            NavigateAddVesselEPermitDetail();
        }

        /// <summary>
        /// Keeps the view busy for the duration of the load; a cancellation is swallowed and leaves
        /// _currentUser null.
        /// </summary>
        private async Task GetCurrentUser()
        {
            AddIsBusy();
            try
            {
                _currentUser = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private bool CanSubmitForApproval()
        {
            // Submission needs status InProcess and a next step of either VESSEL or SHORESIDE; the
            // submission itself happens on the detail page.
            return CheckMlaIdStatus(VesEPermitStatus.InProcess) && (CheckNextStep(EPermitMaintainerSection.VESSEL) || CheckNextStep(EPermitMaintainerSection.SHORESIDE)) && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "403AD48D-8049-47BA-8A53-4567A13D3A19").Permission && CheckMappedRole();
        }

        private void SubmitForApproval()
        {
            NavigateAddVesselEPermitDetail();
        }

        private bool CanApprove()
        {
            // Two status/key pairs: Approved_Vessel needs one security key and Approved_Shore
            // another. Either branch then still requires a mapped role.
            return ((CheckMlaIdStatus(VesEPermitStatus.Approved_Vessel) && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "4192C6FA-19CD-4F1F-9F38-6018EAF97533").Permission)
                    || (CheckMlaIdStatus(VesEPermitStatus.Approved_Shore) && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "8A800F57-E488-4EEA-BAE3-8064A0DF3B31").Permission)) && CheckMappedRole();
        }

        private void Approve()
        {
            NavigateAddVesselEPermitDetail();
        }

        private bool CanComplete()
        {
            // Both the next step and the status must be the completed values, in addition to the
            // role and the key.
            return CheckNextStep(EPermitMaintainerSection.COMPLETED) && CheckMlaIdStatus(VesEPermitStatus.Completed) && CheckMappedRole() && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "ABF5BC68-81E2-4639-9EC2-C9E9435BBBE7").Permission;
        }

        private void Complete()
        {
            NavigateAddVesselEPermitDetail();
        }

        private bool CanReopen()
        {
            // Unlike approval, reopening checks only the status and one key, with no mapped-role
            // requirement.
            return (CheckMlaIdStatus(VesEPermitStatus.Approved_Vessel) || CheckMlaIdStatus(VesEPermitStatus.Approved_Shore)) && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "5C83576A-7967-4BC1-9F97-7E17DC219296").Permission;
        }

        private void Reopen()
        {
            // The confirmation is asynchronous; the actual status change runs in
            // OnReOpenConfirmationClosed.
            var parameters = new DialogParameters
            {
                Content = "Are you sure you want to re-open this permit?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = OnReOpenConfirmationClosed
            };

            VMService.DialogService.Confirm(parameters);
        }

        private void OnReOpenConfirmationClosed(bool? shouldUpdate)
        {
            // A null result, such as a dismissed dialog, is treated like No.
            if (shouldUpdate == true)
            {
                // Reopening moves the permit back to InProcess, the status in which edit and
                // delete become available again.
                var updateStatus = VesEPermitStatus.InProcess;
                _ = UpdateVesselEPermitStatus(updateStatus, "reopened");
            }
        }

        private bool CanReject()
        {
            // Rejection is offered in the same states as reopen and, likewise, without a
            // mapped-role check.
            return (CheckMlaIdStatus(VesEPermitStatus.Approved_Vessel) || CheckMlaIdStatus(VesEPermitStatus.Approved_Shore))
                && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "D88C46C7-7CE3-4680-9410-308164ACC7EF").Permission;
        }

        private void Reject()
        {
            var parameters = new DialogParameters
            {
                Content = "Are you sure you want to reject this permit?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = OnRejectConfirmationClosed
            };

            VMService.DialogService.Confirm(parameters);
        }

        private void OnRejectConfirmationClosed(bool? shouldReject)
        {
            if (shouldReject == true)
            {
                var updateStatus = VesEPermitStatus.Rejected;
                // The status description, lower-cased, is reused as the verb in the success and
                // failure alerts.
                _ = UpdateVesselEPermitStatus(updateStatus, updateStatus.GetDescription().ToLower());
            }
        }

        /// <summary>
        /// Replaces the current cancellation token with a new one before calling the marine API. A
        /// null request (no selection or a blank EphId) is not sent and ends in the failure alert,
        /// as do a false result and a cancelled call. On success the collection reloads itself
        /// through Refresh.
        /// </summary>
        private async Task UpdateVesselEPermitStatus(VesEPermitStatus status, string message)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();
            var request = GetVesselEPermitStatusUpdateRequest(status);

            UpdateResponse<bool> response = null;
            try
            {
                if (request is not null)
                {
                    response = await VMService.DataService.SSMarineAPI.UpdateVesselEPermitStatus(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response is not null && response.Result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, string.Format("Permit is been {0}ed successfully.", message));
                Refresh();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("Failed to {0} permit.", message));
            }
        }

        private VesselEPermitStatusUpdateRequest GetVesselEPermitStatusUpdateRequest(VesEPermitStatus status)
        {
            // A blank EphId is treated like no selection, since EphId is the only identifier sent.
            // The status goes out as the enum's key value, the same form CheckMlaIdStatus compares
            // against.
            if (SelectedItem is not null && !string.IsNullOrWhiteSpace(SelectedItem.EphId))
            {
                return new VesselEPermitStatusUpdateRequest
                {
                    EphId = SelectedItem.EphId,
                    MlaIdStatus = status.GetKeyValue()
                };
            }

            return null;
        }

        private bool CanDelete()
        {
            // Deletion is limited to in-process permits and is gated by a security key only, not
            // by mapped role.
            return CheckMlaIdStatus(VesEPermitStatus.InProcess) && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "CBB8CBC5-A240-48EA-B2D5-7DD397272DDC").Permission;
        }

        private void Delete()
        {
            var parameters = new DialogParameters
            {
                Content = "Are you sure you want to delete this permit?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = OnDeleteConfirmationClosed
            };

            VMService.DialogService.Confirm(parameters);
        }

        /// <summary>
        /// As with the other confirmations, anything other than an explicit Yes leaves the permit
        /// untouched.
        /// </summary>
        private void OnDeleteConfirmationClosed(bool? shouldDelete)
        {
            if (shouldDelete == true)
            {
                _ = DeleteAsync();
            }
        }

        /// <summary>
        /// Uses the same token and busy handling as UpdateVesselEPermitStatus. On success it calls
        /// OnRefreshAction rather than Refresh, leaving the reload to whoever assigned that action.
        /// </summary>
        private async Task DeleteAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();
            var request = GetDeleteVesselEPermitRequest();

            UpdateResponse<bool> result = null;
            try
            {
                if (request is not null)
                {
                    result = await VMService.DataService.SSMarineAPI.DeleteVesselEPermits(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (result is not null && result.Result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Permit deleted successfully.");
                OnRefreshAction?.Invoke();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to delete permit.");
            }
        }

        private DeleteVesselEPermitRequest GetDeleteVesselEPermitRequest()
        {
            if (SelectedItem is not null)
            {
                // The API takes a list of ids; only the selected permit's id is sent.
                return new DeleteVesselEPermitRequest
                {
                    EphIds = new List<string> { SelectedItem.EphId }
                };
            }

            return null;
        }

        private void NavigateToLinksDialog(VesselEPermitResponseViewModel vesselEPermit)
        {
            var parameter = GetPMSNavigationParameter(vesselEPermit);
            if (parameter is not null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateEPermitLinkedDetailsDialogView(NavigationContext, parameter);
            }
        }

        /// <summary>
        /// Copies the permit's entity and identifiers into the navigation parameter. It returns
        /// null for no permit, so callers skip navigation. EpmParentId comes from the current
        /// filter, not from the permit.
        /// </summary>
        private PMSNavigationParameter GetPMSNavigationParameter(VesselEPermitResponseViewModel vesselEPermit, bool isInViewMode = false)
        {
            if (vesselEPermit is not null)
            {
                return new PMSNavigationParameter
                {
                    ePermitResponse = vesselEPermit.Entity,
                    VesselId = vesselEPermit.VesselId,
                    EPermitId = vesselEPermit.EphId,
                    EpmParentId = _request?.EpmParentId,
                    IsInViewMode = isInViewMode,
                    SsmId = vesselEPermit.SsmId
                };
            }

            return null;
        }

        private bool CanSubmitWorkCheck()
        {
            // Work check becomes available once the permit is Approved_Ship, with its key and a
            // mapped role.
            return CheckMlaIdStatus(VesEPermitStatus.Approved_Ship) && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "15D29BDF-759C-4663-A93E-C0CF1E066546").Permission && CheckMappedRole();
        }

        private void SubmitWorkCheck()
        {
            NavigateAddVesselEPermitDetail();
        }

        private bool CanSubmitAcceptance()
        {
            // Acceptance follows the work check: the status must be Approved_WorkCheckVessel.
            return CheckMlaIdStatus(VesEPermitStatus.Approved_WorkCheckVessel) && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "283C17C2-AF11-4A57-9569-602F41B51A3C").Permission && CheckMappedRole();
        }

        private void SubmitAcceptance()
        {
            NavigateAddVesselEPermitDetail();
        }

        /// <summary>
        /// Statuses are compared as string key values. No selection, or a null or blank
        /// MlaIdStatus, gives false for every status.
        /// </summary>
        private bool CheckMlaIdStatus(VesEPermitStatus status)
        {
            return SelectedItem is not null && !string.IsNullOrWhiteSpace(SelectedItem.MlaIdStatus) && SelectedItem.MlaIdStatus == status.GetKeyValue();
        }

        private bool CheckNextStep(EPermitMaintainerSection status)
        {
            // The same comparison, made against MlaIdNextStep instead of the status.
            return SelectedItem is not null && !string.IsNullOrWhiteSpace(SelectedItem.MlaIdNextStep) && SelectedItem.MlaIdNextStep == status.GetKeyValue();
        }

        private bool CheckMappedRole()
        {
            // True when any of the permit's MappedRoleIds equals a RoleId of the current user.
            // Example: mapped "R1","R2" with user roles "R2","R5" gives true. Mapped "R3" gives
            // false, as does a user with no roles or a permit with null MappedRoleIds.
            return _currentUser is not null && _currentUser.Roles is not null && _currentUser.Roles.Any()
                && SelectedItem.MappedRoleIds != null && SelectedItem.MappedRoleIds.Any(x => _currentUser.Roles.Any(y => y.RoleId == x));
        }

        private bool CanManageAttachments()
        {
            return SelectedItem is not null;
        }

        private void ManageAttachments()
        {
            // Passing null makes NavigateToManageAttachments use SelectedItem with the full set of
            // buttons.
            NavigateToManageAttachments(null);
        }

        /// <summary>
        /// Opens the attachments of the given permit, or of the selected one when none is given. A
        /// permit passed in means the call comes from a dialog, so adding, deleting and linking are
        /// hidden. As with the permit itself, attachments can be deleted only while it is in process.
        /// </summary>
        private void NavigateToManageAttachments(VesselEPermitResponseViewModel selectedItem)
        {
            bool isInDialog = selectedItem != null;
            VesselEPermitResponseViewModel current = selectedItem ?? SelectedItem;
            if (current != null && !string.IsNullOrWhiteSpace(current.EphId))
            {
                // The same key-value comparison as CheckMlaIdStatus, made on the resolved permit
                // rather than on SelectedItem.
                bool isInProcess = current.MlaIdStatus == EnumsHelper.GetKeyValue(VesEPermitStatus.InProcess);
                // Example: from the toolbar on an in-process permit, the delete, link and add
                // buttons are all shown. From a dialog on the same permit all three are hidden,
                // yet the attachment-level CanDeleteFunc still follows isInProcess alone.
                var parameters = new EvraTo.Framework.Common.Module.ViewModel.Data.ViewDocumentsParameters(NavigationContext)
                {
                    AttachmentsParameters = GetAttachmentParameters(current.EphId, current.VesselId, isInProcess),
                    ParentId = ID,
                    SourceId = current.EphId,
                    HasDeleteButton = !isInDialog && isInProcess,
                    HasLinkButton = !isInDialog,
                    HideAddAttachmentsButton = isInDialog
                };
                VMService.ModuleNavigationService.Common.NavigateCommonAttachmentsDialog(NavigationContext, parameters);
            }
        }

        /// <summary>
        /// The same canDelete value is captured for every attachment, so CanDeleteFunc ignores the
        /// attachment it is given. IsFinalSave is false, and the sub-module and category are fixed
        /// to the e-permit values.
        /// </summary>
        private AttachmentParameters GetAttachmentParameters(string sourceId, string vesselId, bool canDelete)
        {
            var attachmentParameters = new AttachmentParameters
            {
                IsFinalSave = false,
                VesselId = vesselId,
                SourceId = sourceId,
                CanDeleteFunc = x =>
                {
                    return canDelete;
                },
                DocumentSubModule = SubModule.EPERMIT,
                Category = DocumentCategory.VESSELEPERMIT,
                EtxId = "GLAS00000245"
            };

            return attachmentParameters;
        }

        private bool CanPrint()
        {
            return SelectedItem is not null;
        }

        private void Print()
        {
            // The print dialog receives only the vessel, permit id and form name, not the full
            // entity.
            PMSNavigationParameter navigationParameter = null;
            if (SelectedItem is not null)
            {
                navigationParameter = new PMSNavigationParameter
                {
                    VesselId = SelectedItem.VesselId,
                    EPermitId = SelectedItem.EphId,
                    PermitName = SelectedItem.FormName
                };
            }

            if (navigationParameter is not null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPrintVesselEPermitDialogView(NavigationContext, navigationParameter);
            }
        }

        private void ShowCOWPermits()
        {
            // These two methods always set the flags as a pair, so one list is shown and the other
            // hidden.
            IsCOWPermitsVisible = true;
            IsVesselEPermitsVisible = false;
        }

        private void ShowVesselEPermits()
        {
            IsCOWPermitsVisible = false;
            IsVesselEPermitsVisible = true;
        }

        private void UpdateCount()
        {
            // The counts have no setters, so the view learns of new values only through these
            // notifications.
            RaisePropertyChanged(() => VesselEPermitsCount);
            RaisePropertyChanged(() => COWPermitsCount);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Only stores the filter and does not trigger a load; the next refresh picks it up.
        /// </summary>
        public void SetParameters(VesselEPermitRequest request)
        {
            _request = request;
        }

        /// <summary>
        /// Nulls every lazily created command so no stale instance is reused, drops OnRefreshAction
        /// and detaches UpdateCount, matching the constructor's subscription, before the base
        /// cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            _viewEpermitCommand = null;
            _editEpermitCommand = null;
            _submitForApprovalCommand = null;
            _approveCommand = null;
            _completeCommand = null;
            _rejectCommand = null;
            _reopenCommand = null;
            _deleteCommand = null;
            _submitWorkCheckCommand = null;
            _submitAcceptanceCommand = null;
            _navigateToLinksDialogCommand = null;
            _manageAttachmentsCommand = null;
            _navigateToManageAttachmentsCommand = null;
            _printCommand = null;
            OnRefreshAction = null;
            _showVesselEPermitsCommand = null;
            _showCOWPermitsCommand = null;
            OnRefreshComplete -= UpdateCount;
            if (_request is not null) _request = null;
            base.Cleanup();
        }
        #endregion
    }
}
