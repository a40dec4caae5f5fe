/*
 * Holds the validation rules for an extra ballast tank cleaning record, which extends the base
 * clean-ballast-tank detail view model. CreateValidations registers one rule per property with
 * AddPropertyValidation, and each rule returns an error message or null. Every rule returns null
 * at once when IsAttributeChecked is false, so the form is only validated while that flag is set.
 * The date and time rules check the separate date and time fields against each other, against
 * MaxValidDate from an earlier event, and against the current clock. The port is required for
 * Shore discharge, and the start and end coordinates are required and range-checked for Sea
 * discharge.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class AdditionalBallastCleaningTankViewModel:CleanBallastTankDetailViewModel
    {
        public AdditionalBallastCleaningTankViewModel(CleanBallastTankDetail entity, INavigationContext context)
            : base(entity, context)
        {
        }

        public AdditionalBallastCleaningTankViewModel(INavigationContext context)
            : base(context)
        {
        }

        #region Validation
        /// <summary>
        /// Each rule is bound to the property named in its first lambda and is run again whenever
        /// validation is asked for. Rules for a field read other fields, such as DischargeMethod,
        /// MaxValidDate or the opposite end date or time.
        /// </summary>
        protected override void CreateValidations()
        {
            base.AddPropertyValidation(() => StartOnlyDate, () =>
            {
                if (!IsAttributeChecked)
                    return null;
                if (StartOnlyDate == null)
                    return "Start date cannot be blank.";
                // Compares calendar days only, so a start on the same day as MaxValidDate passes
                // here, and the time rule below decides that case.
                if (MaxValidDate != null && MaxValidDate.Value.Date > StartOnlyDate.Value.Date)
                    return string.Format("Date & Time cannot be less than equal to {0} date {1}", ValidEvent, MaxValidDate.Value.ToLongDateString());

                // The cross-check with the end date is skipped while the end date is still empty,
                // so the dates can be filled in either order.
                if (EndOnlyDate != null && StartOnlyDate.Value.Date > EndOnlyDate.Value.Date)
                    return "From date cannot be greater than end date.";
                return null;
            });

            base.AddPropertyValidation(() => StartOnlyTime, () =>
            {
                if (!IsAttributeChecked)
                    return null;
                if (StartOnlyTime == null)
                    return "Start time cannot be blank";
                if (StartOnlyDate != null)
                {
                    // Applies when MaxValidDate's day is on or after the start day, and the start
                    // time of day is at or before MaxValidDate's time. For example, with
                    // MaxValidDate at 14:00 on the start day, a start of 13:30 or 14:00 is
                    // rejected and 14:30 is accepted. Only times of day are compared.
                    if (MaxValidDate != null && MaxValidDate.Value.Date >= StartOnlyDate.Value.Date && StartOnlyTime.Value.TimeOfDay <= MaxValidDate.Value.TimeOfDay)
                        return string.Format("Date & Time cannot be less than equal to {0} date {1}", ValidEvent, MaxValidDate.Value.ToLongDateString());
                }
                // Future times are only rejected when the start date is today. A start time of
                // 23:00 on an earlier day is not checked against the clock.
                if (StartOnlyDate != null && StartOnlyDate.Value.Date == DateTime.Today.Date && StartOnlyTime.Value.TimeOfDay > DateTime.Now.TimeOfDay)
                    return string.Format("Time cannot be greater than {0}", "current date & time " + DateTime.Now.ToLongDateString());

                // Unlike the checks above, this compares the whole nullable DateTime values of the
                // two time fields rather than their TimeOfDay parts.
                if (EndOnlyTime != null && StartOnlyTime > EndOnlyTime)
                    return "From time cannot be greater than end time.";
                return null;
            });

            base.AddPropertyValidation(() => EndOnlyDate, () =>
            {
                if (!IsAttributeChecked)
                    return null;
                if (EndOnlyDate == null)
                    return "End date cannot be blank.";
                // Compares the full values, so any time part held in the date fields also affects
                // the result.
                if (EndOnlyDate != null && StartOnlyDate != null && EndOnlyDate < StartOnlyDate)
                    return "End date cannot be less than start date.";
                return null;
            });

            base.AddPropertyValidation(() => EndOnlyTime, () =>
            {
                if (!IsAttributeChecked)
                    return null;
                if (EndOnlyTime == null)
                    return "End time cannot be blank";
                // Same rule as for the start time: times later than now are rejected only when the
                // end date is today.
                if (EndOnlyDate != null && (EndOnlyDate.Value.Date == DateTime.Today.Date && EndOnlyTime.Value.TimeOfDay > DateTime.Now.TimeOfDay))
                    return string.Format("Time cannot be greater than {0}", "current date & time " + DateTime.Now.ToLongDateString());

                if (EndOnlyTime != null && StartOnlyTime != null && EndOnlyTime < StartOnlyTime)
                    return "End time cannot be less than or equal to start time.";
                return null;
            });

            #region Additional Properties Validation
            // The port rule is registered on PortId, so the message shows against the port field.
            base.AddPropertyValidation(() => PortId, () =>
            {
                if (!IsAttributeChecked)
                    return null;
                // Only Shore discharge needs a port. For Sea discharge the coordinate rules below
                // apply instead, and the port is not checked.
                if (DischargeMethod == DischargeMethod.Shore)
                {
                    if (string.IsNullOrWhiteSpace(PortId))
                    {
                        return "From port cannot be blank.";
                    }
                }

                return null;
            });

            #region Additional Properties Validation
            base.AddPropertyValidation(() => EndLatitudeDeg, () =>
            {
                // Latitude degrees may be from 0 to 90 inclusive. Longitude rules use 180.
                int degreeLimit = 90;

                if (!IsAttributeChecked)
                    return null;
                // A missing value gets the same range message as a value outside the range.
                if (DischargeMethod == DischargeMethod.Sea && EndLatitudeDeg == null)
                    return "Degree value should be between 0 to 90.";
                if (DischargeMethod == DischargeMethod.Sea && (EndLatitudeDeg < 0 || EndLatitudeDeg > degreeLimit))
                    return "Degree value should be between 0 to 90.";
                if (EndLatitudeDeg.HasValue && DischargeMethod == DischargeMethod.Sea && (EndLatitudeDeg < 0 || EndLatitudeDeg > degreeLimit))
                    return "Degree value should be between 0 to 90.";

                return null;
            });
            // Minutes are rounded to one decimal place before the upper bound is tested. For
            // example, 59.94 rounds to 59.9 and is accepted, while 59.97 rounds to 60.0 and is
            // rejected.
            base.AddPropertyValidation(() => EndLatitudeMin, () =>
            {
                if (!IsAttributeChecked)
                    return null;
                if (DischargeMethod == DischargeMethod.Sea && EndLatitudeMin == null)
                    return "Minutes value should be between 0.0 to 59.9";
                if (DischargeMethod == DischargeMethod.Sea && (EndLatitudeMin < 0 || (Math.Round(EndLatitudeMin.Value, 1) >= 60)))
                    return "Minutes value should be between 0.0 to 59.9";
                if (EndLatitudeMin.HasValue && DischargeMethod == DischargeMethod.Sea && (EndLatitudeMin < 0 || (Math.Round(EndLatitudeMin.Value, 1) >= 60)))
                    return "Minutes value should be between 0.0 to 59.9";
                return null;
            });

            // Direction fields are only checked for being present, and only for Sea discharge.
            base.AddPropertyValidation(() => EndLatDirection, () =>
            {
                if (!IsAttributeChecked)
                    return null;
                if (DischargeMethod == DischargeMethod.Sea && EndLatDirection == null)
                    return "End latitude direction cannot be blank.";
                return null;
            });
            #endregion

            #region Additional Properties Validation
            base.AddPropertyValidation(() => EndLongDirection, () =>
            {
                if (!IsAttributeChecked)
                    return null;
                if (DischargeMethod == DischargeMethod.Sea && EndLongDirection == null)
                    return "End longitude direction cannot be blank.";
                return null;
            });
            base.AddPropertyValidation(() => EndLongitudeDeg, () =>
            {
                // Longitude degrees may be from 0 to 180 inclusive.
                int degreeLimit = 180;
                if (!IsAttributeChecked)
                    return null;
                if (DischargeMethod == DischargeMethod.Sea && EndLongitudeDeg == null)
                    return "Degree value should be between 0 to 180.";
                if (DischargeMethod == DischargeMethod.Sea && (EndLongitudeDeg < 0 || EndLongitudeDeg > degreeLimit))
                    return "Degree value should be between 0 to 180.";
                if (EndLongitudeDeg.HasValue && DischargeMethod == DischargeMethod.Sea && (EndLongitudeDeg < 0 || EndLongitudeDeg > degreeLimit))
                    return "Degree value should be between 0 to 180.";
                return null;
            });
            base.AddPropertyValidation(() => EndLongitudeMin, () =>
            {
                if (!IsAttributeChecked)
                    return null;
                if (DischargeMethod == DischargeMethod.Sea && EndLongitudeMin == null)
                    return "Minutes value should be between 0.0 to 59.9";
                if (DischargeMethod == DischargeMethod.Sea && (EndLongitudeMin < 0 || (Math.Round(EndLongitudeMin.Value, 1) >= 60)))
                    return "Minutes value should be between 0.0 to 59.9";
                if (EndLongitudeMin.HasValue && DischargeMethod == DischargeMethod.Sea && (EndLongitudeMin < 0 || (Math.Round(EndLongitudeMin.Value, 1) >= 60)))
                    return "Minutes value should be between 0.0 to 59.9";
                return null;
            });
            #endregion

            #region Additional Properties Validation
            base.AddPropertyValidation(() => StartLatDirection, () =>
            {
                if (!IsAttributeChecked)
                    return null;
                if (DischargeMethod == DischargeMethod.Sea && StartLatDirection == null)
                    return "Start latitude direction cannot be blank.";
                return null;
            });
            // The presence check depends on Sea discharge, but the range check below applies
            // whatever the discharge method, as long as a value has been entered.
            base.AddPropertyValidation(() => StartLatitudeDeg, () =>
            {
                int degreeLimit = 90;
                if (!IsAttributeChecked)
                    return null;
                if (DischargeMethod == DischargeMethod.Sea && StartLatitudeDeg == null)
                    return "Degree value should be between 0 to 90.";
                if (StartLatitudeDeg.HasValue && (StartLatitudeDeg < 0 || StartLatitudeDeg > degreeLimit))
                    return "Degree value should be between 0 to 90.";
                return null;
            });
            base.AddPropertyValidation(() => StartLatitudeMin, () =>
            {
                if (!IsAttributeChecked)
                    return null;
                if (DischargeMethod == DischargeMethod.Sea && StartLatitudeMin == null)
                    return "Minutes value should be between 0.0 to 59.9";
                if (DischargeMethod == DischargeMethod.Sea && (StartLatitudeMin < 0 || (Math.Round(StartLatitudeMin.Value, 1) >= 60)))
                    return "Minutes value should be between 0.0 to 59.9";
                return null;
            });

            base.AddPropertyValidation(() => StartLongDirection, () =>
            {
                if (!IsAttributeChecked)
                    return null;
                if (DischargeMethod == DischargeMethod.Sea && StartLongDirection == null)
                    return "Start longitude direction cannot be blank.";
                return null;
            });
            base.AddPropertyValidation(() => StartLongitudeDeg, () =>
            {
                int degreeLimit = 180;
                if (!IsAttributeChecked)
                    return null;
                // The nested if only requires a value for Sea discharge. The range check follows
                // on its own line with the same Sea condition.
                if (DischargeMethod == DischargeMethod.Sea)
                    if (StartLongitudeDeg == null)
                        return "Degree value should be between 0 to 180.";
                if (DischargeMethod == DischargeMethod.Sea && (StartLongitudeDeg < 0 || StartLongitudeDeg > degreeLimit))
                    return "Degree value should be between 0 to 180.";
                return null;
            });
            base.AddPropertyValidation(() => StartLongitudeMin, () =>
            {
                if (!IsAttributeChecked)
                    return null;
                if (DischargeMethod == DischargeMethod.Sea && StartLongitudeMin == null)
                    return "Minutes value should be between 0.0 to 59.9";
                if (DischargeMethod == DischargeMethod.Sea && (StartLongitudeMin < 0 || (Math.Round(StartLongitudeMin.Value, 1) >= 60)))
                    return "Minutes value should be between 0.0 to 59.9";
                return null;
            });
            #endregion
            #endregion
        }

        /// <summary>
        /// Resets the start and end date, time and position fields, the combined StartDate and
        /// EndDate, the berth name and the port lookup selection.
        /// </summary>
        private void ClearDetails()
        {
            StartOnlyDate = null;
            StartOnlyTime = null;
            StartDate = null;
            // Change notifications are raised here only for the four separate date and time
            // fields, right after each pair is cleared.
            RaisePropertyChanged(() => StartOnlyDate);
            RaisePropertyChanged(() => StartOnlyTime);

            StartLatDirection = null;
            StartLatitudeDeg = null;
            StartLatitudeMin = null;
            StartLongDirection = null;
            StartLongitudeDeg = null;
            StartLongitudeMin = null;
            EndOnlyDate = null;
            EndOnlyTime = null;
            EndDate = null;
            RaisePropertyChanged(() => EndOnlyDate);
            RaisePropertyChanged(() => EndOnlyTime);


            EndLatDirection = null;
            EndLatitudeDeg = null;
            EndLatitudeMin = null;
            EndLongDirection = null;
            EndLongitudeDeg = null;
            EndLongitudeMin = null;
            BerthName = null;
            // The port lookup control may not exist yet, so the selection is only reset when it is
            // set.
            if (PortLookupControl != null)
                PortLookupControl.SelectedItem = null;
        }
        #endregion
    }
}
