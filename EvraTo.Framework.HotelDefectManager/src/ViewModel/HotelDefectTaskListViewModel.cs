/*
 * Lists a vessel's defect task lists and loads the work orders mapped to whichever list the user
 * opens. The runtime constructor subscribes to the "RefreshTaskList" message and, given a
 * non-blank vessel id, starts RefreshTaskAsync, which fills TaskLists from the vessel service API.
 * Opening a list through CollapseOtherTaskListCommand collapses the other lists and calls
 * GetDefectMappedTaskWorkOrder, which replaces that list's DefectTask collection. Both loaders go
 * through the base class's current cancellation token and busy counter. Cleanup unregisters the
 * message and releases the selected task, the collection and the cached commands.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Controls.TabControl;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Language;
using Default = EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.HotelDefectManager.ViewModel
{
    /// <summary>
    /// The parameterless constructor only feeds the designer; the runtime constructor takes a
    /// navigation context and a vessel id.
    /// </summary>
    public class HotelDefectTaskListViewModel : BaseViewModel
    {
        #region Fields
        /// <summary>
        /// Kept from the constructor and passed to GetDefectTask; a null or whitespace id means the
        /// constructor starts no load.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// The last list passed to CollapseOtherTaskList; Cleanup releases it and sets it to null.
        /// </summary>
        private DefectTaskViewModel _selectedTask;
        private DefectTaskViewModel _vesselTask;
        private SpecialisedObservableCollection<DefectTaskViewModel> _taskLists;
        private bool _isTaskListOpen;
        private RelayCommand _addTaskCommand;
        private RelayCommand<DefectTaskViewModel> _collapseOtherTaskListCommand;
        private RelayCommand<object> _editCommand;
        private RelayCommand<object> _deleteCommand;
        private RelayCommand<object> _deleteTaskCommand;
        #endregion

        #region Properties

        /// <summary>
        /// The setter raises change notification through Set, so assigning a new collection updates
        /// bindings, while RefreshTaskAsync normally refills the existing one in place.
        /// </summary>
        public SpecialisedObservableCollection<DefectTaskViewModel> TaskLists
        {
            get
            {
                return _taskLists;
            }
            set
            {
                Set(() => TaskLists, ref _taskLists, value);
            }
        }

        /// <summary>
        /// Only ever set to false inside this class, by AddTask and by EditTaskList for a valid
        /// list.
        /// </summary>
        public bool IsTaskListOpen
        {
            get
            {
                return _isTaskListOpen;
            }
            set
            {
                Set(() => IsTaskListOpen, ref _isTaskListOpen, value);
            }
        }

        /// <summary>
        /// Each command property builds its RelayCommand on first read and caches it in the backing
        /// field, so every binding shares one instance until Cleanup clears the field.
        /// </summary>
        public RelayCommand AddTaskCommand
        {
            get
            {
                return _addTaskCommand ?? (_addTaskCommand = new RelayCommand(AddTask));
            }
        }

        /// <summary>
        /// The list being opened is the command parameter; a null parameter does nothing.
        /// </summary>
        public RelayCommand<DefectTaskViewModel> CollapseOtherTaskListCommand
        {
            get
            {
                return _collapseOtherTaskListCommand ?? (_collapseOtherTaskListCommand = new RelayCommand<DefectTaskViewModel>(CollapseOtherTaskList));
            }
        }

        /// <summary>
        /// The parameter is typed object and cast with "as" inside the handler, so a parameter of
        /// any other type is ignored.
        /// </summary>
        public RelayCommand<object> EditCommand
        {
            get
            {
                return _editCommand ?? (_editCommand = new RelayCommand<object>(EditTaskList));
            }
        }

        public RelayCommand<object> DeleteCommand
        {
            get
            {
                return _deleteCommand ?? (_deleteCommand = new RelayCommand<object>(DeleteDefect));
            }
        }

        public RelayCommand<object> DeleteTaskCommand
        {
            get
            {
                return _deleteTaskCommand ?? (_deleteTaskCommand = new RelayCommand<object>(DeleteTask));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Registers for the bool "RefreshTaskList" message, keeps the vessel id and creates an
        /// empty collection tied to the navigation context before any load starts.
        /// </summary>
        public HotelDefectTaskListViewModel(INavigationContext context, string vesselId) : base(context)
        {
            Messenger.Default.Register<bool>(this, "RefreshTaskList", RefreshTaskList);
            _vesselId = vesselId;
            TaskLists = new SpecialisedObservableCollection<DefectTaskViewModel>(NavigationContext);

            // The load is started without awaiting it, so the constructor returns before the task
            // lists arrive.
            if(!string.IsNullOrWhiteSpace(_vesselId))
                RefreshTaskAsync();
        }

        /// <summary>
        /// Used by the designer; outside design mode this constructor leaves TaskLists null.
        /// </summary>
        public HotelDefectTaskListViewModel() : base(Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                // Sample data so the designer shows one expanded task list holding one mapped work
                // order.
                TaskLists = new SpecialisedObservableCollection<DefectTaskViewModel>()
                {
                    new DefectTaskViewModel(new Contracts.Custom.DefectManager.DefectTask(), Default.NavigationContext.DesignContext())
                    {
                        TaskName = "Singapore - 23rd April 2018",
                        IsExpanded = true,
                        MappedWorkOrderCount= 1,
                        EstimatedCompletionDate = DateTime.Now,
                        DefectTask = new SpecialisedObservableCollection<DefectTaskMappedWorkOrderViewModel>(Default.NavigationContext.DesignContext())
                        {
                            new DefectTaskMappedWorkOrderViewModel(new Contracts.Custom.DefectManager.DefectTaskMappedWorkOrder(), Default.NavigationContext.DesignContext())
                            {
                                DefectNumber = "O/2018/18",
                                DefectName = "Main Engine vault failure",
                                Category = "Modification",
                                DueDate = DateTime.Today
                            }
                        }
                    }
                };
            }
        }
        #endregion

        #region Command Methods

        /// <summary>
        /// Acts only on a DefectTaskViewModel with a non-blank DtlId; the confirm callback checks
        /// for an explicit true, so a null or false dialog result counts as refusal.
        /// </summary>
        private void DeleteTask(object selectedItem)
        {
            DefectTaskViewModel selectedTask = selectedItem as DefectTaskViewModel;

            if (selectedTask != null && !string.IsNullOrWhiteSpace(selectedTask.DtlId))
            {
                VMService.DialogService.Confirm("Do want to delete selected task list? \nDeleting task list will delete all defects mapped to it.", confirmFinish =>
                {
                    if (confirmFinish.HasValue && confirmFinish.Value)
                    {

                    }
                });
            }
        }

        /// <summary>
        /// Acts only on a DefectTaskMappedWorkOrderViewModel with a non-blank DwmId; as in
        /// DeleteTask, only an explicit true result from the dialog passes the check.
        /// </summary>
        private void DeleteDefect(object selectedItem)
        {
            DefectTaskMappedWorkOrderViewModel selectedDefect = selectedItem as DefectTaskMappedWorkOrderViewModel;

            if (selectedDefect != null && !string.IsNullOrWhiteSpace(selectedDefect.DwmId))
            {
                VMService.DialogService.Confirm("Do want to delete selected defect?", confirmFinish =>
                {
                    if (confirmFinish.HasValue && confirmFinish.Value)
                    {

                    }
                });
            }
        }

        /// <summary>
        /// Needs both a non-blank DtlId and a non-blank TaskName before it sets IsTaskListOpen to
        /// false; any other input changes nothing.
        /// </summary>
        private void EditTaskList(object selectedItem)
        {
            DefectTaskViewModel selectedTask = selectedItem as DefectTaskViewModel;

            if (selectedTask != null && !string.IsNullOrWhiteSpace(selectedTask.DtlId) && !string.IsNullOrWhiteSpace(selectedTask.TaskName))
            {
                IsTaskListOpen = false;
            }
        }

        /// <summary>
        /// Lists are matched by DtlId, not by reference: with lists A, B and C, opening B sets
        /// IsExpanded to false on A and C and leaves B as it was, and any other list sharing B's
        /// DtlId is also left alone.
        /// </summary>
        private void CollapseOtherTaskList(DefectTaskViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                _selectedTask = selectedItem;

                TaskLists.Where(x => x.DtlId != selectedItem.DtlId).ToList().ForEach(x =>
                {
                    x.IsExpanded = false;
                });

                // Called without await, so the command returns while the work orders are still
                // loading.
                GetDefectMappedTaskWorkOrder(selectedItem);
            }
        }

        private void AddTask()
        {
            IsTaskListOpen = false;
        }

        private void RefreshTaskList(bool addedTask)
        {
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Clears TaskLists and refills it with one DefectTaskViewModel per task returned for the
        /// vessel.
        /// </summary>
        private async Task RefreshTaskAsync()
        {
            // Same release-then-create pair as GetDefectMappedTaskWorkOrder, so both loaders use
            // one current-token slot of the base class.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            List<Contracts.Custom.DefectManager.DefectTask> taskList = null;

            // Matched by RemoveIsBusy in the finally block, so the busy count is restored even
            // when the service call throws.
            AddIsBusy();

            try
            {
                // A cancelled request is swallowed and leaves taskList null.
                taskList = await VMService.DataService.VesselServiceCoreAPI.GetDefectTask(_vesselId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Runs whatever the outcome, so a cancelled or empty result still cleans up the
            // current collection and then adds nothing.
            if (TaskLists != null)
            {
                TaskLists.Cleanup();
            }

            if (taskList != null && taskList.Any())
            {
                // The existing collection is reused when present; a new one is built only when
                // TaskLists is null.
                if (TaskLists != null)
                {
                    TaskLists.AddRange(taskList.Select(x => new DefectTaskViewModel(x, NavigationContext)));
                }
                else
                {
                    TaskLists = new SpecialisedObservableCollection<DefectTaskViewModel>(taskList.Select(x => new DefectTaskViewModel(x, NavigationContext)));
                }
            }
        }

        /// <summary>
        /// Replaces the opened list's mapped work orders only when the service returns at least
        /// one; on cancellation or an empty result the previous DefectTask collection stays.
        /// </summary>
        private async Task GetDefectMappedTaskWorkOrder(DefectTaskViewModel selectedItem)
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            List<Contracts.Custom.DefectManager.DefectTaskMappedWorkOrder> defectList = null;

            AddIsBusy();

            try
            {
                defectList = await VMService.DataService.VesselServiceCoreAPI.GetDefectMappedTaskWorkOrder(selectedItem.DtlId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (defectList != null && defectList.Any())
            {
                // A new collection is assigned rather than filling the old one, so the opened list
                // raises its own change for DefectTask.
                selectedItem.DefectTask = new SpecialisedObservableCollection<DefectTaskMappedWorkOrderViewModel>(defectList.Select(x => new DefectTaskMappedWorkOrderViewModel(x, NavigationContext)).ToList());
            }
        }
        #endregion

        /// <summary>
        /// Unregisters first so no message reaches a half-released instance, then cleans up the
        /// selected task before the whole collection, which may also hold it.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, "RefreshTaskList", RefreshTaskList);

            if(_selectedTask != null)
            {
                _selectedTask.Cleanup();
                _selectedTask = null;
            }

            if(_taskLists != null)
            {
                _taskLists.Cleanup();
                // Backing fields are cleared directly, so no change notification is raised for
                // TaskLists, and the command getters would build new commands if read again.
                _taskLists = null;
            }

            _addTaskCommand = null;
            _collapseOtherTaskListCommand = null;
            _editCommand = null;
            _deleteCommand = null;
            _deleteTaskCommand = null;

            base.Cleanup();
        }
    }
}
