/*
 * Shows old and new job description text side by side for either a change request or a vessel
 * guidelines update. Refresh reads the job id, parent id, mode and current text from a parameter
 * dictionary, and sets the new text equal to the old so both commands start disabled. Each edit to
 * the new text re-evaluates the commands. Saving calls the vessel HDM service under the busy
 * indicator and a fresh cancellation token. Only a successful response triggers the success alert,
 * the Messenger notification keyed by the parent id, and the close.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselHDM;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.HDMJobDescription
{
    public class HdmUpdateWorkOrderDescriptionViewModel : BaseNavigationViewModel
    {
        #region private backing fields

        private string _jobId;
        private string _parentId;
        private string _headerDescription;
        private string _oldJobDescription;
        private string _newJobDescription;
        private bool _isVesselDescription;

        #endregion

        #region Public properties

        public string HeaderDescription { get => _headerDescription; set { Set(() => HeaderDescription, ref _headerDescription, value); } }

        public string
            OldJobDescription
        { get => _oldJobDescription; set { Set(() => OldJobDescription, ref _oldJobDescription, value); } }

        /// <summary>
        /// Refreshes both commands only when the value actually changes.
        /// </summary>
        public string NewJobDescription { get => _newJobDescription; set { if (Set(()=>NewJobDescription, ref _newJobDescription, value)) { RaiseCommandChanges(); } } }

        public bool IsVesselDescription { get => _isVesselDescription; set { Set(() => IsVesselDescription, ref _isVesselDescription, value); } }

        #endregion

        #region Commands;

        private RelayCommand _sendRequestCommand;
        public RelayCommand SendRequestCommand { get { return _sendRequestCommand ?? (_sendRequestCommand = new RelayCommand(SendRequest, CanSendRequest)); } }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand { get { return _saveCommand ?? (_saveCommand = new RelayCommand(SaveVesselJobDescription, CanSaveVesselJobDescription)); } }

        #endregion

        #region Constructors

        public HdmUpdateWorkOrderDescriptionViewModel()
        : base("Update Description", "Update Description")
        {
            // Sample values for the designer only. At runtime the fields come from Refresh.
            if (IsInDesignMode)
            {
                IsVesselDescription = false;
                HeaderDescription = "Job Description";
                OldJobDescription = "*** ALL NECESSARY SAFETY PRECAUTIONS TO BE OBSERVED*** \n " +
                    "Manufacturer's Instruction/Maintenance Manual and any relevant Service\n " +
                    "Bulletins to be referred to prior to and during maintenance.\n" +
                    "To conduct a failure drill as per report form and confirm no deficiencies exist.\n" +
                    "Responsible ship personnel to be familiar with their duties vis a vis emergency\n" +
                    "situations.Following to be monitored closely\n" +
                    "1. Proper communication from bridge to ECR\n" +
                    "2. Telegraph orders properly monitored.\n" +
                    "3. Starting air pressure low alarm\n" +
                    "4. Change over of control from Bridge to ECR\n" +
                    "5. Proper operation of emergency stopping device to the main propulsion\n " +
                    "machinery.\n 6. Alarm and restarting after starting failure.\n" +
                    "7. Change over of control station at black out. [Bridge-ECR-Local]\n" +
                    "8. Operation and maneouvring from engine side control.\n" +
                    "9. Operate ME manual trip from Bridge/ECR\n";
                NewJobDescription = "*** ALL NECESSARY SAFETY PRECAUTIONS TO BE OBSERVED*** \n " +
                    "Manufacturer's Instruction/Maintenance Manual and any relevant Service\n " +
                    "Bulletins to be referred to prior to and during maintenance.\n" +
                    "To conduct a failure drill as per report form and confirm no deficiencies exist.\n" +
                    "Responsible ship personnel to be familiar with their duties vis a vis emergency\n" +
                    "situations.Following to be monitored closely\n" +
                    "1. Proper communication from bridge to ECR\n" +
                    "2. Telegraph orders properly monitored.\n" +
                    "3. Starting air pressure low alarm\n" +
                    "4. Change over of control from Bridge to ECR\n" +
                    "5. Proper operation of emergency stopping device to the main propulsion\n " +
                    "machinery.\n 6. Alarm and restarting after starting failure.\n" +
                    "7. Change over of control station at black out. [Bridge-ECR-Local]\n" +
                    "8. Operation and maneouvring from engine side control.\n" +
                    "9. Operate ME manual trip from Bridge/ECR\n";
            }
        }

        #endregion

        #region Inherited methods

        /// <summary>
        /// Every key must be present. IsVesselDescription must hold a boxed bool, or the cast
        /// throws. A non-dictionary parameter leaves the view model unchanged.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter is Dictionary<string, object> paramDictionary)
            {
                _jobId = Convert.ToString(paramDictionary["JobId"]);
                _parentId = Convert.ToString(paramDictionary["ParentId"]);
                IsVesselDescription = (bool)paramDictionary["IsVesselDescription"];
                OldJobDescription = Convert.ToString(paramDictionary["DescriptionKey"]);
                // Copying the old text makes both commands start disabled, because they require
                // the two texts to differ.
                NewJobDescription = OldJobDescription;
                // false selects the change-request wording and true selects the vessel-guidelines
                // wording. This pair only changes Title and HeaderDescription.
                if (IsVesselDescription == false)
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
        /// Called from the NewJobDescription setter, so both commands re-evaluate after every edit.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            SendRequestCommand?.RaiseCanExecuteChanged();
            SaveCommand?.RaiseCanExecuteChanged();
        }

        #endregion

        #region Private methods
        
        private bool CanSendRequest()
        {
            // The comparison is exact and ordinal, so adding a single trailing space makes the
            // texts differ and enables the command.
            return NewJobDescription != null && NewJobDescription != OldJobDescription;
        }

        private bool CanSaveVesselJobDescription()
        {
            return NewJobDescription != null && NewJobDescription != OldJobDescription;
        }

        /// <summary>
        /// Closes the dialog only and sends no data from this view model.
        /// </summary>
        private void SendRequest()
        {
            CloseAfterSave();
        }

        /// <summary>
        /// The async void wrapper lets RelayCommand invoke the Task-returning Save.
        /// </summary>
        private async void SaveVesselJobDescription()
        {
            await Save();
        }

        private async Task Save()
        {
            AddIsBusy();
            // Releases any earlier token before creating a new one, so each save runs under its
            // own token.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            EvraTo.DataServices.Shared.Contracts.UpdateResponse<string> response = null;
            try
            {
                // RefetchAfterSave is false, so the request only asks for the update to be stored.
                response = await VMService.DataService.VesselHDMService.SaveHMMVesselJobDescription(new HMMVesselJobDescriptionRequest()
                {
                    HjbId = _jobId,
                    VesselJobDescription = NewJobDescription,
                    RefetchAfterSave = false
                },
                cancelToken);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // Runs on success, cancellation or an exception, so the busy count is always
                // decremented.
                RemoveIsBusy();
            }

            // A cancelled call leaves response null, and a failed operation is false. Both keep
            // the dialog open with no alert from here.
            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Vessel job description updated successfully.");
                // Sends the job id with the parent id as the token, so the parent can reload that
                // job.
                Messenger.Default.Send(_jobId, _parentId);
                CloseAfterSave();
            }
        }

        #endregion
        #region Cleanup Method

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
        #endregion
    }
}
