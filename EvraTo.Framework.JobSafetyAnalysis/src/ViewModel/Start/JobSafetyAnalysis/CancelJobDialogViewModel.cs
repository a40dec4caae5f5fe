/*
 * Drives a remarks dialog that changes a job's JSA status to the value carried in its navigation
 * parameter: approve, re-open, reject or cancel. Refresh takes the job, the target status and an
 * optional callback from the parameter and sets the title to match the status. Save is enabled
 * once the remarks hold non-blank text, and it sends the status change. Only on a successful reply
 * does it clear dirty state, close, show a success message, broadcast the change through the
 * default messenger and invoke the callback.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselJSA;
using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;
using EvraTo.Framework.Common.ViewModel;
using ViewModelBase=EvraTo.Framework.Common.Module.ViewModelBase;
namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis
{
   public class CancelJobDialogViewModel:BaseNavigationViewModel
    {
        private Action _onSaveRefreshApprovals;
        private JSANavigationParameter _param;
        private ViewModelBase. JsaJobDetailResponseViewModel _selectedJob;
        private string _remarks;       
        private RelayCommand _saveCommand;
       
        public ViewModelBase.JsaJobDetailResponseViewModel SelectedJob
        {
            get => _selectedJob;
            set => Set(() => SelectedJob, ref _selectedJob, value);
        }

        public string Remarks
        {
            get => _remarks;
            set
            {
                // Set returns true only when the value really changed, so the save command's
                // enabled state is re-checked only then.
                if (Set(() => Remarks, ref _remarks, value))
                {
                    RaiseCommandChange();
                }
            }
        }

        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

     
        public CancelJobDialogViewModel():base("Cancel Job","Cancel Job",new ResourceIcon("JobSafetyAnalysisGeometry"))
        {

        }

        protected override void Refresh(object parameter)
        {
            if (parameter !=null)
            {
                _param = parameter as JSANavigationParameter;
                SelectedJob = _param.sharedObject as ViewModelBase.JsaJobDetailResponseViewModel;               
                _onSaveRefreshApprovals = _param.OnSaveAction;
                // A status other than these four leaves the title the constructor set, "Cancel
                // Job".
                if (_param.status == JSAStatus.Approved)
                {
                    Title = "Approve Job";
                }
                else if (_param.status == JSAStatus.Active)
                {
                    Title = "Re-open Job";
                }
                else if (_param.status == JSAStatus.Rejected)
                {
                    Title = "Reject Job";
                }
                else if (_param.status == JSAStatus.Cancelled)
                {
                    Title = "Cancel Job";
                }
                // The base refresh runs only for a non-null parameter; with null the dialog keeps
                // its previous state.
                base.Refresh(parameter);
            }
           
        }

        private bool CanSave()
        {
            return !string.IsNullOrWhiteSpace(Remarks);
        }

        /// <summary>
        /// Async void, so the command does not await it. AddIsBusy and RemoveIsBusy are paired
        /// through finally, so the busy state is released even when the call is cancelled or
        /// throws.
        /// </summary>
        private async void Save()
        {
            UpdateResponse<bool> response = null;
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselJSAService.ChangeJSAStatus(new ChangeJSAStatusRequest
                {
                    JobId = _param.JobId,
                    Remark =Remarks,
                    Status=_param.status
                }, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
    
            // A cancelled call leaves response null, and a reply without OperationSuccess is
            // skipped as well, so in both cases the dialog stays open with its remarks.
            if (response != null && response.OperationSuccess)
            {
                ClearIsDirty();

                if (NavigationContext != null)
                {
                    NavigationContext.ClearIsDirty();
                }
                CloseAfterSave();
                if (_param.status == JSAStatus.Approved)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Job approved successfully");

                }
                else if (_param.status == JSAStatus.Rejected)
                {   
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Job Rejected");
                }
             
                else if (_param.status == JSAStatus.Active)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Job reopened successfully");

                }
                else if (_param.status == JSAStatus.Cancelled)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Job cancelled successfully.");
                }
                // Both messages go out for every status, the JobApproved one included, carrying
                // the job id. They are sent after the dialog has closed and before the callback
                // runs.
                Messenger.Default.Send<string>(_param.JobId, "JobApproved");
                Messenger.Default.Send<bool>(true, "RefreshLandingPage");
                if (_onSaveRefreshApprovals != null)
                {
                    _onSaveRefreshApprovals();
                }

            }

        }

        private void RaiseCommandChange()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

        }
        public override void Cleanup()
        {
            // Only the save command and the parameter reference are dropped, while SelectedJob
            // gets its own Cleanup before being cleared.
            _saveCommand = null;    
            if (_param != null)
            {
                _param = null;
            }
            if (SelectedJob!=null)
            {
                SelectedJob.Cleanup();
                SelectedJob = null;
            }
            base.Cleanup();
        }
    }
}
