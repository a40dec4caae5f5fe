/*
 * Lists a vessel's defect task lists and lets the user add, edit or delete a list, or remove a
 * defect mapped to a list. When given a vessel id, the constructor loads the lists, and it
 * subscribes to "RefreshTaskList" messages so other screens can trigger a reload. Expanding a
 * task, through its OnIsExpandedChanged callback or the collapse command, collapses the other
 * tasks and loads the work orders mapped to the expanded one. Every async operation releases the
 * current cancellation token and creates a new one, wraps its service call in
 * AddIsBusy/RemoveIsBusy, and swallows cancellation.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.MetaData;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DefectManager.ViewModel
{
	public class DefectTaskListViewModel : BaseViewModel
	{
		#region Member Variables
		private string _vesselId;
		/// <summary>
		/// DtlId of the task that last triggered the collapse pass in ExpandedChanged; re-expanding
		/// that same task skips the collapse pass.
		/// </summary>
		private string _previousTaskId = null;
		/// <summary>
		/// Last task passed to CollapseOtherTaskList; DeleteDefectAsync collapses it after a
		/// removal, and Cleanup cleans it up.
		/// </summary>
		private DefectTaskViewModel _selectedTask;
		private SpecialisedObservableCollection<DefectTaskViewModel> _taskLists;
		/// <summary>
		/// Set to false before AddTask and EditTaskList navigate to the add/edit screen.
		/// </summary>
		private bool _isTaskListOpen = false;
		private RelayCommand _addTaskCommand;
		private RelayCommand<DefectTaskViewModel> _collapseOtherTaskListCommand;
		private RelayCommand<object> _editCommand;
		private RelayCommand<object> _deleteCommand;
		private RelayCommand<object> _deleteTaskCommand;
		#endregion

		#region Property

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
		/// Commands are created on first access and cached; Cleanup nulls the fields, so a later
		/// access would build fresh ones.
		/// </summary>
		public RelayCommand AddTaskCommand
		{
			get
			{
				return _addTaskCommand ?? (_addTaskCommand = new RelayCommand(AddTask));
			}
		}

		public RelayCommand<DefectTaskViewModel> CollapseOtherTaskListCommand
		{
			get
			{
				return _collapseOtherTaskListCommand ?? (_collapseOtherTaskListCommand = new RelayCommand<DefectTaskViewModel>(CollapseOtherTaskList));
			}
		}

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

		#region Constructor and Destructor
		/// <summary>
		/// Registration comes first, so refresh messages are received from construction on; without
		/// a vessel id the list stays empty and those messages are ignored.
		/// </summary>
		public DefectTaskListViewModel(INavigationContext context, string vesselId) : base(context)
		{
			Messenger.Default.Register<bool>(this, "RefreshTaskList", RefreshTaskList);
			_vesselId = vesselId;
			TaskLists = new SpecialisedObservableCollection<DefectTaskViewModel>(NavigationContext);
			if (!string.IsNullOrWhiteSpace(_vesselId))
			{
				// Not awaited: the constructor returns with an empty collection, which fills when
				// the load completes.
				var task = RefreshTaskAsync();
			}
		}

		/// <summary>
		/// It fills one sample task only when IsInDesignMode, uses the design navigation context,
		/// and registers no message handler.
		/// </summary>
		public DefectTaskListViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
		{
			if (IsInDesignMode)
			{
				TaskLists = new SpecialisedObservableCollection<DefectTaskViewModel>();

				// Task List
				TaskLists.Add(new DefectTaskViewModel(new DefectTask(), NavigationContext) {
					TaskName = "Singapore - 23rd April 2018",
					IsExpanded = true,
					DefectTask = new SpecialisedObservableCollection<DefectTaskMappedWorkOrderViewModel>(NavigationContext)
					{
						new DefectTaskMappedWorkOrderViewModel(new DefectTaskMappedWorkOrder(), NavigationContext)
						{
							DefectNumber = "O/2018/18",
							DefectName = "Main Engine vault failure",
							StatusCode = DefectWorkOrderStatus.Planned,
							Category = "Modification",
							DueDate = DateTime.Today,
							WorkOrdersStatus = DefectWorkOrderStatus.Planned,
						}
					}
				});
			}
		}
		#endregion

		#region Events
		/// <summary>
		/// Only a true payload with a known vessel triggers a reload, and that reload is not
		/// awaited.
		/// </summary>
		private void RefreshTaskList(bool addedTask)
		{
			if (addedTask && !string.IsNullOrWhiteSpace(_vesselId))
			{
				var task = RefreshTaskAsync();
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Reloads all task lists for the vessel. Cleanup is called on the existing collection
		/// before new items are added to it, and an empty, null or cancelled result adds nothing.
		/// Each new item gets ExpandedChanged as its OnIsExpandedChanged callback, which drives the
		/// one-at-a-time expansion.
		/// </summary>
		private async Task RefreshTaskAsync()
		{
			// Each operation in this class releases the current token and creates its own, so
			// overlapping operations (for example, expanding a task during a reload) release the
			// one before; if an earlier call is cancelled this way, its OperationCanceledException
			// is caught below and its result stays null.
			ReleaseCurrentCancelationToken();
			CancellationToken token = CreateCurrentCancelationToken();

			List<DefectTask> taskList = null;
			AddIsBusy();
			try
			{
				taskList = await VMService.DataService.VesselServiceCoreAPI.GetDefectTask(_vesselId, token);
			}
			catch (OperationCanceledException) { }
			finally
			{
				RemoveIsBusy();
			}

			if (TaskLists != null)
			{
				TaskLists.Cleanup();
			}

			if (taskList != null && taskList.Any())
			{
				if (TaskLists != null)
				{
					TaskLists.AddRange(taskList.Select(x => new DefectTaskViewModel(x, NavigationContext)
					{
						OnIsExpandedChanged = ExpandedChanged
					}));
				}
				else
				{
					// Reached only when TaskLists is null, for example after Cleanup; this
					// collection is built without the navigation context.
					TaskLists = new SpecialisedObservableCollection<DefectTaskViewModel>(
						taskList.Select(x => new DefectTaskViewModel(x, NavigationContext)
						{
							OnIsExpandedChanged = ExpandedChanged
						}));
				}
			}
		}

		/// <summary>
		/// Collapsing the other tasks sets their IsExpanded to false; if that invokes this callback
		/// again, the IsExpanded check returns at once. The collapse pass runs only when the
		/// expanded task differs from _previousTaskId, but the mapped work orders are reloaded on
		/// every expansion, including re-expanding the same task.
		/// </summary>
		private void ExpandedChanged(DefectTaskViewModel selectedTask)
		{
			if (selectedTask != null && selectedTask.IsExpanded)
			{
				if (selectedTask != null && (string.IsNullOrWhiteSpace(_previousTaskId) ||
					(!string.IsNullOrWhiteSpace(_previousTaskId) && _previousTaskId != selectedTask.DtlId)))
				{
					TaskLists.Where(x => x.DtlId != selectedTask.DtlId).ToList().ForEach(x =>
					{
						x.IsExpanded = false;
					});

					_previousTaskId = selectedTask.DtlId;
				}

				var tasklist = GetDefectMappedTaskWorkOrder(selectedTask);
			}
		}

		private void AddTask()
		{
			IsTaskListOpen = false;
			VMService.ModuleNavigationService.DefectManager.NavigateAddEditTask(NavigationContext, _vesselId, null, null, null);
		}

		/// <summary>
		/// Tasks without a DtlId and items of other types are ignored. The confirmation result is a
		/// nullable bool, and only true proceeds; null or false does nothing.
		/// </summary>
		private void DeleteTask(object selectedItem)
		{
			if (selectedItem is DefectTaskViewModel task && !string.IsNullOrWhiteSpace(task.DtlId))
			{
				VMService.DialogService.Confirm("Do you want to delete the selected task list? \nThis will remove all associated tasks.", (confirmFinish) =>
				{
					if ((confirmFinish.HasValue) && (confirmFinish.Value))
					{
						var deleteTaskListTask = DeleteTaskListAsync(task);
					}
				});
			}
		}

		private void DeleteDefect(object selectedItem)
		{
			if (selectedItem is DefectTaskMappedWorkOrderViewModel defect && !string.IsNullOrWhiteSpace(defect.DwmId))
			{
				VMService.DialogService.Confirm("The selected defect will be removed from the Task List. \nDo you want to remove the selected defect from Task List?", (confirmFinish) =>
				{
					if ((confirmFinish.HasValue) && (confirmFinish.Value))
					{
						var deleteDefectMappedToTask = DeleteDefectAsync(defect);
					}
				});
			}
		}

		/// <summary>
		/// RefetchAfterSave is false, so after a successful delete the view is updated by
		/// RefreshTaskAsync. A failed or cancelled call shows no message and leaves the list
		/// unchanged.
		/// </summary>
		private async Task DeleteTaskListAsync(DefectTaskViewModel selectedItem)
		{
			ReleaseCurrentCancelationToken();
			CancellationToken token = CreateCurrentCancelationToken();

			UpdateResponse<bool> result = null;
			AddIsBusy();
			try
			{
				result = await VMService.DataService.VesselServiceCoreAPI.DeleteDefectTask(new DeleteDefectTaskRequest
				{
					TaskId = selectedItem.DtlId,
					RefetchAfterSave = false
				}, token);
			}
			catch (OperationCanceledException) { }
			finally
			{
				RemoveIsBusy();
			}

			if (result != null && result.OperationSuccess)
			{
				VMService.DialogService.AlertOnUI(MessageType.Info, "Selected task list deleted successfully.");
				if (!string.IsNullOrWhiteSpace(_vesselId))
				{
					await RefreshTaskAsync();
				}
			}
		}

		/// <summary>
		/// Reloads the lists only after a successful removal, but _selectedTask is collapsed
		/// whether or not the delete succeeded.
		/// </summary>
		private async Task DeleteDefectAsync(DefectTaskMappedWorkOrderViewModel selectedItem)
		{
			ReleaseCurrentCancelationToken();
			CancellationToken token = CreateCurrentCancelationToken();

			UpdateResponse<bool> result = null;
			AddIsBusy();
			try
			{
				result = await VMService.DataService.VesselServiceCoreAPI.DeleteMappedTaskWorkOrder(new DeleteMappedTaskWorkOrderRequest
				{
					DwmId = selectedItem.DwmId,
					RefetchAfterSave = false
				}, token);
			}
			catch (OperationCanceledException) { }
			finally
			{
				RemoveIsBusy();
			}

			if (result != null && result.OperationSuccess)
			{
				VMService.DialogService.AlertOnUI(MessageType.Info, "Selected defect is deleted successfully.");
				if (!string.IsNullOrWhiteSpace(_vesselId))
				{
					await RefreshTaskAsync();
				}
			}

			if (_selectedTask != null)
			{
				_selectedTask.IsExpanded = false;
			}
		}

		/// <summary>
		/// Needs both a DtlId and a task name. The task's id, name and estimated completion date go
		/// to the same add/edit navigation where AddTask passes nulls.
		/// </summary>
		private void EditTaskList(object selectedItem)
		{
			if (selectedItem is DefectTaskViewModel defect && !string.IsNullOrWhiteSpace(defect.DtlId) && !string.IsNullOrWhiteSpace(defect.TaskName))
			{
				IsTaskListOpen = false;
				VMService.ModuleNavigationService.DefectManager.NavigateAddEditTask(NavigationContext, _vesselId, defect.DtlId, defect.TaskName, defect.EstimatedCompletionDate);
			}
		}

		/// <summary>
		/// This command path records the item as _selectedTask, collapses every other task by
		/// DtlId, and starts loading its mapped work orders without awaiting; it does not update
		/// _previousTaskId.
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

				var task = GetDefectMappedTaskWorkOrder(selectedItem);
			}
		}

		/// <summary>
		/// Only a non-empty result replaces the task's DefectTask collection; an empty, null or
		/// cancelled result leaves the previously loaded work orders in place.
		/// </summary>
		private async Task GetDefectMappedTaskWorkOrder(DefectTaskViewModel selectedItem)
		{
			ReleaseCurrentCancelationToken();
			CancellationToken token = CreateCurrentCancelationToken();

			List<DefectTaskMappedWorkOrder> defectList = null;
			AddIsBusy();
			try
			{
				defectList = await VMService.DataService.VesselServiceCoreAPI.GetDefectMappedTaskWorkOrder(selectedItem.DtlId, token);
			}
			catch (OperationCanceledException) { }
			finally
			{
				RemoveIsBusy();
			}

			if (defectList != null && defectList.Any())
			{
				// Added collection of work orders to perticular task list
				selectedItem.DefectTask = new SpecialisedObservableCollection<DefectTaskMappedWorkOrderViewModel>(
					defectList.Select(x => new DefectTaskMappedWorkOrderViewModel(x, NavigationContext)).ToList());
			}
		}

		#endregion

		#region Disposer
		/// <summary>
		/// The messenger registration is removed first so no later refresh message starts a load on
		/// this model; the selected task and the collection are cleaned before the commands are
		/// dropped, and base.Cleanup runs last.
		/// </summary>
		public override void Cleanup()
		{
			Messenger.Default.Unregister<bool>(this, "RefreshTaskList", RefreshTaskList);

			if (_selectedTask != null)
			{
				_selectedTask.Cleanup();
				_selectedTask = null;
			}

			if (TaskLists != null)
			{
				TaskLists.Cleanup();
				TaskLists = null;
			}

			if (_collapseOtherTaskListCommand != null)
			{
				_collapseOtherTaskListCommand = null;
			}

			if (_addTaskCommand != null)
			{
				_addTaskCommand = null;
			}

			if (_editCommand != null)
			{
				_editCommand = null;
			}

			if (_deleteCommand != null)
			{
				_deleteCommand = null;
			}

			if (_deleteTaskCommand != null)
			{
				_deleteTaskCommand = null;
			}

			base.Cleanup();
		}

		#endregion
	}
}
