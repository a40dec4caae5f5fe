/*
 * Collects a revision remark for a set of crew allowances and submits it as revision requests.
 * Refresh receives a dictionary holding a callback under "Action" and a list of allowance view
 * models under "List", and turns each item into a request keyed by its PCD_ID. Editing Remark
 * re-evaluates SaveCommand, which stays disabled until the remark has non-whitespace text. Save
 * puts the remark on every request, sends them through the payroll service, shows a success or
 * error alert, runs the callback on success and then closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using System.Threading.Tasks;
using System.Threading;


namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Operations.AllowanceTracking
{
    public class AllowanceRequestForRevisionDialogViewModel : BaseNavigationViewModel
    {

        #region Properties
        /// <summary>
        /// Callback supplied through Refresh and invoked only after a successful save.
        /// </summary>
        private System.Action UpdateClicked;
        private string _remark;
        public string Remark
        {
            get { return _remark; }
            set
            {
                Set(() => Remark, ref _remark, value);
                // Notifies SaveCommand so its enabled state follows the remark text.
                RaiseCommandChanges();
            }
        }
        /// <summary>
        /// Built in Refresh, which must have run with a dictionary before Save.
        /// </summary>
        private List<CrewAllowanceRevisionRequest> _requests;
        #endregion

        #region Commands

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ??
                    (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the AllowanceRequestForRevisionDialogViewModel class.
        /// </summary>
        public AllowanceRequestForRevisionDialogViewModel()
            : base("Request Revision", "Request Revision", null)
        {
        }

        #endregion
        #region Command Methods

        private async void Save()
        {
            CancellationToken token = GetCurrentCancellationToken();
            // Every request gets the same remark text.
            _requests.ForEach(x => { x.Remarks = Remark; });
            await SaveRequstAsync(token);
            // Reached whether or not the save succeeded, since a failure only raises an alert.
            this.CloseAfterSave();
        }

        #endregion
        #region Private Methods
        private async Task SaveRequstAsync(CancellationToken token)
        {
            bool isSuccess = false;
            AddIsBusy();
            // A cancelled call is caught here, which leaves isSuccess false, so the error alert is
            // shown.
            try
            {
                isSuccess = await this.VMService.DataService.GrossPayrollServiceCoreAPI.RequestForRevisionOfCrewAllowances(_requests, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // Runs on every path, so the busy count raised by AddIsBusy is always released.
                RemoveIsBusy();
            }
            if (isSuccess)
            {
                this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Revision requested successfully.");
                if (UpdateClicked != null)
                {
                    UpdateClicked();
                }
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Request for revision failed.");
            }
        }

        private bool CanSave()
        {
            bool canSave = false;
            // A remark of "   " is rejected, so the command stays disabled.
            if (!string.IsNullOrWhiteSpace(Remark))
            {
                canSave = true;
            }

            return canSave;
        }
        #endregion

        #region Override Methods
        protected override void Refresh(object parameter)
        {
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> param = parameter as Dictionary<string, object>;
                // The dictionary indexer throws if the "Action" or "List" key is absent.
                UpdateClicked = param["Action"] as Action;
                _requests = new List<CrewAllowanceRevisionRequest>();
                // Any other list type leaves _requests empty, so a save would submit no requests.
                if (param["List"] is List<CrewAllowanceTrackingDetailsViewModel>)
                {
                    List<CrewAllowanceTrackingDetailsViewModel> allowances = param["List"] as List<CrewAllowanceTrackingDetailsViewModel>;
                    allowances.ForEach(x => { _requests.Add(new CrewAllowanceRevisionRequest() { AllowanceId = x.PCD_ID }); });
                }
                UpdateClicked = param["Action"] as Action;
            }
        }
        public override void RaiseCommandChanges()
        {
            // The command is created lazily, so there is nothing to notify before SaveCommand is
            // first read.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
        }
        public override void Cleanup()
        {
            // A later read of SaveCommand builds a fresh command.
            _saveCommand = null;
            _requests = null;
            UpdateClicked = null;
        }
        #endregion
    }
}
