/*
 * Lets a user record a comment that marks a defect work order as requiring COC/Flag approval.
 * RefreshAsync reads the vessel, work order and parent identifiers from a
 * DefectManagerStartParameter and loads the work order detail. SaveCommand then validates the
 * comment and sends a RequireCOCApprovalRequest. It shows a success or error alert, sends a
 * message keyed by the parent identifier so the parent list can refresh, and closes the view. The
 * load and the save each release the current cancellation token before taking a new one, so they
 * share a single token slot.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Contracts.Custom.DefectManager;
using System.Threading;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.RequireCOC
{
    public class RequireCOCRequestNavigationViewModel : BaseNavigationViewModel
    {


        #region  Constructor

        #region  Constructor using NavigationViewModelBase

        /// <summary>
        /// Initializes a new instance of the <see cref="RequireCOCRequestNavigationViewModel" /> class.
        /// </summary>
        public RequireCOCRequestNavigationViewModel() : base("Require COC/Flag Approval", "Require COC/Flag Approval", null)
        {
            //This code is only for design-time experience in visual studio designer.
            if (IsInDesignMode)
            {
            }

            // Save runs Validate before anything else, so a null, empty or whitespace-only comment
            // produces this message and no request is sent.
            AddPropertyValidation(() => Comments, () => string.IsNullOrWhiteSpace(Comments) ? "Comment cannot be blank." : null);
        }

        #endregion

        #endregion

        #region Properties

        #region Private Properties
        /// <summary>
        /// These identifiers are set only in RefreshAsync. If no DefectManagerStartParameter
        /// arrives they stay null, SaveAsync skips the call and the user sees the failure alert.
        /// </summary>
        private string _defectWorkOrderId;
        private string _vesselId;
        private string _parentId;
        #endregion

        #region Public Properties

        private DefectDetail _defectDetails;
        public DefectDetail DefectDetails
        {
            get => _defectDetails;
            set => Set(() => DefectDetails, ref _defectDetails, value);
        }


        private string _comments;
        public string Comments
        {
            get => _comments;
            set
            {
                // The view is marked dirty only when Set reports a real change, so assigning the
                // same text again leaves the dirty state alone.
                if (Set(() => Comments, ref _comments, value))
                {
                    AddIsDirty();
                }
            }
        }
        #endregion



        #endregion

        #region Overridden Methods

        #region Overridde Methods related to Navigation VIew Model base class

        /// <summary>
        /// Refreshes the asynchronous.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        public override async Task RefreshAsync(object parameter)
        {
            var param = parameter as DefectManagerStartParameter;
            // If the parameter is null or of another type, the identifiers from an earlier refresh
            // are kept and the detail is reloaded with them.
            if (param != null)
            {
                _vesselId = param.VesselId;
                _defectWorkOrderId = param.DwoId;
                _parentId = param.ParentId;
            }

            await GetDefectDetails();

            return;
        }


        /// <summary>
        /// Get the Defect Details (Worki Order)
        /// </summary>
        /// <returns>Task</returns>
        private async Task GetDefectDetails()
        {
            // Release already available token.
            ReleaseCurrentCancelationToken();

            //Create a new token.
            CancellationToken token = GetCurrentCancellationToken();

            // The busy mark is removed in the finally block, so the indicator clears whether the
            // call succeeds, is cancelled or throws.
            AddIsBusy();
            try
            {
                // If the call is cancelled, the exception is swallowed and DefectDetails keeps its
                // previous value.
                DefectDetails = await VMService.DataService.VesselServiceCoreAPI.
                    GetWODetailForReportDefect(_defectWorkOrderId, token);

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

        }


        #endregion

        #region Cleanup


        /// <summary>
        /// Cleanup this instance.
        /// </summary>
        public override void Cleanup()
        {

            // The loaded detail is dropped before the base class runs its own cleanup.
            if (_defectDetails != null)
                _defectDetails = null;

            base.Cleanup();
        }

        #endregion

        #endregion

        #region Commands

        #region SaveCommand
        /// <summary>
        /// The save command
        /// </summary>
        private RelayCommand _saveCommand;

        /// <summary>
        /// Gets the save command.
        /// </summary>
        /// <value>
        /// The save command.
        /// </value>
        public RelayCommand SaveCommand
        {
            get
            {
                // The command is created on first access and reused afterwards, so every binding
                // shares one instance.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        /// <summary>
        /// Determines whether this instance can save.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can save; otherwise, <c>false</c>.
        /// </returns>
        private bool CanSave()
        {
            // The command can always run, because the real check is the Validate call inside Save.
            return true;
        }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        /// <returns></returns>
        private void Save()
        {
            if (Validate())
            {
                // Save returns at once without awaiting this task. SaveAsync runs on its own and
                // handles the busy state, the alerts and closing the view.
                var task = SaveAsync();
            }
        }

        /// <summary>
        /// Saves the asynchronous.
        /// </summary>
        /// <returns></returns>
        private async Task SaveAsync()
        {

            // Release already available token.
            ReleaseCurrentCancelationToken();

            //Create a new token.
            CancellationToken token = GetCurrentCancellationToken();

            // The response stays null when an identifier or the comment is blank, or when the call
            // is cancelled. Either way the failure branch below is taken.
            UpdateResponse<RequireCOCApprovalRequest> response = null;

            AddIsBusy();
            try
            {
                // The comment is checked again here even though Validate already passed, because
                // the work order and vessel identifiers are not part of that validation.
                if ((!string.IsNullOrWhiteSpace(_defectWorkOrderId))
                    && (!string.IsNullOrWhiteSpace(_vesselId))
                    && (!string.IsNullOrWhiteSpace(Comments)))
                {
                    var request = new RequireCOCApprovalRequest() { DwoId = _defectWorkOrderId, VesselId = _vesselId, Comments = Comments };
                    response = await VMService.DataService.SSDefectManagerAPI.SetRequireCOCApprovalForDefect(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Success needs both a response and a non-null Result, and anything else shows the
            // error alert. In both cases the parent message is sent and the view closes
            // afterwards.
            if (response != null && response.Result != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, Constant.RequireCocApprovalSuccessMessage);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, Constant.RequireCocApprovalFailureMessage);
            }

            // Send refresh to list _parentID
            Messenger.Default.Send(true, _parentId);

            //close after completion.
            CloseAfterSave();
        }
        #endregion
        #endregion

    }
}
