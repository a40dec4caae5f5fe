/*
 * Handles the private actions of the crew daily hours screen. When a vessel is picked from the
 * side filter, it loads that vessel's position and header in parallel, then its regime, then
 * reloads the grid. The same partial class also drives select-all and the hour totals, and opens
 * the variance report, comments and monthly views for a row. It keeps undo and redo of hour-cell
 * edits as two stacks of batches, and enables cancel and save only while a row is dirty. The
 * methods share SelectedVesselPosition, CrewDailyHoursList, the undo and redo stacks and
 * _firstCellHourStat.
 */
#region Namespace
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.WorkAndRest;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using System.Threading;
#endregion
namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    /// <summary>
    /// Crew Daily Hours View Model
    /// </summary>
    public partial class CrewDailyHoursViewModel : BaseNavigationViewModel
    {
        #region Private Methods


        private void GetVesselComponent()
        {
            // Starts the load without awaiting it, so the caller returns at once; the task is only
            // held in a local.
            Task t = GetVesselComponentDetails();
        }

        private async Task GetVesselComponentDetails()
        {
            // With no vessel chosen in the side filter nothing is loaded and the grid is not
            // refreshed.
            if (SideListFilter != null && SideListFilter.Filter != null)
            {
                SideListFilter.IsVesselsOpen = false;

                SelectedVessel = SideListFilter.Filter.MenuItem;
                // The previous token is released before a new one is made; only the position query
                // receives the new token, while the header load gets none.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                // Set before the parallel loads, so GetVesselPosition queries the vessel now
                // selected.
                SelectedVesselPosition = new ManagementVesselDetail { VesselId = SelectedVessel.Identifier, VesselName = SelectedVessel.DisplayText };
                try
                {
                    // Both loads run at once, and a cancellation from either is swallowed here, so
                    // the regime load and the grid refresh still run.
                    await Task.WhenAll(GetVesselPosition(token)     ,GetVesselHeaderDetail(SelectedVessel.Identifier));
                }
                catch (OperationCanceledException)
                {
                }
                await GetCurrentRegime(new RegimeDetail()
                {
                    VesselId = SelectedVessel.Identifier,
                }, false);

                // Runs after the regime is loaded and depends on SelectedVesselPosition, which was
                // set before the parallel loads.
                RefreshCrewDailyHours();
            }
        }

        private async Task GetVesselPosition(CancellationToken token)
        {
            // With no selected vessel position, the next-position view model is left as it is.
            if (SelectedVesselPosition != null)
            {            VesselPosition nextPosition = null;
            List<VesselPosition> vesselPositionList = null;
            if (VesselNextPosition != null)
            {
                // The old view model is cleaned up before it is dropped, and is replaced at the
                // end of this method.
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }

            // The busy counter is raised here and lowered in the finally block, so a failed or
            // cancelled query does not leave the screen busy.
            AddIsBusy();
            try
            {
                // A blank vessel id skips the query; the list stays null and a placeholder view
                // model is built below.
                if (!string.IsNullOrWhiteSpace(SelectedVesselPosition.VesselId))
                {
                    vesselPositionList = await VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(new string[] { SelectedVesselPosition.VesselId }, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (vesselPositionList != null && vesselPositionList.Any())
                nextPosition = vesselPositionList.OrderBy(x => x.DateOfArrival).FirstOrDefault();
            // Without any position, the view model is built from the vessel id and name alone.
            VesselNextPosition = nextPosition != null ? new VesselPostionViewModel(nextPosition, NavigationContext)
                : new VesselPostionViewModel(NavigationContext, SelectedVesselPosition.VesselId, SelectedVesselPosition.VesselName);
        }
        }

        private void MonthChanged()
        {
            RefreshGrid();
        }

        private void RefreshGrid()
        {
            // Reloads the records for the current selections.
            GetCrewDailyHoursRecords();
        }

        /// <summary>
        /// Select All Action
        /// </summary>
        private void SelectAllAction()
        {
            if (CrewDailyHoursList != null)
            {
                // The flag is read once so every row gets the same value.
                bool isSelectAll = IsSelectAllRecords;
                // Only enabled rows change; disabled rows keep their checked state.
                CrewDailyHoursList.ToList().Where(x => x.CrewHoursStatHistory.IsRowEnable).ToList().ForEach(x => x.CrewHoursStatHistory.IsChecked = isSelectAll);
            }
        }
        /// <summary>
        /// OnIsWorkAndRestRecordUpdated
        /// </summary>
        private void OnIsWorkAndRestRecordUpdated()
        {
            if (CrewDailyHoursList != null)
            {
                // The backing field is set instead of the property, and the change is then raised
                // by hand. All returns true when no row is enabled, so select-all then reads as
                // checked.
                _isSelectAllRecords = CrewDailyHoursList.Where(x => x.CrewHoursStatHistory.IsRowEnable).ToList().All(x => x.CrewHoursStatHistory.IsChecked);
                RaisePropertyChanged(() => IsSelectAllRecords);
                RaiseCommandChanges();
                // The totals sum every row, including disabled ones, and are recomputed on each
                // record update.
                TotalOverTimeHours = CrewDailyHoursList.Sum(x => x.CrewHoursStatHistory.TotalOverTimeHours);
                TotalNormalTimeHours = CrewDailyHoursList.Sum(x => x.CrewHoursStatHistory.TotalNormalHours);
                TotalTimeHours = CrewDailyHoursList.Sum(x => x.CrewHoursStatHistory.TotalHours);
                TotalRestTimeHours = CrewDailyHoursList.Sum(x => x.CrewHoursStatHistory.TotalRestHours);
            }
        }

        /// <summary>
        /// Get Hours Errors
        /// </summary>
        /// <param name="hour"></param>
        /// <param name="crewErrorList"></param>
        private bool GetHoursErrors(int hour, List<CrewErrors> crewErrorList)
        {
            // Compares only the Hours part of each TimeSpan; a span of one day and 2:30 has Hours
            // equal to 2, so it matches hour 2. The list must not be null.
            return crewErrorList.Any(x => x.TimeSpan.Hours == hour);
        }

        /// <summary>
        /// Show Warning
        /// </summary>
        private void ShowWarning(CrewDailyHoursResponseViewModel selectedCell)
        {
            // The report opens only when no row has unsaved edits; a null cell also falls through
            // to the warning.
            if (selectedCell != null && !CrewDailyHoursList.Any(x => x.CrewHoursStatHistory.IsDirty))
            {
                // The row's rank and regime are copied onto the entity, because the entity is what
                // the report receives; the title is "FirstName Surname".
                selectedCell.CrewHoursStatHistory.Entity.RankDescription = selectedCell.RankDescription;
                selectedCell.CrewHoursStatHistory.Entity.RnkId = selectedCell.RnkId;
                selectedCell.CrewHoursStatHistory.Entity.RegimeName = selectedCell.RegimeName;
                selectedCell.CrewHoursStatHistory.Entity.RgmId = selectedCell.RgmId;
                VMService.ModuleNavigationService.WorkAndRest.WorkAndRestHoursVarianceReport(NavigationContext, string.Format("{0} {1}", selectedCell.FirstName, selectedCell.Surname), selectedCell.CrewHoursStatHistory.Entity);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Please save or cancel before performing any action.");
            }
        }

        /// <summary>
        /// Show Comments
        /// </summary>
        private void ShowComments(CrewDailyHoursResponseViewModel selectedCell)
        {
            if (selectedCell != null && !CrewDailyHoursList.Any(x => x.CrewHoursStatHistory.IsDirty))
            {
                // Unlike ShowWarning, this keeps the cell in _selectedCell and also stamps the
                // entity with the month date, WrkId and VesId before the comment view opens.
                _selectedCell = selectedCell;
                selectedCell.CrewHoursStatHistory.Entity.RankDescription = selectedCell.RankDescription;
                selectedCell.CrewHoursStatHistory.Entity.RnkId = selectedCell.RnkId;
                selectedCell.CrewHoursStatHistory.Entity.RegimeName = selectedCell.RegimeName;
                selectedCell.CrewHoursStatHistory.Entity.RgmId = selectedCell.RgmId;
                selectedCell.CrewHoursStatHistory.Entity.TransactionDate = SelectedMonth.Date;
                _selectedCell.CrewHoursStatHistory.Entity.WrkId = selectedCell.WrkId;
                _selectedCell.CrewHoursStatHistory.Entity.VesId = selectedCell.CrewHoursStatHistory.VesId;
                VMService.ModuleNavigationService.WorkAndRest.WorkAndRestCrewAddComment(NavigationContext, string.Format("{0} {1}", selectedCell.FirstName, selectedCell.Surname), selectedCell.CrewHoursStatHistory.Entity, true);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Please save or cancel before performing any action.");
            }
        }

        /// <summary>
        /// Navigate Crew Hoirs View 
        /// </summary>
        /// <param name="selectedCell">Selected Cell</param>
        private void NavigateCrewHours(CrewDailyHoursResponseViewModel selectedCell)
        {                                              

            // Unlike the warning and comment actions, this navigation does not check for unsaved
            // edits.
            if ((selectedCell != null))
            {
                var vesselCrew = new VesselCrewMember
                {
                    DepartmentName = selectedCell.Department,
                    DepId = selectedCell.DepId,
                    Designation = selectedCell.RankDescription,
                    EndDate = selectedCell.EndDate,
                    FirstName = selectedCell.FirstName,
                    IsSyncedCrewMember = selectedCell.IsSyncedCrewMember,
                    MiddleName = selectedCell.MiddleName,
                    RegimeName = selectedCell.RegimeName,
                    RgmId = selectedCell.RgmId,
                    RnkId = selectedCell.RnkId,
                    StartDate = selectedCell.StartDate,
                    Surname = selectedCell.Surname,
                    WrkId = selectedCell.WrkId,
                    CrewId = selectedCell.CrewId,
                    CrwIdTp = selectedCell.CrewIdTp,
                    SetId = selectedCell.SetId,
                    SvlId = selectedCell.SvlId
                };
                // The null-conditional reads give a detail with null id and name when no position
                // is selected; the check below then stops navigation.
                var selectedVessel = new ManagementVesselDetail { VesselId = SelectedVesselPosition?.VesselId, VesselName = SelectedVesselPosition?.VesselName };

                if (SelectedVesselPosition != null && !string.IsNullOrWhiteSpace(SelectedVesselPosition.VesselId))
                {
                    // The row's active flag and the selected month are passed along with the crew
                    // member and vessel.
                    VMService.ModuleNavigationService.WorkAndRest.WorkAndRestMonthlyHoursView(NavigationContext, vesselCrew, selectedVessel, SelectedMonth, selectedCell.IsActive);
                }
            }
        }

        /// <summary>
        ///  Can Undo
        /// </summary>
        /// <returns>True/False</returns>
        private bool CanUndo()
        {
            // Enables Undo only while a batch is on the undo stack.
            return _undoList != null && _undoList.Any();
        }

        /// <summary>
        /// Undo
        /// </summary>
        private void Undo()
        {
            if (_undoList != null && _undoList.Any())
            {
                // Each stack entry is one batch of cell changes, undone together.
                List<CrewHoursUndoRedoViewModel> lastHour = _undoList.Pop();
                // The cells' current values are captured before they are restored, so Redo can
                // bring them back. Rows are matched by WrkId, and a row no longer in the list
                // gives a null history.
                List<CrewHoursUndoRedoViewModel> redo = new List<CrewHoursUndoRedoViewModel>(lastHour.Select(x => new CrewHoursUndoRedoViewModel()
                {
                    TransactionDate = x.TransactionDate,
                    HourStat =
                    new CrewHourStateViewModel()
                    {
                        HourColumnName = x.HourStat.HourColumnName,
                        HourStat = GetHourStatByCoulmnName(CrewDailyHoursList.Where(y => y.WrkId == x.WrkId).FirstOrDefault() != null ?
                        CrewDailyHoursList.Where(y => y.WrkId == x.WrkId).FirstOrDefault().CrewHoursStatHistory : null, x.HourStat.HourColumnName)
                    },
                    WrkId = x.WrkId
                }));
                // The batch goes onto the redo stack even when it is empty.
                _redoList.Push(redo);
                if (lastHour != null && lastHour.Any())
                {
                    // The counter is reset to zero before the batch is replayed cell by cell
                    // through UndoSelectedCellTemplate.
                    _firstCellHourStat = 0;
                    lastHour.ForEach(x => UndoSelectedCellTemplate(x));
                }
            }

        }

        /// <summary>
        /// Can Redo
        /// </summary>
        /// <returns>True/False</returns>
        private bool CanRedo()
        {
            return _redoList != null && _redoList.Any();
        }

        /// <summary>
        /// Redo
        /// </summary>
        private void Redo()
        {

            if (_redoList != null && _redoList.Any())
            {
                List<CrewHoursUndoRedoViewModel> lastHour = _redoList.Pop();

                // Mirrors Undo: the current state of each cell in the batch is saved to the undo
                // stack before the redo batch is applied. As in Undo, a cell whose row is no longer
                // in the list is captured with a null history.
                List<CrewHoursUndoRedoViewModel> undo = new List<CrewHoursUndoRedoViewModel>(lastHour.Select(x => new CrewHoursUndoRedoViewModel()
                {
                    TransactionDate = x.TransactionDate,
                    HourStat =
                    new CrewHourStateViewModel()
                    {
                        HourColumnName = x.HourStat.HourColumnName,
                        HourStat = GetHourStatByCoulmnName(CrewDailyHoursList.Where(y => y.WrkId == x.WrkId).FirstOrDefault()?.CrewHoursStatHistory, x.HourStat.HourColumnName)
                    },
                    WrkId = x.WrkId
                }));
                // Pushing onto the undo stack lets Undo and Redo alternate over the same batch.
                _undoList.Push(undo);
                if (lastHour != null && lastHour.Any())
                {
                    // As in Undo, the counter is reset before the stored values are applied.
                    _firstCellHourStat = 0;
                    lastHour.ForEach(x => UndoSelectedCellTemplate(x));
                }
            }
        }

        /// <summary>
        /// Can Cancel
        /// </summary>
        /// <returns>True /False</returns>
        private bool Cancancel()
        {
            // Cancel is enabled only while at least one row has unsaved edits.
            return CrewDailyHoursList != null && CrewDailyHoursList.Any(x => x.CrewHoursStatHistory.IsDirty);
        }

        /// <summary>
        /// Cancel
        /// </summary>
        private void Cancel()
        {
            // Edits are discarded by reloading from the data source rather than by reverting cells
            // one at a time.
            RefreshCrewDailyHours();
        }

        /// <summary>
        /// Refresh Crew Daily Hours
        /// </summary>
        private void RefreshCrewDailyHours()
        {
            if (CrewDailyHoursList != null)
            {
                // Dirty flags are cleared on the collection and on each row's history, so save and
                // cancel turn off until the next edit.
                CrewDailyHoursList.ClearIsDirty();
                CrewDailyHoursList.ToList().ForEach(x => x.CrewHoursStatHistory.ClearIsDirty());
            }
            // Both stacks are emptied so undo and redo cannot replay edits from before the reload.
            if (_redoList != null)
            {
                _redoList.Clear();
            }
            if (_undoList != null)
            {
                _undoList.Clear();
            }
            // SelectedVesselPosition must be set here; it is read without a null check.
            var t = new ManagementVesselDetail { VesselId = SelectedVesselPosition.VesselId, VesselName = SelectedVesselPosition.VesselName };
            // FromDate and ToDate are the same day, built from SelectedMonth's year, month and
            // day, so the reload covers a single date.
            var b = new Dictionary<string, object>()
            {
                { "SelectedVessel", t },
                { "FromDate", new  DateTime(SelectedMonth.Year, SelectedMonth.Month, Convert.ToInt32(SelectedMonth.Day))},
                 { "ToDate", new  DateTime(SelectedMonth.Year, SelectedMonth.Month, Convert.ToInt32(SelectedMonth.Day))}
            };
            Refresh(b);
        }

        /// <summary>
        /// Refresh After Drills Removed
        /// </summary>
        /// <param name="drillsRemoved">Is Drills Removed</param>
        private void RefreshAfterDrillsRemoved(bool drillsRemoved)
        {
            // The grid reloads only when drills were actually removed; false leaves it unchanged.
            if (drillsRemoved)
            {
                RefreshGrid();
            }
        }

        /// <summary>
        /// Can Daily Hours Save
        /// </summary>
        /// <returns>True/False</returns>
        private bool CanDailyHoursSave()
        {
            // Uses the same condition as Cancancel, so save and cancel are enabled together.
            return CrewDailyHoursList != null && CrewDailyHoursList.Any(x => x.CrewHoursStatHistory.IsDirty);
        }
        #endregion
    }
}
