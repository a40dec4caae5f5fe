/*
 * Shows a single ozone-depleting-substance discharge. The constructor starts a background load of
 * its detail when both a vessel id and a discharge id are present, and the loaded detail replaces
 * OzoneDischarge. The submit command checks the attachment requirement, asks for confirmation and
 * then broadcasts a status-change request through the messenger rather than saving anything
 * itself. The edit command navigates to the add/edit screen using the vessel and discharge ids
 * from the parameter. Cleanup releases the detail view model and drops the edit command.
 */
#region namespace
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common;
using CommonServiceLocator;
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;

#endregion namespace

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Summary
{
    /// <summary>
    /// Summary view model for an ozone-depleting-substance discharge. It loads the detail and
    /// offers submit and edit commands under the same rules as the machinery summary.
    /// </summary>
    public class OzoneDepletingSubstancesSummaryViewModel : BaseViewModel
    {
        #region private fields
        /// <summary>
        /// Navigation parameter supplied at construction; every command rule, request id and
        /// navigation id in this class is read from it.
        /// </summary>
        private VesselDischargeDetailsResponseViewModel _parameter;
        private OzoneDischargeDetailViewModel _ozoneDischarge;
        /// <summary>
        /// Each command is created on first access of its property and then reused, so the view
        /// keeps binding to the same instance.
        /// </summary>
        private RelayCommand _submitCommand;
        private RelayCommand _editCommand;
        #endregion private fields


        public VesselDischargeDetailsResponseViewModel Parameter
        {
            get {
                return _parameter;
            }
            set {
                Set(() => Parameter, ref _parameter, value);
            }
        }

        public OzoneDischargeDetailViewModel OzoneDischarge
        {
            get {
                return _ozoneDischarge;
            }
            set {
                Set(() => OzoneDischarge, ref _ozoneDischarge, value);
            }
        }

        #region public commands

        public RelayCommand SubmitCommand
        {
            get {
                return _submitCommand ?? 
                       (_submitCommand = new RelayCommand(Submit, CanSubmit));
            }
        }

        public RelayCommand EditCommand
        {
            get {
                return _editCommand ??
                       (_editCommand = new RelayCommand(EditOzoneDischarge, CanEditOzoneDischarge));
            }
        }

        #endregion public commands

        public OzoneDepletingSubstancesSummaryViewModel(VesselDischargeDetailsResponseViewModel parameter, 
                                                        INavigationContext context) : base(context)
        {
            // Assigned through Set before the checks, so the view receives the parameter even when
            // nothing is loaded.
            Parameter = parameter;
            // Like the machinery summary, this checks parameter and SelectedVessel for null
            // first. Loading needs both a vessel id and a discharge id.
            if (parameter != null && parameter.SelectedVessel != null &&
                !String.IsNullOrWhiteSpace(parameter.SelectedVessel.Identifier) && !String.IsNullOrWhiteSpace(parameter.DischargeId))
            {
                // Any earlier token is released first, so the single load below runs under a fresh
                // cancellable token.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                // Fire-and-forget load. Cancellation is swallowed inside SetOzoneDischargeAsync.
                Task task = SetOzoneDischargeAsync(parameter.DischargeId, token);
            }
        }

        /// <summary>
        /// Parameterless constructor for the designer. Sample values are filled in only in design
        /// mode.
        /// </summary>
        public OzoneDepletingSubstancesSummaryViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // Sample numbers for the designer preview, reused for both start and end positions;
            // they are applied only when IsInDesignMode is true.
            int latDeg = 12;
            int latMin = 45;
            int lonDeg = 21;
            int lonMin = 54;
            if (IsInDesignMode)
            {
                // Built from the navigation context alone, so its WasteDischarge must already
                // exist for the assignments below to succeed.
                OzoneDischarge = new OzoneDischargeDetailViewModel(this.NavigationContext);
                OzoneDischarge.Rechargefull = false;
                OzoneDischarge.IsDischargeAtmos = true;
                OzoneDischarge.IsNonDeliberate = true;
                OzoneDischarge.WasteDischarge.IsDischargeAtSea = false;
                OzoneDischarge.WasteDischarge.EndDate = DateTime.Now.AddDays(-1);
                OzoneDischarge.WasteDischarge.StartLatDirection = "N";
                OzoneDischarge.WasteDischarge.StartLatitudeDeg = latDeg;
                OzoneDischarge.WasteDischarge.StartLatitudeMin = latMin;
                OzoneDischarge.WasteDischarge.StartLongDirection = "W";
                OzoneDischarge.WasteDischarge.StartLongitudeDeg = lonDeg;
                OzoneDischarge.WasteDischarge.StartLongitudeMin = lonMin;
                OzoneDischarge.WasteDischarge.EndLatDirection = "S";
                OzoneDischarge.WasteDischarge.EndLatitudeDeg = latDeg;
                OzoneDischarge.WasteDischarge.EndLatitudeMin = latMin;
                OzoneDischarge.WasteDischarge.EndLongDirection = "E";
                OzoneDischarge.WasteDischarge.EndLongitudeDeg = lonDeg;
                OzoneDischarge.WasteDischarge.EndLongitudeMin = lonMin;
                OzoneDischarge.WasteDischarge.Remarks = "Remarks";
            }
        }

        #region private methods

        private bool CanSubmit()
        {
            // Depends only on the submit right, not on the entry's status; a null parameter
            // disables submission.
            return _parameter != null && _parameter.HasSubmitRight;
        }

        private void Submit()
        {
            // A required port certificate blocks submission before any confirmation is shown.
            if (Parameter != null && Parameter.IsAttachmentRequired)
            {
                VMService.DialogService.Alert("Kindly attach the port discharge certificate to submit the record for an approval.");
                return;
            }

            // The status change is sent only when the user explicitly confirms. A null dialog
            // result sends nothing.
            VMService.DialogService.Confirm("This entry cannot be amended once submitted for approval.\nContinue?", confirmed => {
                if (confirmed != null && confirmed.Value)
                {
                    ChangeWasteDischargeStatusRequest parameter = new ChangeWasteDischargeStatusRequest();
                    // DischargeType.Value throws if the parameter carries no discharge type.
                    parameter.DischargeType = Parameter.DischargeType.Value;
                    parameter.Status = EnvironmentalStatus.Submitted;
                    parameter.WasteId = Parameter.DischargeId;
                    // The request is broadcast under SubmitForApprovalToken, and the recipient
                    // registered for that token performs the status change, not this view model.
                    Messenger.Default.Send(parameter, MessageToken.SubmitForApprovalToken);
                }
            });
        }


        private async Task SetOzoneDischargeAsync(string ozoneDischargeId, CancellationToken token)
        {
            // Busy state is raised before the call and removed in finally, so the count stays
            // balanced whether the call succeeds, is cancelled or throws.
            AddIsBusy();
            try
            {
                // Exceptions other than cancellation are not caught here and end up in the
                // returned task, which the constructor does not await.
                OzoneDischargeDetail response = await VMService.DataService.VesselServiceCoreAPI.GetOzoneDischargeDetail(ozoneDischargeId, token);
                // A null response keeps any existing OzoneDischarge.
                if (response != null)
                {
                    this.OzoneDischarge = new OzoneDischargeDetailViewModel(response, NavigationContext);
                }
            }
            catch (OperationCanceledException)
            {}
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Navigates to the ozone add/edit screen with the vessel and discharge ids. _parameter and
        /// its SelectedVessel are read without null checks, so both must be set.
        /// </summary>
        private void EditOzoneDischarge()
        {
            // Unlike the machinery summary, this does not recheck CanEditOzoneDischarge, so a
            // direct Execute call navigates regardless of status.
            var paramater = new Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter { MenuItem = _parameter.SelectedVessel, VesselId = _parameter.SelectedVessel.Identifier , WasteDischargeId = _parameter.DischargeId };
            this.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditOzoneDepletingSubstances(NavigationContext, paramater);
        }

        private bool CanEditOzoneDischarge()
        {
            // hasRights is fixed at true, so the result depends only on the parameter. The status
            // is matched by its description text, so a status whose description differs from both
            // enum descriptions disables editing.
            bool hasRights = true;
            // Editing needs an editable, non-deleted entry whose status description equals that of
            // PendingForSubmission or Rejected.
            return _parameter != null && _parameter.IsEditable && !_parameter.IsDeleted &&
                   (_parameter.DischargeStatusDescription == EnumsHelper.GetDescription(EnvironmentalStatus.PendingForSubmission)
                    || _parameter.DischargeStatusDescription == EnumsHelper.GetDescription(EnvironmentalStatus.Rejected)) && hasRights;
        }

        private void RaiseCommandChanges()
        {
            if (_editCommand != null)
            {
                _editCommand.RaiseCanExecuteChanged();
            }
            if (_submitCommand != null)
            {
                _submitCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion private methods

        public override void Cleanup()
        {   
            // The detail view model is cleaned up before its reference is cleared, and the base
            // cleanup runs last, after both steps.
            if (OzoneDischarge != null)
            {
                OzoneDischarge.Cleanup();
                OzoneDischarge = null;
            }

            if (_editCommand != null)
            {               
                // Only the edit command reference is dropped; the submit command is kept.
                _editCommand = null;
            }
            base.Cleanup();
        }
    }
}
