/*
 * Wraps a PortEngineRunningHours entity so its daily, total and previous running hours, dates and
 * power output can be bound and edited. Every setter follows one pattern: ignore the write when
 * Entity is null, copy the value and call AddConditionalIsDirty only when it differs, then raise a
 * change notification either way. Total also calls the OnTotalChanged partial hook, and the class
 * holds a validation rule tying Total to PreviousHours plus a helper that derives Daily from those
 * two values.
 */
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PortEngineRunningHoursViewModel : BaseEntityWrapper<PortEngineRunningHours>
    {
        public decimal? Daily
        {
            get => Entity?.Daily;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Daily, value))
                    {
                        Entity.Daily = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Daily);
                }
            }
        }

        public decimal? Total
        {
            get => Entity?.Total;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Total, value))
                    {
                        Entity.Total = value;
                        AddConditionalIsDirty();
                        // OnTotalChanged is a partial method, so if no part of the class
                        // implements it the compiler drops this call; it runs only when Total
                        // actually changes.
                        OnTotalChanged();
                    }
                    RaisePropertyChanged(() => Total);
                }
            }
        }

        public decimal? PreviousHours
        {
            get => Entity?.PreviousHours;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PreviousHours, value))
                    {
                        Entity.PreviousHours = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PreviousHours);
                }
            }
        }

        public DateTime Date
        {
            // With no Entity the non-nullable Date reads as default(DateTime) rather than null.
            get => Entity?.Date ?? default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Date, value))
                    {
                        Entity.Date = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Date);
                }
            }
        }

        public DateTime FromDate
        {
            get => Entity?.FromDate ?? default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }

        public DateTime? Todate
        {
            get => Entity?.Todate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Todate, value))
                    {
                        Entity.Todate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Todate);
                }
            }
        }

        public decimal? PowerOutput
        {
            get => Entity?.PowerOutput;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PowerOutput, value))
                    {
                        Entity.PowerOutput = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PowerOutput);
                }
            }
        }


        /// <summary>
        /// Registers a validation for Total: with PreviousHours 100, a Total of 90 reports the
        /// less-than message, 130 reports that it cannot exceed 126 hrs, and 120 passes. The upper
        /// bound is skipped when PreviousHours is zero, negative or null, and lifted comparisons
        /// with a null operand are false, so a missing Total or PreviousHours yields no error.
        /// </summary>
        private void AddValidations()
        {

            AddPropertyValidation(() => Total, () =>
            {
                if (Total < PreviousHours)
                    return "Current reading cannot be less than previous running hours";
                else if (PreviousHours > 0 && Total > PreviousHours + 26)
                    return $"Current reading cannot be greater than {PreviousHours + 26} hrs";


                return null;
            });
        }

        /// <summary>
        /// Daily becomes Total minus PreviousHours with nulls read as zero, e.g. 130 - 100 = 30; a
        /// difference of zero or less, such as 100 - 100, is stored as null. Assigning through the
        /// Daily setter also marks the wrapper dirty and notifies bindings.
        /// </summary>
        private void CalculateDaily()
        {
            decimal? dlyInOut = Total.GetValueOrDefault() - PreviousHours.GetValueOrDefault();
            dlyInOut = dlyInOut <= 0.0m ? null : dlyInOut;
            Daily = dlyInOut;
        }
        partial void OnTotalChanged();
    }
}
