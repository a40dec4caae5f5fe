/*
 * Wraps a voyage running-hour entity for editing, keeping Daily, Previous and Total in step and
 * validating Daily and PowerOutput. Each setter writes through to the wrapped entity only when one
 * is present, marks the wrapper dirty on a real change and always raises a property change. Daily
 * and Total are rounded to one decimal and PowerOutput to two before comparison. A new Daily
 * recomputes Total as Daily plus Previous. The GetMaxTimeInHours callback supplies the
 * business-time limit used to validate Daily, and Cleanup detaches it.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VoyageRunningHourViewModel : BaseEntityWrapper<VoyageRunningHour>
    {
        private bool _isRunningHrsInvalid;

        /// <summary>
        /// Gets or sets the running-hours validity flag the view shows once the form was validated.
        /// </summary>
        public bool IsRunningHrsInvalid
        {
            get { return _isRunningHrsInvalid; }
            set { Set(() => IsRunningHrsInvalid, ref _isRunningHrsInvalid, value); }
        }

        private bool _isReadOnlyPowerOutput;

        #region Properties

        /// <summary>
        /// The owner of this row supplies the limit in hours for Daily; a null return counts as no
        /// limit.
        /// </summary>
        public Func<VoyageRunningHourViewModel, float?> GetMaxTimeInHours;

        public string PartName
        {
            get
            {
                // Reads give null when no entity is wrapped, and writes are then ignored, as with
                // every property here.
                return Entity != null ? Entity.PartName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PartName, value))
                    {
                        Entity.PartName = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value did not change, so bound views refresh on every
                    // assignment.
                    this.RaisePropertyChanged(() => PartName);
                }
            }
        }

        public decimal? Previous
        {
            get
            {
                return Entity != null ? Entity.Previous : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Previous, value))
                    {
                        Entity.Previous = value;
                        AddConditionalIsDirty();

                        // Total is not recomputed here; only a change to Daily triggers
                        // CalculateTotal.
                        OnPreviousChanged();
                    }
                    this.RaisePropertyChanged(() => Previous);
                }
            }
        }

        public decimal? Daily
        {
            get
            {
                return Entity != null ? Entity.Daily : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Rounding happens before the equality check, so assigning 8.04 over a stored
                    // 8.0 counts as no change, neither marking dirty nor recalculating Total.
                    OnDailyChanging(ref value);
                    if (!Object.Equals(Entity.Daily, value))
                    {
                        Entity.Daily = value;
                        AddConditionalIsDirty();
                        // Runs after the entity holds the rounded value, so CalculateTotal sums
                        // the stored Daily.
                        OnDailyChanged();
                    }
                    this.RaisePropertyChanged(() => Daily);
                }
            }
        }

        public decimal? Total
        {
            get
            {
                return Entity != null ? Entity.Total : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnTotalChanging(ref value);
                    if (!Object.Equals(Entity.Total, value))
                    {
                        Entity.Total = value;
                        AddConditionalIsDirty();
                        OnTotalChanged();
                    }
                    this.RaisePropertyChanged(() => Total);
                }
            }
        }

        public decimal? PowerOutput
        {
            get
            {
                return Entity != null ? Entity.PowerOutput : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnPowerOutputChanging(ref value);
                    if (!Object.Equals(Entity.PowerOutput, value))
                    {
                        Entity.PowerOutput = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => PowerOutput);
                }
            }
        }

        #endregion

        #region Events

        private void OnDailyChanging(ref decimal? value)
        {
            if (value is not null)
            {
                // Math.Round with no mode rounds halves to even, so 2.25 becomes 2.2 and 2.35
                // becomes 2.4.
                value = Math.Round(value.Value, 1);
            }
        }
        private void OnDailyChanged()
        {
            CalculateTotal();
            // The flag only follows IsValid once the form has been validated, so edits before then
            // show no error.
            if (IsValidated)
            {
                IsRunningHrsInvalid = !IsValid;
            }
        }

        private void OnTotalChanging(ref decimal? value)
        {
            if (value is not null)
            {
                value = Math.Round(value.Value, 1);
            }
        }

        private void OnPowerOutputChanging(ref decimal? value)
        {
            if (value is not null)
            {
                value = Math.Round(value.Value, 2);
            }
        }
        #endregion

        #region others

        private void AddValidations()
        {
            AddPropertyValidation(() => Daily, () =>
            {
                if (GetMaxTimeInHours is not null && PartName is not null)
                {
                    // A null limit maps to -1, which skips the check; a null Daily also fails the
                    // comparison, so no message results.
                    var maxAllowedTimeInHours = GetMaxTimeInHours(this) ?? -1;
                    // With a limit of 24 hours and a Daily of 25.5, this returns the business-time
                    // message with 24 hours formatted as a time span.
                    if (maxAllowedTimeInHours != -1 && Daily > (decimal)maxAllowedTimeInHours)
                    {
                        if (PartName.Contains(VoyageEngineType.ME.GetKeyValue()))
                            return $"Main engine running hours cannot be greater than business time {NoonReportNavigationViewModel.GetFormattedTimeString(TimeSpan.FromHours(maxAllowedTimeInHours))}";
                        else if (PartName.Contains(VoyageEngineType.DG.GetKeyValue()))
                            return $"Diesel generator running hours cannot be greater than business time {NoonReportNavigationViewModel.GetFormattedTimeString(TimeSpan.FromHours(maxAllowedTimeInHours))}";
                        else
                            return $"{ExtractPartNamePrefix(PartName)} running hours cannot be greater than business time {NoonReportNavigationViewModel.GetFormattedTimeString(TimeSpan.FromHours(maxAllowedTimeInHours))}";
                    }
                }
                else if (Daily is not null && Daily.Value > 99999999.9M)
                {
                    // This cap is checked only when the callback or PartName is missing; with both
                    // present, only the business-time limit applies.
                    return $"{ExtractPartNamePrefix(PartName ?? string.Empty)} running hours cannot be greater than {99999999.9M}";
                }
                
                return null;
            });

            AddPropertyValidation(() => PowerOutput, () =>
            {
                // A null PowerOutput makes the comparison false, so empty input passes.
                if (PowerOutput > 999999.99M)
                {
                    return "Power Output (kW/h) cannot be greater than 999999.99.";
                }
                return null;
            });
        }

        private void CalculateTotal()
        {
            // Goes through the Total setter, so the sum is rounded, marks dirty and notifies;
            // Daily 3.5 and Previous 100 give Total 103.5, with null parts counted as zero.
            Total = (Daily ?? 0) + (Previous ?? 0);
        }
        private void CalculateDaily()
        {
            // Total 103.5 and Previous 100 give Daily 3.5, while a zero or negative difference
            // clears Daily; a changed Daily then recomputes Total, so a cleared Daily leaves Total
            // equal to Previous.
            var tmpDaily = (Total ?? 0) - (Previous ?? 0);
            Daily = tmpDaily > 0 ? tmpDaily : null;
        }

        private string ExtractPartNamePrefix(string partName)
        {
            // Keys are tested in a fixed order and the first one contained wins, so a name holding
            // several keys gets the earliest; no match returns null.
            if (partName.Contains(VoyageEngineType.ME.GetKeyValue()))
                return VoyageEngineType.ME.GetKeyValue();
            else if (partName.Contains(VoyageEngineType.DG.GetKeyValue()))
                return VoyageEngineType.DG.GetKeyValue();
            else if (partName.Contains(VoyageEngineType.Gear1.GetKeyValue()))
                return VoyageEngineType.Gear1.GetKeyValue();
            else if (partName.Contains(VoyageEngineType.Gear2.GetKeyValue()))
                return VoyageEngineType.Gear2.GetKeyValue();
            else if (partName.Contains(VoyageEngineType.Gear3.GetKeyValue()))
                return VoyageEngineType.Gear3.GetKeyValue();
            else if (partName.Contains(VoyageEngineType.Gear4.GetKeyValue()))
                return VoyageEngineType.Gear4.GetKeyValue();
            else if (partName.Contains(VoyageEngineType.Gear5.GetKeyValue()))
                return VoyageEngineType.Gear5.GetKeyValue();
            else
                return null;
        }
        public override void Cleanup()
        {
            if(GetMaxTimeInHours != null)
            {
                // Each handler in the invocation list is removed before the field is cleared, then
                // the base cleanup runs.
                foreach(var @delegate in GetMaxTimeInHours.GetInvocationList())
                {
                    GetMaxTimeInHours -= (Func<VoyageRunningHourViewModel, float?>)@delegate;
                }
                GetMaxTimeInHours = null;
            }
            base.Cleanup();
        }
        #endregion
        partial void OnPreviousChanged();
        partial void OnTotalChanged();
    }
}
