/*
 * Backs a dialog where a crew member's work-and-rest grid is edited one hour cell at a time and
 * then saved, optionally across a date range. Refresh takes the grid row, the crew details and a
 * completion callback from a dictionary, turns the row's 48 counts (two per hour) into 24 per-hour
 * display states, and subscribes to changes so Save's availability is re-checked. Grid gestures
 * reach the model through three commands: a selection change arms a flag, a multi-cell mouse-up
 * sets every selected cell to one state, and a template mouse-up steps each selected cell through
 * states chosen by the thirty-minute, mixed and overtime flags. Save validates the crew details,
 * may ask for confirmation, sends the first row's counts with the dates to the vessel service,
 * reports the outcome and closes the dialog. Cleanup detaches the handler and releases the crew
 * details, the collection and the commands.
 */
#region NameSpaces
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;

using CommonServiceLocator;
using Unity;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.WorkAndRest;
using System.ComponentModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModel.Data;
#endregion

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestCrew
{
    /// <summary>
    /// Dialog view model; Initialise builds empty placeholders, and Refresh must then run with the
    /// parameter dictionary before the grid commands or Save can do anything useful.
    /// </summary>
    public class CrewScheduleDialogViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Callback taken from the "IsCrewHoursRecordsChanged" parameter; after a successful save
        /// it receives true when the save came through the replicate-confirmation dialog, and false
        /// otherwise.
        /// </summary>
        private Action<bool> _crewHoursRecordsChanged;
        private VesselCrewMemberViewModel _crewDeatils;
        private SpecialisedObservableCollection<CrewMonthHistoryResponseViewModel> _workAndRestDetailsList;
        /// <summary>
        /// When set, UpdateCellTemplate uses the thirty-minute cycle, which takes priority over
        /// mixed hours.
        /// </summary>
        private bool _isThirtyMinutes;
        /// <summary>
        /// Selects the work-colored branch instead of the rest-colored one in the thirty-minute and
        /// default cycles; the mixed-hours cycle ignores it.
        /// </summary>
        private bool _isOverTime;
        /// <summary>
        /// Selects the mixed-hours cycle, but only when the thirty-minute flag is off.
        /// </summary>
        private bool _isMixedHours;
        /// <summary>
        /// Armed by a selection change and by a template mouse-up that skipped its own update;
        /// CellMouseUp applies a multi-cell change only while it is true and clears it afterwards.
        /// </summary>
        private bool _IsHourColumnSelected;
        private bool _isTillSignOffDate;
        /// <summary>
        /// Starting state handed to UpdateCellTemplate for every cell of a multi-cell mouse-up;
        /// CellMouseUp resets it to NoneColored each time, so all those cells get the same result.
        /// </summary>
        private WorkAndRestHourState _firstCellHourStat;
        /// <summary>
        /// Set after CellMouseUp applies a multi-cell change, so the next template mouse-up skips
        /// cycling those cells again; it is cleared on selection change and at the end of every
        /// template mouse-up.
        /// </summary>
        private bool _isMultipleCellSelected;
        /// <summary>
        /// Becomes true only at the end of Refresh, so property changes made while the crew details
        /// are being set up do not trigger CrewDeatils_PropertyChanged's command refresh.
        /// </summary>
        private bool _isInitialLoad;
        /// <summary>
        /// Backing field for IsMouseUp: false after a selection change, true once a mouse-up
        /// handler has run.
        /// </summary>
        private bool _isMouseUp;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewScheduleDialogViewModel"/> class.
        /// </summary>
        public CrewScheduleDialogViewModel()
          : base("Crew Schedule", "Crew Schedule", new ResourceIcon("WorkAndRestCrew"))
        {

        }


        #region poperties
        /// <summary>
        /// Crew member whose schedule is being edited; Refresh replaces the placeholder from
        /// Initialise, and Cleanup sets the field to null.
        /// </summary>
        public VesselCrewMemberViewModel CrewDeatils
        {
            get
            {
                return _crewDeatils;
            }

            set
            {
                Set(() => this.CrewDeatils, ref _crewDeatils, value);
            }
        }
        /// <summary>
        /// Grid rows; Refresh adds one row to it, and Save sends only the first row's counts.
        /// </summary>
        public SpecialisedObservableCollection<CrewMonthHistoryResponseViewModel> WorkAndRestDetailsList
        {
            get
            {
                return _workAndRestDetailsList;
            }

            set
            {
                Set(() => this.WorkAndRestDetailsList, ref _workAndRestDetailsList, value);
            }
        }

        public bool IsThirtyMinutes
        {
            get
            {
                return _isThirtyMinutes;
            }

            set
            {
                Set(() => this.IsThirtyMinutes, ref _isThirtyMinutes, value);
            }
        }
        public bool IsOverTime
        {
            get
            {
                return _isOverTime;
            }

            set
            {
                Set(() => this.IsOverTime, ref _isOverTime, value);
            }
        }
        public bool IsMixedHours
        {
            get
            {
                return _isMixedHours;
            }

            set
            {
                Set(() => this.IsMixedHours, ref _isMixedHours, value);
            }
        }
        public bool IsTillSignOffDate
        {
            get
            {
                return _isTillSignOffDate;
            }

            set
            {
                Set(() => this.IsTillSignOffDate, ref _isTillSignOffDate, value);
                // Checking the box copies the crew member's end date into the selected end date;
                // clearing it leaves the end date empty, and SaveCrewSchedule sends both this
                // value and the flag.
                if (IsTillSignOffDate)
                {
                    CrewDeatils.SelectedToDate = CrewDeatils.EndDate;
                }
                else
                {
                    CrewDeatils.SelectedToDate = null;
                }
            }
        }

        #endregion

        #region Command  

        private RelayCommand _selectedItemChangedCommand;

        /// <summary>
        /// Bound to the grid's selection change; the command is created on first access and
        /// recreated after Cleanup has set the field to null.
        /// </summary>
        public RelayCommand SelectedItemChangedCommand
        {
            get
            {
                return _selectedItemChangedCommand ?? (_selectedItemChangedCommand = new RelayCommand(this.SelectItemsChanged));
            }
        }

        /// <summary>
        /// Template-level mouse-up command; it passes the selected cells to
        /// DataTemplateCellMouseUp, which steps each cell from its own state.
        /// </summary>
        private RelayCommand<IEnumerable<GridViewCellInfo>> _dataTemplateMouseUpCommand;

        /// <summary>
        /// Gets the CellMouseUp.
        /// </summary>
        public RelayCommand<IEnumerable<GridViewCellInfo>> DataTemplateMouseUpCommand
        {
            get
            {
                return _dataTemplateMouseUpCommand ?? (_dataTemplateMouseUpCommand = new RelayCommand<IEnumerable<GridViewCellInfo>>(this.DataTemplateCellMouseUp));
            }
        }

        /// <summary>
        /// Grid-level mouse-up command; it passes the selected cells to CellMouseUp, which sets all
        /// of them to a single state when more than one cell is selected.
        /// </summary>
        private RelayCommand<IEnumerable<GridViewCellInfo>> _mouseUpCommand;

        /// <summary>
        /// Gets the CellMouseUp.
        /// </summary>
        public RelayCommand<IEnumerable<GridViewCellInfo>> MouseUpCommand
        {
            get
            {
                return _mouseUpCommand ?? (_mouseUpCommand = new RelayCommand<IEnumerable<GridViewCellInfo>>(this.CellMouseUp));
            }
        }

        private RelayCommand _saveCommand;

        /// <summary>
        /// Command to save changes
        /// </summary>
        public RelayCommand SaveCommand
        {
            // Save is enabled according to CanSave, which RaiseCommandChanges asks the view to
            // re-evaluate after edits.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds each row's 24 display states from its 48 counts: hour h reads HourCount(2h+1) and
        /// HourCount(2h+2). For example, hour 10 reads HourCount21 and HourCount22.
        /// </summary>
        private void SetCrewScheduleRecords()
        {
            this.WorkAndRestDetailsList.ToList().ForEach(x =>
            {
                // A row with HourCount1 = 1 and HourCount2 = 2 gets HourRestAndHourWorkColored for
                // hour 00.
                x.Hour00.HourStat = GetHourState(x.HourCount1, x.HourCount2);
                x.Hour01.HourStat = GetHourState(x.HourCount3, x.HourCount4);
                x.Hour02.HourStat = GetHourState(x.HourCount5, x.HourCount6);
                x.Hour03.HourStat = GetHourState(x.HourCount7, x.HourCount8);
                x.Hour04.HourStat = GetHourState(x.HourCount9, x.HourCount10);
                x.Hour05.HourStat = GetHourState(x.HourCount11, x.HourCount12);
                x.Hour06.HourStat = GetHourState(x.HourCount13, x.HourCount14);
                x.Hour07.HourStat = GetHourState(x.HourCount15, x.HourCount16);
                x.Hour08.HourStat = GetHourState(x.HourCount17, x.HourCount18);
                x.Hour09.HourStat = GetHourState(x.HourCount19, x.HourCount20);
                x.Hour10.HourStat = GetHourState(x.HourCount21, x.HourCount22);
                x.Hour11.HourStat = GetHourState(x.HourCount23, x.HourCount24);
                x.Hour12.HourStat = GetHourState(x.HourCount25, x.HourCount26);
                x.Hour13.HourStat = GetHourState(x.HourCount27, x.HourCount28);
                x.Hour14.HourStat = GetHourState(x.HourCount29, x.HourCount30);
                x.Hour15.HourStat = GetHourState(x.HourCount31, x.HourCount32);
                x.Hour16.HourStat = GetHourState(x.HourCount33, x.HourCount34);
                x.Hour17.HourStat = GetHourState(x.HourCount35, x.HourCount36);
                x.Hour18.HourStat = GetHourState(x.HourCount37, x.HourCount38);
                x.Hour19.HourStat = GetHourState(x.HourCount39, x.HourCount40);
                x.Hour20.HourStat = GetHourState(x.HourCount41, x.HourCount42);
                x.Hour21.HourStat = GetHourState(x.HourCount43, x.HourCount44);
                x.Hour22.HourStat = GetHourState(x.HourCount45, x.HourCount46);
                x.Hour23.HourStat = GetHourState(x.HourCount47, x.HourCount48);
                // With no crew details, every row is marked inactive.
                x.IsActive = this.CrewDeatils != null ? this.CrewDeatils.IsActive : false;
                // These names match the column header text that UpdateSelectedCellTemplate
                // switches on, "00" through "23".
                x.Hour00.HourColumnName = ("00");
                x.Hour01.HourColumnName = ("01");
                x.Hour02.HourColumnName = ("02");
                x.Hour03.HourColumnName = ("03");
                x.Hour04.HourColumnName = ("04");
                x.Hour05.HourColumnName = ("05");
                x.Hour06.HourColumnName = ("06");
                x.Hour07.HourColumnName = ("07");
                x.Hour08.HourColumnName = ("08");
                x.Hour09.HourColumnName = ("09");
                x.Hour10.HourColumnName = ("10");
                x.Hour11.HourColumnName = ("11");
                x.Hour12.HourColumnName = ("12");
                x.Hour13.HourColumnName = ("13");
                x.Hour14.HourColumnName = ("14");
                x.Hour15.HourColumnName = ("15");
                x.Hour16.HourColumnName = ("16");
                x.Hour17.HourColumnName = ("17");
                x.Hour18.HourColumnName = ("18");
                x.Hour19.HourColumnName = ("19");
                x.Hour20.HourColumnName = ("20");
                x.Hour21.HourColumnName = ("21");
                x.Hour22.HourColumnName = ("22");
                x.Hour23.HourColumnName = ("23");
                // Called last, so it follows every state and name assignment made above for the
                // row.
                x.SetStartMarkDirty();
            });

        }
        /// <summary>
        /// Get Work And Rest HourState from HourCounts
        /// </summary>
        /// <param name="firstHalf"></param>
        /// <param name="seconHalf"></param>
        /// <returns> Returns HourState </returns>
        private WorkAndRestHourState GetHourState(int firstHalf, int seconHalf)
        {
            // Each pair of counts from 0 to 2 maps to one of nine states; any pair outside that
            // range keeps this NoneColored default, since none of the checks below match.
            WorkAndRestHourState workAndRestHourState = WorkAndRestHourState.NoneColored;
            // The checks do not overlap, so at most one of them assigns a value. For example, (2,
            // 0) gives HalfHourWorkAndHourHalf and (1, 0) gives HalfHourHalfColored.
            if (firstHalf == 0 && seconHalf == 0)
            {
                workAndRestHourState = WorkAndRestHourState.NoneColored;
            }
            if (firstHalf == 0 && seconHalf == 1)
            {
                workAndRestHourState = WorkAndRestHourState.HalfHourRestColored;
            }
            if (firstHalf == 0 && seconHalf == 2)
            {
                workAndRestHourState = WorkAndRestHourState.HalfHourWorkColored;
            }
            if (firstHalf == 1 && seconHalf == 0)
            {
                workAndRestHourState = WorkAndRestHourState.HalfHourHalfColored;
            }
            if (firstHalf == 1 && seconHalf == 1)
            {
                workAndRestHourState = WorkAndRestHourState.HourRestColored;
            }
            if (firstHalf == 1 && seconHalf == 2)
            {
                workAndRestHourState = WorkAndRestHourState.HourRestAndHourWorkColored;
            }
            if (firstHalf == 2 && seconHalf == 0)
            {
                workAndRestHourState = WorkAndRestHourState.HalfHourWorkAndHourHalf;
            }
            if (firstHalf == 2 && seconHalf == 1)
            {
                workAndRestHourState = WorkAndRestHourState.HalfHourWorkAndHourRest;
            }
            if (firstHalf == 2 && seconHalf == 2)
            {
                workAndRestHourState = WorkAndRestHourState.HourWorkColored;
            }
            return workAndRestHourState;
        }
        /// <summary>
        /// Start of a new selection: arms the multi-cell path and clears the flag that would make
        /// the template mouse-up skip its update.
        /// </summary>
        private void SelectItemsChanged()
        {

            _IsHourColumnSelected = true;
            _isMultipleCellSelected = false;
            IsMouseUp = false;
        }
        /// <summary>
        /// Applies one common state to a drag selection of several cells; a single cell, or a
        /// selection that was not preceded by a selection change, is left to
        /// DataTemplateCellMouseUp.
        /// </summary>
        private void CellMouseUp(IEnumerable<GridViewCellInfo> selectedCells)
        {
            // Count() enumerates the selection; a lone cell fails the "> 1" test and does nothing
            // here.
            if (selectedCells != null && selectedCells.Count() > 1 && _IsHourColumnSelected)
            {
                // Resetting the base state means every selected cell receives
                // UpdateCellTemplate(NoneColored). In the default mode without overtime that is
                // HourRestColored; with overtime it is HourWorkColored.
                _firstCellHourStat = WorkAndRestHourState.NoneColored;
                foreach (var item in selectedCells)
                {
                    var cellItems = item.Item as CrewMonthHistoryResponseViewModel;
                    // Passing false makes UpdateSelectedCellTemplate use _firstCellHourStat
                    // instead of the cell's own state.
                    UpdateSelectedCellTemplate(item, cellItems, false);
                }
                // Disarms the multi-cell path and flags the change as applied, so the template
                // mouse-up that follows in the same gesture leaves these cells alone.
                _IsHourColumnSelected = false;
                _isMultipleCellSelected = true;
                IsMouseUp = true;
                // UpdateSelectedCellTemplate has already raised the change per cell; this covers a
                // selection made only of month-end rows, which raises nothing there.
                RaiseCommandChanges();
            }
        }
        /// <summary>
        /// Steps each selected cell one position through its mode's cycle, starting from the cell's
        /// own state, unless a multi-cell change has just been applied.
        /// </summary>
        private void DataTemplateCellMouseUp(IEnumerable<GridViewCellInfo> selectedCells)
        {
            // A null selection, or one just handled by CellMouseUp, takes the else branch and
            // re-arms the multi-cell path instead of changing any cell.
            if (selectedCells != null && !_isMultipleCellSelected)
            {
                foreach (var item in selectedCells)
                {
                    var cellItems = item.Item as CrewMonthHistoryResponseViewModel;
                    // Passing true makes each cell advance from its own HourStat, so cells in
                    // different states can end up in different states.
                    UpdateSelectedCellTemplate(item, cellItems, true);
                }

            }
            else
            {
                // Re-arms the multi-cell path, so a later drag works even when no selection-change
                // event arrives first.
                _IsHourColumnSelected = true;
            }
            // Both flags are reset whichever branch ran, so the skip applies only to the first
            // template mouse-up after a multi-cell change.
            _isMultipleCellSelected = false;
            IsMouseUp = true;
        }
        /// <summary>
        /// Update Cell Template by reading IsSelectMultiple Cells
        /// </summary>
        /// <param name="item"></param>
        /// <param name="cellItems"></param>
        /// <param name="isMultipleSelect"></param>
        private void UpdateSelectedCellTemplate(GridViewCellInfo item, CrewMonthHistoryResponseViewModel cellItems, bool isMultipleSelect)
        {

            // Rows whose status is MonthEnd cannot be edited this way; for them nothing changes
            // and no command refresh is raised.
            if (cellItems.Status != WorkAndRestStatus.MonthEnd)
            {
                // The column header text picks which hour property is updated; a header other than
                // "00" through "23" updates nothing, but the command refresh below still runs.
                switch (item.Column.Header.ToString())
                {
                    case ("00"):
                        cellItems.Hour00.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour00.HourStat : _firstCellHourStat);
                        break;
                    case ("01"):
                        cellItems.Hour01.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour01.HourStat : _firstCellHourStat);
                        break;
                    case ("02"):
                        cellItems.Hour02.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour02.HourStat : _firstCellHourStat);
                        break;
                    case ("03"):
                        cellItems.Hour03.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour03.HourStat : _firstCellHourStat);
                        break;
                    case ("04"):
                        cellItems.Hour04.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour04.HourStat : _firstCellHourStat);
                        break;
                    case ("05"):
                        cellItems.Hour05.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour05.HourStat : _firstCellHourStat);
                        break;
                    case ("06"):
                        cellItems.Hour06.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour06.HourStat : _firstCellHourStat);
                        break;
                    case ("07"):
                        cellItems.Hour07.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour07.HourStat : _firstCellHourStat);
                        break;
                    case ("08"):
                        cellItems.Hour08.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour08.HourStat : _firstCellHourStat);
                        break;
                    case ("09"):
                        cellItems.Hour09.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour09.HourStat : _firstCellHourStat);
                        break;
                    case ("10"):
                        cellItems.Hour10.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour10.HourStat : _firstCellHourStat);
                        break;
                    case ("11"):
                        cellItems.Hour11.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour11.HourStat : _firstCellHourStat);
                        break;
                    case ("12"):
                        cellItems.Hour12.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour12.HourStat : _firstCellHourStat);
                        break;
                    case ("13"):
                        cellItems.Hour13.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour13.HourStat : _firstCellHourStat);
                        break;
                    case ("14"):
                        cellItems.Hour14.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour14.HourStat : _firstCellHourStat);
                        break;
                    case ("15"):
                        cellItems.Hour15.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour15.HourStat : _firstCellHourStat);
                        break;
                    case ("16"):
                        cellItems.Hour16.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour16.HourStat : _firstCellHourStat);
                        break;
                    case ("17"):
                        cellItems.Hour17.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour17.HourStat : _firstCellHourStat);
                        break;
                    case ("18"):
                        cellItems.Hour18.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour18.HourStat : _firstCellHourStat);
                        break;
                    case ("19"):
                        cellItems.Hour19.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour19.HourStat : _firstCellHourStat);
                        break;
                    case ("20"):
                        cellItems.Hour20.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour20.HourStat : _firstCellHourStat);
                        break;
                    case ("21"):
                        cellItems.Hour21.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour21.HourStat : _firstCellHourStat);
                        break;
                    case ("22"):
                        cellItems.Hour22.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour22.HourStat : _firstCellHourStat);
                        break;
                    case ("23"):
                        cellItems.Hour23.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour23.HourStat : _firstCellHourStat);
                        break;
                }
                // Re-evaluates CanSave after each edited cell.
                RaiseCommandChanges();
            }
        }
        /// <summary>
        /// Update CellTemplate based on the current state For Each Selected items
        /// </summary>
        /// <param name="currentCellState"></param>
        /// <returns>Returns Updated HourState</returns>
        private WorkAndRestHourState UpdateCellTemplate(WorkAndRestHourState currentCellState)
        {
            // Any current state that is not named in the selected switch returns this
            // HourRestColored default.
            var newHourState = WorkAndRestHourState.HourRestColored;
            // The modes are checked in a fixed order: thirty minutes first, then mixed hours, then
            // the default hour cycle.
            if (IsThirtyMinutes)
            {
                // Without overtime this is a three-step cycle: NoneColored, then
                // HalfHourHalfColored, then HalfHourRestColored, then back to NoneColored. With
                // overtime it runs NoneColored, HalfHourWorkAndHourHalf, HalfHourWorkColored,
                // NoneColored.
                switch (currentCellState)
                {
                    case WorkAndRestHourState.NoneColored:
                    case WorkAndRestHourState.HourRestColored:
                    case WorkAndRestHourState.HourWorkColored:
                    case WorkAndRestHourState.HourRestAndHourHalf:
                    case WorkAndRestHourState.HourWork:
                        newHourState = IsOverTime ? WorkAndRestHourState.HalfHourWorkAndHourHalf : WorkAndRestHourState.HalfHourHalfColored;
                        break;
                    case WorkAndRestHourState.HalfHourRestColored:
                    case WorkAndRestHourState.HalfHourWorkColored:
                    case WorkAndRestHourState.HourRestAndHourWorkColored:
                    case WorkAndRestHourState.HalfHourWorkAndHourRest:
                    case WorkAndRestHourState.HourRestAndHalfHourHalf:
                    case WorkAndRestHourState.HourRestAndHourWork:
                    case WorkAndRestHourState.HalfHourHalfAndHourWork:
                    case WorkAndRestHourState.HalfHourHalfAndHourRest:
                        newHourState = WorkAndRestHourState.NoneColored;
                        break;
                    case WorkAndRestHourState.HalfHourHalfColored:
                    case WorkAndRestHourState.HalfHourWorkAndHourHalf:
                    case WorkAndRestHourState.HourHalfAndHourRest:
                    case WorkAndRestHourState.HourHalfAndHourWork:
                        newHourState = IsOverTime ? WorkAndRestHourState.HalfHourWorkColored : WorkAndRestHourState.HalfHourRestColored;
                        break;
                }
                return newHourState;
            }
            else if (IsMixedHours)
            {
                // A three-step cycle that does not look at IsOverTime: NoneColored, then
                // HourRestAndHourWorkColored, then HalfHourWorkAndHourRest, then back to
                // NoneColored.
                switch (currentCellState)
                {
                    case WorkAndRestHourState.NoneColored:
                    case WorkAndRestHourState.HalfHourRestColored:
                    case WorkAndRestHourState.HalfHourWorkColored:
                    case WorkAndRestHourState.HalfHourHalfColored:
                    case WorkAndRestHourState.HourRestColored:
                    case WorkAndRestHourState.HalfHourWorkAndHourHalf:
                    case WorkAndRestHourState.HourWorkColored:
                    case WorkAndRestHourState.HourRestAndHalfHourHalf:
                    case WorkAndRestHourState.HourRestAndHourWork:
                    case WorkAndRestHourState.HourHalfAndHourRest:
                    case WorkAndRestHourState.HourRestAndHourHalf:
                    case WorkAndRestHourState.HourHalfAndHourWork:
                    case WorkAndRestHourState.HourWork:
                        newHourState = WorkAndRestHourState.HourRestAndHourWorkColored;
                        break;
                    case WorkAndRestHourState.HalfHourWorkAndHourRest:
                    case WorkAndRestHourState.HalfHourHalfAndHourRest:
                        newHourState = WorkAndRestHourState.NoneColored;
                        break;
                    case WorkAndRestHourState.HourRestAndHourWorkColored:
                    case WorkAndRestHourState.HalfHourHalfAndHourWork:
                        newHourState = WorkAndRestHourState.HalfHourWorkAndHourRest;
                        break;
                }
                return newHourState;
            }
            else
            {
                // Without overtime this is a four-step cycle: NoneColored, HourRestColored,
                // HalfHourHalfColored, HalfHourRestColored, then back to NoneColored. With
                // overtime it runs NoneColored, HourWorkColored, HalfHourWorkAndHourHalf,
                // HalfHourWorkColored, NoneColored.
                switch (currentCellState)
                {
                    case WorkAndRestHourState.NoneColored:
                    case WorkAndRestHourState.HalfHourWorkAndHourRest:
                    case WorkAndRestHourState.HalfHourHalfAndHourRest:
                        newHourState = IsOverTime ? WorkAndRestHourState.HourWorkColored : WorkAndRestHourState.HourRestColored;
                        break;
                    case WorkAndRestHourState.HalfHourRestColored:
                    case WorkAndRestHourState.HalfHourWorkColored:
                    case WorkAndRestHourState.HourRestAndHalfHourHalf:
                    case WorkAndRestHourState.HourRestAndHourWork:
                        newHourState = WorkAndRestHourState.NoneColored;
                        break;
                    case WorkAndRestHourState.HalfHourHalfColored:
                    case WorkAndRestHourState.HalfHourWorkAndHourHalf:
                    case WorkAndRestHourState.HourHalfAndHourRest:
                    case WorkAndRestHourState.HourHalfAndHourWork:
                        newHourState = IsOverTime ? WorkAndRestHourState.HalfHourWorkColored : WorkAndRestHourState.HalfHourRestColored;
                        break;
                    case WorkAndRestHourState.HourRestAndHourWorkColored:
                    case WorkAndRestHourState.HalfHourHalfAndHourWork:
                        // Cells left in a mixed state from the mixed-hours cycle step to
                        // HalfHourWorkAndHourRest, and from there to a full hour on the next
                        // click.
                        newHourState = WorkAndRestHourState.HalfHourWorkAndHourRest;
                        break;
                    case WorkAndRestHourState.HourRestColored:
                    case WorkAndRestHourState.HourWorkColored:
                    case WorkAndRestHourState.HourRestAndHourHalf:
                    case WorkAndRestHourState.HourWork:
                        newHourState = IsOverTime ? WorkAndRestHourState.HalfHourWorkAndHourHalf : WorkAndRestHourState.HalfHourHalfColored;
                        break;
                }
                return newHourState;
            }
        }
        /// <summary>
        /// Enabled when some row is dirty, or when the crew details are dirty and the member is
        /// active; in both cases CheckForRestHours must also return true.
        /// </summary>
        private bool CanSave()
        {
            return (WorkAndRestDetailsList != null && CheckForRestHours() && WorkAndRestDetailsList.Any(x => x.IsDirty)) || (CrewDeatils != null && CrewDeatils.IsDirty && CheckForRestHours() && CrewDeatils.IsActive);
        }
        private void Save()
        {
            // Validate runs only when crew details exist; a failed validation ends Save without
            // contacting the service.
            var isValid = CrewDeatils != null ? this.CrewDeatils.Validate() : false;
            if (isValid)
            {
                // Only the month numbers are compared. For example, with a range from 10 March to
                // 20 May, a row dated in April matches and the confirmation is shown; a row in
                // June saves at once with false.
                if (WorkAndRestDetailsList.Any(x => x.TransactionDate.Month >= this.CrewDeatils.SelectedFromDate.Value.Month
                                                  && x.TransactionDate.Month <= this.CrewDeatils.SelectedToDate.Value.Month))
                {
                    // The save starts from the dialog's Closed callback only when the user picks
                    // Yes; No or a dismissal leaves the dialog open with nothing saved.
                    var dialogParameters = new EvraTo.Framework.Common.Model.DialogParameters
                    {
                        Content = "Are you sure you want to replicate crew hours?",
                        CancelButtonContent = "No",
                        Header = "Replicate Crew Hours",
                        OkButtonContent = "Yes",
                        Closed = (value) =>
                        {
                            if (value == true && WorkAndRestDetailsList != null)
                            {
                                // The task is kept in a local and not awaited, so the callback
                                // returns while the save is still running.
                                var task = SaveCrewSchedule(true);
                            }
                        },
                    };

                    this.VMService.DialogService.Confirm(dialogParameters);
                }
                else
                {
                    // As above, the task is not awaited; Save returns before the service responds.
                    var task = this.SaveCrewSchedule(false);
                }
            }
        }
        /// <summary>
        /// The parameter is passed unchanged to the completion callback after a successful save.
        /// </summary>
        private async Task SaveCrewSchedule(bool IsCrewHoursRecordsChanged)
        {
            // Passed to the service call as is; nothing in this method changes it.
            bool refetchParameter = false;
            UpdateResponse<SaveHoursDetail> saveCrewSchedule = new UpdateResponse<SaveHoursDetail>();
            this.AddIsBusy();
            // Releases any earlier token before creating a new one, so the service call below runs
            // under this save's own token.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            CrewSchedule crewScheduleRecord = new CrewSchedule();
            // A missing start date becomes default(DateTime); the end date is sent as is and may
            // be null when the sign-off option is cleared.
            crewScheduleRecord.FromDate = CrewDeatils.SelectedFromDate.GetValueOrDefault();
            crewScheduleRecord.ToDate = (CrewDeatils.SelectedToDate);
            crewScheduleRecord.IsWatch = CrewDeatils.IsOnWatch;
            crewScheduleRecord.WrkId = CrewDeatils.WrkId;
            crewScheduleRecord.IsTillWatch = IsTillSignOffDate;
            // Each row is mapped to a HourDetail, but FirstOrDefault keeps only the first one, and
            // an empty list leaves HourDetail null.
            crewScheduleRecord.HourDetail = WorkAndRestDetailsList.ToList().Select(x => new HourDetail
            {
                HourCount1 = x.HourCount1,
                HourCount2 = x.HourCount2,
                HourCount3 = x.HourCount3,
                HourCount4 = x.HourCount4,
                HourCount5 = x.HourCount5,
                HourCount6 = x.HourCount6,
                HourCount7 = x.HourCount7,
                HourCount8 = x.HourCount8,
                HourCount9 = x.HourCount9,
                HourCount10 = x.HourCount10,
                HourCount11 = x.HourCount11,
                HourCount12 = x.HourCount12,
                HourCount13 = x.HourCount13,
                HourCount14 = x.HourCount14,
                HourCount15 = x.HourCount15,
                HourCount16 = x.HourCount16,
                HourCount17 = x.HourCount17,
                HourCount18 = x.HourCount18,
                HourCount19 = x.HourCount19,
                HourCount20 = x.HourCount20,
                HourCount21 = x.HourCount21,
                HourCount22 = x.HourCount22,
                HourCount23 = x.HourCount23,
                HourCount24 = x.HourCount24,
                HourCount25 = x.HourCount25,
                HourCount26 = x.HourCount26,
                HourCount27 = x.HourCount27,
                HourCount28 = x.HourCount28,
                HourCount29 = x.HourCount29,
                HourCount30 = x.HourCount30,
                HourCount31 = x.HourCount31,
                HourCount32 = x.HourCount32,
                HourCount33 = x.HourCount33,
                HourCount34 = x.HourCount34,
                HourCount35 = x.HourCount35,
                HourCount36 = x.HourCount36,
                HourCount37 = x.HourCount37,
                HourCount38 = x.HourCount38,
                HourCount39 = x.HourCount39,
                HourCount40 = x.HourCount40,
                HourCount41 = x.HourCount41,
                HourCount42 = x.HourCount42,
                HourCount43 = x.HourCount43,
                HourCount44 = x.HourCount44,
                HourCount45 = x.HourCount45,
                HourCount46 = x.HourCount46,
                HourCount47 = x.HourCount47,
                HourCount48 = x.HourCount48,
            }).FirstOrDefault();
            try
            {
                // Cancellation is swallowed by the catch below; any other exception still passes
                // through the finally and leaves the method.
                saveCrewSchedule = await this.VMService.DataService.VesselServiceCoreAPI.SaveCrewScheduleDetail(crewScheduleRecord, refetchParameter, token);
            }

            catch (OperationCanceledException) { /* Intentionally ignored */ }
            finally
            {
                // Runs on every path through the try, so the busy indicator added above is always
                // removed.
                base.RemoveIsBusy();
            }
            // A null response is treated as a failure; any non-null response counts as success.
            if (saveCrewSchedule != null)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Information, "Crew Schedule Records Saved successfully.");
                this.CloseAfterSave();
                // Cleanup does not clear _crewHoursRecordsChanged, so the callback on the next
                // line can still be invoked afterwards.
                Cleanup();
                // Tells the caller whether the save came through the replicate-confirmation path.
                this._crewHoursRecordsChanged(IsCrewHoursRecordsChanged);
            }
            else
            {
                // On failure the dialog closes without Cleanup and without invoking the callback.
                this.VMService.DialogService.AlertOnUI(MessageType.Error, "Crew Schedule Records Saved failed!.");
                this.CloseAfterSave();
            }
        }

        /// <summary>
        /// Given to each row view model in Refresh, so edits inside a row re-evaluate Save's
        /// enabled state.
        /// </summary>
        private void OnIsWorkAndRestRecordUpdated()
        {
            this.RaiseCommandChanges();
        }
        /// <summary>
        /// Each row overwrites the flag, so the result comes from the last row: it is true when at
        /// least one of that row's 24 hours is not NoneColored. A null or empty list gives false.
        /// </summary>
        private bool CheckForRestHours()
        {
            bool isRestHours = false;
            if (WorkAndRestDetailsList!=null)
            {
                // ToList takes a snapshot of the collection before ForEach runs over it.
                this.WorkAndRestDetailsList.ToList().ForEach(x =>
                {
                    if (x.Hour00.HourStat != WorkAndRestHourState.NoneColored
                    || x.Hour01.HourStat != WorkAndRestHourState.NoneColored
                    || x.Hour02.HourStat != WorkAndRestHourState.NoneColored
                    || x.Hour03.HourStat != WorkAndRestHourState.NoneColored
                    || x.Hour04.HourStat != WorkAndRestHourState.NoneColored
                    || x.Hour05.HourStat != WorkAndRestHourState.NoneColored
                    || x.Hour06.HourStat != WorkAndRestHourState.NoneColored
                    || x.Hour07.HourStat != WorkAndRestHourState.NoneColored
                    || x.Hour08.HourStat != WorkAndRestHourState.NoneColored
                    || x.Hour09.HourStat != WorkAndRestHourState.NoneColored
                    || x.Hour10.HourStat != WorkAndRestHourState.NoneColored
                    || x.Hour11.HourStat != WorkAndRestHourState.NoneColored
                    || x.Hour12.HourStat != WorkAndRestHourState.NoneColored
                    || x.Hour13.HourStat != WorkAndRestHourState.NoneColored
                    || x.Hour14.HourStat != WorkAndRestHourState.NoneColored
                    || x.Hour15.HourStat != WorkAndRestHourState.NoneColored
                    || x.Hour16.HourStat != WorkAndRestHourState.NoneColored
                    || x.Hour17.HourStat != WorkAndRestHourState.NoneColored
                    || x.Hour18.HourStat != WorkAndRestHourState.NoneColored
                    || x.Hour19.HourStat != WorkAndRestHourState.NoneColored
                    || x.Hour20.HourStat != WorkAndRestHourState.NoneColored
                    || x.Hour21.HourStat != WorkAndRestHourState.NoneColored
                    || x.Hour22.HourStat != WorkAndRestHourState.NoneColored
                    || x.Hour23.HourStat != WorkAndRestHourState.NoneColored)
                    {
                        isRestHours = true;
                    }
                    else
                    {
                        isRestHours = false;
                    }
                });
            }
            return isRestHours;
        }
        /// <summary>
        /// Method that each ViewModel should use to intialise themselves
        /// </summary>
        protected override void Initialise()
        {
            // Placeholders created before Refresh runs; Refresh adds the real row to this
            // collection and replaces the crew details.
            WorkAndRestDetailsList = new SpecialisedObservableCollection<CrewMonthHistoryResponseViewModel>();
            CrewDeatils = new VesselCrewMemberViewModel();

        }

        /// <summary>
        /// Method to refresh ViewModel data
        /// </summary>
        /// <param name="parameter"></param>
        protected override void Refresh(object parameter)
        {

            // Any parameter that is not a Dictionary<string, object> leaves the view model with
            // its empty placeholders.
            var viewModelParameters = parameter as Dictionary<string, object>;
            if (viewModelParameters != null)
            {
                // Keys are read with the dictionary indexer, so a missing "WorkAndRestDetails",
                // "CrewDetails" or "IsCrewHoursRecordsChanged" entry throws KeyNotFoundException.
                var workAndRestDetail = (CrewMonthHistoryResponse)(viewModelParameters["WorkAndRestDetails"]);
                // Exactly one row is added; the FirstOrDefault calls in the initializer below read
                // from it.
                this.WorkAndRestDetailsList.Add(new CrewMonthHistoryResponseViewModel(workAndRestDetail, this.NavigationContext, this.OnIsWorkAndRestRecordUpdated));
                // MininumFromdate is set after the new instance is assigned, so it reads that
                // instance's start date. It is clamped to no earlier than the first day of the
                // current month.
                this.CrewDeatils = new VesselCrewMemberViewModel((VesselCrewMember)(viewModelParameters["CrewDetails"]), this.NavigationContext)
                {
                    SelectedFromDate = this.WorkAndRestDetailsList.FirstOrDefault().TransactionDate,
                    SelectedToDate = this.WorkAndRestDetailsList.FirstOrDefault().TransactionDate,
                    IsOnWatch = this.WorkAndRestDetailsList.FirstOrDefault().IsWatch
                };
                // Worked example: if StartDate lies before the first day of the current month, the
                // minimum becomes that first day; a later StartDate is kept. A null StartDate
                // fails the comparison, is kept, and GetValueOrDefault turns it into
                // DateTime.MinValue.
                this.CrewDeatils.MininumFromdate = (this.CrewDeatils.StartDate < new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1) ? new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1) : this.CrewDeatils.StartDate).GetValueOrDefault();
                // Runs after CrewDeatils has been replaced, so each row's IsActive reads the new
                // crew member.
                this.SetCrewScheduleRecords();
                // Subscribed before InitialiseCrewScheduleDetails, but the handler raises nothing
                // until _isInitialLoad is set at the end of this block.
                CrewDeatils.PropertyChanged += CrewDeatils_PropertyChanged;
                this._crewHoursRecordsChanged = (Action<bool>)(viewModelParameters["IsCrewHoursRecordsChanged"]);
                this.CrewDeatils.InitialiseCrewScheduleDetails();
                // Clears the dirty state raised during setup, so Save stays disabled until the
                // user changes something.
                this.CrewDeatils.ClearIsDirty();
                this.RaiseCommandChanges();
                // Set last, so that only property changes made after loading refresh the commands.
                this._isInitialLoad = true;
            }
        }
        #endregion

        private void CrewDeatils_PropertyChanged(object sender, PropertyChangedEventArgs eventArg)
        {
            // Any crew-detail property change after loading re-evaluates Save.
            if (_isInitialLoad)
            {
                this.RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Tells the view whether a mouse-up has completed since the last selection change.
        /// </summary>
        public bool IsMouseUp
        {
            get
            {
                return _isMouseUp;
            }

            set
            {
                Set(() => this.IsMouseUp, ref _isMouseUp, value);
            }
        }
        #region RaiseCommandChanges

        /// <summary>
        /// Raise all commands again to indicate new executable status
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // The getter creates the command on demand, so this check always passes; after Cleanup
            // it also builds a new command.
            if (this.SaveCommand != null)
            {
                this.SaveCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion

        public bool IsCommandEnable
        {
            get
            {
                // Always true; nothing in this view model changes it.
                return true;
            }
        }
        #region Cleanup  


        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // The handler is removed before the crew details are cleaned up and released, so the
            // released instance no longer calls back into this view model.
            if (_crewDeatils != null)
            {
                _crewDeatils.PropertyChanged -= CrewDeatils_PropertyChanged;
                _crewDeatils.Cleanup();
                _crewDeatils = null;
            }
            if (_workAndRestDetailsList != null)
            {
                this._workAndRestDetailsList.Cleanup();
                this._workAndRestDetailsList = null;
            }

            // Setting the backing fields to null drops the command instances; their getters would
            // build new ones if accessed again.
            this._selectedItemChangedCommand = null;
            this._dataTemplateMouseUpCommand = null;
            this._mouseUpCommand = null;
            this._saveCommand = null;
            // Base cleanup runs last, after this view model's own state has been released.
            base.Cleanup();
        }

        #endregion 
    }
}
