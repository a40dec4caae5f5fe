/*
 * Holds the editable rows of a crew timesheet tracker grid and builds the per-row pay-scale
 * columns shown beside them. RefreshItems loads in a fixed order: status color codes, then the
 * dynamic pay-scale column templates for the vessel and tracker, then the tracker rows. That order
 * matters because CreateVM copies both the color list and the column templates into every row it
 * creates. A property change on any row recomputes that row's total onboard days and asks the
 * owner to re-evaluate commands through the callback passed to the constructor. The select-all
 * flag and the rows' own selection keep each other in step, and GetItemsToSave returns the
 * entities of selected rows only.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.ZENNOZA;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Contracts.Custom.GrossPayroll;


namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Operations.Timesheet
{
    /// <summary>
    /// Each service call here wraps its await in AddIsBusy and RemoveIsBusy, with the removal in a
    /// finally block. A cancelled call leaves its result null, so that loading step simply adds
    /// nothing.
    /// </summary>
    public class CrewTimesheetTrackerDetailsCollectionViewModel : BaseEditableCollection<CrewTimesheetTrackerDetailsViewModel>
    {
        private DateTime _fromDate;
        /// <summary>
        /// Filled by GetCrewStatusColorCodes and handed to every row; it is not null after a
        /// refresh, since a failed or cancelled fetch gives an empty list.
        /// </summary>
        private List<CrewStatusColorDetail> _colorList;
        /// <summary>
        /// Tracker id used both to fetch the rows and as TimesheetTrackerId in the column request.
        /// </summary>
        private string _ptkId;
        /// <summary>
        /// Callback from the owner for command state; after Cleanup it is null and
        /// RaiseCommandChanges does nothing.
        /// </summary>
        private Action _raiseCommandChanges;
        private SpecialisedObservableCollection<TimesheetGenericColumn> _dataColumns;
        private string _vesselId;
        private SpecialisedObservableCollection<TimesheetGenericColumn> _TimesheetGenericColumn;
        private bool _isColumnLoded;

        private bool _isAllSelected;
        /// <summary>
        /// Property deciding if all items are selected and performing the appropriate operation on selection change
        /// </summary>
        public bool IsAllSelected
        {
            get => _isAllSelected;
            set
            {
                // Set returns true only when the value actually changes, so assigning the same
                // value does not push selection onto every row again.
                if (Set(() => IsAllSelected, ref _isAllSelected, value))
                {
                    OnIsAllSelectedChanged();
                }
            }
        }

        private bool _isPartDaysAllowed;

        public SpecialisedObservableCollection<TimesheetGenericColumn> DatatColumns
        {
            get { return _dataColumns; }
            set { Set(() => DatatColumns,ref _dataColumns, value); }
        }

        public SpecialisedObservableCollection<TimesheetGenericColumn> TimesheetGenericColumns
        {
            get { return _TimesheetGenericColumn; }
            set { Set(() => TimesheetGenericColumns, ref _TimesheetGenericColumn, value); }
        }

        public bool IsColumnLoaded
        {
            get { return _isColumnLoded; }
            set { Set(() => IsColumnLoaded, ref _isColumnLoded, value); }
        }
        /// <summary>
        /// Read only when column templates are built, so columns already built keep the template
        /// chosen then until a refresh rebuilds them.
        /// </summary>
        public bool IsPartDaysAllowed
        {
            get { return _isPartDaysAllowed; }
            set { Set(() => IsPartDaysAllowed, ref _isPartDaysAllowed, value); }
        }


        /// <summary>
        /// Only stores the arguments; nothing is loaded until RefreshItems runs.
        /// </summary>
        public CrewTimesheetTrackerDetailsCollectionViewModel(INavigationContext navigationContext,
            string ptkId, string vesselId, Action raiseCommandChanged, DateTime fromDate)
            : base(navigationContext)
        {
            _fromDate = fromDate;
            _ptkId = ptkId;
            _vesselId = vesselId;
            _raiseCommandChanges = raiseCommandChanged;
        }

        /// <summary>
        /// Get timesheet grid data
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetCrewTimesheetDetailsAsync(CancellationToken token)
        {
            List<CrewTimesheetTrackerDetails> response = null;

            AddIsBusy();

            try
            {
                response = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewTimesheetTrackerDetails(_ptkId, token);
            }
            catch (OperationCanceledException ex)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // A null response covers both a cancelled request and no data; an empty list adds no
            // rows.
            if (response != null && response.Any())
            {
                AddRange(response.Select(x => CreateVM(x)));
            }
        }

        /// <summary>
        /// Create item viewmodel
        /// </summary>
        /// <param name="trackerDetails"></param>
        /// <returns></returns>
        private CrewTimesheetTrackerDetailsViewModel CreateVM(CrewTimesheetTrackerDetails trackerDetails)
        {
            // Each template column becomes a new column owned by this row. Value and PayScaleValue
            // both take the PayscaleValue of the first payscale detail whose PsnId equals the
            // column Identifier, or null when the list is null or has no match. For example,
            // template P1 with a detail P1 valued 3 gives a cell of 3, while template P2 with no
            // such detail gives an empty cell.
            CrewTimesheetTrackerDetailsViewModel vmItem = new CrewTimesheetTrackerDetailsViewModel(trackerDetails, NavigationContext);
            vmItem.FromDate = _fromDate;

            vmItem.Columns = new SpecialisedObservableCollection<TimesheetGenericColumn>(TimesheetGenericColumns.Select(x =>
            {
                // The non-decimal template is used only when the matching detail is a day pay
                // scale and part days are not allowed; every other case gets the decimal template.
                var column = new TimesheetGenericColumn(NavigationContext, vmItem)
                {
                    Identifier = x.Identifier,
                    Header = x.Header,
                    Value = trackerDetails.CrewPayscaleDetail == null ||
                    !trackerDetails.CrewPayscaleDetail.Any(y => y.PsnId == x.Identifier) ? null :
                    trackerDetails.CrewPayscaleDetail
                    .FirstOrDefault(y => y.PsnId == x.Identifier).PayscaleValue,
                    PayScaleValue =
                    trackerDetails.CrewPayscaleDetail == null ||
                    !trackerDetails.CrewPayscaleDetail.Any(y => y.PsnId == x.Identifier) ? null :
                    trackerDetails.CrewPayscaleDetail.FirstOrDefault(y => y.PsnId == x.Identifier).PayscaleValue,
                    IsReadOnlyBinding = x.IsReadOnlyBinding,
                    CellStyle = "CustomGridCell",
                    ContentTemplate = trackerDetails.CrewPayscaleDetail != null
                    && trackerDetails.CrewPayscaleDetail.Any(y => y.PsnId == x.Identifier && y.IsDayPayscale)
                    && !IsPartDaysAllowed
                    ? "DynamicNonDecimalCellTemplate"
                    : "DynamicDecimalCellTemplate",
                    TextAlignment = TextAlignment.Right,
                    HeaderGroupName = ""
                };

                return column;
            }));

            vmItem.ColorList = _colorList;
            // Any property change on the row recomputes its onboard total and refreshes command
            // state; selection changes go through UpdateIsAllSelectedInternally instead.
            vmItem.PropertyChanged += OnPropertyChanged;
            vmItem.IsSelectedChanged += UpdateIsAllSelectedInternally;
            vmItem.IsLoaded = true;

            return vmItem;
        }
        private void UpdateIsAllSelectedInternally(object sender, EventArgs e)
        {
            // Writes the backing field, not the property, so OnIsAllSelectedChanged does not run
            // and push the flag back onto every row; the change notice is then raised by hand.
            // With no rows, All gives true.
            _isAllSelected = this.All(item => item.IsSelected);
            RaisePropertyChanged(() => IsAllSelected);
            RaiseCommandChanges();
        }

        /// <summary>
        /// On Property udpate
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
            UpdateTotalOnboardDays(sender as CrewTimesheetTrackerDetailsViewModel);
        }

        /// <summary>
        /// Update Total Onboard Days
        /// </summary>
        /// <param name="x"></param>
        private void UpdateTotalOnboardDays(CrewTimesheetTrackerDetailsViewModel x)
        {
            // Adds Day1 through Day31, counting null days as 0; for example, Day1 = 1, Day2 = 1
            // and all others null give 2.
            x.TotalOnboardDays = (x.Day1 ?? 0) +
            (x.Day2 ?? 0) +
            (x.Day3 ?? 0) +
            (x.Day4 ?? 0) +
            (x.Day5 ?? 0) +
            (x.Day6 ?? 0) +
            (x.Day7 ?? 0) +
            (x.Day8 ?? 0) +
            (x.Day9 ?? 0) +
            (x.Day10 ?? 0) +
            (x.Day11 ?? 0) +
            (x.Day12 ?? 0) +
            (x.Day13 ?? 0) +
            (x.Day14 ?? 0) +
            (x.Day15 ?? 0) +
            (x.Day16 ?? 0) +
            (x.Day17 ?? 0) +
            (x.Day18 ?? 0) +
            (x.Day19 ?? 0) +
            (x.Day20 ?? 0) +
            (x.Day21 ?? 0) +
            (x.Day22 ?? 0) +
            (x.Day23 ?? 0) +
            (x.Day24 ?? 0) +
            (x.Day25 ?? 0) +
            (x.Day26 ?? 0) +
            (x.Day27 ?? 0) +
            (x.Day28 ?? 0) +
            (x.Day29 ?? 0) +
            (x.Day30 ?? 0) +
            (x.Day31 ?? 0);

        }

        /// <summary>
        /// Get items to save
        /// </summary>
        /// <returns></returns>
        public List<CrewTimesheetTrackerDetails> GetItemsToSave()
        {
            if (this.Any())
            {
                // Trims comments on every row, selected or not, before the entities are collected;
                // a comment of " done " is saved as "done".
                foreach (var item in this)
                {
                    if (!(item.Comments is null))
                    {
                        item.Comments = item.Comments.Trim();
                    }
                }
            }
            // Only selected rows are returned; with none selected the list is empty.
            return this
                .Where(x => x.IsSelected)
                .Select(x => x.Entity)
                .ToList();
        }


        /// <summary>
        /// Refresh timesheet tracker details
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public override async Task RefreshItems(CancellationToken token)
        {
            IsColumnLoaded = false;
            ResetItems();

            // Colors and column templates must exist before the rows are loaded, since CreateVM
            // reads both.
            await GetCrewStatusColorCodes(token);

            await CreateTimesheetGenericColumnsAsync(token);

            await GetCrewTimesheetDetailsAsync(token);
            // Set true only after the rows are built; CreateTimesheetGenericColumnsAsync leaves it
            // false when it finishes.
            IsColumnLoaded = true;
        }

        /// <summary>
        /// Raise command changes
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            _raiseCommandChanges?.Invoke();
        }

        protected override bool ValidateItem(CrewTimesheetTrackerDetailsViewModel item, IDictionary<string, object> oldValues)
        {
            bool areColumnsValid = true;
            if (item?.Columns != null)
            {
                foreach (var column in item.Columns)
                {
                    // Validate comes first in the expression, so every column is validated and can
                    // show its own error even after an earlier column has failed.
                    areColumnsValid = column.Validate() && areColumnsValid;
                }
            }
            // A null item is invalid; the row itself must pass as well as all of its columns.
            return item != null && item.Validate() && areColumnsValid;
        }

        protected override void UpdateItem(CrewTimesheetTrackerDetailsViewModel item)
        {
            if (item != null)
            {
                foreach (var column in item.Columns)
                {
                    // Writes each edited column value back into the entity's payscale detail with
                    // the same PsnId; columns with no matching detail are skipped.
                    var payscaleDetail = item.Entity?.CrewPayscaleDetail?.FirstOrDefault(x => x.PsnId == column.Identifier);
                    if (payscaleDetail != null)
                    {
                        // Convert.ToDecimal turns a null value into 0.
                        payscaleDetail.PayscaleValue = Convert.ToDecimal(column.PayScaleValue);
                    }
                }

                // The row is flagged dirty before the base update runs.
                item.AddIsDirty();

                base.UpdateItem(item);
            }
        }

        /// <summary>
        /// Clean Objects
        /// </summary>
        public override void Cleanup()
        {
            if (DatatColumns != null)
            {
                DatatColumns.Cleanup();
                DatatColumns = null;
            }

            if (TimesheetGenericColumns != null)
            {
                TimesheetGenericColumns.Cleanup();
                TimesheetGenericColumns = null;
            }
            // With the callback dropped, later RaiseCommandChanges calls do nothing.
            _raiseCommandChanges = null;
            _colorList = null;
        }

        /// <summary>
        /// Create gridcolumns
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task CreateTimesheetGenericColumnsAsync(CancellationToken token)
        {
            IsColumnLoaded = false;
            // A fresh empty collection replaces the previous templates before the request.
            // IsColumnLoaded goes false, then true after a one-millisecond yield, then false again
            // at the end of this method.
            TimesheetGenericColumns = new SpecialisedObservableCollection<TimesheetGenericColumn>();
            await Task.Delay(1);
            IsColumnLoaded = true;
            List<CrewTimesheetPayscaleDetail> columns = null;

            AddIsBusy();

            try
            {
                columns = await VMService.DataService.GrossPayrollServiceCoreAPI
                    .GetDynamicTimesheetPayscale(new SearchDynamicTimesheetPayscaleRequest()
                    {
                        VesselId = _vesselId,
                        TimesheetTrackerId = _ptkId
                    }, token);
            }
            catch (OperationCanceledException ex)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // The null check covers Cleanup having cleared TimesheetGenericColumns while the
            // request was being awaited.
            if (columns != null && columns.Any() && TimesheetGenericColumns != null)
            {
                TimesheetGenericColumns
                .AddRange(columns
                 .Select(x => new TimesheetGenericColumn(NavigationContext, null)
                 {
                     Header = x.PayscaleName,
                     Identifier = x.PsnId,
                     ContentEditTemplate = "TimesheetGenricCellEditTemplate",
                     ContentTemplate =
                     x.IsDayPayscale && !IsPartDaysAllowed
                     ? "DynamicNonDecimalCellTemplate"
                     : "DynamicDecimalCellTemplate",
                     IsReadOnlyBinding = "IsAdditionalColumnsEditable",
                     CellStyle = "CustomGridCell",
                     TextAlignment = TextAlignment.Right,
                     HeaderStyle = "CrewTimesheetHeaderActingDaysTextStyle"
                 }));
            }

            IsColumnLoaded = false;
        }

        /// <summary>
        /// Perform action on select all selection change
        /// </summary>
        private void OnIsAllSelectedChanged()
        {
            // Copies the new flag onto each row from a snapshot of the collection, then refreshes
            // command state.
            this.ToList().ForEach(item => item.UpdateIsSelectedInternally(IsAllSelected));

            RaiseCommandChanges();
        }

        /// <summary>
        /// Get Crew Status Color Codes
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetCrewStatusColorCodes(CancellationToken token)
        {
            List<CrewStatusColorDetail> response = null;

            AddIsBusy();

            try
            {
                // Requests only the CrewTimesheetDays color category.
                response = await VMService.DataService.CrewingDataserviceAPI.GetCrewStatusColorCodes(new List<string>() { "CrewTimesheetDays" }, token);
            }
            catch (OperationCanceledException ex)
            { }
            finally { RemoveIsBusy(); }

            // A cancelled or empty reply leaves an empty list, so rows never receive a null color
            // list.
            _colorList = response ?? new List<CrewStatusColorDetail>();
        }
    }
}
