/*
 * Navigation view model for a dialog that adds or edits a defect task. Refresh reads a parameter
 * dictionary, picks add or edit mode depending on whether a task id arrived, builds a new
 * DefectTaskViewModel, copies the values into it and subscribes to its events. Save validates that
 * child and saves it asynchronously. A successful save broadcasts a task-list refresh message and
 * closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DefectManager.ViewModel
{
    public class AddTaskNavigationViewModel : BaseNavigationViewModel
    {
        private string _vesselId;
        private string _dtlId;

        #region Property

        private string _taskName;
        public string TaskName
        {
            get => _taskName;
            set { Set(() => TaskName, ref _taskName, value); }
        }

        private DateTime? _estimatedCompletionDate;
        public DateTime? EstimatedCompletionDate
        {
            get => _estimatedCompletionDate;
            set { Set(() => EstimatedCompletionDate, ref _estimatedCompletionDate, value); }
        }

        private DefectTaskViewModel _defectDetails;
        public DefectTaskViewModel DefectDetails
        {
            get => _defectDetails;
            set { Set(() => DefectDetails, ref _defectDetails, value); }
        }

        #endregion

        #region Command

        private RelayCommand _saveCommand;
        /// <summary>
        /// Built lazily on first access and cached until Cleanup; CanSave decides whether it is
        /// enabled.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
        #endregion

        /// <summary>
        /// Title and description start empty and are filled in by Refresh; only design mode gets
        /// sample data here.
        /// </summary>
        public AddTaskNavigationViewModel() : base("", "", null)
        {
            if (IsInDesignMode)
            {
                DefectDetails = new DefectTaskViewModel(new DefectTask() { TaskName = "Singapore - 23rd April 2018" }, NavigationContext) { EstimatedCompletionDate = DateTime.Now };
            }
        }

        protected override void Refresh(object parameter)
        {

            // Without a dictionary, the fields keep the values from the previous refresh.
            if (parameter is Dictionary<string, object> param)
            {
                // The indexer throws KeyNotFoundException if any of these four keys is missing;
                // values of the wrong type become null through the as casts.
                TaskName = param["TaskName"] as string;
                EstimatedCompletionDate = param["EstimatedCompletionDate"] as DateTime?;
                _vesselId = param["VesselId"] as string;
                _dtlId = param["DefectTaskId"] as string;
            }

            // A null, empty or blank id such as "  " means a new task.
            if (string.IsNullOrWhiteSpace(_dtlId))
            {
                Description = Title = "Add Task";
                DefectDetails = new DefectTaskViewModel(NavigationContext);
            }
            else
            {
                Description = Title = "Edit Task";
                DefectDetails = new DefectTaskViewModel(new DefectTask(), NavigationContext);
            }

            DefectDetails.DtlId = _dtlId;

            DefectDetails.TaskName = TaskName;
            DefectDetails.EstimatedCompletionDate = EstimatedCompletionDate;

            DefectDetails.VesId = _vesselId;
            DefectDetails.SetStartMarkDirty();
            // Any property change on the child re-evaluates SaveCommand, because CanSave reads the
            // child's IsDirty.
            DefectDetails.PropertyChanged += DefectDetails_PropertyChanged;
            DefectDetails.SaveExecuted += DefectDetails_SaveExecuted;
        }

        public override void RaiseCommandChanges()
        {
            SaveCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        private void DefectDetails_SaveExecuted(object sender, EventArgs<bool> eventOccurred)
        {
            // The list is refreshed and the dialog closed only when the save reports true; false
            // or null arguments leave it open.
            if (eventOccurred != null && eventOccurred.Data)
            {
                // Sends true to recipients registered under the RefreshTaskList token on the
                // default messenger.
                Messenger.Default.Send(true, "RefreshTaskList");
                CloseAfterSave();
            }
        }

        private void DefectDetails_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventOccurred)
        {
            RaiseCommandChanges();
        }

        private bool CanSave()
        {
            // Save stays disabled until the child reports itself dirty.
            return DefectDetails != null && DefectDetails.IsDirty;
        }

        private void Save()

        {
            if (DefectDetails.Validate())
            {
                // The task is not awaited, so Save returns at once; the outcome arrives later
                // through SaveExecuted.
                var operation = SaveAsync();
            }
        }

        public override bool CanClose()
        {
            // Closing is allowed when this view model is idle, or when the child exists and is
            // idle.
            return !IsBusy || (DefectDetails != null && !DefectDetails.IsBusy);
        }

        private async Task SaveAsync()
        {
            await DefectDetails.Save();
        }

        public override void Cleanup()
        {
            // Dropping the cached command means a later SaveCommand access creates a new one; the
            // child is cleaned up before the base.
            if (_saveCommand != null)
            {
                _saveCommand = null;
            }

            if (DefectDetails != null)
            {
                DefectDetails.Cleanup();
                DefectDetails = null;
            }

            base.Cleanup();
        }
    }
}
