/*
 * Builds the figures of a noon report from a list of engine log book parameter records.
 * SetupNoonReportData does this for running time, total revolutions, engine miles and observed
 * miles. For each, it wraps the current-day reading (or, lacking one, the previous-day reading) in
 * an editable ParameterValue and keeps the previous-day reading as a plain number. It also loads
 * the logged speed and the average RPM. Each ParameterValue is built with OnParameterValueChanged
 * as its callback, which recomputes the noon-to-noon differences and propeller slip through
 * SetCalculatedFields and then calls the parent's action. Cleanup releases the wrapped values and
 * the parent action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Helpers;
using static EvraTo.Framework.EngineLogBook.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Data
{
    /// <summary>
    /// View model that holds one editable cumulative counter and one previous-day number per
    /// quantity. The NoonToNoon properties are outputs that SetCalculatedFields overwrites on each
    /// recalculation, apart from NoonToNoonLoggedSpeed and NoonToNoonAverageRPM, which are only
    /// loaded.
    /// </summary>
    public class NoonReportDataViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Backing fields for the derived daily values. After the first calculation the four
        /// differences and the slip always hold a number, because SetCalculatedFields substitutes
        /// zero for anything missing.
        /// </summary>
        private Decimal? _noonToNoonRunningTime;
        private Decimal? _noonToNoonTotalRevolutions;
        private Decimal? _noonToNoonEngineMiles;
        private Decimal? _noonToNoonObservedMiles;
        /// <summary>
        /// The logged speed is held as an editable ParameterValue, but it takes no part in any
        /// calculation in this class.
        /// </summary>
        private ParameterValue _noonToNoonLoggedSpeed;
        private Decimal? _noonToNoonAverageRPM;
        private Decimal? _noonToNoonPropellerSlip;
        /// <summary>
        /// Each cumulative counter pairs a ParameterValue, whose CurrentValue is text, with a
        /// Previous decimal taken from the prior day's reading; the daily figure is the absolute
        /// difference between the two.
        /// </summary>
        private ParameterValue _totalRunningTime;
        /// <summary>
        /// Zero when the log holds no previous-day record, but null when such a record exists
        /// without a value; the calculation treats both cases as zero.
        /// </summary>
        private Decimal? _totalRunningTimePrevious;
        private ParameterValue _totalTotalRevolutions;
        private Decimal? _totalTotalRevolutionsPrevious;
        private ParameterValue _totalEngineMiles;
        private Decimal? _totalEngineMilesPrevious;
        private ParameterValue _totalObservedMiles;
        private Decimal? _totalObservedMilesPrevious;
        /// <summary>
        /// True when the log contains any current-day average RPM record. This includes a record
        /// whose ParameterId is set, which therefore does not feed NoonToNoonAverageRPM.
        /// </summary>
        private Boolean _isAverageRPMApplicable;
        /// <summary>
        /// Parent action run after every recalculation. It is captured by the first
        /// SetupNoonReportData call that supplies one and is released by Cleanup.
        /// </summary>
        private Action _parentRaiseCommandChanges;

        #endregion

        #region Properties

        /// <summary>
        /// Every property stores its value through the base class Set, passing the property
        /// expression and its backing field; none of the setters holds logic of its own.
        /// </summary>
        public Decimal? NoonToNoonRunningTime
        {
            get { return _noonToNoonRunningTime; }
            set { Set(() => NoonToNoonRunningTime, ref _noonToNoonRunningTime, value); }
        }
        public Decimal? NoonToNoonTotalRevolutions
        {
            get { return _noonToNoonTotalRevolutions; }
            set { Set(() => NoonToNoonTotalRevolutions, ref _noonToNoonTotalRevolutions, value); }
        }
        public Decimal? NoonToNoonEngineMiles
        {
            get { return _noonToNoonEngineMiles; }
            set { Set(() => NoonToNoonEngineMiles, ref _noonToNoonEngineMiles, value); }
        }
        public Decimal? NoonToNoonObservedMiles
        {
            get { return _noonToNoonObservedMiles; }
            set { Set(() => NoonToNoonObservedMiles, ref _noonToNoonObservedMiles, value); }
        }
        public ParameterValue NoonToNoonLoggedSpeed
        {
            get { return _noonToNoonLoggedSpeed; }
            set { Set(() => NoonToNoonLoggedSpeed, ref _noonToNoonLoggedSpeed, value); }
        }
        public Decimal? NoonToNoonAverageRPM
        {
            get { return _noonToNoonAverageRPM; }
            set { Set(() => NoonToNoonAverageRPM, ref _noonToNoonAverageRPM, value); }
        }
        public Decimal? NoonToNoonPropellerSlip
        {
            get { return _noonToNoonPropellerSlip; }
            set { Set(() => NoonToNoonPropellerSlip, ref _noonToNoonPropellerSlip, value); }
        }

        /// <summary>
        /// Replaced with a new object on each SetupNoonReportData call rather than edited in place.
        /// It is null only when neither a current nor a previous running time record exists.
        /// </summary>
        public ParameterValue TotalRunningTime
        {
            get { return _totalRunningTime; }
            set { Set(() => TotalRunningTime, ref _totalRunningTime, value); }
        }
        /// <summary>
        /// The Previous properties are filled only by SetupNoonReportData. Setting one from outside
        /// does not rerun the calculation, because only the ParameterValue callbacks and
        /// SetupNoonReportData call OnParameterValueChanged.
        /// </summary>
        public Decimal? TotalRunningTimePrevious
        {
            get { return _totalRunningTimePrevious; }
            set { Set(() => TotalRunningTimePrevious, ref _totalRunningTimePrevious, value); }
        }
        public ParameterValue TotalTotalRevolutions
        {
            get { return _totalTotalRevolutions; }
            set { Set(() => TotalTotalRevolutions, ref _totalTotalRevolutions, value); }
        }
        public Decimal? TotalTotalRevolutionsPrevious
        {
            get { return _totalTotalRevolutionsPrevious; }
            set { Set(() => TotalTotalRevolutionsPrevious, ref _totalTotalRevolutionsPrevious, value); }
        }
        public ParameterValue TotalEngineMiles
        {
            get { return _totalEngineMiles; }
            set { Set(() => TotalEngineMiles, ref _totalEngineMiles, value); }
        }
        public Decimal? TotalEngineMilesPrevious
        {
            get { return _totalEngineMilesPrevious; }
            set { Set(() => TotalEngineMilesPrevious, ref _totalEngineMilesPrevious, value); }
        }
        public ParameterValue TotalObservedMiles
        {
            get { return _totalObservedMiles; }
            set { Set(() => TotalObservedMiles, ref _totalObservedMiles, value); }
        }
        public Decimal? TotalObservedMilesPrevious
        {
            get { return _totalObservedMilesPrevious; }
            set { Set(() => TotalObservedMilesPrevious, ref _totalObservedMilesPrevious, value); }
        }
        public Boolean IsAverageRPMApplicable
        {
            get { return _isAverageRPMApplicable; }
            set { Set(() => IsAverageRPMApplicable, ref _isAverageRPMApplicable, value); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The context goes to the base class. The ParameterValue objects built later are handed
        /// this view model's NavigationContext.
        /// </summary>
        public NoonReportDataViewModel(INavigationContext context)
            : base(context) { }

        /// <summary>
        /// Builds the view model on the context returned by NavigationContext.DesignContext().
        /// </summary>
        public NoonReportDataViewModel()
            : this(NavigationContext.DesignContext()) { }

        #endregion

        #region Methods

        /// <summary>
        /// Loads all report fields from the given records and then runs one recalculation. A null
        /// list loads nothing and skips the recalculation, so earlier values stay as they were.
        /// Records are matched by EngineLogBookParameterId and IsPreviousDayReading, and when
        /// several match, the first one in list order wins.
        /// </summary>
        public void SetupNoonReportData(List<EngineLogBookParameter> parameters, Action parentRaiseCommandChanges)
        {
            // Keeps the action from the first call that passes one; later calls cannot replace it
            // until Cleanup clears the field.
            if (_parentRaiseCommandChanges == null)
            {
                _parentRaiseCommandChanges = parentRaiseCommandChanges;
            }

            if (parameters != null)
            {
                // Current-day reading of total running time. A record with IsPreviousDayReading
                // set is the prior day's total and is looked up separately below.
                EngineLogBookParameter totalRunningTimeParam = parameters.Where(x => x.IsPreviousDayReading == false && x.EngineLogBookParameterId == EnumsHelper.GetKeyValue(EngineLogBookParameters.TotalRunningTimeL))
                                                                         .FirstOrDefault();

                // Previous-day total running time. If both this record and today's are missing,
                // TotalRunningTime below ends up null.
                EngineLogBookParameter totalRunningTimeParamPrevious = parameters.Where(x => x.IsPreviousDayReading == true && x.EngineLogBookParameterId == EnumsHelper.GetKeyValue(EngineLogBookParameters.TotalRunningTimeL))
                                                                        .FirstOrDefault();

                // Kept as a plain number rather than a ParameterValue, so the previous total
                // cannot be edited here and serves only as the base of the subtraction.
                TotalRunningTimePrevious = totalRunningTimeParamPrevious == null
                                                                    ? 0
                                                                    : totalRunningTimeParamPrevious.ParameterValue;

                // When today's record is missing, falls back to the previous-day record, so the
                // editable value starts equal to the previous total and the daily difference
                // starts at zero. For example, a previous value of 1226.5 with no current record
                // gives CurrentValue "1226.5" and NoonToNoonRunningTime 0. In the fallback case
                // the object also carries the previous record's ids, limits and read-only flag.
                // The "0.##" format keeps at most two decimals, so 1226.567 becomes "1226.57".
                TotalRunningTime = totalRunningTimeParam == null
                                   ? totalRunningTimeParamPrevious == null
                                       ? null
                                       : new ParameterValue(NavigationContext, OnParameterValueChanged)
                                       {
                                           LogBookDetailId = totalRunningTimeParamPrevious.EngineLogBookDetailId,
                                           LogBookId = totalRunningTimeParamPrevious.EngineLogBookId,
                                           CurrentValue = totalRunningTimeParamPrevious.ParameterValue.HasValue
                                                                ? totalRunningTimeParamPrevious.ParameterValue.Value.ToString("0.##")
                                                                : null,
                                           VesselParameterId = totalRunningTimeParamPrevious.ParameterId,
                                           EngineLogBookParameterId = totalRunningTimeParamPrevious.EngineLogBookParameterId,
                                           IsReadOnly = totalRunningTimeParamPrevious.IsAutoCalculated,
                                           IsLoaded = true,
                                           MinimumValue = totalRunningTimeParamPrevious.MinimumValue,
                                           MaximumValue = totalRunningTimeParamPrevious.MaximumValue
                                       }
                                   : new ParameterValue(NavigationContext, OnParameterValueChanged)
                                   {
                                       LogBookDetailId = totalRunningTimeParam.EngineLogBookDetailId,
                                       LogBookId = totalRunningTimeParam.EngineLogBookId,
                                       CurrentValue = totalRunningTimeParam.ParameterValue.HasValue
                                                                ? totalRunningTimeParam.ParameterValue.Value.ToString("0.##")
                                                                : null,
                                       VesselParameterId = totalRunningTimeParam.ParameterId,
                                       EngineLogBookParameterId = totalRunningTimeParam.EngineLogBookParameterId,
                                       IsReadOnly = totalRunningTimeParam.IsAutoCalculated,
                                       IsLoaded = true,
                                       MinimumValue = totalRunningTimeParam.MinimumValue,
                                       MaximumValue = totalRunningTimeParam.MaximumValue
                                   };

                // Same current and previous lookup as for running time, applied to total
                // revolutions.
                EngineLogBookParameter totalTotalRevolutionsParam = parameters.Where(x => x.IsPreviousDayReading == false && x.EngineLogBookParameterId == EnumsHelper.GetKeyValue(EngineLogBookParameters.TotalTotalRevolutions))
                                                                              .FirstOrDefault();

                EngineLogBookParameter totalTotalRevolutionsParamPrevious = parameters.Where(x => x.IsPreviousDayReading == true && x.EngineLogBookParameterId == EnumsHelper.GetKeyValue(EngineLogBookParameters.TotalTotalRevolutions))
                                                                                      .FirstOrDefault();

                TotalTotalRevolutionsPrevious = totalTotalRevolutionsParamPrevious == null
                                                                                ? 0
                                                                                : totalTotalRevolutionsParamPrevious.ParameterValue;

                // Same fallback rule as for running time: with no current record the previous
                // reading is shown and the daily revolutions start at zero. With no record at all
                // the property stays null, and the calculation treats it as zero.
                TotalTotalRevolutions = totalTotalRevolutionsParam == null
                                        ? totalTotalRevolutionsParamPrevious == null
                                            ? null
                                            : new ParameterValue(NavigationContext, OnParameterValueChanged)
                                            {
                                                LogBookDetailId = totalTotalRevolutionsParamPrevious.EngineLogBookDetailId,
                                                LogBookId = totalTotalRevolutionsParamPrevious.EngineLogBookId,
                                                CurrentValue = totalTotalRevolutionsParamPrevious.ParameterValue.HasValue
                                                                     ? totalTotalRevolutionsParamPrevious.ParameterValue.Value.ToString("0.##")
                                                                     : null,
                                                VesselParameterId = totalTotalRevolutionsParamPrevious.ParameterId,
                                                EngineLogBookParameterId = totalTotalRevolutionsParamPrevious.EngineLogBookParameterId,
                                                IsReadOnly = totalTotalRevolutionsParamPrevious.IsAutoCalculated,
                                                IsLoaded = true,
                                                MinimumValue = totalTotalRevolutionsParamPrevious.MinimumValue,
                                                MaximumValue = totalTotalRevolutionsParamPrevious.MaximumValue
                                            }
                                        : new ParameterValue(NavigationContext, OnParameterValueChanged)
                                        {
                                            LogBookDetailId = totalTotalRevolutionsParam.EngineLogBookDetailId,
                                            LogBookId = totalTotalRevolutionsParam.EngineLogBookId,
                                            CurrentValue = totalTotalRevolutionsParam.ParameterValue.HasValue
                                                                 ? totalTotalRevolutionsParam.ParameterValue.Value.ToString("0.##")
                                                                 : null,
                                            VesselParameterId = totalTotalRevolutionsParam.ParameterId,
                                            EngineLogBookParameterId = totalTotalRevolutionsParam.EngineLogBookParameterId,
                                            IsReadOnly = totalTotalRevolutionsParam.IsAutoCalculated,
                                            IsLoaded = true,
                                            MinimumValue = totalTotalRevolutionsParam.MinimumValue,
                                            MaximumValue = totalTotalRevolutionsParam.MaximumValue
                                        };

                // Engine miles follow the same pattern; their daily difference is both the
                // starting amount and the divisor of the propeller slip.
                EngineLogBookParameter totalEngineMilesParam = parameters.Where(x => x.IsPreviousDayReading == false && x.EngineLogBookParameterId == EnumsHelper.GetKeyValue(EngineLogBookParameters.TotalEngineMiles))
                                                                         .FirstOrDefault();

                EngineLogBookParameter totalEngineMilesParamPrevious = parameters.Where(x => x.IsPreviousDayReading == true && x.EngineLogBookParameterId == EnumsHelper.GetKeyValue(EngineLogBookParameters.TotalEngineMiles))
                                                                                 .FirstOrDefault();

                TotalEngineMilesPrevious = totalEngineMilesParamPrevious == null
                                                                        ? 0
                                                                        : totalEngineMilesParamPrevious.ParameterValue;

                TotalEngineMiles = totalEngineMilesParam == null
                                   ? totalEngineMilesParamPrevious == null
                                       ? null
                                       : new ParameterValue(NavigationContext, OnParameterValueChanged)
                                       {
                                           LogBookDetailId = totalEngineMilesParamPrevious.EngineLogBookDetailId,
                                           LogBookId = totalEngineMilesParamPrevious.EngineLogBookId,
                                           CurrentValue = totalEngineMilesParamPrevious.ParameterValue.HasValue
                                                                ? totalEngineMilesParamPrevious.ParameterValue.Value.ToString("0.##")
                                                                : null,
                                           VesselParameterId = totalEngineMilesParamPrevious.ParameterId,
                                           EngineLogBookParameterId = totalEngineMilesParamPrevious.EngineLogBookParameterId,
                                           IsReadOnly = totalEngineMilesParamPrevious.IsAutoCalculated,
                                           IsLoaded = true,
                                           MinimumValue = totalEngineMilesParamPrevious.MinimumValue,
                                           MaximumValue = totalEngineMilesParamPrevious.MaximumValue
                                       }
                                   : new ParameterValue(NavigationContext, OnParameterValueChanged)
                                   {
                                       LogBookDetailId = totalEngineMilesParam.EngineLogBookDetailId,
                                       LogBookId = totalEngineMilesParam.EngineLogBookId,
                                       CurrentValue = totalEngineMilesParam.ParameterValue.HasValue
                                                                ? totalEngineMilesParam.ParameterValue.Value.ToString("0.##")
                                                                : null,
                                       VesselParameterId = totalEngineMilesParam.ParameterId,
                                       EngineLogBookParameterId = totalEngineMilesParam.EngineLogBookParameterId,
                                       IsReadOnly = totalEngineMilesParam.IsAutoCalculated,
                                       IsLoaded = true,
                                       MinimumValue = totalEngineMilesParam.MinimumValue,
                                       MaximumValue = totalEngineMilesParam.MaximumValue
                                   };

                // Observed miles follow the same pattern; their daily difference is subtracted
                // from the engine miles in the slip.
                EngineLogBookParameter totalObservedMilesParam = parameters.Where(x => x.IsPreviousDayReading == false && x.EngineLogBookParameterId == EnumsHelper.GetKeyValue(EngineLogBookParameters.TotalObservedMiles))
                                                                          .FirstOrDefault();

                EngineLogBookParameter totalObservedMilesParamPrevious = parameters.Where(x => x.IsPreviousDayReading == true && x.EngineLogBookParameterId == EnumsHelper.GetKeyValue(EngineLogBookParameters.TotalObservedMiles))
                                                                                  .FirstOrDefault();

                TotalObservedMilesPrevious = totalObservedMilesParamPrevious == null
                                                                        ? 0
                                                                        : totalObservedMilesParamPrevious.ParameterValue;

                TotalObservedMiles = totalObservedMilesParam == null
                                     ? totalObservedMilesParamPrevious == null
                                         ? null
                                         : new ParameterValue(NavigationContext, OnParameterValueChanged)
                                         {
                                             LogBookDetailId = totalObservedMilesParamPrevious.EngineLogBookDetailId,
                                             LogBookId = totalObservedMilesParamPrevious.EngineLogBookId,
                                             CurrentValue = totalObservedMilesParamPrevious.ParameterValue.HasValue
                                                                  ? totalObservedMilesParamPrevious.ParameterValue.Value.ToString("0.##")
                                                                  : null,
                                             VesselParameterId = totalObservedMilesParamPrevious.ParameterId,
                                             EngineLogBookParameterId = totalObservedMilesParamPrevious.EngineLogBookParameterId,
                                             IsReadOnly = totalObservedMilesParamPrevious.IsAutoCalculated,
                                             IsLoaded = true,
                                             MinimumValue = totalObservedMilesParamPrevious.MinimumValue,
                                             MaximumValue = totalObservedMilesParamPrevious.MaximumValue
                                         }
                                     : new ParameterValue(NavigationContext, OnParameterValueChanged)
                                     {
                                         LogBookDetailId = totalObservedMilesParam.EngineLogBookDetailId,
                                         LogBookId = totalObservedMilesParam.EngineLogBookId,
                                         CurrentValue = totalObservedMilesParam.ParameterValue.HasValue
                                                                  ? totalObservedMilesParam.ParameterValue.Value.ToString("0.##")
                                                                  : null,
                                         VesselParameterId = totalObservedMilesParam.ParameterId,
                                         EngineLogBookParameterId = totalObservedMilesParam.EngineLogBookParameterId,
                                         IsReadOnly = totalObservedMilesParam.IsAutoCalculated,
                                         IsLoaded = true,
                                         MinimumValue = totalObservedMilesParam.MinimumValue,
                                         MaximumValue = totalObservedMilesParam.MaximumValue
                                     };

                // Logged speed comes only from the current-day MainEngine1LoadedSpeed2 record.
                // There is no previous-day fallback, so a missing record leaves it null.
                EngineLogBookParameter noonToNoonLoggedSpeedParam = parameters.Where(x => x.IsPreviousDayReading == false && x.EngineLogBookParameterId == EnumsHelper.GetKeyValue(EngineLogBookParameters.MainEngine1LoadedSpeed2))
                                                                              .FirstOrDefault();

                // Built with the same callback as the counters, so an edit to it can still trigger
                // the recalculation and the parent action, even though the speed itself is not
                // used in the result.
                NoonToNoonLoggedSpeed = noonToNoonLoggedSpeedParam == null
                                        ? null
                                        : new ParameterValue(NavigationContext, OnParameterValueChanged)
                                        {
                                            LogBookDetailId = noonToNoonLoggedSpeedParam.EngineLogBookDetailId,
                                            LogBookId = noonToNoonLoggedSpeedParam.EngineLogBookId,
                                            CurrentValue = noonToNoonLoggedSpeedParam.ParameterValue.HasValue
                                                                 ? noonToNoonLoggedSpeedParam.ParameterValue.Value.ToString("0.##")
                                                                 : null,
                                            VesselParameterId = noonToNoonLoggedSpeedParam.ParameterId,
                                            EngineLogBookParameterId = noonToNoonLoggedSpeedParam.EngineLogBookParameterId,
                                            IsReadOnly = noonToNoonLoggedSpeedParam.IsAutoCalculated,
                                            IsLoaded = true,
                                            MinimumValue = noonToNoonLoggedSpeedParam.MinimumValue,
                                            MaximumValue = noonToNoonLoggedSpeedParam.MaximumValue
                                        };

                // Checks only for presence, across all current-day average RPM records whatever
                // their ParameterId, so this flag can be true while NoonToNoonAverageRPM below
                // stays null.
                IsAverageRPMApplicable = parameters.Where(x => x.IsPreviousDayReading == false && x.EngineLogBookParameterId.Equals(EnumsHelper.GetKeyValue(EngineLogBookParameters.MainEngine1AverageRPM3))).FirstOrDefault() != null;

                // Only a record with a null, empty or whitespace ParameterId supplies the average
                // RPM value.
                EngineLogBookParameter noonToNoonAverageRPmParam = parameters.Where(x => x.IsPreviousDayReading == false && x.EngineLogBookParameterId == EnumsHelper.GetKeyValue(EngineLogBookParameters.MainEngine1AverageRPM3) && string.IsNullOrWhiteSpace(x.ParameterId)).FirstOrDefault();
                // Stored as a plain decimal rather than a ParameterValue, so it is neither
                // editable here nor connected to the recalculation.
                NoonToNoonAverageRPM = noonToNoonAverageRPmParam?.ParameterValue;

                // Computes the daily figures from the values just loaded and then notifies the
                // parent, so the report is consistent before any edit is made.
                OnParameterValueChanged();
            }
        }

        /// <summary>
        /// Derives the daily figures from the cumulative counters. Text that does not parse as a
        /// decimal, a null ParameterValue and a null previous value all count as zero. Taking the
        /// absolute value makes the result positive either way: for example, current 1250.5 with
        /// previous 1226.5 gives 24, and a current value entered below the previous one gives the
        /// same positive gap.
        /// </summary>
        private void SetCalculatedFields()
        {
            decimal totalRunningTime;
            decimal totalTotalRevolutions;
            decimal totalEngineMiles;
            decimal totalObservedMiles;

            // decimal.TryParse reads with the current culture, as does the ToString("0.##") that
            // filled CurrentValue, so loaded values parse back to the same number.
            NoonToNoonRunningTime = Math.Abs((decimal.TryParse(TotalRunningTime?.CurrentValue, out totalRunningTime) ? totalRunningTime : decimal.Zero) - (TotalRunningTimePrevious.HasValue ? TotalRunningTimePrevious.Value : decimal.Zero));
            NoonToNoonTotalRevolutions = Math.Abs((decimal.TryParse(TotalTotalRevolutions?.CurrentValue, out totalTotalRevolutions) ? totalTotalRevolutions : decimal.Zero) - (TotalTotalRevolutionsPrevious.HasValue ? TotalTotalRevolutionsPrevious.Value : decimal.Zero));
            NoonToNoonEngineMiles = Math.Abs((decimal.TryParse(TotalEngineMiles?.CurrentValue, out totalEngineMiles) ? totalEngineMiles : decimal.Zero) - (TotalEngineMilesPrevious.HasValue ? TotalEngineMilesPrevious.Value : decimal.Zero));
            NoonToNoonObservedMiles = Math.Abs((decimal.TryParse(TotalObservedMiles?.CurrentValue, out totalObservedMiles) ? totalObservedMiles : decimal.Zero) - (TotalObservedMilesPrevious.HasValue ? TotalObservedMilesPrevious.Value : decimal.Zero));
            // Slip is engine miles minus observed miles, divided by engine miles, and is a
            // fraction rather than a percentage: engine 300 and observed 285 give 15 / 300 = 0.05.
            // When engine miles are zero the divisor becomes one, so the division cannot throw;
            // for example, engine 0 and observed 0 give 0.
            NoonToNoonPropellerSlip = ((NoonToNoonEngineMiles.HasValue ? NoonToNoonEngineMiles.Value : decimal.Zero) - (NoonToNoonObservedMiles.HasValue ? NoonToNoonObservedMiles.Value : decimal.Zero)) / (NoonToNoonEngineMiles.HasValue ? NoonToNoonEngineMiles.Value != decimal.Zero ? NoonToNoonEngineMiles.Value : decimal.One : decimal.One);
        }

        /// <summary>
        /// Callback shared by every ParameterValue built in SetupNoonReportData, and also called
        /// once at the end of that method. The parent is notified only after the derived figures
        /// have been updated.
        /// </summary>
        private void OnParameterValueChanged()
        {
            SetCalculatedFields();
            // Does nothing before an action has been stored, or after Cleanup has cleared it.
            _parentRaiseCommandChanges?.Invoke();
        }

        /// <summary>
        /// Releases each ParameterValue and clears its backing field directly, bypassing Set, so no
        /// property change goes through the setters. The plain decimal fields and the derived
        /// values keep their contents.
        /// </summary>
        public override void Cleanup()
        {
            if (_noonToNoonLoggedSpeed != null)
            {
                _noonToNoonLoggedSpeed.Cleanup();
                _noonToNoonLoggedSpeed = null;
            }
            if (_totalRunningTime != null)
            {
                _totalRunningTime.Cleanup();
                _totalRunningTime = null;
            }
            if (_totalTotalRevolutions != null)
            {
                _totalTotalRevolutions.Cleanup();
                _totalTotalRevolutions = null;
            }
            if (_totalEngineMiles != null)
            {
                _totalEngineMiles.Cleanup();
                _totalEngineMiles = null;
            }
            if (_totalObservedMiles != null)
            {
                _totalObservedMiles.Cleanup();
                _totalObservedMiles = null;
            }
            // Clearing the action lets a later SetupNoonReportData call store a new one, and means
            // any callback arriving afterwards only recalculates without reaching the parent.
            _parentRaiseCommandChanges = null;
            // Base cleanup runs last, after the child values have been released.
            base.Cleanup();
        }

        #endregion
    }
}
