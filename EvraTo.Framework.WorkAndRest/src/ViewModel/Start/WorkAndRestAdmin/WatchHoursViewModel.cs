/*
 * Drives a 24-column grid of default watch hours for each rank in one department of a vessel: it
 * loads the grid, lets the user edit it with the mouse and saves it back through
 * VesselServiceCoreAPI. RefreshAsync takes the vessel id, GetDepartments loads and picks a
 * department, and setting SelectedDepartment runs GetWorkSchedule. GetWorkSchedule wraps each
 * RankDefaultHours row in a RankDefaultHoursViewModel and turns its 48 HourCount values, two per
 * hour, into 24 HourStat values. Grid mouse events arrive through three commands whose handlers
 * share the _IsHourColumnSelected and _isMultipleCellSelected flags. UpdateCellTemplate then
 * advances a cell's state through a cycle chosen by IsThirtyMinutes, IsMixedHours and IsOverTime.
 * Rows report edits through a callback that re-evaluates SaveCommand, and Save asks for
 * confirmation, sends only dirty rows and then calls CloseAfterSave.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.WorkAndRest;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using GridViewCellInfo = Telerik.Windows.Controls.GridViewCellInfo;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    /// <summary>
    /// Each grid row is a RankDefaultHoursViewModel whose Hour00 to Hour23 objects hold one
    /// WorkAndRestHourState each. This class reads and writes those states, and relies on each
    /// row's IsDirty and on NavigationContext.IsDirty to decide whether saving is possible and
    /// whether to warn before a department change.
    /// </summary>
    public class WatchHoursViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Set only by RefreshAsync. While it is null or blank, both loaders skip their service
        /// calls and leave their data null.
        /// </summary>
        private string _vesselId = null;
        /// <summary>
        /// Set by CellMouseUp after it has applied one state to a multi-cell selection, so the next
        /// DatatTemplateCellMouseUp does not advance those cells a second time. That method and
        /// SelectItemsChanged clear it again.
        /// </summary>
        private bool _isMultipleCellSelected = false;
        /// <summary>
        /// Arms CellMouseUp: a release over more than one cell applies the shared state only while
        /// this is true. SelectItemsChanged sets it, DatatTemplateCellMouseUp sets it when it skips
        /// cycling, and CellMouseUp clears it once it has acted.
        /// </summary>
        private bool _IsHourColumnSelected = false;
        /// <summary>
        /// Seed state for multi-cell updates. CellMouseUp resets it to Rest0000 before each batch,
        /// so every cell in the batch receives UpdateCellTemplate(Rest0000) rather than a step from
        /// its own state.
        /// </summary>
        private WorkAndRestHourState _firstCellHourStat;

        /// <summary>
        /// Backs IsMouseUp. The release handlers set it to true and SelectItemsChanged sets it to
        /// false, and each change is raised through Set.
        /// </summary>
        private bool _isMouseUp;
        private List<Lookup> _departments;
        private Lookup _selectedDepartment;
        private SpecialisedObservableCollection<RankDefaultHoursViewModel> _workAndRestDetailsList;
        private bool _isThirtyMinutes;
        private bool _isOverTime;
        private bool _isMixedHours;
        #endregion

        #region Properties
        /// <summary>
        /// Constant true, so nothing bound to it is ever disabled by this property.
        /// </summary>
        public bool IsCommandEnable => true;

        public bool IsMouseUp
        {
            get { return _isMouseUp; }
            set { Set(() => IsMouseUp, ref _isMouseUp, value); }
        }

        public List<Lookup> Departments
        {
            get { return _departments; }
            set { Set(() => Departments, ref _departments, value); }
        }

        /// <summary>
        /// Changing the department discards the loaded rows, so the setter asks first when the
        /// NavigationContext reports unsaved edits. The confirm branch runs from the dialog
        /// callback, after the setter has returned. If the user declines or the result is null, the
        /// field keeps its old value and no reload starts.
        /// </summary>
        public Lookup SelectedDepartment
        {
            get { return _selectedDepartment; }
            set
            {
                if (NavigationContext != null && NavigationContext.IsDirty)
                {
                    VMService.DialogService.Confirm("Are you sure you want to change department? You will lose any unsaved data.", confirmed =>
                    {
                        if (confirmed.HasValue && confirmed.Value)
                        {
                            // Set returns false when the value is unchanged, so picking the same
                            // department again does not reload. The load is started without being
                            // awaited, and the setter returns before the rows arrive.
                            if (Set(() => SelectedDepartment, ref _selectedDepartment, value))
                                _ = GetWorkSchedule();
                        }
                    });
                }
                else
                {
                    if (Set(() => SelectedDepartment, ref _selectedDepartment, value))
                        _ = GetWorkSchedule();
                }
            }
        }

        /// <summary>
        /// Created empty by Initialise and refilled in place by GetWorkSchedule. Only LoadDummyData
        /// assigns a different collection, and Cleanup sets it to null.
        /// </summary>
        public SpecialisedObservableCollection<RankDefaultHoursViewModel> WorkAndRestDetailsList
        {
            get { return _workAndRestDetailsList; }
            set { Set(() => WorkAndRestDetailsList, ref _workAndRestDetailsList, value); }
        }

        /// <summary>
        /// IsThirtyMinutes, IsMixedHours and IsOverTime only affect UpdateCellTemplate, and they
        /// are read at the moment a cell is released. IsThirtyMinutes takes precedence when both it
        /// and IsMixedHours are set.
        /// </summary>
        public bool IsThirtyMinutes
        {
            get { return _isThirtyMinutes; }
            set { Set(() => IsThirtyMinutes, ref _isThirtyMinutes, value); }
        }
        public bool IsOverTime
        {
            get { return _isOverTime; }
            set { Set(() => IsOverTime, ref _isOverTime, value); }
        }
        public bool IsMixedHours
        {
            get { return _isMixedHours; }
            set { Set(() => IsMixedHours, ref _isMixedHours, value); }
        }

        private RelayCommand _selectedItemChangedCommand;
        /// <summary>
        /// Each command is created on first access and then cached. Cleanup nulls the backing
        /// fields, so a later read builds a fresh command.
        /// </summary>
        public RelayCommand SelectedItemChangedCommand => _selectedItemChangedCommand = _selectedItemChangedCommand ?? new RelayCommand(SelectItemsChanged);

        private RelayCommand<IEnumerable<GridViewCellInfo>> _dataTemplateMouseUpCommand;
        /// <summary>
        /// Carries the selected cells for a release on a cell's data template;
        /// DatatTemplateCellMouseUp handles it.
        /// </summary>
        public RelayCommand<IEnumerable<GridViewCellInfo>> DataTemplateMouseUpCommand => _dataTemplateMouseUpCommand = _dataTemplateMouseUpCommand ?? new RelayCommand<IEnumerable<GridViewCellInfo>>(DatatTemplateCellMouseUp);

        private RelayCommand<IEnumerable<GridViewCellInfo>> _mouseUpCommand;
        /// <summary>
        /// Carries the selected cells for a grid-level release. CellMouseUp acts only on selections
        /// of more than one cell.
        /// </summary>
        public RelayCommand<IEnumerable<GridViewCellInfo>> MouseUpCommand => _mouseUpCommand = _mouseUpCommand ?? new RelayCommand<IEnumerable<GridViewCellInfo>>(CellMouseUp);

        private RelayCommand _saveCommand;
        /// <summary>
        /// Enabled only through CanSave. RaiseCommandChanges has to run after any row change for
        /// the button state to follow it.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand = _saveCommand ?? new RelayCommand(Save, CanSave);


        #endregion

        #region Constructor

        /// <summary>
        /// Passes the same text as title and header. Outside design mode nothing is loaded here;
        /// data arrives through Initialise and RefreshAsync.
        /// </summary>
        public WatchHoursViewModel() : base("Watch Hours", "Watch Hours", new ResourceIcon("WorkAndRestCrew"))
        {
            if (IsInDesignMode)
            {

                Departments = new List<Lookup> { new Lookup() { Description = "Deck", LongDescription = "Deck" } };
                // Goes through the SelectedDepartment setter, which starts GetWorkSchedule. That
                // call fetches nothing because _vesselId is still null, and with no await on that
                // path it finishes before LoadDummyData runs.
                SelectedDepartment = Departments.FirstOrDefault();
                LoadDummyData();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reloads the rows for _vesselId and SelectedDepartment. The existing rows are passed to
        /// Cleanup even when nothing new is fetched, so a blank vessel id, a missing department or
        /// a cancelled request brings no new rows. Each new row gets OnIsWorkAndRestRecordUpdated
        /// as its change callback.
        /// </summary>
        private async Task GetWorkSchedule()
        {
            List<RankDefaultHours> data = null;

            // Replaces the base class's current token before the request. GetDepartments and
            // SaveWorkSchedule use the same pair, so all three share one current-token slot.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            if (!string.IsNullOrWhiteSpace(_vesselId) && SelectedDepartment != null)
            {
                AddIsBusy();
                // A cancelled request is swallowed and leaves data null. AddIsBusy and
                // RemoveIsBusy are paired through finally, so the busy count is restored on every
                // exit from the try.
                try
                {

                    data = await VMService.DataService.VesselServiceCoreAPI.GetRankDefaultHourDetail(new GetRankDefaultHourDetailRequest { VesselId = _vesselId, DepartmentId = SelectedDepartment.Identifier }, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
            }

            WorkAndRestDetailsList?.Cleanup();

            // The list check matters after Cleanup, which sets the collection to null; fetched
            // rows are then dropped.
            if (data != null && data.Any() && WorkAndRestDetailsList != null)
            {
                WorkAndRestDetailsList.AddRange(data.Select(x => new RankDefaultHoursViewModel(x, NavigationContext, OnIsWorkAndRestRecordUpdated)));
                // Must follow AddRange, because it walks the whole list and overwrites every row's
                // 24 HourStat and HourColumnName values.
                SetCrewScheduleRecords();
            }

            // Runs on every path, so SaveCommand is re-evaluated after a successful, empty or
            // cancelled reload.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Derives each hour column's state from the row's HourCount pair: hour h reads
        /// HourCount(2h+1) and HourCount(2h+2). For example, Hour05 comes from HourCount11 and
        /// HourCount12. ToList() makes the loop run over a snapshot of the collection.
        /// </summary>
        private void SetCrewScheduleRecords()
        {

            WorkAndRestDetailsList.ToList().ForEach((x) =>
            {
                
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
                 
                // These names match the header strings that UpdateSelectedCellTemplate switches
                // on, "00" to "23".
                x.Hour00.HourColumnName = "00";
                x.Hour01.HourColumnName = "01";
                x.Hour02.HourColumnName = "02";
                x.Hour03.HourColumnName = "03";
                x.Hour04.HourColumnName = "04";
                x.Hour05.HourColumnName = "05";
                x.Hour06.HourColumnName = "06";
                x.Hour07.HourColumnName = "07";
                x.Hour08.HourColumnName = "08";
                x.Hour09.HourColumnName = "09";
                x.Hour10.HourColumnName = "10";
                x.Hour11.HourColumnName = "11";
                x.Hour12.HourColumnName = "12";
                x.Hour13.HourColumnName = "13";
                x.Hour14.HourColumnName = "14";
                x.Hour15.HourColumnName = "15";
                x.Hour16.HourColumnName = "16";
                x.Hour17.HourColumnName = "17";
                x.Hour18.HourColumnName = "18";
                x.Hour19.HourColumnName = "19";
                x.Hour20.HourColumnName = "20";
                x.Hour21.HourColumnName = "21";
                x.Hour22.HourColumnName = "22";
                x.Hour23.HourColumnName = "23";
            });
        }

        /// <summary>
        /// Maps a pair of counts, each expected to be 0, 1 or 2, to one of nine states. The first
        /// value picks the Rest, Work or Rest…Overtime family, and the second picks the 0000, 0030
        /// or 0060 variant. For example, (1, 2) gives Work0060 and (2, 0) gives Rest0000Overtime.
        /// </summary>
        private WorkAndRestHourState GetHourState(int firstHalf,int seconHalf)
        {
            // Any pair outside 0..2, such as (3, 0) or (-1, 1), fails every test and keeps this
            // Rest0000 default.
            WorkAndRestHourState hourState = WorkAndRestHourState.Rest0000;
            if(firstHalf == 0 && seconHalf == 0)
            {
                hourState = WorkAndRestHourState.Rest0000;
            }
            if (firstHalf == 0 && seconHalf == 1)
            {
                hourState = WorkAndRestHourState.Rest0030;
            }
            if (firstHalf == 0 && seconHalf == 2)
            {
                hourState = WorkAndRestHourState.Rest0060;
            }
            if (firstHalf == 1 && seconHalf == 0)
            {
                hourState = WorkAndRestHourState.Work0000;
            }
            if (firstHalf == 1 && seconHalf == 1)
            {
                hourState = WorkAndRestHourState.Work0030;
            }
            if (firstHalf == 1 && seconHalf == 2)
            {
                hourState = WorkAndRestHourState.Work0060;
            }
            if (firstHalf == 2 && seconHalf == 0)
            {
                hourState = WorkAndRestHourState.Rest0000Overtime;
            }
            if (firstHalf == 2 && seconHalf == 1)
            {
                hourState = WorkAndRestHourState.Rest0030Overtime;
            }
            if (firstHalf == 2 && seconHalf == 2)
            {
                hourState = WorkAndRestHourState.Rest0060Overtime;
            }
            return hourState;
        }

        /// <summary>
        /// True only when the list exists and at least one row reports IsDirty, so an empty or
        /// unloaded list cannot be saved.
        /// </summary>
        private bool CanSave()
        {
            return WorkAndRestDetailsList != null && WorkAndRestDetailsList.Any(x => x.IsDirty);
        }

        /// <summary>
        /// Only asks for confirmation; the save itself runs from the dialog's Closed callback. A No
        /// or a null result does nothing.
        /// </summary>
        private void Save()
        {
            DialogParameters dialogParameter = new DialogParameters()
            {
                Content = $"Do you want do save work schedule?",
                CancelButtonContent = "No",
                Header = "Watch Hours",
                OkButtonContent = "Yes",
                Closed = delegate (bool? value)
                {
                    if (value == true)
                    {
                        // SaveWorkSchedule reads the list without its own null check, so this
                        // guard stops it from running once Cleanup has set the list to null.
                        if (WorkAndRestDetailsList != null)
                            _ = SaveWorkSchedule();
                    }
                }
            };

            VMService.DialogService.Confirm(dialogParameter);
        }

        /// <summary>
        /// Sends only the Entity of each dirty row, with the refetch flag false. Success is judged
        /// only by a non-null response, so a cancelled request is reported as a failure. Both
        /// outcomes call CloseAfterSave, but only success then runs Cleanup, which drops the rows,
        /// departments and commands.
        /// </summary>
        private async Task SaveWorkSchedule()
        {
            bool refetchParameter = false;
            // Here busy is raised before the token swap, unlike in the loaders. The finally below
            // pairs it with RemoveIsBusy whatever the outcome.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            UpdateResponse<List<RankDefaultHours>> saveRankDefaultHours = null;
            try
            {
                // ToList evaluates the dirty filter before the call, so the request carries the
                // rows that were dirty at this moment.
                saveRankDefaultHours = await VMService.DataService.VesselServiceCoreAPI.
                    SaveRankDefaultHourDetail(WorkAndRestDetailsList.Where(x => x.IsDirty).Select(x => x.Entity).ToList(), refetchParameter, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (saveRankDefaultHours != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Work schedule saved successfully.");
                CloseAfterSave();
                Cleanup();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Work schedule saved failed!.");
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Handles a grid-level release; a single selected cell or an unarmed flag does nothing.
        /// Otherwise each selected cell is set to UpdateCellTemplate(Rest0000) through the false
        /// flag, so the whole selection ends in one state: Work0030 with no mode flag and no
        /// IsOverTime. It then disarms itself and marks the multi-cell update for the next
        /// data-template release.
        /// </summary>
        private void CellMouseUp(IEnumerable<GridViewCellInfo> selectedCells)
        {
            if (selectedCells != null && selectedCells.Count() > 1 && _IsHourColumnSelected)
            {
                _firstCellHourStat = WorkAndRestHourState.Rest0000;

                foreach (GridViewCellInfo item in selectedCells)
                {
                    RankDefaultHoursViewModel cellItems = item.Item as RankDefaultHoursViewModel;
                    UpdateSelectedCellTemplate(item, cellItems, false);
                }

                _IsHourColumnSelected = false;
                _isMultipleCellSelected = true;
                IsMouseUp = true;
            }
        }

        /// <summary>
        /// Handles a release on a cell template. Unless a multi-cell update has just been applied,
        /// each selected cell advances one step from its own current state (flag true). If the
        /// update was just applied, or the cells are null, it only re-arms _IsHourColumnSelected.
        /// Both paths clear _isMultipleCellSelected and set IsMouseUp.
        /// </summary>
        private void DatatTemplateCellMouseUp(IEnumerable<GridViewCellInfo> selectedCells)
        {
            if (selectedCells != null && !_isMultipleCellSelected)
            {
                foreach (GridViewCellInfo item in selectedCells)
                {
                    RankDefaultHoursViewModel cellItems = item.Item as RankDefaultHoursViewModel;
                    UpdateSelectedCellTemplate(item, cellItems, true);
                }
            }
            else
                _IsHourColumnSelected = true;

            _isMultipleCellSelected = false;
            IsMouseUp = true;
        }

        /// <summary>
        /// Routes one cell to its hour object by the column header text. A header other than "00"
        /// to "23" leaves the row untouched. With isMultipleSelect true the new state comes from
        /// the cell's own HourStat, otherwise from _firstCellHourStat. For a matching header,
        /// item.Item must be a RankDefaultHoursViewModel, since the as-cast result is dereferenced
        /// without a check.
        /// </summary>
        private void UpdateSelectedCellTemplate(GridViewCellInfo item, RankDefaultHoursViewModel cellItems, bool isMultipleSelect)
        {
            switch (item.Column.Header.ToString())
            {
                case "00":
                    cellItems.Hour00.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour00.HourStat : _firstCellHourStat);
                    break;
                case "01":
                    cellItems.Hour01.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour01.HourStat : _firstCellHourStat);
                    break;
                case "02":
                    cellItems.Hour02.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour02.HourStat : _firstCellHourStat);
                    break;
                case "03":
                    cellItems.Hour03.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour03.HourStat : _firstCellHourStat);
                    break;
                case "04":
                    cellItems.Hour04.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour04.HourStat : _firstCellHourStat);
                    break;
                case "05":
                    cellItems.Hour05.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour05.HourStat : _firstCellHourStat);
                    break;
                case "06":
                    cellItems.Hour06.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour06.HourStat : _firstCellHourStat);
                    break;
                case "07":
                    cellItems.Hour07.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour07.HourStat : _firstCellHourStat);
                    break;
                case "08":
                    cellItems.Hour08.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour08.HourStat : _firstCellHourStat);
                    break;
                case "09":
                    cellItems.Hour09.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour09.HourStat : _firstCellHourStat);
                    break;
                case "10":
                    cellItems.Hour10.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour10.HourStat : _firstCellHourStat);
                    break;
                case "11":
                    cellItems.Hour11.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour11.HourStat : _firstCellHourStat);
                    break;
                case "12":
                    cellItems.Hour12.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour12.HourStat : _firstCellHourStat);
                    break;
                case "13":
                    cellItems.Hour13.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour13.HourStat : _firstCellHourStat);
                    break;
                case "14":
                    cellItems.Hour14.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour14.HourStat : _firstCellHourStat);
                    break;
                case "15":
                    cellItems.Hour15.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour15.HourStat : _firstCellHourStat);
                    break;
                case "16":
                    cellItems.Hour16.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour16.HourStat : _firstCellHourStat);
                    break;
                case "17":
                    cellItems.Hour17.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour17.HourStat : _firstCellHourStat);
                    break;
                case "18":
                    cellItems.Hour18.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour18.HourStat : _firstCellHourStat);
                    break;
                case "19":
                    cellItems.Hour19.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour19.HourStat : _firstCellHourStat);
                    break;
                case "20":
                    cellItems.Hour20.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour20.HourStat : _firstCellHourStat);
                    break;
                case "21":
                    cellItems.Hour21.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour21.HourStat : _firstCellHourStat);
                    break;
                case "22":
                    cellItems.Hour22.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour22.HourStat : _firstCellHourStat);
                    break;
                case "23":
                    cellItems.Hour23.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour23.HourStat : _firstCellHourStat);
                    break;
            }
        }

        /// <summary>
        /// Returns the next state in a click cycle. IsThirtyMinutes is checked first, then
        /// IsMixedHours, then the default cycle. IsOverTime changes the sequence in the
        /// thirty-minute and default cycles but is not read by the mixed one. A state missing from
        /// the active switch yields the Work0030 initial value.
        /// </summary>
        private WorkAndRestHourState UpdateCellTemplate(WorkAndRestHourState currentCellState)
        {
            WorkAndRestHourState updatedCellState = WorkAndRestHourState.Work0030;
            // Thirty-minute cycle: Rest0000 to Work0000 to Rest0030 and back to Rest0000. With
            // IsOverTime it runs Rest0000 to Rest0000Overtime to Rest0060 and back to Rest0000.
            if (IsThirtyMinutes)
            {
                switch (currentCellState)
                {
                    case WorkAndRestHourState.Rest0000:
                    case WorkAndRestHourState.Work0030:
                    case WorkAndRestHourState.Rest0060Overtime:
                    case WorkAndRestHourState.Crew0000:
                    case WorkAndRestHourState.Crew0030Overtime:
                        updatedCellState = IsOverTime ? WorkAndRestHourState.Rest0000Overtime : WorkAndRestHourState.Work0000;
                        break;
                    case WorkAndRestHourState.Rest0030:
                    case WorkAndRestHourState.Rest0060:
                    case WorkAndRestHourState.Work0060:
                    case WorkAndRestHourState.Rest0030Overtime:
                    case WorkAndRestHourState.Work0000Overtime:
                    case WorkAndRestHourState.Work0030Overtime:
                    case WorkAndRestHourState.Crew0030:
                    case WorkAndRestHourState.Crew0000Overtime:
                        updatedCellState = WorkAndRestHourState.Rest0000;
                        break;
                    case WorkAndRestHourState.Work0000:
                    case WorkAndRestHourState.Rest0000Overtime:
                    case WorkAndRestHourState.Work0060Overtime:
                    case WorkAndRestHourState.Crew0060:
                        updatedCellState = IsOverTime ? WorkAndRestHourState.Rest0060 : WorkAndRestHourState.Rest0030;
                        break;
                }
            }
            else if (IsMixedHours)
            {
                // Mixed cycle: Rest0000 to Work0060 to Rest0030Overtime and back to Rest0000. Most
                // other states go to Work0060.
                switch (currentCellState)
                {
                    case WorkAndRestHourState.Rest0000:
                    case WorkAndRestHourState.Rest0030:
                    case WorkAndRestHourState.Rest0060:
                    case WorkAndRestHourState.Work0000:
                    case WorkAndRestHourState.Work0030:
                    case WorkAndRestHourState.Rest0000Overtime:
                    case WorkAndRestHourState.Rest0060Overtime:
                    case WorkAndRestHourState.Work0000Overtime:
                    case WorkAndRestHourState.Work0030Overtime:
                    case WorkAndRestHourState.Work0060Overtime:
                    case WorkAndRestHourState.Crew0000:
                    case WorkAndRestHourState.Crew0060:
                    case WorkAndRestHourState.Crew0030Overtime:
                        updatedCellState = WorkAndRestHourState.Work0060;
                        break;
                    case WorkAndRestHourState.Rest0030Overtime:
                    case WorkAndRestHourState.Crew0000Overtime:
                        updatedCellState = WorkAndRestHourState.Rest0000;
                        break;
                    case WorkAndRestHourState.Work0060:
                    case WorkAndRestHourState.Crew0030:
                        updatedCellState = WorkAndRestHourState.Rest0030Overtime;
                        break;
                }
            }
            else
            {
                // Default cycle, four clicks long: Rest0000 to Work0030 to Work0000 to Rest0030
                // and back to Rest0000. With IsOverTime it becomes Rest0000 to Rest0060Overtime to
                // Rest0000Overtime to Rest0060 and back to Rest0000.
                switch (currentCellState)
                {
                    case WorkAndRestHourState.Rest0000:
                    case WorkAndRestHourState.Rest0030Overtime:
                    case WorkAndRestHourState.Crew0000Overtime:
                        updatedCellState = IsOverTime ? WorkAndRestHourState.Rest0060Overtime : WorkAndRestHourState.Work0030;
                        break;
                    case WorkAndRestHourState.Rest0030:
                    case WorkAndRestHourState.Rest0060:
                    case WorkAndRestHourState.Work0000Overtime:
                    case WorkAndRestHourState.Work0030Overtime:
                        updatedCellState = WorkAndRestHourState.Rest0000;
                        break;
                    case WorkAndRestHourState.Work0000:
                    case WorkAndRestHourState.Rest0000Overtime:
                    case WorkAndRestHourState.Work0060Overtime:
                    case WorkAndRestHourState.Crew0060:
                        updatedCellState = IsOverTime ? WorkAndRestHourState.Rest0060 : WorkAndRestHourState.Rest0030;
                        break;
                    case WorkAndRestHourState.Work0060:
                    case WorkAndRestHourState.Crew0030:
                        updatedCellState = WorkAndRestHourState.Rest0030Overtime;
                        break;
                    case WorkAndRestHourState.Work0030:
                    case WorkAndRestHourState.Rest0060Overtime:
                    case WorkAndRestHourState.Crew0000:
                    case WorkAndRestHourState.Crew0030Overtime:
                        updatedCellState = IsOverTime ? WorkAndRestHourState.Rest0000Overtime : WorkAndRestHourState.Work0000;
                        break;
                }
            }
            return updatedCellState;
        }

        /// <summary>
        /// Runs when the grid selection changes. It arms the next grid release for a multi-cell
        /// update, clears any leftover multi-cell marker and sets IsMouseUp to false.
        /// </summary>
        private void SelectItemsChanged()
        {
            _IsHourColumnSelected = true;
            _isMultipleCellSelected = false;
            IsMouseUp = false;
        }

        /// <summary>
        /// Design-time sample only. It builds one row with all 24 hours set, and a second row that
        /// sets only RankDescription and IsOnWatch.
        /// </summary>
        private void LoadDummyData()
        {


            RankDefaultHoursViewModel rank1 = new RankDefaultHoursViewModel(NavigationContext.DesignContext())
            {
                RankDescription = "Junior Officer",
                Hour00 = new CrewHourStateViewModel
                {
                    HourColumnName = "00",
                    HourStat = WorkAndRestHourState.Rest0000,
                    IsHourError = false,
                },
                Hour01 = new CrewHourStateViewModel
                {
                    HourColumnName = "01",
                    HourStat = WorkAndRestHourState.Work0030,
                    IsHourError = false,
                },
                Hour02 = new CrewHourStateViewModel
                {
                    HourColumnName = "02",
                    HourStat = WorkAndRestHourState.Work0030,
                    IsHourError = false,
                },
                Hour03 = new CrewHourStateViewModel
                {
                    HourColumnName = "03",
                    HourStat = WorkAndRestHourState.Work0030,
                    IsHourError = false,
                },
                Hour04 = new CrewHourStateViewModel
                {
                    HourColumnName = "04",
                    HourStat = WorkAndRestHourState.Rest0000,
                    IsHourError = false,
                },
                Hour05 = new CrewHourStateViewModel
                {
                    HourColumnName = "05",
                    HourStat = WorkAndRestHourState.Rest0000,
                    IsHourError = false,
                },
                Hour06 = new CrewHourStateViewModel
                {
                    HourColumnName = "06",
                    HourStat = WorkAndRestHourState.Rest0000,
                    IsHourError = false,
                },
                Hour07 = new CrewHourStateViewModel
                {
                    HourColumnName = "07",
                    HourStat = WorkAndRestHourState.Rest0000,
                    IsHourError = false,
                },
                Hour08 = new CrewHourStateViewModel
                {
                    HourColumnName = "08",
                    HourStat = WorkAndRestHourState.Work0030,
                    IsHourError = false,
                },
                Hour09 = new CrewHourStateViewModel
                {
                    HourColumnName = "09",
                    HourStat = WorkAndRestHourState.Work0030,
                    IsHourError = false,
                },
                Hour10 = new CrewHourStateViewModel
                {
                    HourColumnName = "10",
                    HourStat = WorkAndRestHourState.Rest0000,
                    IsHourError = false,
                },
                Hour11 = new CrewHourStateViewModel
                {
                    HourColumnName = "11",
                    HourStat = WorkAndRestHourState.Rest0000,
                    IsHourError = false,
                },
                Hour12 = new CrewHourStateViewModel
                {
                    HourColumnName = "12",
                    HourStat = WorkAndRestHourState.Rest0000,
                    IsHourError = false,
                },
                Hour13 = new CrewHourStateViewModel
                {
                    HourColumnName = "13",
                    HourStat = WorkAndRestHourState.Rest0000,
                    IsHourError = false,
                },
                Hour14 = new CrewHourStateViewModel
                {
                    HourColumnName = "14",
                    HourStat = WorkAndRestHourState.Rest0000,
                    IsHourError = false,
                },
                Hour15 = new CrewHourStateViewModel
                {
                    HourColumnName = "15",
                    HourStat = WorkAndRestHourState.Rest0030,
                    IsHourError = false,
                },
                Hour16 = new CrewHourStateViewModel
                {
                    HourColumnName = "16",
                    HourStat = WorkAndRestHourState.Rest0030,
                    IsHourError = false,
                },
                Hour17 = new CrewHourStateViewModel
                {
                    HourColumnName = "17",
                    HourStat = WorkAndRestHourState.Rest0030,
                    IsHourError = false,
                },
                Hour18 = new CrewHourStateViewModel
                {
                    HourColumnName = "18",
                    HourStat = WorkAndRestHourState.Rest0000,
                    IsHourError = false,
                },
                Hour19 = new CrewHourStateViewModel
                {
                    HourColumnName = "19",
                    HourStat = WorkAndRestHourState.Rest0000,
                    IsHourError = false,
                },
                Hour20 = new CrewHourStateViewModel
                {
                    HourColumnName = "20",
                    HourStat = WorkAndRestHourState.Rest0000,
                    IsHourError = false,
                },
                Hour21 = new CrewHourStateViewModel
                {
                    HourColumnName = "21",
                    HourStat = WorkAndRestHourState.Rest0000,
                    IsHourError = false,
                },
                Hour22 = new CrewHourStateViewModel
                {
                    HourColumnName = "22",
                    HourStat = WorkAndRestHourState.Rest0000,
                    IsHourError = false,
                },
                Hour23 = new CrewHourStateViewModel
                {
                    HourColumnName = "23",
                    HourStat = WorkAndRestHourState.Rest0000,
                    IsHourError = false,
                },

            };
            RankDefaultHoursViewModel rank2 = new RankDefaultHoursViewModel(NavigationContext.DesignContext())
            {
                RankDescription = "Chief engineer",
                IsOnWatch = true
            };

            // Replaces WorkAndRestDetailsList outright instead of adding to it, so any collection
            // built earlier is dropped.
            SpecialisedObservableCollection<RankDefaultHoursViewModel> def = new SpecialisedObservableCollection<RankDefaultHoursViewModel>(NavigationContext.DesignContext());
            def.Add(rank1);
            def.Add(rank2);

            WorkAndRestDetailsList = def;
        }

        /// <summary>
        /// Loads the vessel's onboard departments and selects one, which in turn starts
        /// GetWorkSchedule through the SelectedDepartment setter. An empty, null or cancelled
        /// result leaves Departments and SelectedDepartment as they were.
        /// </summary>
        private async Task GetDepartments()
        {
            List<Lookup> data = null;

            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                AddIsBusy();
                try
                {
                    data = await VMService.DataService.VesselServiceCoreAPI.GetOnboardDepartmentDetail(_vesselId, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
            }

            if (data != null && data.Any())
            {
                // The department list is replaced in Identifier order, so earlier entries are not
                // kept.
                Departments = data.OrderBy(x => x.Identifier).ToList();

                // Prefers the department whose Identifier equals the Deck key from EnumsHelper,
                // and otherwise takes the first entry in Identifier order. If the
                // NavigationContext is dirty, this assignment shows the change-department prompt.
                if (Departments.Any(x => x.Identifier == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.Departments.Deck)))
                    SelectedDepartment = Departments.FirstOrDefault(x => x.Identifier == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.Departments.Deck));
                else
                    SelectedDepartment = Departments.FirstOrDefault();
            }
        }

        /// <summary>
        /// Passed to every row built in GetWorkSchedule. Each row edit lands here, so SaveCommand
        /// re-reads CanSave.
        /// </summary>
        private void OnIsWorkAndRestRecordUpdated()
        {
            RaiseCommandChanges();
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// Creates the empty containers that GetWorkSchedule fills; without the list, its null
        /// check would drop the fetched rows.
        /// </summary>
        protected override void Initialise()
        {
            Departments = new List<Lookup>();
            WorkAndRestDetailsList = new SpecialisedObservableCollection<RankDefaultHoursViewModel>(NavigationContext);
        }

        /// <summary>
        /// A null parameter is ignored. A parameter that is not a string becomes a null _vesselId
        /// through the as-cast, so GetDepartments then fetches nothing.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                _vesselId = parameter as string;
                await GetDepartments();
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Only SaveCommand has a CanExecute; the other commands have none to refresh.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            SaveCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Releases everything this view model holds. Departments is cleared in place before being
        /// dropped, so any other holder of that same list instance also sees it empty. The commands
        /// are nulled and rebuilt lazily if read again.
        /// </summary>
        public override void Cleanup()
        {
            if (_departments != null)
            {
                _departments.Clear();
                _departments = null;
            }
            if (_selectedDepartment != null)
            {
                _selectedDepartment = null;
            }

            if (_workAndRestDetailsList != null)
            {
                _workAndRestDetailsList.Cleanup();
                _workAndRestDetailsList = null;
            }
            _selectedItemChangedCommand = null;
            _dataTemplateMouseUpCommand = null;
            _mouseUpCommand = null;
            _saveCommand = null;

            base.Cleanup();
        }

        #endregion
    }

}
