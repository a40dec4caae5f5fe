/*
 * Drives a view that re-opens or rejects a SEEMP record with a remark. Refresh takes a
 * SeempNavParameter and sets edit rights and the title from its status. When editing is not
 * allowed, Refresh loads the stored comment into Remarks through GetComments. SaveCommand is
 * enabled only while Remarks has non-whitespace text. Save sends the parameter's status with the
 * remark; on a result it clears dirty state, closes the view, shows a status alert and sends the
 * SEEMP id on the "RefreshSeempDetailsById" messenger token. Save reads _seempParameter directly,
 * so Refresh must have set it first.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EnvironmentalManagement;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP
{
    public class ReopenRejectNavigationViewModel : BaseNavigationViewModel
    {
        #region Variables
        /// <summary>
        /// Set by Refresh from the navigation argument and read by Save for the SEEMP id and the
        /// status to apply; cleared in Cleanup.
        /// </summary>
        private SeempNavParameter _seempParameter;
        private bool _canEdit;
        private string _remarks;
        private RelayCommand _saveCommand;
        #endregion

        #region Properties
        public bool CanEdit
        {
            get
            {
                return _canEdit;
            }
            set { base.Set<bool>(() => CanEdit, ref _canEdit, value); }
        }        
        public string Remarks
        {
            get
            {
                return _remarks;
            }
            set
            {
                // Set returns true only when the value really changed, so SaveCommand's enabled
                // state is re-checked only on real edits, including when GetComments fills the
                // remark in.
                if (Set<string>(() => Remarks, ref _remarks, value))
                {
                    RaiseCommandChange();
                }
            }
        }
        #endregion
        #region Commands
        public RelayCommand SaveCommand
        {
            get
            {
                // Created lazily on first access, so RaiseCommandChange does nothing until a
                // binding has asked for the command.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion
        /// <summary>
        /// The title starts empty and is filled in by Refresh once the status is known.
        /// </summary>
        public ReopenRejectNavigationViewModel() : base(string.Empty, string.Empty, new ResourceIcon("EnvironmentalManagementGeometry"))
        { }
        #region Override Method
        protected override void Refresh(object parameter)
        {
            // A null parameter leaves the previous state as it was; an argument of another type
            // makes _seempParameter null and CanEdit false.
            if (parameter != null)
            {
                _seempParameter = parameter as SeempNavParameter;
                CanEdit = _seempParameter != null && _seempParameter.CanEditView;
                if (_seempParameter != null && _seempParameter.Status.HasValue)
                {
                    // PENDING means reopen and Rejected means reject; any other status leaves a
                    // blank title.
                    this.Title = (_seempParameter.Status == SeempStatus.PENDING ? "Re-open SEEMP" : (_seempParameter.Status == SeempStatus.Rejected ? "Reject SEEMP" : string.Empty));
                }
                // In read-only mode the stored comment is shown instead of an editable remark; the
                // task is not awaited, so Remarks fills in after Refresh returns.
                if (!CanEdit)
                {
                    var t = GetComments(_seempParameter.SphId);
                }
            }
        }
        /// <summary>
        /// Loads the SEEMP header by id and copies its comment into Remarks, which also
        /// re-evaluates SaveCommand through the Remarks setter.
        /// </summary>
        private async Task GetComments(string sphId)
        {
            SeempHeaderResponse response = null;
            // Replaces the current cancellation token with a fresh one for this request; Save uses
            // the same pair of calls.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            // The busy count is released in finally, so the indicator clears even when the call is
            // cancelled or throws.
            base.AddIsBusy();
            try
            {
                response = await this.VMService.DataService.VesselSEEMPService.GetSeempHeaderById(sphId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                base.RemoveIsBusy();
            }

            // A cancelled call leaves response null, and a blank comment keeps whatever Remarks
            // already holds.
            if (response != null && !string.IsNullOrWhiteSpace(response.Comment))
            {
                this.Remarks = response.Comment;
            }
        }
        #region RelayCommand
        private bool CanSave()
        {
            // Whitespace-only text counts as empty, e.g. "   " keeps Save disabled.
            return !string.IsNullOrWhiteSpace(Remarks);
        }
        /// <summary>
        /// To save changes to approval status
        /// </summary>
        private async void Save()
        {
            UpdateResponse<SeempStatusRequest> response = null;
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            SeempStatusRequest request = new SeempStatusRequest();
            request.SphId = _seempParameter.SphId;
            // The status is sent as received: PENDING for re-open, Rejected for reject; a missing
            // status is sent as DRAFT.
            request.Status = _seempParameter.Status.HasValue ? _seempParameter.Status.Value : SeempStatus.DRAFT;
            request.Comment = Remarks;
            base.AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselSEEMPService.UpdateSeempStatus(request, true, token);

            }
            catch (OperationCanceledException) { }
            finally { base.RemoveIsBusy(); }
            // Only a response with a Result counts as success; a cancelled call or a null result
            // leaves the view open and dirty.
            if (response != null && response.Result != null)
            {
                // Clears dirty state on this view model and, when present, its navigation context
                // before CloseAfterSave runs.
                base.ClearIsDirty();
                if (NavigationContext != null)
                {
                    NavigationContext.ClearIsDirty();
                }
                this.CloseAfterSave();
                // The alert follows the status returned by the service, not the one sent; any
                // other returned status shows no alert.
                if (response.Result.Status == SeempStatus.Rejected)
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, "SEEMP rejected successfully.");
                }
                else if (response.Result.Status == SeempStatus.PENDING)
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, "SEEMP reopened successfully.");
                }
                // Sent for every successful result whatever its status, so listeners on this token
                // can reload the record by its id.
                Messenger.Default.Send<string>(response.Result.SphId, "RefreshSeempDetailsById");
            }
        }
        #endregion
        /// <summary>
        /// Re-evaluates CanSave for the bound command; skipped while the command has not been
        /// created.
        /// </summary>
        private void RaiseCommandChange()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// Drops the command and the parameter before base cleanup; the command is rebuilt on next
        /// access.
        /// </summary>
        public override void Cleanup()
        {
            _saveCommand = null;
            _seempParameter = null;
            base.Cleanup();
        }
        #endregion
    }
}
