/*
 * Lets the user edit either a job description or a vessel guideline text, and compares the edit
 * against the original loaded in Refresh. Refresh reads the job id, parent id and mode from a
 * navigation dictionary, converts the original text to HTML when needed, and copies it into the
 * editable text. Because the two texts start out equal, both commands stay disabled until the text
 * changes, and each change re-evaluates them through RaiseCommandChanges. SaveCommand sends the
 * new text to the vessel service; on success it shows an alert, broadcasts the job id to listeners
 * registered under the parent id, and closes. SendRequestCommand closes the view directly.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder
{
    /// <summary>
    /// View model to update work order/job description
    /// </summary>
    public class UpdateWorkOrderDescriptionViewModel : BaseNavigationViewModel
    {
        #region Private Members

        /// <summary>
        /// Both ids arrive only through Refresh. _jobId is sent with the saved description and is
        /// also the Messenger payload; _parentId is the Messenger token.
        /// </summary>
        private string _jobId;
        private string _parentId;

        private string _headerDescription;
        /// <summary>
        /// Baseline for both can-execute checks; after Refresh it holds the HTML form of the loaded
        /// text.
        /// </summary>
        private string _oldJobDescription;
        private string _newJobDescription;
        /// <summary>
        /// When false, Refresh titles the view "Change Request" with the header "Job Description";
        /// when true, it uses "Update" with the header "Vessel Guidelines".
        /// </summary>
        private bool _isVesselDescription;

        #endregion

        #region Public Properties

        public string HeaderDescription { get => _headerDescription; set => Set(() => HeaderDescription, ref _headerDescription, value); }
        public string OldJobDescription { get => _oldJobDescription; set => Set(() => OldJobDescription, ref _oldJobDescription, value); }
        public string NewJobDescription
        {
            get => _newJobDescription;
            set
            {
                // Set returns true only when the value actually differs, so assigning the same
                // text does not re-query the commands.
                if (Set(() => NewJobDescription, ref _newJobDescription, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public bool IsVesselDescription { get => _isVesselDescription; set => Set(() => IsVesselDescription, ref _isVesselDescription, value); }

        private RelayCommand _sendRequestCommand;
        /// <summary>
        /// Send request command
        /// </summary>
        public RelayCommand SendRequestCommand
        {
            get
            {
                // The command is created on first read and cached. Cleanup clears the field, so a
                // later read builds a new one.
                return _sendRequestCommand ?? (_sendRequestCommand =
                     new RelayCommand(SendRequest, CanSendRequest));
            }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand =
                     new RelayCommand(SaveVesselJobDescription, CanSaveVesselJobDescription));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateWorkOrderDescriptionViewModel"/> class.
        /// </summary>
        public UpdateWorkOrderDescriptionViewModel() : base("Update Description", "Update Description")
        {
            // Design-time sample with identical old and new text, so both commands show as
            // disabled in the designer.
            if (IsInDesignMode)
            {
                IsVesselDescription = false;

                HeaderDescription = "Job Description";
                OldJobDescription = @"*** ALL NECESSARY SAFETY PRECAUTIONS TO BE OBSERVED*** 
 Manufacturer's Instruction/Maintenance Manual and any relevant Service
 Bulletins to be referred to prior to and during maintenance.
To conduct a failure drill as per report form and confirm no deficiencies exist.
Responsible ship personnel to be familiar with their duties vis a vis emergency
situations.Following to be monitored closely
1. Proper communication from bridge to ECR
2. Telegraph orders properly monitored.
3. Starting air pressure low alarm
4. Change over of control from Bridge to ECR
5. Proper operation of emergency stopping device to the main propulsion
 machinery.
 6. Alarm and restarting after starting failure.
7. Change over of control station at black out. [Bridge-ECR-Local]
8. Operation and maneouvring from engine side control.
9. Operate ME manual trip from Bridge/ECR
";
                NewJobDescription = @"*** ALL NECESSARY SAFETY PRECAUTIONS TO BE OBSERVED*** 
 Manufacturer's Instruction/Maintenance Manual and any relevant Service
 Bulletins to be referred to prior to and during maintenance.
To conduct a failure drill as per report form and confirm no deficiencies exist.
Responsible ship personnel to be familiar with their duties vis a vis emergency
situations.Following to be monitored closely
1. Proper communication from bridge to ECR
2. Telegraph orders properly monitored.
3. Starting air pressure low alarm
4. Change over of control from Bridge to ECR
5. Proper operation of emergency stopping device to the main propulsion
 machinery.
 6. Alarm and restarting after starting failure.
7. Change over of control station at black out. [Bridge-ECR-Local]
8. Operation and maneouvring from engine side control.
9. Operate ME manual trip from Bridge/ECR
";
            }
        }

        #endregion

        /// <summary>
        /// Refresh
        /// </summary>
        /// <param name="parameter"></param>
        protected override void Refresh(object parameter)
        {
            // Anything other than a string-to-object dictionary, including null, leaves the view
            // unchanged.
            var parameters = parameter as Dictionary<string, object>;
            if (parameters != null)
            {
                // The indexer throws KeyNotFoundException when a key is missing, so the caller
                // must supply JobId, ParentId, IsVesselDescription and DescriptionKey. The bool
                // cast also throws if IsVesselDescription is null or not a bool.
                _jobId = Convert.ToString(parameters["JobId"]);
                _parentId = Convert.ToString(parameters["ParentId"]);
                this.IsVesselDescription = ((bool)parameters["IsVesselDescription"]);
                //Old job descriptions are in both formats, Text or Html, so added this code to handle both scenarios
                OldJobDescription = Convert.ToString(parameters["DescriptionKey"]);
                // The prefix test is case-sensitive, so text starting with the same marker in
                // other casing is still passed to the converter. Blank or whitespace text is kept
                // as it is.
                if (!string.IsNullOrWhiteSpace(OldJobDescription) && !OldJobDescription.StartsWith("<!DOCTYPE html"))
                {
                    OldJobDescription = SharedFunctions.GetJobDescriptionInHtmlFormat(OldJobDescription);
                }

                // Copying the original makes the two texts equal, so CanSendRequest and
                // CanSaveVesselJobDescription return false until the user edits.
                NewJobDescription = OldJobDescription;
                if (!IsVesselDescription)
                {
                    Title = "Change Request";
                    HeaderDescription = "Job Description";
                }
                else
                {
                    Title = "Update";
                    HeaderDescription = "Vessel Guidelines";
                }
            }
        }

        /// <summary>
        /// Raise Command's CanExecuteChanged event
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Reading these properties creates the commands if they do not exist yet, so this call
            // also instantiates them.
            if (SendRequestCommand != null)
                SendRequestCommand.RaiseCanExecuteChanged();

            if (SaveCommand != null)
                SaveCommand.RaiseCanExecuteChanged();
        }

        private bool CanSendRequest()
        {
            // Ordinal string comparison against the converted original. For example, if the old
            // text is "<p>A</p>" and the user enters "<p>A </p>", the extra space makes the
            // command available. A null edit never enables it.
            return NewJobDescription != null && NewJobDescription != OldJobDescription;
        }

        private bool CanSaveVesselJobDescription()
        {
            return NewJobDescription != null && NewJobDescription != OldJobDescription;
        }

        private void SendRequest()
        {
            CloseAfterSave();
        }

        /// <summary>
        /// Wraps Save in the parameterless void delegate that RelayCommand takes.
        /// </summary>
        private async void SaveVesselJobDescription()
        {
            await Save();
        }

        private async Task Save()
        {
            AddIsBusy();
            // Replaces the current cancellation token with a fresh one for this save. The busy
            // count raised above is lowered in finally, so it stays balanced whether the call
            // succeeds, is cancelled or throws.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            UpdateResponse<bool> response = null;
            try
            {
                // Sends the job id and the edited text. A cancelled call is swallowed and leaves
                // response null, so the success branch below is skipped.
                response = await VMService.DataService.VesselServiceCoreAPI.SaveVesselJobDescription(new SaveVesselJobDescriptionRequest()
                {
                    PjbId = _jobId,
                    VesselJobDescription = this.NewJobDescription,
                    RefetchAfterSave = false
                }, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // If the response is null or OperationSuccess is false, the view stays open with the
            // edit intact and no message is shown here.
            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Vessel job description updated successfully.");
                // Messenger delivers _jobId only to recipients registered for a string message
                // with a token equal to _parentId.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(_jobId, _parentId);
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Drops the cached commands before the base cleanup; a later read of either command
        /// property would create a new instance.
        /// </summary>
        public override void Cleanup()
        {
            if (_sendRequestCommand != null)
            {
                _sendRequestCommand = null;
            }

            if (_saveCommand != null)
            {
                _saveCommand = null;
            }

            base.Cleanup();
        }
    }
}
