/*
 * Holds one crew member's row in a monthly timesheet tracker. OnInitialised works out the approval
 * flag, the total of the Day1 to Day31 values, and a KPI colour and two-letter code for the crew
 * payroll status. CreateValidations adds a "cannot be blank" rule for each day column that exists
 * in the month of FromDate, so FromDate must be set before it is called. Selection changes reach
 * bindings through RaisePropertyChanged and reach listeners through IsSelectedChanged. Cleanup
 * detaches those listeners and releases the column collection and the colour list.
 */
#region using directives
using System;
using System.Windows;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model;
using System.Collections.Generic;
using EvraTo.Framework.Common.Module.ViewModel.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Custom.Crew;
#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Represents an adapter for CrewTimesheetTrackerDetails
    /// </summary>
    public partial class CrewTimesheetTrackerDetailsViewModel
    {
        #region declarations

        /// <summary>
        /// Raised only through RaiseIsSelectedChanged. UpdateIsSelectedInternally does not raise
        /// it, and Cleanup removes every handler.
        /// </summary>
        public event EventHandler IsSelectedChanged;

        /// <summary>
        /// Sum of the thirty-one day values, set by OnInitialised and not recalculated when a
        /// single day changes.
        /// </summary>
        private decimal _totalOnboardDays = 0;

        private bool _isSelected = false;

        /// <summary>
        /// Backs both IsApproved and the inverse IsAdditionalColumnsEditable.
        /// </summary>
        private bool _isApproved = false;

        #endregion

        private bool _isAdditionalcolumnsEditable = false;

        private SpecialisedObservableCollection<TimesheetGenericColumn> _columns;

        private DateTime _fromDate;

        private bool _isLoaded;

        private List<CrewStatusColorDetail> _colorList;

        private string _zeroColorValue;

        private string _yellowColorValue;

        private string _greenColorValue;

        private KPI _crewPayrollStatusColour;

        private string _crewPayrollStatusShortCode;

        #region Properties

        /// <summary>
        /// Read fresh from _isApproved on every get. An approved timesheet makes the extra columns
        /// read-only.
        /// </summary>
        public bool IsAdditionalColumnsEditable
        {
            get
            {
                return !_isApproved;
            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Needs TimesheetStatusId, the Day values and CrewPayrollStatus to be loaded first,
        /// because every derived property here is computed once from them.
        /// </summary>
        private void OnInitialised()
        {
            // EnumsHelper.GetKeyValue turns the Approved enum member into the key that
            // TimesheetStatusId is compared against.
            IsApproved = this.TimesheetStatusId == EnumsHelper.GetKeyValue(TimesheetTrackerStatus.Approved);
            // GetValueOrDefault counts a null day as 0. For example, Day1 = 1, Day2 = 0.5 and
            // every other day null gives 1.5. All 31 days are added whatever the month's length,
            // so days past the month's end still count if they hold a value.
            TotalOnboardDays = this.Day1.GetValueOrDefault() + this.Day2.GetValueOrDefault() + this.Day3.GetValueOrDefault() + this.Day4.GetValueOrDefault() + this.Day5.GetValueOrDefault()
                                     + this.Day6.GetValueOrDefault() + this.Day7.GetValueOrDefault() + this.Day8.GetValueOrDefault() + this.Day9.GetValueOrDefault() + this.Day10.GetValueOrDefault()
                                     + this.Day11.GetValueOrDefault() + this.Day12.GetValueOrDefault() + this.Day13.GetValueOrDefault() + this.Day14.GetValueOrDefault() + this.Day15.GetValueOrDefault()
                                     + this.Day16.GetValueOrDefault() + this.Day17.GetValueOrDefault() + this.Day18.GetValueOrDefault() + this.Day19.GetValueOrDefault() + this.Day20.GetValueOrDefault()
                                     + this.Day21.GetValueOrDefault() + this.Day22.GetValueOrDefault() + this.Day23.GetValueOrDefault() + this.Day24.GetValueOrDefault() + this.Day25.GetValueOrDefault()
                                     + this.Day26.GetValueOrDefault() + this.Day27.GetValueOrDefault() + this.Day28.GetValueOrDefault() + this.Day29.GetValueOrDefault() + this.Day30.GetValueOrDefault() + this.Day31.GetValueOrDefault();

            // Maps each known payroll status to a KPI colour and a two-letter short code shown
            // beside the crew row.
            switch (this.CrewPayrollStatus)
            {
                case PayrollStatus.OpenPayroll:
                    CrewPayrollStatusColour = KPI.KPIGreen;
                    CrewPayrollStatusShortCode = "OP";
                    break;
                case PayrollStatus.SubmittedPayroll:
                    CrewPayrollStatusColour = KPI.KPIAmber;
                    CrewPayrollStatusShortCode = "SM";
                    break;
                case PayrollStatus.VesselEntry:
                    CrewPayrollStatusColour = KPI.KPINeutral;
                    CrewPayrollStatusShortCode = "VE";
                    break;
                case PayrollStatus.PostPayroll:
                    CrewPayrollStatusColour = KPI.KPIPurple;
                    CrewPayrollStatusShortCode = "PP";
                    break;
                case PayrollStatus.PayrollStarted:
                    CrewPayrollStatusColour = KPI.KPIRed;
                    CrewPayrollStatusShortCode = "PS";
                    break;
                case PayrollStatus.PayrollCompleted:
                    CrewPayrollStatusColour = KPI.KPITeal;
                    CrewPayrollStatusShortCode = "PC";
                    break;
                case PayrollStatus.PayrollGenerated:
                    CrewPayrollStatusColour = KPI.KPIOrange;
                    CrewPayrollStatusShortCode = "PG";
                    break;
                case PayrollStatus.AwaitingApproval:
                    CrewPayrollStatusColour = KPI.KPIYellow;
                    CrewPayrollStatusShortCode = "AA";
                    break;

                // An unlisted status turns red but leaves CrewPayrollStatusShortCode unchanged.
                // That is null if it was never set, or an earlier code if OnInitialised runs
                // again.
                default:
                    CrewPayrollStatusColour = KPI.KPIRed;
                    break;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Each rule returns the blank-value message only while that day is null. Day1 to Day28 are
        /// always covered, and Day29 to Day31 depend on FromDate. Calling this twice adds the rules
        /// again through AddPropertyValidation.
        /// </summary>
        public void CreateValidations()
        {
            AddPropertyValidation(() => Day1, () => Day1 == null ? "Value cannot be blank." : string.Empty);
            AddPropertyValidation(() => Day2, () => Day2 == null ? "Value cannot be blank." : string.Empty);
            AddPropertyValidation(() => Day3, () => Day3 == null ? "Value cannot be blank." : string.Empty);
            AddPropertyValidation(() => Day4, () => Day4 == null ? "Value cannot be blank." : string.Empty);
            AddPropertyValidation(() => Day5, () => Day5 == null ? "Value cannot be blank." : string.Empty);
            AddPropertyValidation(() => Day6, () => Day6 == null ? "Value cannot be blank." : string.Empty);
            AddPropertyValidation(() => Day7, () => Day7 == null ? "Value cannot be blank." : string.Empty);
            AddPropertyValidation(() => Day8, () => Day8 == null ? "Value cannot be blank." : string.Empty);
            AddPropertyValidation(() => Day9, () => Day9 == null ? "Value cannot be blank." : string.Empty);
            AddPropertyValidation(() => Day10, () => Day10 == null ? "Value cannot be blank." : string.Empty);
            AddPropertyValidation(() => Day11, () => Day11 == null ? "Value cannot be blank." : string.Empty);
            AddPropertyValidation(() => Day12, () => Day12 == null ? "Value cannot be blank." : string.Empty);
            AddPropertyValidation(() => Day13, () => Day13 == null ? "Value cannot be blank." : string.Empty);
            AddPropertyValidation(() => Day14, () => Day14 == null ? "Value cannot be blank." : string.Empty);
            AddPropertyValidation(() => Day15, () => Day15 == null ? "Value cannot be blank." : string.Empty);
            AddPropertyValidation(() => Day16, () => Day16 == null ? "Value cannot be blank." : string.Empty);
            AddPropertyValidation(() => Day17, () => Day17 == null ? "Value cannot be blank." : string.Empty);
            AddPropertyValidation(() => Day18, () => Day18 == null ? "Value cannot be blank." : string.Empty);
            AddPropertyValidation(() => Day19, () => Day19 == null ? "Value cannot be blank." : string.Empty);
            AddPropertyValidation(() => Day20, () => Day20 == null ? "Value cannot be blank." : string.Empty);
            AddPropertyValidation(() => Day21, () => Day21 == null ? "Value cannot be blank." : string.Empty);
            AddPropertyValidation(() => Day22, () => Day22 == null ? "Value cannot be blank." : string.Empty);
            AddPropertyValidation(() => Day23, () => Day23 == null ? "Value cannot be blank." : string.Empty);
            AddPropertyValidation(() => Day24, () => Day24 == null ? "Value cannot be blank." : string.Empty);
            AddPropertyValidation(() => Day25, () => Day25 == null ? "Value cannot be blank." : string.Empty);
            AddPropertyValidation(() => Day26, () => Day26 == null ? "Value cannot be blank." : string.Empty);
            AddPropertyValidation(() => Day27, () => Day27 == null ? "Value cannot be blank." : string.Empty);
            AddPropertyValidation(() => Day28, () => Day28 == null ? "Value cannot be blank." : string.Empty);

            // In February, Day30 is never validated, and Day29 is validated only in a leap year.
            if (FromDate.Month == 2)
            {
                // Gregorian leap-year test. For 2024, 2024 % 4 == 0 and 2024 % 100 != 0, so it is
                // a leap year. For 1900, 1900 % 100 == 0 and 1900 % 400 != 0, so it is not. For
                // 2000, 2000 % 400 == 0, so it is.
                if ((FromDate.Year % 4 == 0 && FromDate.Year % 100 != 0) ||
                            (FromDate.Year % 400 == 0))
                {
                    AddPropertyValidation(() => Day29, () => Day29 == null ? "Value cannot be blank." : string.Empty);
                }
            }
            else
            {
                // Every month other than February has at least 30 days, so Day29 and Day30 always
                // exist.
                AddPropertyValidation(() => Day29, () => Day29 == null ? "Value cannot be blank." : string.Empty);
                AddPropertyValidation(() => Day30, () => Day30 == null ? "Value cannot be blank." : string.Empty);
            }

            // Uses the framework's day count instead of a month list. For example, April gives 30,
            // so Day31 is skipped, and March gives 31, so Day31 gets a rule. February never
            // reaches 31.
            if (DateTime.DaysInMonth(FromDate.Year, FromDate.Month) == 31)
            {
                AddPropertyValidation(() => Day31, () => Day31 == null ? "Value cannot be blank." : string.Empty);
            }
        }

        /// <summary>
        /// Writes the backing field and notifies bindings without calling RaiseIsSelectedChanged.
        /// Use it when selection is being changed from code, for example by a select-all, so that
        /// listeners are not called back.
        /// </summary>
        public void UpdateIsSelectedInternally(bool value)
        {
            _isSelected = value;
            RaisePropertyChanged(() => this.IsSelected);
        }

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        private void RaiseIsSelectedChanged()
        {
            if (IsSelectedChanged != null) IsSelectedChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Must run only when the row is being discarded. Afterwards Columns and ColorList are null
        /// and IsSelectedChanged has no handlers.
        /// </summary>
        public override void Cleanup()
        {
            if (IsSelectedChanged != null)
            {
                // GetInvocationList returns a separate array, so removing handlers inside the loop
                // does not disturb the iteration.
                foreach (var subscribedObject in IsSelectedChanged.GetInvocationList())
                {
                    IsSelectedChanged -= (System.EventHandler)subscribedObject;
                }
                IsSelectedChanged = null;
            }
            // The collection cleans up its own items first. The property is then set to null so
            // that bindings see the release.
            if (Columns != null)
            {
                Columns.Cleanup();
                Columns = null;
            }
            ColorList = null;
        }
        #endregion

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the same collection is
        /// assigned again. Cleanup relies on this when it clears the collection.
        /// </summary>
        public SpecialisedObservableCollection<TimesheetGenericColumn> Columns
        {
            get { return _columns; }
            set
            {
                _columns = value;
                RaisePropertyChanged(() => Columns);
            }
        }

        /// <summary>
        /// Has a public setter, so a caller can overwrite the total computed in OnInitialised.
        /// </summary>
        public decimal TotalOnboardDays
        {
            get { return _totalOnboardDays; }
            set
            {
                _totalOnboardDays = value;
                RaisePropertyChanged(() => TotalOnboardDays);
            }
        }

        /// <summary>
        /// Changing this does not raise a notification for IsAdditionalColumnsEditable, although
        /// that property reads the same field.
        /// </summary>
        public bool IsApproved
        {
            get { return _isApproved; }
            set
            {
                _isApproved = value;
                RaisePropertyChanged(() => IsApproved);
            }
        }

        /// <summary>
        /// Decides which of Day29 to Day31 get validation rules in CreateValidations. Setting it
        /// after that call does not change the rules already added.
        /// </summary>
        public DateTime FromDate
        {
            get { return _fromDate; }
            set
            {
                _fromDate = value;
                RaisePropertyChanged(() => FromDate);
            }
        }

        /// <summary>
        /// Cleanup sets this to null, and that assignment raises a change notification.
        /// </summary>
        public List<CrewStatusColorDetail> ColorList
        {
            get { return _colorList; }
            set
            {
                _colorList = value;
                RaisePropertyChanged(() => ColorList);
            }
        }

        /// <summary>
        /// Set only by OnInitialised in this code, from CrewPayrollStatus. Unknown statuses fall
        /// back to KPIRed.
        /// </summary>
        public KPI CrewPayrollStatusColour
        {
            get { return _crewPayrollStatusColour; }
            set
            {
                _crewPayrollStatusColour = value;
                RaisePropertyChanged(() => CrewPayrollStatusColour);
            }
        }

        /// <summary>
        /// Holds one of the two-letter codes assigned in OnInitialised, or whatever it held before
        /// if the status was unlisted.
        /// </summary>
        public string CrewPayrollStatusShortCode
        {
            get { return _crewPayrollStatusShortCode; }
            set
            {
                _crewPayrollStatusShortCode = value;
                RaisePropertyChanged(() => CrewPayrollStatusShortCode);
            }
        }
    }
}
