using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.ZENNOZA;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Operations.Timesheet
{
    /// <summary>
    /// Request fpr revision view model
    /// </summary>
    public class RequestForRevisionDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Call back method to update status grid 
        /// </summary>
        private Action<bool> UpdateClicked;

        /// <summary>
        /// Remark
        /// </summary>
        private string _remark;

        /// <summary>
        /// Revision requests
        /// </summary>
        private List<TimesheetRevisionRequest> _requests;

        /// <summary>
        /// Save command
        /// </summary>
        private RelayCommand _saveCommand;

        /// <summary>
        /// Property to hold remark value
        /// </summary>
        public string Remark
        {
            get => _remark;
            set
            {
                Set(() => Remark, ref _remark, value);
                // Called on every set, even when the value is unchanged, so the Save button always
                // re-checks for a non-blank remark.
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public RequestForRevisionDialogViewModel() : base("Request Revision", "Request Revision")
        {
        }

        /// <summary>
        /// Save comand
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand 
            ?? (_saveCommand = new RelayCommand(Save, CanSave));


        #region Save Command

        /// <summary>
        /// Method to save
        /// </summary>
        private async void Save()
        {
            // Cancellation
            ReleaseCurrentCancelationToken();
            // The previous token is released first so a fresh token is used for each save.
            var token = GetCurrentCancellationToken();

            // assing remarks
            _requests.ForEach(x => { x.Remarks = Remark.Trim(); });

            // Call to async method
            await SaveRequstAsync(token);

            // Close dialog
            CloseAfterSave();
        }
        
        /// <summary>
        /// Method to save request details async
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task SaveRequstAsync(System.Threading.CancellationToken token)
        {
            bool isSuccess = false;

            // Mark as busy
            AddIsBusy();
            try
            {
                // A cancellation leaves isSuccess false, so a cancelled save is reported as
                // failed.
                isSuccess = await VMService.DataService.GrossPayrollServiceCoreAPI.SaveTimesheetRequestForRevision(_requests, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if (isSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Revision requested successfully.");
            }
            else
            { 
                VMService.DialogService.AlertOnUI(MessageType.Error, "Request for revision failed.");
            }

            // Refresh Grid
            if (UpdateClicked != null && isSuccess)
            {
                // The grid is refreshed only on success; CloseAfterSave in Save runs either way.
                UpdateClicked(isSuccess);
            }
        }

        /// <summary>
        /// method to check whether can save
        /// </summary>
        /// <returns></returns>
        private bool CanSave()
        {
            return !String.IsNullOrWhiteSpace(Remark);
        }
        #endregion

        /// <summary>
        /// Method to refresh data
        /// </summary>
        /// <param name="parameter"></param>
        protected override void Refresh(object parameter)
        {
            // A non-dictionary parameter leaves _requests null, and Save would then throw on
            // ForEach.
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> dict = parameter as Dictionary<string, object>;

                // Refresh grid
                UpdateClicked = dict["Action"] as Action<bool>;

                // Create 
                _requests = new List<TimesheetRevisionRequest>();

                // Tracker or timesheet details
                if (dict["List"] is List<TimesheetTrackerSearchResponseViewModel>)
                {
                    List<TimesheetTrackerSearchResponseViewModel> tracker = dict["List"] as List<TimesheetTrackerSearchResponseViewModel>;

                    tracker.ForEach(x =>
                    {
                        _requests.Add(new TimesheetRevisionRequest
                        {
                            Ptk_Id = x.PtkId
                        });
                    });
                }

                // Crew timesheet list
                if (dict["List"] is List<CrewTimesheetTrackerDetailsViewModel>)
                {
                    List<CrewTimesheetTrackerDetailsViewModel> crewList = dict["List"] as List<CrewTimesheetTrackerDetailsViewModel>;

                    crewList.ForEach(x =>
                    {
                        _requests.Add(new TimesheetRevisionRequest
                        {
                            Pts_Id = x.PtsId
                        });
                    });
                }
            }
        }

        /// <summary>
        /// methgod to raise command changes
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Method to cleanup
        /// </summary>
        public override void Cleanup()
        {
            _saveCommand = null;
            _requests = null;
            UpdateClicked = null;
        }
    }
}
