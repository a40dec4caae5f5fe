/*
 * Collects an approve-or-reject decision plus remarks for one job and submits it. Refresh takes
 * the job id from the navigation parameter. Edits to either property mark the navigation context
 * dirty and re-query SaveCommand. Save runs the registered validation before SaveAsync sends the
 * request. On a true result the job id is broadcast under the "JobApproved" token and the dialog
 * clears its dirty state and closes; any other outcome shows an error alert.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselJSA;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.ApproveJob
{
    public class JobSafetyAnalysisApproveJobDialogViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Job id sent with the request; it is replaced only when Refresh gets a non-null
        /// parameter, so a null parameter keeps the previous id.
        /// </summary>
        private string _jobId;
        private bool _isRejected;
        private string _remarks;
        private RelayCommand _saveCommand;
        #endregion

        #region Properties

        public bool IsRejected
        {
            get { return this._isRejected; }
            set
            {
                // Set returns true only when the value actually changed, so assigning the same
                // value neither marks the dialog dirty nor re-queries the command.
                if (base.Set(() => IsRejected, ref _isRejected, value))
                {
                    base.AddIsDirty();
                    RaiseCommandChange();
                }
            }
        }

        public string Remarks
        {
            get { return this._remarks; }
            set
            {
                if (base.Set(() => Remarks, ref _remarks, value))
                {
                    base.AddIsDirty();
                    RaiseCommandChange();
                }
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                // Created lazily on first access, which is why RaiseCommandChange has to check for
                // null.
                return this._saveCommand ?? (this._saveCommand = new RelayCommand(this.Save, this.CanSave));
            }
        }
        #endregion

        #region Constructors
        public JobSafetyAnalysisApproveJobDialogViewModel()
            : base("Approval to Proceed", "Approval to Proceed", new ResourceIcon("JobSafetyAnalysisGeometry"))
        {
            this.CreateValidation();
        }
        #endregion

        #region Methods
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                this._jobId = parameter.ToString();
            }

            base.Refresh(parameter);
        }

        private bool CanSave()
        {
            // Save stays disabled while no context is attached and until some edit has marked the
            // context dirty.
            return this.NavigationContext != null && this.NavigationContext.IsDirty;
        }

        private void Save()
        {
            if (this.Validate())
            {
                // The task is started without being awaited, so Save returns to the UI at once
                // while the busy state is shown.
                var t = SaveAsync();
            }
        }
        private async Task SaveAsync()
        {
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var token = this.GetCurrentCancellationToken();

            UpdateResponse<bool> response = null;

            try
            {
                // The flag is inverted for the request: IsRejected false sends IsApprove true, and
                // IsRejected true sends false.
                response = await this.VMService.DataService.VesselJSAService.ApproveJSA(new ApproveJSARequest()
                {
                    JobId = this._jobId,
                    Remark = this.Remarks,
                    IsApprove = !this.IsRejected
                }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // A cancelled call leaves response null, so cancellation also ends in the failure
            // alert.
            if (response != null && response.Result)
            {
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string>(this._jobId, @"JobApproved");
                // Dirty state is cleared before closing, so the context no longer reports unsaved
                // edits when the dialog closes.
                base.ClearIsDirty();
                base.CloseAfterSave();
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Job approval failed");
            }
        }

        private void RaiseCommandChange()
        {
            if (this._saveCommand != null)
            {
                this._saveCommand.RaiseCanExecuteChanged();
            }
        }

        private void CreateValidation()
        {
            // A blank or whitespace-only Remarks is an error either way. The message is "Remarks
            // cannot be blank" when rejecting and "Comments cannot be blank" when approving, and
            // the empty string marks the field valid.
            this.AddPropertyValidation(() => this.Remarks, () => string.IsNullOrWhiteSpace(this.Remarks) ? this.IsRejected ? "Remarks cannot be blank" : "Comments cannot be blank" : string.Empty);
        }
        public override void Cleanup()
        {
            if(this._saveCommand != null)
            {
                // Dropping the reference means a later SaveCommand access builds a fresh command.
                this._saveCommand = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
