/*
 * Builds the port-planning task board and task grid for a port call from several module expanders
 * and a crew lineup collection, and handles saving, moving and deleting port activities.
 * SetParameters stores the call's port, position, vessel and dates; Refresh then clears the board,
 * grid and module filter list, recreates the expanders, passes those values to each and starts
 * their loads. Each load's completion callback appends one board card per item and, for crew
 * lineup and port activities, one grid row as well. It also adds a module filter entry with its
 * count, re-sorts the grid and releases one busy count. Save, status and delete calls each create
 * a fresh cancellation token, alert the outcome and then reload the board through Refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Controls.TaskBoard;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.PortPlanning;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.PortPlanning.ViewModel.Data;
using EvraTo.Framework.PortPlanning.ViewModel.Start.Tasks.Expanders;
using EvraTo.DataServices.Shared;

namespace EvraTo.Framework.PortPlanning.ViewModel.Start.Tasks
{
    public partial class PortTasksViewModel : BaseViewModel
    {
        #region CreatePortPlanningActivityAsync

        /// <summary>
        /// Saves the given activities through the port planning service and reports the result. A
        /// null list skips the call, and a cancelled call leaves savePortPlanning null; both fall
        /// through to the error alert. The board is reloaded whatever the outcome.
        /// </summary>
        private async Task CreatePortPlanningActivityAsync(List<PortPlanningActivityDetail> portPlanningList)
        {
            // A fresh token is created for this save, so the service call below runs against it
            // rather than one left over from an earlier operation.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            UpdateResponse<bool> savePortPlanning = null;
            try
            {
                if (portPlanningList != null)
                {
                    savePortPlanning = await VMService.DataService.PortPlanningService.SavePortActivities(portPlanningList, true, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // Only a non-null response whose Result is true counts as success; a cancelled save, a
            // skipped null list and a false result all show the failure alert.
            if (savePortPlanning != null && savePortPlanning.Result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Inspection added to port activity successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Saving inspection failed.");
            }
            _tasks?.Cleanup();
            Refresh();
        }


        #endregion

        #region CrewLineup


        /// <summary>
        /// Creates the crew lineup collection only once, so later calls keep the same instance and
        /// its completion callback stays wired.
        /// </summary>
        private void InitialiseCrewLineup()
        {
            if (_crewLineup == null)
            {
                CrewLineup = new CrewLineupCollection(NavigationContext)
                {
                    OnRefreshComplete = OnCrewLineupRefreshComplete
                };
            }
        }

        /// <summary>
        /// Runs when the crew lineup collection finishes loading and releases the busy count that
        /// RefreshCrewLineUp added. That release happens even when nothing is added. Each lineup
        /// becomes one board card and one grid row, and both carry the same status key from
        /// GetCrewChangeStatus.
        /// </summary>
        private void OnCrewLineupRefreshComplete()
        {


            if (_crewLineup != null && _crewLineup.Any() && _tasks != null)
            {
                foreach (var item in _crewLineup)
                {
                    // Status example: a lineup with no completed date but an assigned position id
                    // gives the Planned key, so the card sits in that state and the row shows red
                    // because it is not completed.
                    var state = GetCrewChangeStatus(item.CompletedDate, item.AssignedPosId);

                    var categoryName = _categories[(int)PortPlanningModules.CrewLineup].CategoryName;
                    PortPlanningTaskBoardCardModel crewLineup = new CrewLineupPortPlanningTaskBoardCardModel(categoryName, item.LineupName)
                    {
                        CategoryName = _categories[((int)PortPlanningModules.CrewLineup)].CategoryName,
                        State = state,
                        ShowCategoryIndicator = true,
                        Title = item.LineupName,
                        Lineup = item,
                        StartDate = _startDate.Value,
                        PortHeaderDetails = _portHeaderDetails
                    };

                    CommonPortPlanningTaskItem crewLineupItem = new LineupPortPlanningTaskItem(NavigationContext, item)
                    {
                        StateId = state,
                        StatusId = state,
                        ActivityStatus = !string.IsNullOrWhiteSpace(state) ? EnumsHelper.GetDescription(EnumsHelper.GetEnumById<PortPlanningStatus>(state)) : EnumsHelper.GetDescription(PortPlanningStatus.Unplanned),
                        Title = item.LineupName,
                        ModuleName = "Crew Lineup",
                        DueDate = _startDate.Value,
                        IsCompleted = item.CompletedDate.HasValue,
                        StatusColor = item.CompletedDate.HasValue ? KPI.Green : KPI.Red,
                        ModuleSortOrder = 4
                    };
                    TaskList.Add(crewLineupItem);
                    Tasks.Add(crewLineup);
                }


                // Adds the "Crew Lineup (n)" entry to the module filter list, pre-selected only
                // when a saved module selection exists and has crew lineup selected.
                AddModuleSelectionTemplate(_crewLineup.ItemsCount, "Crew Lineup", EnumsHelper.GetKeyValue(PortPlanningModules.CrewLineup), _moduleSelection != null && _moduleSelection.IsCrewLineupSelected);
                SortTaskGridByModuleSortOrder();
            }
            RemoveIsBusy();

            UpdateKanBanHeaderCount();
            RaiseCommandChanges();
        }

        #endregion

        #region CrewChange

        /// <summary>
        /// Runs when the crew lineup expander finishes loading and releases the busy count
        /// RefreshExpanders added for it, even when nothing is added. Each crew entry becomes a
        /// board card only; no grid row is created here.
        /// </summary>
        private void OnCrewLineupRefreshCompleted()
        {


            if (_crewLineupExpander != null && _crewLineupExpander.CrewLineups != null && _crewLineupExpander.CrewLineups.Any() && _tasks != null)
            {
                foreach (var item in _crewLineupExpander.CrewLineups)
                {
                    var crewChange = new CrewChangePortPlanningTaskBoardCardModel(_categories[6].CategoryName, item.CrewFullName)
                    {
                        CategoryName = _categories[0].CategoryName,
                        ShowCategoryIndicator = true,
                        State = GetCrewChangeStatus(item.EndDate, item.PosId),
                        Title = item.CrewFullName,
                        Crew = item
                    };
                    // PortId and PosId are overwritten with this view's port call only after the
                    // card's State has been computed, so the status still reflects the crew
                    // entry's own position id.
                    item.PortId = _portId;
                    item.PosId = _posId;
                    Tasks.Add(crewChange);
                }
            }
            RemoveIsBusy();

            UpdateKanBanHeaderCount();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Maps a completion date and position id to a status key, checking the date first. With a
        /// date the result is Completed whatever the position id; with no date and a non-blank
        /// position id it is Planned; otherwise it is Unplanned.
        /// </summary>
        private string GetCrewChangeStatus(DateTime? completionDate, string posId)
        {
            if (completionDate != null)
            {
                return EnumsHelper.GetKeyValue(PortPlanningStatus.Completed);
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(posId))
                {
                    return EnumsHelper.GetKeyValue(PortPlanningStatus.Planned);
                }
            }
            return EnumsHelper.GetKeyValue(PortPlanningStatus.Unplanned);
        }

        #endregion

        #region PortActivities

        /// <summary>
        /// Runs when the port activities expander finishes loading and releases its busy count.
        /// Each activity becomes a board card that can save state changes and request deletion,
        /// plus a grid row sorted after crew lineup rows.
        /// </summary>
        private void OnPortActivitiesRefreshCompleted()
        {


            if (_portActivitiesExpander != null && _portActivitiesExpander.Activities != null && _portActivitiesExpander.Activities.Any() && _tasks != null)
            {
                foreach (var item in _portActivitiesExpander.Activities)
                {
                    // The two trailing arguments are the permissions read from two PortPlanning
                    // security keys; the card gets them along with the activity's current status
                    // id.
                    var portActivity = new PortActivityPortPlanningTaskBoardCardModel(_categories[((int)PortPlanningModules.PortActivity)].CategoryName, item.Title, item.StatusId, VMService.ModuleService.GetSecurityKey("PortPlanning", "507275A7-2DC5-4E20-AAA1-BBA4D132723C").Permission, VMService.ModuleService.GetSecurityKey("PortPlanning", "B9D512A2-38D3-458E-85D8-EB5A4041B8E9").Permission)
                    {
                        CategoryName = _categories[((int)PortPlanningModules.PortActivity)].CategoryName,
                        ShowCategoryIndicator = true,
                        Title = item.Title,
                        PortActivity = item,
                        SavePortActivityState = UpdatePortActivityStates,
                        OnDeleteActivity = DeleteActivity

                    };

                    CommonPortPlanningTaskItem portActivityItem = new PortActivityPortPlanningTaskItem(NavigationContext, item)
                    {
                        StateId = item.StatusId,
                        StatusId = item.StatusId,
                        ActivityStatus = item.StatusId == EnumsHelper.GetKeyValue(PortPlanningStatus.Completed) ? EnumsHelper.GetDescription(PortPlanningStatus.Completed) : EnumsHelper.GetDescription(PortPlanningStatus.Unplanned),
                        Title = item.Title,
                        ModuleName = "Port Activities",
                        DueDate = item.FromDate,
                        IsCompleted = item.StatusId == EnumsHelper.GetKeyValue(PortPlanningStatus.Completed),
                        StatusColor = item.StatusId == EnumsHelper.GetKeyValue(PortPlanningStatus.Completed) ? KPI.Green : KPI.Red,
                        ModuleSortOrder = 5,
                        ResponsibleRank = item.Responsibility,
                        UserName = item.UserName
                    };
                    TaskList.Add(portActivityItem);
                    Tasks.Add(portActivity);
                }


                AddModuleSelectionTemplate(_portActivitiesExpander.Activities.ItemsCount, "Port Activities", EnumsHelper.GetKeyValue(PortPlanningModules.PortActivity), _moduleSelection != null && _moduleSelection.IsPortActivitySelected);
                SortTaskGridByModuleSortOrder();
            }
            RemoveIsBusy();

            UpdateKanBanHeaderCount();
            RaiseCommandChanges();
        }

        /// <summary>
        /// The dialog callback receives only the user's choice, so the activity id is kept in
        /// _ppaIdToDelete until OnDeleteActivityClosed acts on it.
        /// </summary>
        private void DeleteActivity(string ppaId)
        {
            _ppaIdToDelete = ppaId;
            VMService.DialogService.Confirm(new DialogParameters
            {
                Closed = OnDeleteActivityClosed,
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Content = "Are you sure you want to delete the port activity?"
            });
        }

        /// <summary>
        /// Only an explicit true from the dialog starts the deletion; false or null do nothing.
        /// </summary>
        private void OnDeleteActivityClosed(bool? shouldDelete)
        {
            if (shouldDelete == true)
            {
                var task = DeleteActivityAsync();
            }
        }

        /// <summary>
        /// Deletes the activity whose id DeleteActivity stored, then alerts and reloads the board.
        /// A blank id skips the service call, so result stays null and the failure alert is shown.
        /// </summary>
        private async Task DeleteActivityAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            UpdateResponse<bool> result = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_ppaIdToDelete))
                {
                    result = await VMService.DataService.PortPlanningService.DeleteActivity(_ppaIdToDelete, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Port activity deleted successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to delete port activity.");
            }
            // The stored id is cleared after every attempt, successful or not.
            _ppaIdToDelete = null;
            _tasks?.Cleanup();
            // Reloads the whole board. The completion callbacks add the cards and rows again.
            Refresh();
        }

        /// <summary>
        /// Adapts the card's SavePortActivityState callback to the async update; the returned task
        /// is not awaited.
        /// </summary>
        private void UpdatePortActivityStates(string ppaId, string stateId)
        {
            var task = UpdatePortActivityStatesAsync(ppaId, stateId);
        }
        /// <summary>
        /// Sends the new status for one activity, never as a deletion, and alerts the outcome. The
        /// board is reloaded whether or not the save succeeded, so cards show what the service
        /// returns.
        /// </summary>
        private async Task UpdatePortActivityStatesAsync(string ppaId, string stateId)
        {
            var response = await UpdatePortActivityStatusAsync(ppaId, stateId, false);
            if (response != null && response.Result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Port activity moved successfully.");
            }
            else
            {

                VMService.DialogService.AlertOnUI(MessageType.Error, "Saving Port Activity failed.");
            }
            Refresh();
        }

        /// <summary>
        /// Navigation parameters for adding a port activity: the vessel, this view model's ID as
        /// the parent, and the current position id.
        /// </summary>
        private Dictionary<string, object> GetPortActivityParameters()
        {
            return new Dictionary<string, object>
            {
                { "VesselId", _vesselId },
                { "ParentId", ID },
                { "PosId", _posId }
            };
        }

        private bool CanCreatePortActivity()
        {
            return true;
        }

        private void CreatePortActivity()
        {
            VMService.ModuleNavigationService.PortPlanning.NavigateAddEditPortActivity(NavigationContext, GetPortActivityParameters());
        }


        #endregion

        #region Port Activities Inspections

        /// <summary>
        /// Reloads the board only for messages flagged as port planning activities; null messages
        /// and other messages are ignored.
        /// </summary>
        private void OnPortActivitiesInspectionsSaved(PortPlanningMessenger message)
        {
            if (message != null && message.IsPortPlanningActivity)
            {
                Refresh();
            }
        }

        #endregion

        #region TaskList

        /// <summary>
        /// Creates the grid's task collection once; later calls keep it and CleanupTaskList empties
        /// it between refreshes.
        /// </summary>
        private void InitialiseTaskList()
        {
            if (_taskList == null)
            {
                TaskList = new CommonPortPlanningTaskCollection(NavigationContext);
            }
        }

        #endregion

        #region CollapseAll

        private bool CanCollapseAll()
        {
            return true;
        }

        /// <summary>
        /// Null-conditional calls skip any expander that has not been created yet.
        /// </summary>
        private void CollapseAll()
        {
            _ordersExpander?.CollapseExpander();
            _certificatesExpander?.CollapseExpander();
            _crewLineupExpander?.CollapseExpander();
            _environmentalWasteExpander?.CollapseExpander();
            _portActivitiesExpander?.CollapseExpander();
            _inspPortActivitiesExpander?.CollapseExpander();
        }

        #endregion

        #region Refresh

        private bool CanRefresh()
        {
            return true;
        }

        /// <summary>
        /// Order matters: the board, grid and filter list are cleared first so the completion
        /// callbacks can re-add entries without duplicates. InitialiseExpanders must run before
        /// RefreshExpanders, which skips any expander field that is still null.
        /// </summary>
        public void Refresh()
        {
            ClearModuleFilterList();
            CleanupTasks();
            CleanupTaskList();
            InitialiseExpanders();
            InitialiseModuleFilterList();
            InitialiseRenewedCertificates();
            RefreshExpanders();
            RefreshCrewLineUp();
            RefreshLandingForm();
            RefreshRenewedCertificates();
            RefreshDefectManager();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Empties the board's card collection so a reload starts from no cards.
        /// </summary>
        private void CleanupTasks()
        {
            if (_tasks != null)
                _tasks.Cleanup();
        }
        /// <summary>
        /// Cleans up the grid items and then clears the list itself.
        /// </summary>
        private void CleanupTaskList()
        {
            if (_taskList != null)
            {
                _taskList.CleanupItems();
                _taskList.ClearList();
            }
        }

        /// <summary>
        /// Loads crew lineups for the stored port call. The busy count added here is released in
        /// OnCrewLineupRefreshComplete, and nothing is loaded before InitialiseCrewLineup has
        /// created the collection.
        /// </summary>
        private void RefreshCrewLineUp()
        {
            if (_crewLineup != null)
            {
                var criteria = new PortCrewLineupRequest
                {
                    PortId = _portId,
                    PosId = _posId,
                    EndDate = _endDate,
                    StartDate = _startDate,
                    VesselId = _vesselId
                };
                _crewLineup.SetParameters(criteria, _cntId, _portName);
                AddIsBusy();
                _crewLineup.Refresh();
            }

        }
        #endregion
        /// <summary>
        /// Only stores the port call context; nothing loads until Refresh runs, so this must be
        /// called first. A null vessel leaves the vessel id and name null.
        /// </summary>
        public void SetParameters(string portId, string posId, UserMenuItem selectedVessel, DateTime? startDate, DateTime? endDate, DateTime? filterstartDate, DateTime? filterendDate, string cntId, string portName, VesselHeaderDetailViewModel vesselHeaderDetails, PortActivityDetailsViewModel portCallDetails)
        {
            _portId = portId;
            _posId = posId;
            _startDate = startDate;
            _endDate = endDate;
            _filterstartDate = filterstartDate;
            _filterendDate = filterendDate;
            _vesselId = selectedVessel?.Identifier;
            _vesselName = selectedVessel?.DisplayText;
            _cntId = cntId;
            _portName = portName;
            _vesselHeaderDetails = vesselHeaderDetails;
            _portCallDetails = portCallDetails;
        }

        /// <summary>
        /// Creates new expander instances on every call and wires each one's completion callback;
        /// the environmental waste expander gets no callback.
        /// </summary>
        private void InitialiseExpanders()
        {
            OrdersExpander = new OrdersExpanderViewModel(NavigationContext, GetModuleAccessParameter())
            {
                OnSelectionChanged = RaiseOnSelectionChanged,
                RefreshCompleted = OnOrdersRefreshCompleted
            };

            CertificatesExpander = new CertificatesExpanderViewModel(NavigationContext)
            {
                OnSelectionChanged = RaiseOnSelectionChanged,
                RefreshCompleted = OnCertificatesRefreshCompleted
            };

            CrewLineupExpander = new CrewLineupExpanderViewModel(NavigationContext, GetModuleAccessParameter())
            {
                RefreshCompleted = OnCrewLineupRefreshCompleted
            };

            EnvironmentalWasteExpander = new EnvironmentalWasteExpanderViewModel(NavigationContext);

            PortActivitiesExpander = new PortActivitiesExpanderViewModel(NavigationContext)
            {
                RefreshCompleted = OnPortActivitiesRefreshCompleted
            };

            InspPortActivitiesExpander = new InspPortActivitiesExpanderViewModel(NavigationContext)
            {
                RefreshCompleted = OnInspPortActivitiesRefreshCompleted
            };
        }

        /// <summary>
        /// A new parameter object is built on each call, carrying the purchasing access flag to the
        /// orders and crew lineup expanders.
        /// </summary>
        private ModuleAccessParameter GetModuleAccessParameter()
        {
            return new ModuleAccessParameter()
            {
                HasPurchasingAccess = _hasPurchasingAcccess
            };
        }

        /// <summary>
        /// Only refreshes command states; unlike the other completion handlers it releases no busy
        /// count, which matches RefreshExpanders adding none for this expander.
        /// </summary>
        private void OnEnvironmentalWasteRefreshCompleted()
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Replaces any existing sort with one ascending sort on ModuleSortOrder. It runs after
        /// each module's rows are added so rows stay grouped by module whatever order the loads
        /// finish in.
        /// </summary>
        private void SortTaskGridByModuleSortOrder()
        {
            if (_taskList != null && _taskList.View != null && _taskList.View.SortDescriptions != null)
            {
                _taskList.View.SortDescriptions.Clear();
                _taskList.View.SortDescriptions.Add(new SortDescription("ModuleSortOrder", System.ComponentModel.ListSortDirection.Ascending));
            }
        }

        /// <summary>
        /// Sends one status change for an activity with a fresh cancellation token. It returns null
        /// when the call is cancelled, which callers treat as failure; vmaId defaults to null.
        /// </summary>
        private async Task<UpdateResponse<bool>> UpdatePortActivityStatusAsync(string ppaId, string stateId, bool isDeleted, string vmaId = null)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            var request = new PortActivityStatusRequest
            {
                PpaId = ppaId,
                StatusId = stateId,
                IsDeleted = isDeleted,
                VmaId = vmaId
            };
            AddIsBusy();
            UpdateResponse<bool> response = null;
            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.PortPlanningService.UpdatePortActivityStatus(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            return response;
        }

        /// <summary>
        /// Adds one filter entry whose text joins the module name and count. For example, 3 items
        /// for "Port Activities" gives "Port Activities (3)". The all count, card visibilities and
        /// template text are recalculated even when there is no filter list.
        /// </summary>
        private void AddModuleSelectionTemplate(int itemCount, string moduleName, string identifier, bool isSelected)
        {
            if (ModuleFilterList != null)
            {
                ModuleFilterList.Add(new MultiSelectDropdownItemViewModel<Lookup>
                {
                    Entity = new Lookup { Description = moduleName + " (" + itemCount.ToString() + ")", Identifier = identifier },
                    IsSelected = isSelected
                });

            }

            SetAllCount();
            UpdateTaskCardVisibilities();
            UpdateMultiSelectionBoxTemplateText();
        }

        /// <summary>
        /// Passes the stored port call values to each expander and starts its load. Each AddIsBusy
        /// is balanced by RemoveIsBusy in that expander's completion callback, so the environmental
        /// waste expander, whose load has no callback, adds no busy count.
        /// </summary>
        private void RefreshExpanders()
        {
            if (_ordersExpander != null)
            {
                OrdersExpander.SetParameters(_vesselId, _portId, _startDate, _endDate, _posId);
                AddIsBusy();
                OrdersExpander.Refresh();
            }

            if (_certificatesExpander != null)
            {
                CertificatesExpander.SetParameters(_vesselId, _startDate, _posId);
                AddIsBusy();
                CertificatesExpander.Refresh();
            }

            if (_crewLineupExpander != null)
            {
                CrewLineupExpander.SetParameters(_vesselId, _vesselName, _startDate, _endDate);
                AddIsBusy();
                CrewLineupExpander.Refresh();
            }
            if (_environmentalWasteExpander != null)
            {
                EnvironmentalWasteExpander.SetParameters(_vesselId, _portId, _startDate, _endDate);
                EnvironmentalWasteExpander.Refresh();
            }

            if (_portActivitiesExpander != null)
            {
                PortActivitiesExpander.SetParameters(_vesselId, _posId, _startDate, _endDate);
                AddIsBusy();
                PortActivitiesExpander.Refresh();
            }

            if (_inspPortActivitiesExpander != null)
            {
                InspPortActivitiesExpander.SetParameters(_vesselId, _vesselName, _posId, _startDate, _endDate, _filterstartDate, _filterendDate);
                AddIsBusy();
                InspPortActivitiesExpander.Refresh();
            }
        }

        #region Actions

        #region Complete
        /// <summary>
        /// False when no orders expander exists; otherwise the orders expander decides.
        /// </summary>
        public bool CanComplete()
        {
            return _ordersExpander != null && OrdersExpander.CanComplete();
        }

        /// <summary>
        /// Forwards completion to the orders expander when it exists.
        /// </summary>
        public void Complete()
        {
            if (_ordersExpander != null)
            {
                OrdersExpander.Complete();
            }
        }
        #endregion

        #region PostponeToNextPort
        /// <summary>
        /// False when no orders expander exists; otherwise the orders expander decides.
        /// </summary>
        public bool CanPostPoneToNextPort()
        {
            return _ordersExpander != null && OrdersExpander.CanPostPoneToNextPort();
        }

        public void PostPoneToNextPort()
        {

        }
        #endregion

        #region Cancel
        /// <summary>
        /// False when no orders expander exists; otherwise the orders expander decides.
        /// </summary>
        public bool CanCancel()
        {
            return _ordersExpander != null && OrdersExpander.CanCancel();
        }

        public void Cancel()
        {

        }
        #endregion

        #endregion

    }
}
