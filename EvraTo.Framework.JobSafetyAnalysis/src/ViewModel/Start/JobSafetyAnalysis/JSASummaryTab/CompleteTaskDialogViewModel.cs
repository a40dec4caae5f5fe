/*
 * Drives a dialog that marks a job's still-open task breakdown rows as completed. On refresh it
 * reads the selected job details and a save callback from the navigation parameter. It then loads
 * the vessel header for that job's vessel and builds a fresh list of copies of the rows that have
 * no actual completion date. Row changes and list selection changes re-evaluate when the save and
 * copy-date commands are enabled. Save checks that every checked row has a date, then sends one
 * request per checked row. On success it alerts, runs the callback and closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.JSASummaryTab
{
    public class CompleteTaskDialogViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Callback taken from the navigation parameter and run after a successful save, before the
        /// dialog closes; when it is null, no callback runs.
        /// </summary>
        private Action _onSaveRefresh;

        private string _vesselId;
        private string _jobId;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private JSAJobDetailViewModel _selectedJSADetails;
        private SpecialisedObservableCollection<JSATaskBreakdownDetailViewModel> _taskBreakdownList;

        private RelayCommand _saveCommand;
        private RelayCommand _copyCompletionDateCommand;

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public JSAJobDetailViewModel SelectedJSADetails
        {
            get { return _selectedJSADetails; }
            set { Set(() => SelectedJSADetails, ref _selectedJSADetails, value); }
        }

        public SpecialisedObservableCollection<JSATaskBreakdownDetailViewModel> TaskBreakdownList
        {
            get { return _taskBreakdownList; }
            set { Set(() => TaskBreakdownList, ref _taskBreakdownList, value); }
        }

        public RelayCommand SaveCommand
        {
            // Both commands are created lazily on first read, which is why RaiseCommandChanges
            // uses null-conditional calls.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        public RelayCommand CopyCompletionDateCommand
        {
            get { return _copyCompletionDateCommand ?? (_copyCompletionDateCommand = new RelayCommand(CopyCompletionDate, CanCopyCompletionDate)); }
        }
        #endregion

        #region Constructor
        public CompleteTaskDialogViewModel() : base("Complete Task", "Complete Task")
        {
        }
        #endregion

        #region Base
        public override async Task RefreshAsync(object parameter)
        {
            // Must run first: it sets SelectedJSADetails and _vesselId, which the header load and
            // the list build both read.
            ExtractParameter(parameter);
            await GetVesselHeaderDetail(_vesselId);
            InitialiseTaskBrekdownList();
        }

        public override void RaiseCommandChanges()
        {
            _saveCommand?.RaiseCanExecuteChanged();
            _copyCompletionDateCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Fails with an error alert when any checked row lacks ActualCompletionDate. For example,
        /// with three checked rows of which one has no date, the alert shows and false is returned.
        /// A null list or no checked rows passes this check, and base.Validate() is still evaluated
        /// in every case.
        /// </summary>
        public override bool Validate()
        {
            bool result = true;

            if (TaskBreakdownList != null && TaskBreakdownList.Any(x => x.IsItemChecked))
            {
                if (TaskBreakdownList.Any(x => x.IsItemChecked && !x.ActualCompletionDate.HasValue))
                {
                    result = false;
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "Completion Date and Time is mandatory for all selected records.");
                }
            }

            return base.Validate() && result;
        }
        #endregion

        #region Private Methods
        private void ExtractParameter(object parameter)
        {
            // If the parameter is not a JSANavigationParameter, the previous SelectedJSADetails,
            // callback and vessel id are kept.
            JSANavigationParameter navigationParameter = parameter as JSANavigationParameter;

            if (navigationParameter != null)
            {
                SelectedJSADetails = navigationParameter.sharedObject as JSAJobDetailViewModel;
                _onSaveRefresh = navigationParameter.OnSaveAction;
            }

            if (SelectedJSADetails != null)
            {
                _vesselId = SelectedJSADetails.VesselId;
            }
        }

        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // The header view model is built once and reused on later refreshes; only its VesselId
            // changes before it reloads.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = vesselId;

            await VesselHeaderDetail.RefreshDetail();
        }

        private void InitialiseTaskBrekdownList()
        {
            // Reset to an empty list first so that rows from an earlier refresh do not linger when
            // the job has no open tasks. In that case no event is hooked and commands are not
            // re-raised here.
            TaskBreakdownList = new SpecialisedObservableCollection<JSATaskBreakdownDetailViewModel>();

            if (SelectedJSADetails != null)
            {
                if (SelectedJSADetails.TaskBreakdownList != null && SelectedJSADetails.TaskBreakdownList.Any())
                {
                    // Only rows without an actual completion date are taken, so each copy starts
                    // with a null date. For example, five source rows with two already dated give
                    // three rows here. Each row is a new detail object, so dialog edits land on
                    // the copies rather than on the source rows.
                    TaskBreakdownList = new SpecialisedObservableCollection<JSATaskBreakdownDetailViewModel>(NavigationContext, SelectedJSADetails.TaskBreakdownList.Where(x => !x.ActualCompletionDate.HasValue).Select(x => new JSATaskBreakdownDetailViewModel(new JSATaskBreakdownDetail
                    {
                        JtdId = x.JtdId,
                        JobId = x.JobId,
                        CrewId = x.CrewId,
                        CrewIdTp = x.CrewIdTp,
                        CrewForeName = x.CrewForeName,
                        CrewLastName = x.CrewLastName,
                        RankId = x.RankId,
                        Rank = x.Rank,
                        ActualCompletionDate = x.ActualCompletionDate,
                        CompletedBy = x.CompletedBy,
                        CompletedById = x.CompletedById,
                        CompletedByRole = x.CompletedByRole,
                        CompletionRemark = x.CompletionRemark,
                        EstCompletionDateTime = x.EstCompletionDateTime,
                        IsDeleted = x.IsDeleted,
                        StepDescription = x.StepDescription,
                        TaskDescription = x.TaskDescription,
                        TaskSequenceNo = x.TaskSequenceNo
                    },
                    NavigationContext)
                    {
                        // Lets a change inside a row re-evaluate command enablement for the whole
                        // dialog.
                        RaiseCommandChange = RaiseCommandChanges
                    }));

                    // Selection changes in the list also refresh whether Save and Copy are
                    // enabled.
                    TaskBreakdownList.OnSelectedItemChanged += RaiseCommandOnSelectedItemChanged;

                    RaiseCommandChanges();
                }
            }
        }

        private void RaiseCommandOnSelectedItemChanged(JSATaskBreakdownDetailViewModel model)
        {
            RaiseCommandChanges();
        }

        private bool CanSave()
        {
            // Only requires at least one checked row; missing dates are caught later by Validate
            // when Save runs.
            return TaskBreakdownList != null && TaskBreakdownList.Any(x => x.IsItemChecked);
        }

        private void Save()
        {
            if (Validate())
            {
                // Started without awaiting, so the command returns at once; SaveAsync reports its
                // outcome through its own alerts.
                _ = SaveAsync();
            }
        }

        private async Task SaveAsync()
        {
            List<JSATaskBreakdownCompletionRequest> request = new List<JSATaskBreakdownCompletionRequest>();

            // Builds one request per checked row, carrying its JtdId, completion date and remark;
            // unchecked rows are not sent.
            if (TaskBreakdownList != null && TaskBreakdownList.Any(x => x.IsItemChecked))
            {
                TaskBreakdownList.ForEach(x =>
                {
                    if (x.IsItemChecked)
                    {
                        JSATaskBreakdownCompletionRequest item = new JSATaskBreakdownCompletionRequest
                        {
                            JtdId = x.JtdId,
                            CompletionDate = x.ActualCompletionDate,
                            CompletionRemark = x.CompletionRemark
                        };

                        request.Add(item);
                    }
                });
            }

            var token = GetCurrentCancellationToken();

            UpdateResponse<bool> result = null;

            // The busy indicator is paired with RemoveIsBusy in the finally block, so it is
            // cleared even when the call throws.
            AddIsBusy();

            try
            {
                // If the call is cancelled, result stays null and the code falls through to the
                // failure alert below.
                result = await VMService.DataService.VesselJSAService.SaveJSATaskBreakdownCompletionDetails(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Success, "Task(s) completed successfully.");

                // The caller's callback runs before the dialog closes.
                if (_onSaveRefresh != null)
                {
                    _onSaveRefresh();
                }

                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "Task completion failed.");
            }
        }

        private bool CanCopyCompletionDate()
        {
            // Enabled only when exactly one row is checked and that row already has a completion
            // date; zero or two checked rows disable it.
            return TaskBreakdownList != null && TaskBreakdownList.Any() && TaskBreakdownList.Count(x => x.IsItemChecked) == 1 &&
                TaskBreakdownList.Where(x => x.IsItemChecked).Any(x => x.ActualCompletionDate.HasValue);
        }

        private void CopyCompletionDate()
        {
            if (CanCopyCompletionDate())
            {
                var selectedTask = TaskBreakdownList.Where(x => x.IsItemChecked).FirstOrDefault();

                // Copies the checked row's date to every row in the list, checked or not. For
                // example, with four rows and one checked row dated D, all four end with D.
                TaskBreakdownList.ForEach(x =>
                {
                    x.ActualCompletionDate = selectedTask.ActualCompletionDate;
                });
            }
        }

        public override void Cleanup()
        {
            // Child view models are cleaned up and their fields cleared directly, bypassing Set,
            // so no change notifications are raised.
            if (_taskBreakdownList != null)
            {
                _taskBreakdownList.Cleanup();
                _taskBreakdownList = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_selectedJSADetails != null)
            {
                // The selected job details are only dereferenced here, not cleaned up.
                _selectedJSADetails = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
