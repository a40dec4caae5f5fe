/*
 * Drives a dialog that re-opens a work order once the user enters a comment. Refresh reads
 * WorkOrderId and ParentId from a dictionary parameter. The re-open command stays disabled until
 * Comment contains non-whitespace text, and every change to Comment re-evaluates it. Running the
 * command sends a status update that sets the work order back to the open job status along with
 * the comment, then reports success and closes the dialog when allowed.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder
{
    public class ReopenWorkOrderNavigationViewModel : BaseNavigationViewModel
    {
        #region Private Member Declarations

        private string _workOrderId;
        private string _parentId;

        private string _comment;

        #endregion Private Member Declarations

        #region Public Properties

        public string Comment
        {
            get { return _comment; }
            set
            {
                // Set returns true only when the value actually changes, so command re-evaluation
                // is skipped for unchanged text.
                if (Set(() => Comment, ref _comment, value))
                    //Required for checking save scenarios
                    RaiseCommandChanges();
            }
        }

        #endregion Public Properties

        #region Commands

        private RelayCommand _reopenWorkOrderCommand;
        public RelayCommand ReopenWorkOrderCommand
        {
            get
            {
                return _reopenWorkOrderCommand ??
                       (_reopenWorkOrderCommand = new RelayCommand(ReopenWorkOrder, CanReopenWorkOrder));
            }
        }

        #endregion Commands

        public ReopenWorkOrderNavigationViewModel()
            : base("Re-Open Work Order", "Re-Open Work Order", null)
        {
        }

        /// <summary>
        /// Only a Dictionary&lt;string, object&gt; parameter is read, and any other parameter
        /// leaves both ids unchanged. Both keys must be present, because the dictionary indexer
        /// throws when a key is missing.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            //Get the parameters
            var dic = parameter as Dictionary<string, object>;
            if (dic != null)
            {
                _workOrderId = Convert.ToString(dic["WorkOrderId"]);
                _parentId = Convert.ToString(dic["ParentId"]);
            }
        }

        /// <summary>
        /// Runs whenever Comment changes, so the re-open button follows CanReopenWorkOrder; the
        /// base class then handles its own commands.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (ReopenWorkOrderCommand != null)
                ReopenWorkOrderCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        private bool CanReopenWorkOrder()
        {
            return !string.IsNullOrWhiteSpace(Comment);
        }

        private void ReopenWorkOrder()
        {
            // UpdateStatus is started without awaiting, so the command handler returns immediately
            // while the request runs.
            UpdateStatus();
        }

        //Calls to save comment
        private async System.Threading.Tasks.Task UpdateStatus()
        {
            AddIsBusy();

            UpdateResponse<bool> result = new UpdateResponse<bool>();

            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            WorkOrderStatusUpdateRequest request = new WorkOrderStatusUpdateRequest();
            // The request carries exactly one work order id, and JobStatus.Open is the target
            // status.
            request.WorkOrderIds = new List<string>() { _workOrderId };
            request.JobStatus = JobStatus.Open; //i.e Re-open work order
            request.ReopenComment = Comment;

            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.UpdateWorkOrderStatus(request, false, token);
            }
            catch (System.OperationCanceledException) { }
            catch (Exception ex)
            {
                // Setting result to null after a non-cancellation error suppresses the success
                // message, so the dialog stays open after the error alert.
                result = null;
                VMService.DialogService.AlertOnUI(MessageType.Action, ex.Message);
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Action, "Work order re-opened successfully.");

                // The dialog closes only if CanClose allows it; otherwise it stays open after the
                // success alert.
                if (CanClose())
                    CloseAfterSave();
            }
        }

        #region Cleanup

        public override void Cleanup()
        {
            // The command is dropped so that a later access to ReopenWorkOrderCommand would build
            // a new instance.
            if (_reopenWorkOrderCommand != null)
                _reopenWorkOrderCommand = null;

            base.Cleanup();
        }

        #endregion Cleanup
    }
}
