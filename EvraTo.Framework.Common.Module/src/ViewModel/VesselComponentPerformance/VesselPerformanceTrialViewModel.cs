/*
 * Adds hand-written behaviour to the vessel performance trial view model through partial hooks for
 * its properties: it trims the place, clears a trial date that lies after today, and raises a
 * change notice for the combined position text whenever any latitude or longitude part changes.
 * Validation rules are registered in two groups: the trial date and place through the
 * initialisation path, and the main engine limits and sea trial draft rules through a public
 * method. Saving passes the entity to the marine performance API, and Cleanup drops the reset
 * callback and the selected trial type before the base cleanup runs.
 */
using EvraTo.DataServices.Shared.Helpers;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance
{
    using System.Collections.Generic;

    using System;
    using GalaSoft.MvvmLight.CommandWpf;
    using Services;
    using Common.ViewModel;
    using System.Threading.Tasks;
    using System.Linq.Expressions;
    using Helpers;
    using System.Threading;
    using EvraTo.Framework.Common.Model.Common;
    using EvraTo.DataServices.Shared.Contracts.Vessel;
    using Module.ViewModel.Marine;

    public partial class VesselPerformanceTrialViewModel
    {
        /// <summary>
        /// Callback field that Cleanup sets to null, so whatever delegates it holds are no longer
        /// referenced from this view model.
        /// </summary>
        public Action ResetSeaTrialPropertiesFromRuns;
        private EvraTo.DataServices.Shared.Contracts.Vessel.PerformanceTrialAttribute _selectedTrialType;

        partial void OnPlaceChanging(ref string value);
        /// <summary>
        /// The ref parameter lets the hook replace the incoming text; it is trimmed only when it
        /// has visible characters, so null and whitespace-only values pass through unchanged.
        /// </summary>
        partial void OnPlaceChanging(ref string value)
        {
            if (!string.IsNullOrWhiteSpace(value))
            {
                value = value.Trim();
            }
        }

        partial void OnTrailDateChanging(ref DateTime? value);
        partial void OnTrailDateChanging(ref DateTime? value)
        {
            // The lifted comparison is false for null, so only a date after today is rejected: the
            // user is alerted and the value becomes null, which the date rule in AddValidations
            // then reports as blank.
            if (value > DateTime.Now.Date)
            {
                VMService.DialogService.Alert("Trial Date should not be empty.");
                value = null;
            }
        }

        partial void OnLatitudeDegreesChanged();
        partial void OnLatitudeDegreesChanged()
        {
            // Each of the six latitude and longitude hooks raises LatLong, because that text is
            // built from all six parts and bound views would otherwise show a stale position.
            this.RaisePropertyChanged(() => LatLong);
        }

        partial void OnLatitudeDirectionChanged();
        partial void OnLatitudeDirectionChanged()
        {
            this.RaisePropertyChanged(() => LatLong);
        }

        partial void OnLatitudeMinutesChanged();
        partial void OnLatitudeMinutesChanged()
        {
            this.RaisePropertyChanged(() => LatLong);
        }

        partial void OnLongitudeDegreesChanged();
        partial void OnLongitudeDegreesChanged()
        {
            this.RaisePropertyChanged(() => LatLong);
        }

        partial void OnLongitudeDirectionChanged();
        partial void OnLongitudeDirectionChanged()
        {
            this.RaisePropertyChanged(() => LatLong);
        }

        partial void OnLongitudeMinutesChanged();
        partial void OnLongitudeMinutesChanged()
        {
            this.RaisePropertyChanged(() => LatLong);
        }

        private void OnInitialised()
        {
            AddValidations();
        }

        private void AddValidations()
        {
            // Each rule returns an empty string when the value is valid and message text
            // otherwise.
            AddPropertyValidation(() => TrailDate, () => TrailDate == null ? "Trial date cannot be blank." : string.Empty);
            AddPropertyValidation(() => Place, () =>
                        string.IsNullOrWhiteSpace(Place) ? "Trial place cannot be blank" : string.Empty);
        }

        private string GetLatLong()
        {
            // Null degree or minute values become 0, and the fixed text ".00'" follows each minute
            // value; for example, degrees 12, minutes 30 and direction N, then 45, 15 and E, give
            // "12°, 30.00' N / 45°, 15.00' E".
            return LatitudeDegrees.GetValueOrDefault() + "°, " +
                    LatitudeMinutes.GetValueOrDefault() + ".00' " +
                    LatitudeDirection + " / " +
                    LongitudeDegrees.GetValueOrDefault() + "°, " +
                    LongitudeMinutes.GetValueOrDefault() + ".00' " +
                    LongitudeDirection;
        }

        private void CalculateMidDraft()
        {
            // Both drafts are needed; if either is missing, MidShiftDraft is cleared instead of
            // keeping a value computed from older inputs.
            if (AfterShiftDraft != null && ForwardDraft != null)
                MidShiftDraft = StaticMethods.Calculate_MidDraft(AfterShiftDraft.Value, ForwardDraft.Value);
            else
                MidShiftDraft = null;
        }

        /// <summary>
        /// Public, so its rules can be added alongside the date and place rules; calling it again
        /// would register the same properties a second time.
        /// </summary>
        public void AddMainEngineTrialValidations()
        {
            AddPropertyValidation(() => TalIdTrialType, () =>
                string.IsNullOrWhiteSpace(TalIdTrialType) ? "Trial Type cannot be empty" : string.Empty);

            AddPropertyValidation(() => ForwardDraft, () =>
            {
                // A blank forward draft is an error only when IsSeaTrial is set, while the upper
                // limit applies to any trial; a value of exactly 999999999.99 still passes because
                // the test is strictly greater.
                return ForwardDraft == null && IsSeaTrial
                    ? "Forward draft cannot be blank."
                    : ForwardDraft != null && ForwardDraft.Value > 999999999.99m
                        ? "Value exceeds " + 999999999.99 + "."
                        : string.Empty;
            });
            AddPropertyValidation(() => AfterShiftDraft, () =>
            {
                return AfterShiftDraft == null && IsSeaTrial
                    ? "After draft cannot be blank."
                    : AfterShiftDraft != null && AfterShiftDraft.Value > 999999999.99m
                    ? "Value exceeds " + 999999999.99 + "."
                    : string.Empty;
            });
            // Air temperature, engine room temperature and sea water temperature have a lower
            // limit of 99999999.99; every other value in this method is limited to 999999999.99.
            AddPropertyValidation(() => AirTemperature, () =>
                AirTemperature != null && AirTemperature.Value > 99999999.99m
                ? "Value exceeds " + 99999999.99 + "."
                : string.Empty);
            AddPropertyValidation(() => CoTemperature, () =>
                CoTemperature != null && CoTemperature.Value > 999999999.99m
                ? "Value exceeds " + 999999999.99 + "."
                : string.Empty);
            AddPropertyValidation(() => CoViscosity, () =>
                CoViscosity != null && CoViscosity.Value > 999999999.99m
                ? "Value exceeds " + 999999999.99 + "."
                : string.Empty);
            AddPropertyValidation(() => Displacement, () =>
                Displacement != null && Displacement.Value > 999999999.99m
                ? "Value exceeds " + 999999999.99 + "."
                : string.Empty);
            AddPropertyValidation(() => EngineRoomTemperature, () =>
                EngineRoomTemperature != null && EngineRoomTemperature.Value > 99999999.99m
                ? "Value exceeds " + 99999999.99 + "."
                : string.Empty);
            AddPropertyValidation(() => FoTemperature, () =>
                FoTemperature != null && FoTemperature.Value > 999999999.99m
                ? "Value exceeds " + 999999999.99 + "."
                : string.Empty);
            AddPropertyValidation(() => FoViscosity, () =>
                FoViscosity != null && FoViscosity.Value > 999999999.99m
                ? "Value exceeds " + 999999999.99 + "."
                : string.Empty);
            AddPropertyValidation(() => PropellerImmersion, () =>
                     PropellerImmersion != null && PropellerImmersion.Value > 999999999.99m
                     ? "Value exceeds " + 999999999.99 + "."
                     : string.Empty);
            AddPropertyValidation(() => SeaWaterDepth, () =>
                     SeaWaterDepth != null && SeaWaterDepth.Value > 999999999.99m
                     ? "Value exceeds " + 999999999.99 + "."
                     : string.Empty);
            AddPropertyValidation(() => SeaWaterSpecificGravity, () =>
                     SeaWaterSpecificGravity != null && SeaWaterSpecificGravity.Value > 999999999.99m
                     ? "Value exceeds " + 999999999.99 + "."
                     : string.Empty);
            AddPropertyValidation(() => SeaWaterTemp, () =>
                SeaWaterTemp != null && SeaWaterTemp.Value > 99999999.99m
                ? "Value exceeds " + 99999999.99 + "."
                : string.Empty);
        }

        protected async override Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance.VesselPerformanceTrial>> ExecuteSave(EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance.VesselPerformanceTrial entity, CancellationToken token)
        {
            // The cancellation token is passed through, and the response from the API is returned
            // as it comes.
            return await VMService.DataService.SSMarineVesselPerformanceAPI.SaveVesselPerformanceTrial(entity, token);
        }



        public override void Cleanup()
        {
            // Both references are cleared before base.Cleanup runs.
            ResetSeaTrialPropertiesFromRuns = null;
            if (_selectedTrialType != null)
            {
                _selectedTrialType = null;
            }
            base.Cleanup();
        }
    }
}
