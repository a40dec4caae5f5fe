/*
 * Assigns a set of defect work orders to one task chosen from a vessel's task list. Refresh takes
 * the vessel id and the defect ids from a navigation dictionary, starts loading the vessel's
 * tasks, and hooks the Closed event. Save stays disabled until a task is selected; it then sends
 * one mapping request for all the defect ids and closes on success. A "RefreshTaskList" bool
 * message reloads the list, and this view model sends that same message when it closes. Cleanup
 * unregisters the message handler and the Closed hook, then releases the collection and the
 * selection.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using DesignNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;
using EvraTo.Contracts.Custom.DefectManager;

namespace EvraTo.Framework.DefectManager.ViewModel
{
    public class MoveToTaskListViewModel : BaseNavigationViewModel
    {
        #region "Global Variables"
        /// <summary>
        /// Set from the navigation parameter; both loading tasks and opening the add-task screen
        /// need it.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// The work-order ids passed in at navigation. They are sent unchanged as DwoIds in the
        /// mapping request and cleared in Cleanup.
        /// </summary>
        private List<string> defectList;
        #endregion

        #region "Public Properties"
        private SpecialisedObservableCollection<DefectTaskViewModel> _defectTaskDetail;
        public SpecialisedObservableCollection<DefectTaskViewModel> DefectTaskDetail
        {
            get { return _defectTaskDetail; }
            set { Set(() => DefectTaskDetail, ref _defectTaskDetail, value); }
        }

        private DefectTaskViewModel _selectedTask;
        public DefectTaskViewModel SelectedTask
        {
            get { return _selectedTask; }
            // Set returns true only when the value actually changes. Only then is Save's
            // CanExecute re-queried, which turns the button on once a task is chosen.
            set { if (Set(() => SelectedTask, ref _selectedTask, value)) { RaiseCommandChanges(); } }
        }
        #endregion

        #region "Command and Relay"
        private RelayCommand _addTaskCommand;
        public RelayCommand AddTaskCommand
        {
            get { return _addTaskCommand ?? (_addTaskCommand = new RelayCommand(AddTask)); }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            // CanSave gates this command on SelectedTask, so the command is unavailable until a
            // row is selected.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }
        #endregion

        #region "Constructor"
        /// <summary>
        /// The handler is registered with this instance as recipient and the "RefreshTaskList"
        /// token. Cleanup removes it with the same pair.
        /// </summary>
        public MoveToTaskListViewModel() : base("Assign To Task List", "Assign To Task List", null)
        {
            Messenger.Default.Register<bool>(this, "RefreshTaskList", RefreshTaskList);
            if (IsInDesignMode)
            {
                DefectTaskDetail = new SpecialisedObservableCollection<DefectTaskViewModel>(DesignNavigationContext.DesignContext());
                DefectTaskDetail.Add(new DefectTaskViewModel(new Contracts.Custom.DefectManager.DefectTask() { TaskName = "Singapore", EstimatedCompletionDate = new DateTime(2018, 3, 20) }, DesignNavigationContext.DesignContext()));
                DefectTaskDetail.Add(new DefectTaskViewModel(new Contracts.Custom.DefectManager.DefectTask() { TaskName = "India", EstimatedCompletionDate = new DateTime(2018, 5, 31) }, DesignNavigationContext.DesignContext()));
                SelectedTask = DefectTaskDetail.FirstOrDefault();
            }
        }

        #endregion

        #region "Public Methods"
        /// <summary>
        /// Expects the keys "VesselId" and "DefectIds"; a missing key throws. The load is started
        /// without awaiting, so Refresh returns before the tasks arrive.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            Dictionary<string, object> parameterValue = parameter as Dictionary<string, object>;
            if (parameterValue != null)
            {
                _vesselId = parameterValue["VesselId"] as string;
                defectList = parameterValue["DefectIds"] as List<string>;
            }
            var t = RefreshAsync();
            // This subscribes on every Refresh call, and Cleanup removes one subscription.
            Closed += MoveToTaskListViewModel_Closed;
        }

        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null) { SaveCommand.RaiseCanExecuteChanged(); }
            base.RaiseCommandChanges();
        }

        public override bool CanClose()
        {
            return !IsBusy;
        }
        #endregion

        #region "Event Funciton"
        /// <summary>
        /// A true message, such as one sent after a task is added, reloads the list; false is
        /// ignored.
        /// </summary>
        private void RefreshTaskList(bool addedTask)
        {
            if (addedTask)
            {
                var t = RefreshAsync();
            }
        }
        #endregion

        #region "Actions for WebApi calls"
        /// <summary>
        /// Releases and replaces the shared current token, the same one SaveAsync uses, before
        /// loading. With a blank vessel id no request is made.
        /// </summary>
        private async Task RefreshAsync()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            List<Contracts.Custom.DefectManager.DefectTask> taskList = null;

            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    taskList = await VMService.DataService.VesselServiceCoreAPI.GetDefectTask(_vesselId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A null or empty result leaves the existing collection and selection untouched.
            if (taskList != null && taskList.Any())
            {
                DefectTaskDetail = new SpecialisedObservableCollection<DefectTaskViewModel>(NavigationContext, taskList.Select(x => new DefectTaskViewModel(x, NavigationContext)));
            }
        }

        
        #endregion

        #region "Commands"
        private void AddTask()
        {
            // New tasks added there reach this list through the "RefreshTaskList" message handled
            // by RefreshTaskList.
            VMService.ModuleNavigationService.DefectManager.NavigateAddEditTask(NavigationContext, _vesselId, null);
        }

        private bool CanSave()
        {
            return SelectedTask != null;
        }

        private void Save()
        {
            if (SelectedTask != null)
            {
                var t = SaveAsync(SelectedTask.DtlId);
            }
        }

        /// <summary>
        /// All the defect ids go to the chosen task in a single request. RefetchAfterSave is false,
        /// so success is judged only by OperationSuccess.
        /// </summary>
        private async Task SaveAsync(string taskId)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            UpdateResponse<bool> result = null;

            AddIsBusy();
            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.MapTaskWorkOrder(new MapTaskWorkOrderRequest()
                {
                    DwoIds = defectList,
                    TaskId = taskId,
                    RefetchAfterSave = false
                }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // The alert and close only happen on success. A cancelled call leaves result null, and
            // a failed one leaves OperationSuccess false; in either case the dialog stays open
            // with no message.
            if (result != null && result.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Selected defects are mapped to task list successfully.");
                CloseAfterSave();
            }
        }

        private void MoveToTaskListViewModel_Closed(object sender, EventArgs eventOccurred)
        {
            Messenger.Default.Send<bool>(true, "RefreshTaskList");
        }
        #endregion

        #region Cleaup
        /// <summary>
        /// The message and event hooks are removed before the objects they touch are released.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, "RefreshTaskList", RefreshTaskList);
            Closed -= MoveToTaskListViewModel_Closed;

            if (_saveCommand != null)
            {
                _saveCommand = null;
            }

            if (defectList != null)
            {
                defectList.Clear();
                defectList = null;
            }

            if (_addTaskCommand != null)
            {
                _addTaskCommand = null;
            }

            if (DefectTaskDetail != null)
            {
                DefectTaskDetail.Cleanup();
                DefectTaskDetail = null;
            }

            if (SelectedTask != null)
            {
                SelectedTask.Cleanup();
                SelectedTask = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
