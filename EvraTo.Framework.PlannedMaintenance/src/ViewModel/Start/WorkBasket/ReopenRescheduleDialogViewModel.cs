/*
 * Collects a comment from the user and reopens one work order through the vessel service. Refresh
 * must run first because it supplies the work order id and the parent id from a dictionary.
 * Editing the comment re-evaluates whether the reopen command can run. When the command runs, it
 * validates the comment and then sends a status-update request with the Reopen status. On success
 * it signals the parent, shows an alert, broadcasts a refresh message and closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.PlannedMaintenance;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using System;
using System.Threading.Tasks;
using System.Threading;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket
{
    public class ReopenRescheduleDialogViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Set only by Refresh and sent as the single id in the request, so it is null if the
        /// command runs before Refresh.
        /// </summary>
        private string _workOrderId;
        /// <summary>
        /// Used as the Messenger token, so only a recipient registered under this exact id gets the
        /// success flag.
        /// </summary>
        private string _parentId;

        private string _comment;
        #endregion

        #region Properties

        #region Properties of Wizards-Work-order : "Reopen+Reschedule

        public string Comment
        {
            get
            {
                return _comment;
            }
            set
            {
                // Set returns true only when the value actually changed, so command availability
                // is re-checked only on real edits.
                if (Set(() => Comment, ref _comment, value))
                {
                    RaiseCommandChanges();


                }
            }
        }
        #endregion

        #endregion

        #region Constructors

        public ReopenRescheduleDialogViewModel()
            : base("Reopen Work Order", "Reopen Work Order", null)
        {
            if (IsInDesignMode)
            {

                Comment = "Test";
            }
        }

        #endregion

        #region Methods
        protected override void Initialise()
        {

            // The comment fails validation when its trimmed length is under 4. For example, "ok "
            // trims to 2 characters and gives the error. CanReopenWorkOrder only needs
            // non-whitespace text, so the button can be enabled while Validate in ReopenWorkOrder
            // still stops the update.
            AddPropertyValidation(() => Comment, () =>
                                                     (Comment.Trim().Length < 4)
                                                         ? string.Format("{0} should be of atleast 4 characters.", "Comment")
                                                         : string.Empty);



        }

        #region ReopenWorkOrder

        private RelayCommand _reopenWorkOrderCommand;
        public RelayCommand ReopenWorkOrderCommand
        {
            get { return _reopenWorkOrderCommand ?? (_reopenWorkOrderCommand = new RelayCommand(ReopenWorkOrder, CanReopenWorkOrder)); }
        }

        private void ReopenWorkOrder()
        {


            if (Validate())
            {
                // The task is stored in a local and not awaited, so ReopenWorkOrder returns at
                // once while the update carries on.
                var  t =  UpdateStatus();
            }

            
        }
        private async Task UpdateStatus()
        {
            AddIsBusy();
            // The current token is released before a new one is taken, so this request runs under
            // its own token.
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();

            
            // Stays null when the call is cancelled, which skips the success branch and leaves the
            // dialog open.
            UpdateResponse<bool> result = null;

                WorkOrderStatusUpdateRequest request = new WorkOrderStatusUpdateRequest()
            {
                  WorkOrderIds = new List<string>()
                 {
                      _workOrderId
                 },
                   JobStatus = JobStatus.Reopen,
                   ReopenComment=Comment
            };

            try
            {

               
                result = await VMService.DataService.VesselServiceCoreAPI.UpdateWorkOrderStatus(request,false, token);

            }
            catch (OperationCanceledException) { }
            finally
            {
                // Runs whether the call completes, is cancelled or throws, so the busy count added
                // above is always removed.
                RemoveIsBusy();
            }

            if (result != null && result.OperationSuccess)
                {
                   Messenger.Default.Send<bool>(true, _parentId);
                   VMService.DialogService.AlertOnUI(MessageType.Success, "Work order re-opened successfully.");
                   // Sent on a fixed token, unlike the parent-specific message above.
                   Messenger.Default.Send<JobStatus?>(JobStatus.Reopen, "WorkOrderRefreshToken");

                // Reached only on success, so a failed or cancelled update keeps the dialog open.
                CloseAfterSave();
            }
        }
        private bool CanReopenWorkOrder()
        {
            return !string.IsNullOrWhiteSpace(Comment);
        }
        #endregion
        public override void RaiseCommandChanges()
        {

            // The command is created lazily by its getter, so it may not exist yet.
            if (_reopenWorkOrderCommand != null)
            {
                _reopenWorkOrderCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }





        protected override void Refresh(object parameter)
        {
            // A parameter that is not this dictionary type leaves both ids unchanged. A dictionary
            // missing either key makes the indexer throw.
            var info = parameter as Dictionary<string, object>;
            if (info != null)
            {
                _workOrderId = Convert.ToString(info["WorkOrderId"]);
                _parentId = Convert.ToString(info["ParentId"]);


            }
        }
        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            if (_reopenWorkOrderCommand != null)
            {
                // Clearing the field means a later getter call would build a new command.
                _reopenWorkOrderCommand = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
