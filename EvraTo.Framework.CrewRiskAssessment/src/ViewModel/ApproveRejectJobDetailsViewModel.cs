namespace EvraTo.Framework.CrewRiskAssessment.ViewModel
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using DataServices.Shared.Enumerations;
    using DataServices.Shared.Enumerations.Crew;
    using Framework.Common.Model;
    using Framework.Common.Model.Icons;
    using Framework.Common.ModuleNavigation.CrewRiskAssessment;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Framework.Common.ViewModel;


    /// <summary>
    /// Class ApproveRejectJobDetailsViewModel.
    /// Implements the <see cref="EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel" />
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel" />
    public class ApproveRejectJobDetailsViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Gets or sets the remarks.
        /// </summary>
        /// <value>The remarks.</value>
        public string Remarks
        {
            get => _remarks;
            set
            {
                // Side effects run only when the value actually changed, so setting the same text
                // does not mark the dialog dirty.
                if (Set<string>(() => Remarks, ref _remarks, value))
                {
                    AddIsDirty();
                    // Re-evaluates CanSave, which depends on the dirty flag just set.
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// The save command
        /// </summary>
        private RelayCommand _saveCommand;
        /// <summary>
        /// Gets the save command.
        /// </summary>
        /// <value>The save command.</value>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand
                    (Save, CanSave));
            }
        }

        /// <summary>
        /// The remarks
        /// </summary>
        private string _remarks;
        /// <summary>
        /// Initializes a new instance of the <see cref="ApproveRejectJobDetailsViewModel" /> class.
        /// </summary>
        public ApproveRejectJobDetailsViewModel() : base(string.Empty, string.Empty, new ResourceIcon(string.Empty))
        {
        }

        /// <summary>
        /// The torvalix navigation parameter
        /// </summary>
        private TorvalixNavigationParameter _torvalixNavigationParameter = null;
        /// <summary>
        /// The torvalix job approver details
        /// </summary>
        private Contracts.Custom.OfficeSafetyAnalysis.TorvalixJobApproverDetails _torvalixJobApproverDetails = null;
        /// <summary>
        /// The is approve mode
        /// </summary>
        private bool _isApproveMode = false;
        /// <summary>
        /// Used to run any code required for initialisation
        /// </summary>
        protected override void Initialise()
        {
            AddPropertyValidation<string>(() => Remarks, () =>
            {
                // Whitespace-only remarks count as blank, so a save cannot go out without real
                // text.
                if (string.IsNullOrWhiteSpace(Remarks)) return "Remarks cannot be blank";

                return null;
            });
        }

        /// <summary>
        /// Refreshes the view model with the specified parameter.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            // A parameter of another type leaves the navigation parameter null but keeps any job
            // details from an earlier refresh.
            _torvalixNavigationParameter = parameter as TorvalixNavigationParameter;
            if (_torvalixNavigationParameter != null)
            {
                _torvalixJobApproverDetails = _torvalixNavigationParameter.SharedObject as Contracts.Custom.OfficeSafetyAnalysis.TorvalixJobApproverDetails;
            }

            // Approve mode holds only when the shared job is still pending for approval; any other
            // status, or no job at all, is treated as a rejection, which drives both the title and
            // the success message.
            _isApproveMode = _torvalixJobApproverDetails != null && _torvalixJobApproverDetails.TorvalixJobStatusId == EnumsHelper.GetKeyValue<TorvalixJobStatus>(TorvalixJobStatus.PendingForApproval);
            Title = _isApproveMode ? "Approve TORVALIX" : "Reject TORVALIX";
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
                _saveCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Closes this instance.
        /// </summary>
        public override void Close()
        {
            // Cancelling reports false to the caller; the dirty flag is cleared first so closing
            // does not treat the remarks as unsaved edits.
            if (_torvalixNavigationParameter != null && _torvalixNavigationParameter.SaveExecuted != null)
            {
                ClearIsDirty();
                _torvalixNavigationParameter.SaveExecuted(false);
            }

            base.Close();
        }

        /// <summary>
        /// Determines whether this instance can save.
        /// </summary>
        /// <returns><c>true</c> if this instance can save; otherwise, <c>false</c>.</returns>
        private bool CanSave()
        {
            // Save is enabled only after the remarks have changed, since that is where the dirty
            // flag is raised; blank remarks are still refused by validation in Save.
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        private void Save()
        {
            if (Validate())
            {
                // Without job details from Refresh, a valid save does nothing.
                if (_torvalixJobApproverDetails != null)
                {
                    _torvalixJobApproverDetails.Remarks = Remarks;

                    // The previous token is released before a new one is made, so a repeated save
                    // gets its own token.
                    ReleaseCurrentCancelationToken();
                    // The task is not awaited; the command returns at once and all outcome
                    // handling runs in the async method.
                    Task t = SaveApprovedTorvalixDetailAsync(_torvalixJobApproverDetails, CreateCurrentCancelationToken());
                }
            }
        }

        /// <summary>
        /// Saves the approved torvalix detail asynchronous.
        /// </summary>
        /// <param name="torvalixJobApproverDetails">The torvalix job approver details.</param>
        /// <param name="token">The token.</param>
        private async Task SaveApprovedTorvalixDetailAsync(Contracts.Custom.OfficeSafetyAnalysis.TorvalixJobApproverDetails torvalixJobApproverDetails, CancellationToken token)
        {
            Contracts.Custom.OfficeSafetyAnalysis.TorvalixJobApproverDetails response = null;
            // Busy is removed in finally so a cancellation or fault cannot leave the dialog stuck
            // busy.
            AddIsBusy();
            try
            {
                // A cancelled token is swallowed here, so response stays null and the generic
                // error alert below is shown rather than nothing.
                response = await VMService.DataService.CrewingDataserviceAPI.SaveApprovedTorvalixDetail(torvalixJobApproverDetails, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response == null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Error occured while updating details.");
            }
            else if (response != null && !string.IsNullOrWhiteSpace(response.ErrorMessage))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, response.ErrorMessage);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, string.Format("Success! TORVALIX {0} successfully.", _isApproveMode ? "Approved" : "Rejected"));
                // With no SaveExecuted callback the dialog reports success but stays open and
                // stays dirty, so Save remains enabled.
                if (_torvalixNavigationParameter != null && _torvalixNavigationParameter.SaveExecuted != null)
                {
                    // The dirty flag is cleared before the callback and close so the close path
                    // sees no unsaved remarks.
                    this.ClearIsDirty();
                    _torvalixNavigationParameter.SaveExecuted(true);
                    this.CloseAfterSave();
                }
            }
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public override void Cleanup()
        {
            // Dropping the command means a later SaveCommand read builds a fresh one.
            _torvalixNavigationParameter = null;
            _torvalixJobApproverDetails = null;
            _saveCommand = null;
            base.Cleanup();
        }
    }
}
