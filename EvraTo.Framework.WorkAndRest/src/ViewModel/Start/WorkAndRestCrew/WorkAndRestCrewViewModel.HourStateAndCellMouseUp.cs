/*
 * Handles mouse-up on the crew work and rest hour grid and keeps the grid rows' status fields in
 * step. CellMouseUp and DataTemplateCellMouseUp each record the current hour state of the selected
 * cells on _undoList before passing each cell to UpdateSelectedCellTemplate. They read that state
 * through GetHourStatByCoulmnName, using the column header. The flags _isMultipleCellSelected and
 * IsMouseUp coordinate the two handlers: a multi-cell mouse-up sets them so the per-cell handler
 * skips, and SelectItemsChanged or DataTemplateCellMouseUp clears them again. GetHourState turns a
 * pair of first-half and second-half codes plus an error flag into a cell state, and
 * RefreshCommentsAgainstWarning rewrites a grid row's comment and status fields from a history
 * record.
 */
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.WorkAndRest;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Data;
namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestCrew
{
    public partial class WorkAndRestCrewViewModel :BaseNavigationViewModel
    {
        #region private methods

        /// <summary>
        /// Finds the grid row in WorkAndRestDetailsList that matches the record on both
        /// TransactionDate and WrkId. With no record, no list or no match, no row changes and only
        /// RaiseCommandChanges runs.
        /// </summary>
        private void RefreshCommentsAgainstWarning(CrewMonthHistoryResponse selecedItem)
        {
            if (selecedItem != null && WorkAndRestDetailsList != null &&
                WorkAndRestDetailsList.Where(x => x.TransactionDate == selecedItem.TransactionDate && x.WrkId == selecedItem.WrkId).FirstOrDefault() != null)
            {

                CrewMonthHistoryResponseViewModel clnCrewHistoryRecords = WorkAndRestDetailsList.Where(x => x.TransactionDate == selecedItem.TransactionDate && x.WrkId == selecedItem.WrkId).FirstOrDefault();
                // The clearing branch is taken only when CheckForBlankHours returns false for the
                // row and the record's Comment is null, empty or whitespace. Any other combination
                // goes to the else branch, including a true result from CheckForBlankHours with no
                // comment.
                if (!CheckForBlankHours(clnCrewHistoryRecords) && string.IsNullOrWhiteSpace(selecedItem.Comment))
                {
                    // Wipes the status and short code and marks the row as having no comment, with
                    // CommentCount zero, while still setting IsCommentIgnored as the other branch
                    // does.
                    clnCrewHistoryRecords.Status = null;
                    clnCrewHistoryRecords.WorkAndRestStatusShortCode = null;
                    clnCrewHistoryRecords.IsCommentRequired = false;
                    clnCrewHistoryRecords.Entity.CommentCount = 0;
                    clnCrewHistoryRecords.IsCommentAvailable = false;                  
                    clnCrewHistoryRecords.IsCommentIgnored = true;
                }
                else 
                {
                    // Marks the row as carrying one comment and copies both ids from the record,
                    // so the row mirrors the record that was passed in.
                    clnCrewHistoryRecords.IsCommentRequired = false;
                    clnCrewHistoryRecords.Entity.CommentCount = 1;
                    clnCrewHistoryRecords.IsCommentAvailable = true;                  
                    clnCrewHistoryRecords.IsCommentIgnored = true;
                    // With Status set to Default here, the Default branch below fills the short
                    // code, the KPI.Blue colour and the description from the enum helpers.
                    clnCrewHistoryRecords.Status = WorkAndRestStatus.Default;
                    clnCrewHistoryRecords.WrkId = selecedItem.WrkId;
                    clnCrewHistoryRecords.WktId = selecedItem.WktId;

                    if(clnCrewHistoryRecords.Status == WorkAndRestStatus.NonCompliance)
                    {
                        clnCrewHistoryRecords.WorkAndRestStatusShortCode = EnumsHelper.GetKeyValue(WorkAndRestStatus.NonCompliance);
                        clnCrewHistoryRecords.WorkAndRestStatusColour = KPI.Red;
                        clnCrewHistoryRecords.WorkAndRestStatusDescription = EnumsHelper.GetDescription(WorkAndRestStatus.NonCompliance);
                    }
                    else if (clnCrewHistoryRecords.Status == WorkAndRestStatus.WorkRestHour)
                    {
                        clnCrewHistoryRecords.WorkAndRestStatusShortCode = EnumsHelper.GetKeyValue(WorkAndRestStatus.WorkRestHour);
                        clnCrewHistoryRecords.WorkAndRestStatusColour= KPI.Orange;
                        clnCrewHistoryRecords.WorkAndRestStatusDescription = EnumsHelper.GetDescription(WorkAndRestStatus.WorkRestHour);
                    }
                    else if (clnCrewHistoryRecords.Status == WorkAndRestStatus.Default)
                    {
                        clnCrewHistoryRecords.WorkAndRestStatusShortCode = EnumsHelper.GetKeyValue(WorkAndRestStatus.Default) ;
                        clnCrewHistoryRecords.WorkAndRestStatusColour = KPI.Blue;
                        clnCrewHistoryRecords.WorkAndRestStatusDescription = EnumsHelper.GetDescription(WorkAndRestStatus.Default);
                    }

                }


                // ClearIsDirty runs on the row and on NavigationContext after either branch, but
                // only when a matching row was found.
                clnCrewHistoryRecords.ClearIsDirty();
                NavigationContext.ClearIsDirty();
            }

            // Runs on every call, including when no row matched, so command state is re-evaluated
            // each time.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Maps a pair of codes, each expected in 0 to 4, to a cell state, choosing the Error
        /// variant when isError is true. The if blocks test disjoint pairs, so at most one assigns.
        /// Pairs outside the table, such as (4,0) or any negative or larger value, keep the initial
        /// NA. Example: (1,2,true) gives RestPlanCommentError and (1,2,false) gives
        /// RestPlanComment.
        /// </summary>
        private WorkAndRestHourState GetHourState(int firstHalf, int seconHalf, bool isError) 
        {
            WorkAndRestHourState cellState = WorkAndRestHourState.NA;
            // (0,0) yields NA whatever isError is, since this pair has no Error variant.
            if (firstHalf == 0 && seconHalf == 0)  //0,0
            {
                cellState = WorkAndRestHourState.NA;
            }
            if (firstHalf == 0 && seconHalf == 1 ) //0,1
            {
               
                cellState = isError == true ? WorkAndRestHourState.RestError : WorkAndRestHourState.Rest;
            }
           
            if (firstHalf == 0 && seconHalf == 2) //0,2
            {
                cellState = isError == true ? WorkAndRestHourState.RestCommentError : WorkAndRestHourState.RestComment;

            }
            if (firstHalf == 0 && seconHalf == 3)  //0,3
            {
                cellState = isError == true ? WorkAndRestHourState.RestWrkCommentError : WorkAndRestHourState.RestWrkComment;
            }
            if (firstHalf == 0 && seconHalf == 4)  //0,4
            {
                cellState = isError == true ? WorkAndRestHourState.LeaveDayError : WorkAndRestHourState.LeaveDay;
            }
            if (firstHalf == 1 && seconHalf == 0) 
            {
                cellState = isError == true ? WorkAndRestHourState.RestPlanError : WorkAndRestHourState.RestPlan;

            }
            if (firstHalf == 1 && seconHalf == 1)  //1,1
            {
                cellState = isError == true ? WorkAndRestHourState.RestPlanRestError : WorkAndRestHourState.RestPlanRest;
            }
            
            if (firstHalf == 1 && seconHalf == 2)  //1,2
            {
                cellState = isError == true ? WorkAndRestHourState.RestPlanCommentError : WorkAndRestHourState.RestPlanComment;
            }
            if (firstHalf == 1 && seconHalf == 3) 
            {
                cellState = isError == true ? WorkAndRestHourState.RestPlanWrkCommentError : WorkAndRestHourState.RestPlanWrkComment;

            }
            if (firstHalf == 1 && seconHalf == 4) //1,4
            {
                cellState = isError == true ? WorkAndRestHourState.PlanLeaveDayError : WorkAndRestHourState.PlanLeaveDay;

            }
            if (firstHalf == 2 && seconHalf == 0) //2,0
            {
                cellState = isError == true ? WorkAndRestHourState.RestCancelledPlanError : WorkAndRestHourState.RestCancelledPlan;

            }
            if (firstHalf == 2 && seconHalf == 1)  //2,1
            {
                cellState = isError == true ? WorkAndRestHourState.RestCancelledPlanRestError : WorkAndRestHourState.RestCancelledPlanRest;

            }
            if (firstHalf == 2 && seconHalf == 2) //2,2
            {
                cellState = isError == true ? WorkAndRestHourState.RestCancelledPlanCommentError : WorkAndRestHourState.RestCancelledPlanComment;

            }
            if (firstHalf == 2 && seconHalf == 3)  //2,3
            {
                cellState = isError == true ? WorkAndRestHourState.RestCancelledPlanWrkCommentError : WorkAndRestHourState.RestCancelledPlanWrkComment;

            }
            if (firstHalf == 2 && seconHalf == 4) //2,4
            {
                cellState = isError == true ? WorkAndRestHourState.PlanLeaveDayCancelledError : WorkAndRestHourState.PlanLeaveDayCancelled;
            }
            if (firstHalf == 3 && seconHalf == 0) //3,0
            {
                cellState = isError == true ? WorkAndRestHourState.WrkRestError : WorkAndRestHourState.WrkRest;
            }
            if (firstHalf == 3 && seconHalf == 1) //3,1
            {
                cellState = isError == true ? WorkAndRestHourState.WrkRestRestError : WorkAndRestHourState.WrkRestRest;
            }
            if (firstHalf == 3 && seconHalf == 2) //3,2
            {
                cellState = isError == true ? WorkAndRestHourState.WrkRestCommentError : WorkAndRestHourState.WrkRestComment;
            }
            if (firstHalf == 3 && seconHalf == 3)  //3,3
            {
                cellState = isError == true ? WorkAndRestHourState.WrkRestWrkCommentError : WorkAndRestHourState.WrkRestWrkComment;
            }

            if (firstHalf == 3 && seconHalf == 4) //3,4
            {
                cellState = isError == true ? WorkAndRestHourState.WrkRestPlanError : WorkAndRestHourState.WrkRestPlan;
            }
            // There is no (4,0) entry, so that pair falls through to NA.
            if (firstHalf == 4 && seconHalf == 1) //4,1
            {
                cellState = isError == true ? WorkAndRestHourState.RestWrkDailyError : WorkAndRestHourState.RestWrkDaily;
            }
            if (firstHalf == 4 && seconHalf == 2)  //4,2
            {
                cellState = isError == true ? WorkAndRestHourState.RestWrkDayCommentError : WorkAndRestHourState.RestWrkDayComment;
            }
            if (firstHalf == 4 && seconHalf == 3)  //4,3
            {
                cellState = isError == true ? WorkAndRestHourState.WrkRestDayWrkCommentError : WorkAndRestHourState.WrkRestDayWrkComment;
            }
            if (firstHalf == 4 && seconHalf == 4) //4,4
            {
                cellState = isError == true ? WorkAndRestHourState.WrkRestDayError : WorkAndRestHourState.WrkRestDay;
            }
            return cellState;
        }

        /// <summary>
        /// Resets both coordination flags when the selection changes, so the next multi-cell
        /// mouse-up can pass the IsMouseUp check in CellMouseUp again.
        /// </summary>
        private void SelectItemsChanged()
        {
            _isMultipleCellSelected = false;
            IsMouseUp = false;
        }

        private void CellMouseUp(IEnumerable<GridViewCellInfo> selectedCells)
        {

            if (selectedCells != null)
            {
                // Only multi-cell selections are handled here, and only once per selection:
                // IsMouseUp being true blocks re-entry until SelectItemsChanged clears it. A
                // single cell is left to DataTemplateCellMouseUp.
                if (selectedCells.Count() > 1 && IsMouseUp == false)
                {
                   // _firstCellHourStat is reset before each multi-cell pass.
                   _firstCellHourStat = WorkAndRestHourState.NA;
                    // All enabled cells of the selection go into one list, which is pushed as a
                    // single _undoList entry. The list is pushed even when no cell qualified and
                    // it is empty.
                    var _undoItem = new List<CrewHoursUndoRedoViewModel>();
                    foreach (var cell in selectedCells)
                    {
                     // A cell whose item is not a CrewMonthHistoryResponseViewModel gives null
                     // here.
                     var item = (cell.Item as CrewMonthHistoryResponseViewModel);

                      // Only rows with IsRowEnable true get an undo record.
                      if (item != null && item.IsRowEnable == true)
                      {                
                                // The hour state is read before UpdateSelectedCellTemplate is
                                // called for the same cell, so the entry holds the state from
                                // before that call. The header text must be "00" to "23" for the
                                // lookup to read a real hour.
                                _undoItem.Add(new CrewHoursUndoRedoViewModel()
                                {
                                    TransactionDate = item.TransactionDate,
                                    HourStat = new CrewHourStateViewModel()
                                    {
                                        HourColumnName = cell.Column.Header.ToString(),
                                        HourStat =GetHourStatByCoulmnName(item,cell.Column.Header.ToString())
                                    }
                                });
                        }                 
                        // Called for every selected cell with false, including null or disabled
                        // rows; DataTemplateCellMouseUp passes true instead.
                        UpdateSelectedCellTemplate(cell, item, false);
                    }
                    _undoList.Push(_undoItem);
                    RaiseCommandChanges();                   
                    // Setting both flags makes DataTemplateCellMouseUp skip its loop for this
                    // selection and stops CellMouseUp from running again.
                    _isMultipleCellSelected = true;
                    IsMouseUp = true;
                }
            }
        }

        /// <summary>
        /// Checks only the first selected cell: returns false when its row's state under that
        /// column header is WrkRestWrkComment, and true otherwise. That includes a null or empty
        /// selection and a first item of another type.
        /// </summary>
        private bool CanDataTemplateCellMouseUp(IEnumerable<GridViewCellInfo> arg)
        {
            if (arg != null && arg.Any() && arg.FirstOrDefault().Item is CrewMonthHistoryResponseViewModel)
            {
                var item = (arg.FirstOrDefault().Item as CrewMonthHistoryResponseViewModel);

                // A missing column or header gives a null name, which matches no case in
                // GetHourStatByCoulmnName and yields RestPlanRest, so the method returns true.
                var coulmnName = arg.FirstOrDefault().Column != null && arg.FirstOrDefault().Column.Header != null ? arg.FirstOrDefault().Column.Header.ToString() : null;

                return GetHourStatByCoulmnName(item, coulmnName)!= WorkAndRestHourState.WrkRestWrkComment;
            }
            else
                return true;
        }

        /// <summary>
        /// Handles the per-cell mouse-up when CellMouseUp has not already processed a multi-cell
        /// selection. Unlike CellMouseUp, each enabled cell gets its own _undoList entry holding
        /// one item, so a selection of three enabled cells pushes three entries.
        /// </summary>
        private void DataTemplateCellMouseUp(IEnumerable<GridViewCellInfo> selectedCells)
        {
            if (selectedCells != null)
            {
                //Check if the event is called from CellMouseUp
                if (!_isMultipleCellSelected)
                {
                    foreach (var cell in selectedCells)
                    {
                        var item = (cell.Item as CrewMonthHistoryResponseViewModel);

                        if (item != null && item.IsRowEnable == true)
                        {
                            // The single-item list gives these entries the same list shape on
                            // _undoList as the multi-cell entries.
                            List<CrewHoursUndoRedoViewModel> _undoItem = new List<CrewHoursUndoRedoViewModel>()
                                                                        {
                                                                          new CrewHoursUndoRedoViewModel()
                                                                             {
                                                                                TransactionDate = item.TransactionDate,
                                                                                HourStat = new CrewHourStateViewModel()
                                                                                {
                                                                                    HourColumnName = cell.Column.Header.ToString(),
                                                                                    HourStat = GetHourStatByCoulmnName(item,cell.Column.Header.ToString())
                                                                                }

                                                                             }
                                                                         };


                            _undoList.Push(_undoItem);
                        }

                        // Called with true for every cell, even when the item is null or its row
                        // is disabled and no undo entry was pushed.
                        UpdateSelectedCellTemplate(cell, item, true);
                    }
                }
            }
            // Runs even when selectedCells is null or the loop was skipped, so the flag set by a
            // multi-cell pass is consumed by the next call here. IsMouseUp then stays true until
            // SelectItemsChanged runs.
            _isMultipleCellSelected = false;
            IsMouseUp = true;
        }

        /// <summary>
        /// Returns the HourStat of the HourNN property named by a two-digit header from "00" to
        /// "23". A null row or any other name, such as "7" instead of "07", or null, returns
        /// RestPlanRest. Example: "07" reads cellItems.Hour07.HourStat.
        /// </summary>
        private WorkAndRestHourState GetHourStatByCoulmnName(CrewMonthHistoryResponseViewModel cellItems, string columnName)
        {
            // RestPlanRest is the fallback result when no hour property is read.
            WorkAndRestHourState cellState = WorkAndRestHourState.RestPlanRest;
            if (cellItems != null)
            {
                switch (columnName)
                {
                    case "00":
                        cellState = cellItems.Hour00.HourStat;
                        break;
                    case "01":
                        cellState = cellItems.Hour01.HourStat;
                        break;
                    case "02":
                        cellState = cellItems.Hour02.HourStat;
                        break;
                    case "03":
                        cellState = cellItems.Hour03.HourStat;
                        break;
                    case "04":
                        cellState = cellItems.Hour04.HourStat;
                        break;
                    case "05":
                        cellState = cellItems.Hour05.HourStat;
                        break;
                    case "06":
                        cellState = cellItems.Hour06.HourStat;
                        break;
                    case "07":
                        cellState = cellItems.Hour07.HourStat;
                        break;
                    case "08":
                        cellState = cellItems.Hour08.HourStat;
                        break;
                    case "09":
                        cellState = cellItems.Hour09.HourStat;
                        break;
                    case "10":
                        cellState = cellItems.Hour10.HourStat;
                        break;
                    case "11":
                        cellState = cellItems.Hour11.HourStat;
                        break;
                    case "12":
                        cellState = cellItems.Hour12.HourStat;
                        break;
                    case "13":
                        cellState = cellItems.Hour13.HourStat;
                        break;
                    case "14":
                        cellState = cellItems.Hour14.HourStat;
                        break;
                    case "15":
                        cellState = cellItems.Hour15.HourStat;
                        break;
                    case "16":
                        cellState = cellItems.Hour16.HourStat;
                        break;
                    case "17":
                        cellState = cellItems.Hour17.HourStat;
                        break;
                    case "18":
                        cellState = cellItems.Hour18.HourStat;
                        break;
                    case "19":
                        cellState = cellItems.Hour19.HourStat;
                        break;
                    case "20":
                        cellState = cellItems.Hour20.HourStat;
                        break;
                    case "21":
                        cellState = cellItems.Hour21.HourStat;
                        break;
                    case "22":
                        cellState = cellItems.Hour22.HourStat;
                        break;
                    case "23":
                        cellState = cellItems.Hour23.HourStat;
                        break;
                }
            }
            return cellState;
        }


        #endregion
    }
}
