/*
 * Exposes a charter's requirement figures as bindable properties over the wrapped entity: ballast
 * and loaded speeds and consumptions, plus a set of dates. Every property follows one pattern. The
 * getter returns the entity value, or 0 or default(DateTime) when there is no Entity. The setter
 * writes through only when an Entity exists, calls AddConditionalIsDirty only on a real change,
 * and then raises PropertyChanged. No property depends on another and nothing is derived, so the
 * order of assignments does not matter.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// All state lives in Entity; the class has no fields of its own.
    /// </summary>
    public class VoyageCharterRequirementsViewModel : BaseEntityWrapper<VoyageCharterRequirements>
    {
        /// <summary>
        /// The ?? 0 fallback makes a missing Entity read as 0, which a bound view cannot tell apart
        /// from a stored 0.
        /// </summary>
        public float AverageSpeedBallast
        {
            get => Entity?.AverageSpeedBallast ?? 0;
            set
            {
                // Without an Entity the assignment is dropped and nothing is raised, so the view
                // keeps showing 0.
                if (Entity != null)
                {
                    // Equals boxes both floats and uses float.Equals, which compares exactly.
                    // Setting 12.5 over 12.5 is no change, but 12.5 over 12.50001 is a change. NaN
                    // over NaN and -0 over 0 also count as unchanged.
                    if (!Equals(Entity.AverageSpeedBallast, value))
                    {
                        Entity.AverageSpeedBallast = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when nothing changed, so bindings re-read the property after
                    // every assignment.
                    RaisePropertyChanged(() => AverageSpeedBallast);
                }
            }
        }

        public float AverageSpeedLoaded
        {
            get => Entity?.AverageSpeedLoaded ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AverageSpeedLoaded, value))
                    {
                        Entity.AverageSpeedLoaded = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AverageSpeedLoaded);
                }
            }
        }

        /// <summary>
        /// Consumption values follow the same exact-compare rule, and the setter takes any float,
        /// including negatives, with no range check.
        /// </summary>
        public float FoConsumptionBallast
        {
            get => Entity?.FoConsumptionBallast ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FoConsumptionBallast, value))
                    {
                        Entity.FoConsumptionBallast = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FoConsumptionBallast);
                }
            }
        }

        public float FoConsumptionLoaded
        {
            get => Entity?.FoConsumptionLoaded ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FoConsumptionLoaded, value))
                    {
                        Entity.FoConsumptionLoaded = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FoConsumptionLoaded);
                }
            }
        }

        public float LfsoConsumptionBallast
        {
            get => Entity?.LfsoConsumptionBallast ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LfsoConsumptionBallast, value))
                    {
                        Entity.LfsoConsumptionBallast = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LfsoConsumptionBallast);
                }
            }
        }

        public float LfsoConsumptionLoaded
        {
            get => Entity?.LfsoConsumptionLoaded ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LfsoConsumptionLoaded, value))
                    {
                        Entity.LfsoConsumptionLoaded = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LfsoConsumptionLoaded);
                }
            }
        }

        /// <summary>
        /// Each ballast and loaded pair is independent; writing one value never touches its
        /// partner.
        /// </summary>
        public float DoConsumptionBallast
        {
            get => Entity?.DoConsumptionBallast ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DoConsumptionBallast, value))
                    {
                        Entity.DoConsumptionBallast = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DoConsumptionBallast);
                }
            }
        }

        public float DoConsumptionLoaded
        {
            get => Entity?.DoConsumptionLoaded ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DoConsumptionLoaded, value))
                    {
                        Entity.DoConsumptionLoaded = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DoConsumptionLoaded);
                }
            }
        }

        public float GoConsumptionBallast
        {
            get => Entity?.GoConsumptionBallast ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GoConsumptionBallast, value))
                    {
                        Entity.GoConsumptionBallast = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GoConsumptionBallast);
                }
            }
        }

        public float GoConsumptionLoaded
        {
            get => Entity?.GoConsumptionLoaded ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GoConsumptionLoaded, value))
                    {
                        Entity.GoConsumptionLoaded = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GoConsumptionLoaded);
                }
            }
        }

        /// <summary>
        /// With no Entity this reads as default(DateTime), which is DateTime.MinValue.
        /// </summary>
        public DateTime LaycanFrom
        {
            get => Entity?.LaycanFrom ?? default(DateTime);
            set
            {
                if (Entity != null)
                {
                    // A boxed DateTime.Equals compares ticks only, so a value that differs only in
                    // Kind (Local, Utc or Unspecified) is not a change, and the stored Kind is
                    // kept.
                    if (!Equals(Entity.LaycanFrom, value))
                    {
                        Entity.LaycanFrom = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LaycanFrom);
                }
            }
        }

        /// <summary>
        /// Stored independently of LaycanFrom; the setter does not compare the two, so any pair is
        /// accepted.
        /// </summary>
        public DateTime LaycanTo
        {
            get => Entity?.LaycanTo ?? default(DateTime);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LaycanTo, value))
                    {
                        Entity.LaycanTo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LaycanTo);
                }
            }
        }

        public DateTime TimeOfSailing
        {
            get => Entity?.TimeOfSailing ?? default(DateTime);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TimeOfSailing, value))
                    {
                        Entity.TimeOfSailing = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TimeOfSailing);
                }
            }
        }

        /// <summary>
        /// Nothing here orders TimeOfArrival against TimeOfSailing; each is written as given.
        /// </summary>
        public DateTime TimeOfArrival
        {
            get => Entity?.TimeOfArrival ?? default(DateTime);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TimeOfArrival, value))
                    {
                        Entity.TimeOfArrival = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TimeOfArrival);
                }
            }
        }

        /// <summary>
        /// The property type is non-nullable DateTime, so a cleared date cannot be expressed; the
        /// closest a caller can store is default(DateTime).
        /// </summary>
        public DateTime DeliveryDate
        {
            get => Entity?.DeliveryDate ?? default(DateTime);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeliveryDate, value))
                    {
                        Entity.DeliveryDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DeliveryDate);
                }
            }
        }

        /// <summary>
        /// Like the others, this notifies under its own name only, so no other property is
        /// refreshed when it changes.
        /// </summary>
        public DateTime ReDeliveryDate
        {
            get => Entity?.ReDeliveryDate ?? default(DateTime);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReDeliveryDate, value))
                    {
                        Entity.ReDeliveryDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReDeliveryDate);
                }
            }
        }
    }
}
