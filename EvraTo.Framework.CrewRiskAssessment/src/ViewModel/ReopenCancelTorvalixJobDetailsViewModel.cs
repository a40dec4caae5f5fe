/*
 * Lets the user re-open, cancel or close a job with remarks. Refresh stores the
 * TorvalixNavigationParameter and sets the title from its target status. Editing Remarks marks the
 * context dirty and re-evaluates SaveCommand, which is enabled only while dirty. Save checks that
 * the remarks are not blank and sends the job id, status key and remarks to the crewing data
 * service. The SaveExecuted callback learns the outcome: true after a successful save, false when
 * the view is closed.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewRiskAssessment.ViewModel
{
    public class ReopenCancelTorvalixJobDetailsViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set by Refresh and read by Save, Close and the save continuation; a null value means
        /// nothing is sent and no callback runs.
        /// </summary>
        TorvalixNavigationParameter _torvalixNavigationParameter = null;

        private string _remarks;
        public string Remarks
        {
            get { return _remarks; }
            // Both calls are needed: CanSave depends on IsDirty, so the command must be told to
            // re-check after the dirty flag is set.
            set { if (Set(() => Remarks, ref _remarks, value)) { AddIsDirty(); RaiseCommandChanges(); } }
        }

        public ReopenCancelTorvalixJobDetailsViewModel() : base(string.Empty, string.Empty, new Common.Model.Icons.ResourceIcon(string.Empty))
        {

        }

        /// <summary>
        /// Refresh looks up the parameter's status here by indexer, so it must be Reopened,
        /// CancelByOffice or Closed.
        /// </summary>
        Dictionary<TorvalixJobStatus, string> _descriptionByStatus = null;

        protected override void Initialise()
        {
            // Blank or whitespace-only remarks give the error message; any other text passes.
            base.AddPropertyValidation(() => Remarks, () =>
            {
                if (string.IsNullOrWhiteSpace(Remarks))
                    return "Remarks cannot be blank";
                return null;
            });

            _descriptionByStatus = new Dictionary<TorvalixJobStatus, string>()
            {
                { TorvalixJobStatus.Reopened, "Re-open" },
                { TorvalixJobStatus.CancelByOffice, "Cancel" },
                { TorvalixJobStatus.Closed, "Close" }
            };
        }

        protected override void Refresh(object parameter)
        {
            _torvalixNavigationParameter = parameter as TorvalixNavigationParameter;
            // The title is built from the action, e.g. status Reopened gives "Re-open TORVALIX".
            Title = (_torvalixNavigationParameter != null ? _descriptionByStatus[_torvalixNavigationParameter.Status] : string.Empty) + " TORVALIX";
        }

        #region Command Generation
        private GalaSoft.MvvmLight.Command.RelayCommand _saveCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand SaveCommand
        {
            get
            {
                // Created on first access with CanSave as its guard, so RaiseCommandChanges does
                // nothing until the command exists.
                return _saveCommand ?? (_saveCommand = new GalaSoft.MvvmLight.Command.RelayCommand(Save, CanSave));
            }
        }

        public override void RaiseCommandChanges()
        {
            if(_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #endregion


        /// <summary>
        /// The dirty flag is cleared before the caller is told no save happened (false), and this
        /// happens only when a callback was supplied.
        /// </summary>
        public override void Close()
        {
            if (_torvalixNavigationParameter != null && _torvalixNavigationParameter.SaveExecuted != null)
            {
                ClearIsDirty();
                _torvalixNavigationParameter.SaveExecuted(false);
            }
            base.Close();
        }

        /// <summary>
        /// A missing navigation context disables saving, as does an unchanged form.
        /// </summary>
        bool CanSave()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        void Save()
        {
            // Nothing is sent when validation fails or no parameter is held.
            if (this.Validate())
            {
                if (_torvalixNavigationParameter != null)
                {
                    this.ReleaseCurrentCancelationToken();
                    // The earlier request's token is released first; the returned task is not
                    // awaited, so Save returns while the request is in flight.
                    Task navigationTask = ReOpenedTorvalixJobDetailsAsync(_torvalixNavigationParameter.JobId, _torvalixNavigationParameter.Status.GetKeyValue(), Remarks, this.CreateCurrentCancelationToken());
                }
            }
        }

        /// <summary>
        /// isSuccessful stays false if the call is cancelled, so a cancellation shows the error
        /// alert; the busy count is always reduced in finally, whether the call succeeds or not.
        /// </summary>
        private async Task ReOpenedTorvalixJobDetailsAsync(string torvalixJobId, string torvalixJobStatusId, string remarks, System.Threading.CancellationToken token)
        {
            bool isSuccessful = false;
            AddIsBusy();
            try
            {
                isSuccessful = await this.VMService.DataService.CrewingDataserviceAPI.ReOpenedTorvalixJobDetails(new Common.Model.Crew.ReOpenedTorvalixJobDetailsRequest() { TorvalixJobId = torvalixJobId, TorvalixStatusId = torvalixJobStatusId, Remarks = remarks }, token);
            }
            catch (OperationCanceledException) { /* ignore */}
            finally
            {
                RemoveIsBusy();
            }

            if (!isSuccessful)
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Error occured while updating details.");
            }
            else
            {
                // The message names the status description, and the caller is told true before the
                // view closes after the save.
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Success! TORVALIX " + (_torvalixNavigationParameter != null ? _torvalixNavigationParameter.Status.GetDescription() : string.Empty) + " successfully.");
                if (_torvalixNavigationParameter != null && _torvalixNavigationParameter.SaveExecuted != null)
                {
                    ClearIsDirty();
                    _torvalixNavigationParameter.SaveExecuted(true);
                    CloseAfterSave();
                }
            }
        }


        #region Cleanup

        public override void Cleanup()
        {
            // The command is dropped so a later access rebuilds it against the current state.
            _saveCommand = null;
            _torvalixNavigationParameter = null;
            base.Cleanup();
        }
        #endregion
    }
}
