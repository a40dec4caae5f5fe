/*
 * Exposes the fields of a wrapped NoonReport entity as nullable properties that read from and
 * write to base.Entity directly. The class keeps no fields of its own, so every read reflects
 * whatever the current Entity holds. Each setter runs the same steps in order: it does nothing
 * when no entity is wrapped, compares the old and new value with Object.Equals, and on a
 * difference stores the value and calls AddConditionalIsDirty. It then calls RaisePropertyChanged
 * whether or not the value changed. No property checks ranges or updates another field, so the
 * properties can be set independently and in any order.
 */
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Deriving from BaseEntityWrapper&lt;NoonReport&gt; types Entity as NoonReport and supplies
    /// RaisePropertyChanged and AddConditionalIsDirty from the base. This class adds only
    /// pass-through properties and overrides nothing.
    /// </summary>
    public class NoonReportViewModel : BaseEntityWrapper<NoonReport>
    {

        #region Public Properties

        /// <summary>
        /// Each property below repeats this get and set shape, so the steps are traced once here.
        /// </summary>
        public float? AverageSpeed
        {
            // Returns null in two cases that callers can't tell apart: no entity is wrapped, or
            // the entity's AverageSpeed is null. With the entity holding 14.5f, the getter yields
            // 14.5f.
            get => base.Entity?.AverageSpeed ?? default(float?);
            set
            {
                // With no entity wrapped, the assignment is dropped. Nothing is stored,
                // AddConditionalIsDirty isn't called and no notification is raised, so the value
                // still reads back as null.
                if (base.Entity != null)
                {
                    // Object.Equals boxes both nullables, so null against null counts as equal and
                    // null against 0f does not. Equal values skip the write and the dirty call.
                    // For example, with 12f stored, setting 12f skips both, while setting 12.5f
                    // goes on to the write.
                    if (!System.Object.Equals(base.Entity.AverageSpeed, value))
                    {
                        base.Entity.AverageSpeed = value;
                        // Runs only on a real change and only after the entity already holds the
                        // new value. Setting 12.5f twice therefore reaches this call once.
                        base.AddConditionalIsDirty();
                    }
                    // Sits outside the equality check, so it runs on each assignment while an
                    // entity is wrapped, including one that repeats the stored value. The lambda
                    // refers to the property symbol itself, so the compiler checks the name.
                    base.RaisePropertyChanged(() => AverageSpeed);
                }
            }
        }
        /// <summary>
        /// The value lives only on the entity, with no backing field here. If Entity is replaced,
        /// the next read returns the new report's BoilerDieselOil, and this property raises no
        /// notification for the swap.
        /// </summary>
        public float? BoilerDieselOil
        {
            get => base.Entity?.BoilerDieselOil ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.BoilerDieselOil, value))
                    {
                        base.Entity.BoilerDieselOil = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => BoilerDieselOil);
                }
            }
        }
        /// <summary>
        /// Assigning null over a stored 3.2f counts as a change, because Object.Equals(3.2f, null)
        /// is false. The entity field becomes null and AddConditionalIsDirty runs.
        /// </summary>
        public float? BoilerFuelOil
        {
            get => base.Entity?.BoilerFuelOil ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.BoilerFuelOil, value))
                    {
                        base.Entity.BoilerFuelOil = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => BoilerFuelOil);
                }
            }
        }
        /// <summary>
        /// Assigning NaN when NaN is already stored is not a change, because Single.Equals treats
        /// two NaN values as equal. Only the notification runs.
        /// </summary>
        public float? BoilerGasOil
        {
            get => base.Entity?.BoilerGasOil ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.BoilerGasOil, value))
                    {
                        base.Entity.BoilerGasOil = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => BoilerGasOil);
                }
            }
        }
        /// <summary>
        /// Negative zero compares equal to zero under Single.Equals. Setting -0f over a stored 0f
        /// therefore leaves 0f in place and skips the dirty call.
        /// </summary>
        public float? BoilerLowSulphurFuelOil
        {
            get => base.Entity?.BoilerLowSulphurFuelOil ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.BoilerLowSulphurFuelOil, value))
                    {
                        base.Entity.BoilerLowSulphurFuelOil = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => BoilerLowSulphurFuelOil);
                }
            }
        }
        /// <summary>
        /// No range or sign check is made. A negative amount such as -1.5f is stored and marked
        /// dirty like any other differing value.
        /// </summary>
        public float? BreakConsumptionDieselOil
        {
            get => base.Entity?.BreakConsumptionDieselOil ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.BreakConsumptionDieselOil, value))
                    {
                        base.Entity.BreakConsumptionDieselOil = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => BreakConsumptionDieselOil);
                }
            }
        }
        /// <summary>
        /// Independent of the other BreakConsumption properties. Writing this one changes no
        /// sibling field and raises a notification for this name only.
        /// </summary>
        public float? BreakConsumptionFuelOil
        {
            get => base.Entity?.BreakConsumptionFuelOil ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.BreakConsumptionFuelOil, value))
                    {
                        base.Entity.BreakConsumptionFuelOil = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => BreakConsumptionFuelOil);
                }
            }
        }
        /// <summary>
        /// Sequence example: with null stored, setting 0f writes 0f and marks dirty, because null
        /// and 0f differ. A second set of 0f only notifies.
        /// </summary>
        public float? BreakConsumptionGasOil
        {
            get => base.Entity?.BreakConsumptionGasOil ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.BreakConsumptionGasOil, value))
                    {
                        base.Entity.BreakConsumptionGasOil = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => BreakConsumptionGasOil);
                }
            }
        }
        /// <summary>
        /// The comparison is exact, with no tolerance. 2.0f and 2.0001f are different floats, so
        /// the second is written and marked dirty even if both display the same when rounded.
        /// </summary>
        public float? BreakConsumptionLowSulphurFuelOil
        {
            get => base.Entity?.BreakConsumptionLowSulphurFuelOil ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.BreakConsumptionLowSulphurFuelOil, value))
                    {
                        base.Entity.BreakConsumptionLowSulphurFuelOil = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => BreakConsumptionLowSulphurFuelOil);
                }
            }
        }
        /// <summary>
        /// With no entity wrapped, the getter returns null rather than 0. A lifted float? sum that
        /// includes this value therefore comes out null.
        /// </summary>
        public float? CargoHeatDieselOil
        {
            get => base.Entity?.CargoHeatDieselOil ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.CargoHeatDieselOil, value))
                    {
                        base.Entity.CargoHeatDieselOil = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => CargoHeatDieselOil);
                }
            }
        }
        /// <summary>
        /// The write happens before AddConditionalIsDirty. When 4.0f replaces 3.0f, that call
        /// already finds 4.0f in the entity.
        /// </summary>
        public float? CargoHeatFuelOil
        {
            get => base.Entity?.CargoHeatFuelOil ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.CargoHeatFuelOil, value))
                    {
                        base.Entity.CargoHeatFuelOil = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => CargoHeatFuelOil);
                }
            }
        }
        /// <summary>
        /// The setter compares directly against Entity.CargoHeatGasOil instead of going through the
        /// getter. It can dereference Entity there only because the null check on Entity came
        /// first.
        /// </summary>
        public float? CargoHeatGasOil
        {
            get => base.Entity?.CargoHeatGasOil ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.CargoHeatGasOil, value))
                    {
                        base.Entity.CargoHeatGasOil = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => CargoHeatGasOil);
                }
            }
        }
        /// <summary>
        /// RaisePropertyChanged receives a lambda for this property rather than a string. Renaming
        /// the property through the compiler therefore also changes the notified name.
        /// </summary>
        public float? CargoHeatLowSulphurFuelOil
        {
            get => base.Entity?.CargoHeatLowSulphurFuelOil ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.CargoHeatLowSulphurFuelOil, value))
                    {
                        base.Entity.CargoHeatLowSulphurFuelOil = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => CargoHeatLowSulphurFuelOil);
                }
            }
        }
        /// <summary>
        /// Held as decimal?, so equality follows Decimal.Equals, which ignores scale. Setting 2.50m
        /// over a stored 2.5m counts as unchanged, and the stored 2.5m keeps its original scale.
        /// </summary>
        public decimal? Clock
        {
            get => base.Entity?.Clock ?? default(decimal?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.Clock, value))
                    {
                        base.Entity.Clock = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => Clock);
                }
            }
        }
        /// <summary>
        /// byte? limits the value to 0 through 255 or null, so a wider number must be converted by
        /// the caller before it reaches this setter. Setting 0 over null counts as a change.
        /// </summary>
        public byte? CounterRollover
        {
            get => base.Entity?.CounterRollover ?? default(byte?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.CounterRollover, value))
                    {
                        base.Entity.CounterRollover = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => CounterRollover);
                }
            }
        }
        /// <summary>
        /// The angle is not wrapped or normalised here, so 370f or -10f is stored as given. Equal
        /// values skip the write but still notify.
        /// </summary>
        public float? Course
        {
            get => base.Entity?.Course ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.Course, value))
                    {
                        base.Entity.Course = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => Course);
                }
            }
        }
        /// <summary>
        /// A double such as 0.1 must be cast to float before it is assigned. It then arrives as
        /// 0.1f and compares equal to a stored 0.1f.
        /// </summary>
        public float? DieselGeneratorConsumptionDieselOil
        {
            get => base.Entity?.DieselGeneratorConsumptionDieselOil ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.DieselGeneratorConsumptionDieselOil, value))
                    {
                        base.Entity.DieselGeneratorConsumptionDieselOil = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => DieselGeneratorConsumptionDieselOil);
                }
            }
        }
        /// <summary>
        /// Because the getter propagates null, a read never throws when the view model has no
        /// entity. The ?? default(float?) yields the same null in that case.
        /// </summary>
        public float? DieselGeneratorConsumptionFuelOil
        {
            get => base.Entity?.DieselGeneratorConsumptionFuelOil ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.DieselGeneratorConsumptionFuelOil, value))
                    {
                        base.Entity.DieselGeneratorConsumptionFuelOil = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => DieselGeneratorConsumptionFuelOil);
                }
            }
        }
        /// <summary>
        /// Repeated sets of the same value raise a notification each time. They mark dirty only on
        /// the first one that differs from the stored value.
        /// </summary>
        public float? DieselGeneratorConsumptionGasOil
        {
            get => base.Entity?.DieselGeneratorConsumptionGasOil ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.DieselGeneratorConsumptionGasOil, value))
                    {
                        base.Entity.DieselGeneratorConsumptionGasOil = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => DieselGeneratorConsumptionGasOil);
                }
            }
        }
        /// <summary>
        /// The value is written straight into the wrapped NoonReport instance. Any other holder of
        /// that same instance sees it at once.
        /// </summary>
        public float? DieselGeneratorConsumptionLowSulphurFuelOil
        {
            get => base.Entity?.DieselGeneratorConsumptionLowSulphurFuelOil ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.DieselGeneratorConsumptionLowSulphurFuelOil, value))
                    {
                        base.Entity.DieselGeneratorConsumptionLowSulphurFuelOil = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => DieselGeneratorConsumptionLowSulphurFuelOil);
                }
            }
        }
        /// <summary>
        /// Not tied to the BreakConsumption values or DistanceOnPassage. Changing it recomputes
        /// nothing else in this class.
        /// </summary>
        public float? DistanceDuringBreak
        {
            get => base.Entity?.DistanceDuringBreak ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.DistanceDuringBreak, value))
                    {
                        base.Entity.DistanceDuringBreak = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => DistanceDuringBreak);
                }
            }
        }
        /// <summary>
        /// With 240.5f stored, assigning 240.5f runs only RaisePropertyChanged. Assigning 241f
        /// writes the value, then runs AddConditionalIsDirty, then the notification.
        /// </summary>
        public float? DistanceOnLog
        {
            get => base.Entity?.DistanceOnLog ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.DistanceOnLog, value))
                    {
                        base.Entity.DistanceOnLog = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => DistanceOnLog);
                }
            }
        }
        /// <summary>
        /// Not derived from DistanceOnLog or DistanceToGo. Setting 1200f here leaves DistanceToGo
        /// as it was, so keeping the two consistent is up to the caller.
        /// </summary>
        public float? DistanceOnPassage
        {
            get => base.Entity?.DistanceOnPassage ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.DistanceOnPassage, value))
                    {
                        base.Entity.DistanceOnPassage = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => DistanceOnPassage);
                }
            }
        }
        /// <summary>
        /// Setting null clears the entity field only if it held a number. Null over null is equal
        /// under Object.Equals, so nothing is written and no dirty call occurs.
        /// </summary>
        public float? DistanceToGo
        {
            get => base.Entity?.DistanceToGo ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.DistanceToGo, value))
                    {
                        base.Entity.DistanceToGo = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => DistanceToGo);
                }
            }
        }
        /// <summary>
        /// With Entity null, an assignment of, say, 9.8f is lost without error. A later read still
        /// returns null, and nothing records the attempted value.
        /// </summary>
        public float? DraftAftOnDeparture
        {
            get => base.Entity?.DraftAftOnDeparture ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.DraftAftOnDeparture, value))
                    {
                        base.Entity.DraftAftOnDeparture = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => DraftAftOnDeparture);
                }
            }
        }
        /// <summary>
        /// Stored separately from DraftAftOnDeparture. No trim or mean draft is computed from the
        /// pair here.
        /// </summary>
        public float? DraftForeOnDeparture
        {
            get => base.Entity?.DraftForeOnDeparture ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.DraftForeOnDeparture, value))
                    {
                        base.Entity.DraftForeOnDeparture = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => DraftForeOnDeparture);
                }
            }
        }
        /// <summary>
        /// Each setter compares only its own field. Entering 15f into both domestic and technical
        /// consumption marks dirty once per property, on each one's first change.
        /// </summary>
        public float? FreshWaterConsumptionDomestic
        {
            get => base.Entity?.FreshWaterConsumptionDomestic ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.FreshWaterConsumptionDomestic, value))
                    {
                        base.Entity.FreshWaterConsumptionDomestic = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => FreshWaterConsumptionDomestic);
                }
            }
        }
        /// <summary>
        /// The notification names only this property, and nothing else in this class reads it. No
        /// other property notifies when it changes.
        /// </summary>
        public float? FreshWaterConsumptionTechnical
        {
            get => base.Entity?.FreshWaterConsumptionTechnical ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.FreshWaterConsumptionTechnical, value))
                    {
                        base.Entity.FreshWaterConsumptionTechnical = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => FreshWaterConsumptionTechnical);
                }
            }
        }
        /// <summary>
        /// Production and remaining-on-board values are not linked here. Setting 20f production
        /// leaves FreshWaterRemainingOnBoardDomestic unchanged.
        /// </summary>
        public float? FreshWaterProductionDomestic
        {
            get => base.Entity?.FreshWaterProductionDomestic ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.FreshWaterProductionDomestic, value))
                    {
                        base.Entity.FreshWaterProductionDomestic = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => FreshWaterProductionDomestic);
                }
            }
        }
        /// <summary>
        /// Infinity is accepted and compared like any other float. Setting PositiveInfinity twice
        /// is one change followed by a notify-only set.
        /// </summary>
        public float? FreshWaterProductionTechnical
        {
            get => base.Entity?.FreshWaterProductionTechnical ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.FreshWaterProductionTechnical, value))
                    {
                        base.Entity.FreshWaterProductionTechnical = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => FreshWaterProductionTechnical);
                }
            }
        }
        /// <summary>
        /// Unlike its technical counterpart, this is decimal?. So 100m and 100.0m compare equal and
        /// the second assignment writes nothing, whereas the float? technical value compares by
        /// binary value.
        /// </summary>
        public decimal? FreshWaterRemainingOnBoardDomestic
        {
            get => base.Entity?.FreshWaterRemainingOnBoardDomestic ?? default(decimal?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.FreshWaterRemainingOnBoardDomestic, value))
                    {
                        base.Entity.FreshWaterRemainingOnBoardDomestic = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => FreshWaterRemainingOnBoardDomestic);
                }
            }
        }
        /// <summary>
        /// As a float?, a value such as 0.3f is stored as its nearest binary float. Combining it
        /// with the decimal? domestic figure needs an explicit conversion in the caller.
        /// </summary>
        public float? FreshWaterRemainingOnBoardTechnical
        {
            get => base.Entity?.FreshWaterRemainingOnBoardTechnical ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.FreshWaterRemainingOnBoardTechnical, value))
                    {
                        base.Entity.FreshWaterRemainingOnBoardTechnical = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => FreshWaterRemainingOnBoardTechnical);
                }
            }
        }
        /// <summary>
        /// short? accepts any value from -32768 to 32767. No limit of 90 is applied here, and the
        /// sign is stored as given.
        /// </summary>
        public short? LatitudeDegrees
        {
            get => base.Entity?.LatitudeDegrees ?? default(short?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.LatitudeDegrees, value))
                    {
                        base.Entity.LatitudeDegrees = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => LatitudeDegrees);
                }
            }
        }
        /// <summary>
        /// Minutes are a whole-number short?, kept apart from LatitudeDegrees. A value of 60 or
        /// more is stored without carrying into degrees.
        /// </summary>
        public short? LatitudeMinutes
        {
            get => base.Entity?.LatitudeMinutes ?? default(short?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.LatitudeMinutes, value))
                    {
                        base.Entity.LatitudeMinutes = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => LatitudeMinutes);
                }
            }
        }
        /// <summary>
        /// Setting 180 over a stored 179 writes 180 and marks dirty. No check against a 180 limit
        /// occurs, so 200 is stored just as readily.
        /// </summary>
        public short? LongitudeDegrees
        {
            get => base.Entity?.LongitudeDegrees ?? default(short?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.LongitudeDegrees, value))
                    {
                        base.Entity.LongitudeDegrees = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => LongitudeDegrees);
                }
            }
        }
        /// <summary>
        /// Setting degrees and minutes takes two separate assignments, each with its own
        /// comparison, write, dirty call and notification. Between the two, the entity holds a
        /// mixed position.
        /// </summary>
        public short? LongitudeMinutes
        {
            get => base.Entity?.LongitudeMinutes ?? default(short?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.LongitudeMinutes, value))
                    {
                        base.Entity.LongitudeMinutes = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => LongitudeMinutes);
                }
            }
        }
        /// <summary>
        /// Object.Equals compares the boxed float payload or null, so this tests contents, not
        /// references. Two separately produced 8f values are equal.
        /// </summary>
        public float? MainEngineConsumptionDieselOil
        {
            get => base.Entity?.MainEngineConsumptionDieselOil ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.MainEngineConsumptionDieselOil, value))
                    {
                        base.Entity.MainEngineConsumptionDieselOil = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => MainEngineConsumptionDieselOil);
                }
            }
        }
        /// <summary>
        /// A caller that assigns back the value it just read, such as 25f, gets a notification but
        /// no write and no dirty call.
        /// </summary>
        public float? MainEngineConsumptionFuelOil
        {
            get => base.Entity?.MainEngineConsumptionFuelOil ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.MainEngineConsumptionFuelOil, value))
                    {
                        base.Entity.MainEngineConsumptionFuelOil = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => MainEngineConsumptionFuelOil);
                }
            }
        }
        /// <summary>
        /// The entity write and dirty call both come before RaisePropertyChanged. After 7f is set,
        /// a handler of that notification that reads this property gets 7f, not the old value.
        /// </summary>
        public float? MainEngineConsumptionGasOil
        {
            get => base.Entity?.MainEngineConsumptionGasOil ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.MainEngineConsumptionGasOil, value))
                    {
                        base.Entity.MainEngineConsumptionGasOil = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => MainEngineConsumptionGasOil);
                }
            }
        }
        /// <summary>
        /// Consumption of the four fuel kinds is kept in separate fields. No total across
        /// DieselOil, FuelOil, GasOil and LowSulphurFuelOil is kept or refreshed here.
        /// </summary>
        public float? MainEngineConsumptionLowSulphurFuelOil
        {
            get => base.Entity?.MainEngineConsumptionLowSulphurFuelOil ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.MainEngineConsumptionLowSulphurFuelOil, value))
                    {
                        base.Entity.MainEngineConsumptionLowSulphurFuelOil = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => MainEngineConsumptionLowSulphurFuelOil);
                }
            }
        }
        /// <summary>
        /// Any float is accepted, including values above 100 or below zero. Slip is stored, not
        /// calculated, and TrueSlip is not touched.
        /// </summary>
        public float? ObservedSlip
        {
            get => base.Entity?.ObservedSlip ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.ObservedSlip, value))
                    {
                        base.Entity.ObservedSlip = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => ObservedSlip);
                }
            }
        }
        /// <summary>
        /// When Entity is null, reads stay null and assignments do nothing. Values assigned before
        /// an entity is wrapped are not kept or applied later.
        /// </summary>
        public float? OtherDieselOil
        {
            get => base.Entity?.OtherDieselOil ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.OtherDieselOil, value))
                    {
                        base.Entity.OtherDieselOil = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => OtherDieselOil);
                }
            }
        }
        /// <summary>
        /// Example with 1.25f stored: setting 1.25f only notifies. Setting 1.5f stores it, calls
        /// AddConditionalIsDirty, then notifies. Setting null stores null and repeats both calls.
        /// </summary>
        public float? OtherFuelOil
        {
            get => base.Entity?.OtherFuelOil ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.OtherFuelOil, value))
                    {
                        base.Entity.OtherFuelOil = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => OtherFuelOil);
                }
            }
        }
        /// <summary>
        /// Reads and writes go straight to the entity field with no caching. Two reads return the
        /// same value only if nothing changed the entity between them.
        /// </summary>
        public float? OtherGasOil
        {
            get => base.Entity?.OtherGasOil ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.OtherGasOil, value))
                    {
                        base.Entity.OtherGasOil = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => OtherGasOil);
                }
            }
        }
        /// <summary>
        /// Setting a value equal to the stored one makes no dirty call from this setter. The setter
        /// therefore neither raises nor clears dirtiness in that case.
        /// </summary>
        public float? OtherLowSulphurFuelOil
        {
            get => base.Entity?.OtherLowSulphurFuelOil ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.OtherLowSulphurFuelOil, value))
                    {
                        base.Entity.OtherLowSulphurFuelOil = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => OtherLowSulphurFuelOil);
                }
            }
        }
        /// <summary>
        /// Zero is a real value, distinct from null. Setting 0f over null writes 0f and marks
        /// dirty, and reading back returns 0f, not null.
        /// </summary>
        public float? PowerOutputDieselEngine
        {
            get => base.Entity?.PowerOutputDieselEngine ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.PowerOutputDieselEngine, value))
                    {
                        base.Entity.PowerOutputDieselEngine = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => PowerOutputDieselEngine);
                }
            }
        }
        /// <summary>
        /// Not checked against Rpm or any other engine field. A power of 0f with a nonzero Rpm is
        /// stored as entered.
        /// </summary>
        public float? PowerOutputMainEngine
        {
            get => base.Entity?.PowerOutputMainEngine ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.PowerOutputMainEngine, value))
                    {
                        base.Entity.PowerOutputMainEngine = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => PowerOutputMainEngine);
                }
            }
        }
        /// <summary>
        /// Independent of RunningHoursDailyShaftGenerator. Changing one adjusts nothing in the
        /// other.
        /// </summary>
        public float? PowerOutputShaftGenerator
        {
            get => base.Entity?.PowerOutputShaftGenerator ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.PowerOutputShaftGenerator, value))
                    {
                        base.Entity.PowerOutputShaftGenerator = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => PowerOutputShaftGenerator);
                }
            }
        }
        /// <summary>
        /// Assigning the stored value while Entity is set still reaches RaisePropertyChanged.
        /// Listeners can therefore receive a notification with no change behind it.
        /// </summary>
        public float? PowerOutputTurboGenerator
        {
            get => base.Entity?.PowerOutputTurboGenerator ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.PowerOutputTurboGenerator, value))
                    {
                        base.Entity.PowerOutputTurboGenerator = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => PowerOutputTurboGenerator);
                }
            }
        }
        /// <summary>
        /// Remaining-on-board is stored as entered, not derived from the consumption fields.
        /// Changing MainEngineConsumptionDieselOil leaves this figure untouched.
        /// </summary>
        public float? RemainingOnBoardDieselOil
        {
            get => base.Entity?.RemainingOnBoardDieselOil ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.RemainingOnBoardDieselOil, value))
                    {
                        base.Entity.RemainingOnBoardDieselOil = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => RemainingOnBoardDieselOil);
                }
            }
        }
        /// <summary>
        /// A negative remaining amount such as -3f is stored and counted as a change. No lower
        /// bound applies.
        /// </summary>
        public float? RemainingOnBoardFuelOil
        {
            get => base.Entity?.RemainingOnBoardFuelOil ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.RemainingOnBoardFuelOil, value))
                    {
                        base.Entity.RemainingOnBoardFuelOil = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => RemainingOnBoardFuelOil);
                }
            }
        }
        /// <summary>
        /// float? holds about seven significant digits, so 12345.678f is kept as the nearest float.
        /// A later assignment of that same float compares equal and writes nothing.
        /// </summary>
        public float? RemainingOnBoardGasOil
        {
            get => base.Entity?.RemainingOnBoardGasOil ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.RemainingOnBoardGasOil, value))
                    {
                        base.Entity.RemainingOnBoardGasOil = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => RemainingOnBoardGasOil);
                }
            }
        }
        /// <summary>
        /// Setting 50f, 50f, then 49f over a different starting value gives two writes and two
        /// dirty calls, for 50f and 49f, and three notifications.
        /// </summary>
        public float? RemainingOnBoardLowSulphureFuelOil
        {
            get => base.Entity?.RemainingOnBoardLowSulphureFuelOil ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.RemainingOnBoardLowSulphureFuelOil, value))
                    {
                        base.Entity.RemainingOnBoardLowSulphureFuelOil = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => RemainingOnBoardLowSulphureFuelOil);
                }
            }
        }
        /// <summary>
        /// Held as float?, so large totals lose whole-number precision. Above 16777216 not every
        /// integer is representable: 16777217 becomes 16777216f, compares equal to a stored
        /// 16777216f and skips the write.
        /// </summary>
        public float? RevolutionsTotal
        {
            get => base.Entity?.RevolutionsTotal ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.RevolutionsTotal, value))
                    {
                        base.Entity.RevolutionsTotal = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => RevolutionsTotal);
                }
            }
        }
        /// <summary>
        /// Rpm and RevolutionsTotal are separate fields. Setting 90f here does not add to or
        /// recompute RevolutionsTotal.
        /// </summary>
        public float? Rpm
        {
            get => base.Entity?.Rpm ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.Rpm, value))
                    {
                        base.Entity.Rpm = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => Rpm);
                }
            }
        }
        /// <summary>
        /// No upper bound of 24 is applied to a daily figure. A value of 25f is written and marked
        /// dirty like any other change.
        /// </summary>
        public float? RunningHoursDailyDieselGeneratorFour
        {
            get => base.Entity?.RunningHoursDailyDieselGeneratorFour ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.RunningHoursDailyDieselGeneratorFour, value))
                    {
                        base.Entity.RunningHoursDailyDieselGeneratorFour = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => RunningHoursDailyDieselGeneratorFour);
                }
            }
        }
        /// <summary>
        /// Daily and total hours are independent. Setting 12f daily leaves
        /// RunningHoursTotalDieselGeneratorOne unchanged, so totals are not accumulated here.
        /// </summary>
        public float? RunningHoursDailyDieselGeneratorOne
        {
            get => base.Entity?.RunningHoursDailyDieselGeneratorOne ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.RunningHoursDailyDieselGeneratorOne, value))
                    {
                        base.Entity.RunningHoursDailyDieselGeneratorOne = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => RunningHoursDailyDieselGeneratorOne);
                }
            }
        }
        /// <summary>
        /// Each generator has its own property. Assignments here never affect One, Two or Four, and
        /// only RunningHoursDailyDieselGeneratorThree is notified.
        /// </summary>
        public float? RunningHoursDailyDieselGeneratorThree
        {
            get => base.Entity?.RunningHoursDailyDieselGeneratorThree ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.RunningHoursDailyDieselGeneratorThree, value))
                    {
                        base.Entity.RunningHoursDailyDieselGeneratorThree = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => RunningHoursDailyDieselGeneratorThree);
                }
            }
        }
        /// <summary>
        /// Fractional hours such as 7.5f are kept as given. Nothing rounds to whole hours on the
        /// way in.
        /// </summary>
        public float? RunningHoursDailyDieselGeneratorTwo
        {
            get => base.Entity?.RunningHoursDailyDieselGeneratorTwo ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.RunningHoursDailyDieselGeneratorTwo, value))
                    {
                        base.Entity.RunningHoursDailyDieselGeneratorTwo = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => RunningHoursDailyDieselGeneratorTwo);
                }
            }
        }
        /// <summary>
        /// Not linked to the FreshWaterProduction values. Entering hours here recomputes no
        /// production figure.
        /// </summary>
        public float? RunningHoursDailyFreshWaterGenerator
        {
            get => base.Entity?.RunningHoursDailyFreshWaterGenerator ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.RunningHoursDailyFreshWaterGenerator, value))
                    {
                        base.Entity.RunningHoursDailyFreshWaterGenerator = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => RunningHoursDailyFreshWaterGenerator);
                }
            }
        }
        /// <summary>
        /// Assigning 24f over a stored 24f makes no write. Only RaisePropertyChanged runs, and
        /// AddConditionalIsDirty is not reached.
        /// </summary>
        public float? RunningHoursDailyMainEngineOne
        {
            get => base.Entity?.RunningHoursDailyMainEngineOne ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.RunningHoursDailyMainEngineOne, value))
                    {
                        base.Entity.RunningHoursDailyMainEngineOne = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => RunningHoursDailyMainEngineOne);
                }
            }
        }
        /// <summary>
        /// Left null, the getter returns null rather than 0, and assigning null again changes
        /// nothing.
        /// </summary>
        public float? RunningHoursDailyMainEngineTwo
        {
            get => base.Entity?.RunningHoursDailyMainEngineTwo ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.RunningHoursDailyMainEngineTwo, value))
                    {
                        base.Entity.RunningHoursDailyMainEngineTwo = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => RunningHoursDailyMainEngineTwo);
                }
            }
        }
        /// <summary>
        /// Each setter reads and writes only its own field. The order of assignment between this
        /// and PowerOutputShaftGenerator makes no difference.
        /// </summary>
        public float? RunningHoursDailyShaftGenerator
        {
            get => base.Entity?.RunningHoursDailyShaftGenerator ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.RunningHoursDailyShaftGenerator, value))
                    {
                        base.Entity.RunningHoursDailyShaftGenerator = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => RunningHoursDailyShaftGenerator);
                }
            }
        }
        /// <summary>
        /// Each read goes through Entity. A value changed directly on the NoonReport object shows
        /// up on the next read here, even though no notification was raised for it.
        /// </summary>
        public float? RunningHoursDailyTurboGenerator
        {
            get => base.Entity?.RunningHoursDailyTurboGenerator ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.RunningHoursDailyTurboGenerator, value))
                    {
                        base.Entity.RunningHoursDailyTurboGenerator = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => RunningHoursDailyTurboGenerator);
                }
            }
        }
        /// <summary>
        /// A new total is not compared with the previous one. Setting 900f over 1000f is stored and
        /// marked dirty, so totals can move backwards through this setter.
        /// </summary>
        public float? RunningHoursTotalDieselGeneratorFour
        {
            get => base.Entity?.RunningHoursTotalDieselGeneratorFour ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.RunningHoursTotalDieselGeneratorFour, value))
                    {
                        base.Entity.RunningHoursTotalDieselGeneratorFour = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => RunningHoursTotalDieselGeneratorFour);
                }
            }
        }
        /// <summary>
        /// Around 100000 hours, adjacent floats are 0.0078125 apart. An increment smaller than that
        /// rounds to the stored value and is skipped as unchanged.
        /// </summary>
        public float? RunningHoursTotalDieselGeneratorOne
        {
            get => base.Entity?.RunningHoursTotalDieselGeneratorOne ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.RunningHoursTotalDieselGeneratorOne, value))
                    {
                        base.Entity.RunningHoursTotalDieselGeneratorOne = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => RunningHoursTotalDieselGeneratorOne);
                }
            }
        }
        /// <summary>
        /// Example: with 4500f stored, setting 4512f writes it, calls AddConditionalIsDirty and
        /// notifies. Setting 4512f again afterwards only notifies.
        /// </summary>
        public float? RunningHoursTotalDieselGeneratorThree
        {
            get => base.Entity?.RunningHoursTotalDieselGeneratorThree ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.RunningHoursTotalDieselGeneratorThree, value))
                    {
                        base.Entity.RunningHoursTotalDieselGeneratorThree = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => RunningHoursTotalDieselGeneratorThree);
                }
            }
        }
        /// <summary>
        /// Null is allowed. A total cleared to null stays distinct from 0f, both when compared and
        /// when read back.
        /// </summary>
        public float? RunningHoursTotalDieselGeneratorTwo
        {
            get => base.Entity?.RunningHoursTotalDieselGeneratorTwo ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.RunningHoursTotalDieselGeneratorTwo, value))
                    {
                        base.Entity.RunningHoursTotalDieselGeneratorTwo = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => RunningHoursTotalDieselGeneratorTwo);
                }
            }
        }
        /// <summary>
        /// When adding a property by copying this block, update the getter, the comparison, the
        /// write and the lambda together, since each names the field separately.
        /// </summary>
        public float? RunningHoursTotalFreshWaterGenerator
        {
            get => base.Entity?.RunningHoursTotalFreshWaterGenerator ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.RunningHoursTotalFreshWaterGenerator, value))
                    {
                        base.Entity.RunningHoursTotalFreshWaterGenerator = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => RunningHoursTotalFreshWaterGenerator);
                }
            }
        }
        /// <summary>
        /// An int such as 5000 converts implicitly to float before the comparison. It therefore
        /// equals a stored 5000f and writes nothing.
        /// </summary>
        public float? RunningHoursTotalMainEngineOne
        {
            get => base.Entity?.RunningHoursTotalMainEngineOne ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.RunningHoursTotalMainEngineOne, value))
                    {
                        base.Entity.RunningHoursTotalMainEngineOne = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => RunningHoursTotalMainEngineOne);
                }
            }
        }
        /// <summary>
        /// Parallel to RunningHoursTotalMainEngineOne, but neither property reads or changes the
        /// other.
        /// </summary>
        public float? RunningHoursTotalMainEngineTwo
        {
            get => base.Entity?.RunningHoursTotalMainEngineTwo ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.RunningHoursTotalMainEngineTwo, value))
                    {
                        base.Entity.RunningHoursTotalMainEngineTwo = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => RunningHoursTotalMainEngineTwo);
                }
            }
        }
        /// <summary>
        /// A change here raises a notification only for RunningHoursTotalShaftGenerator.
        /// PowerOutputShaftGenerator and the daily shaft hours raise none.
        /// </summary>
        public float? RunningHoursTotalShaftGenerator
        {
            get => base.Entity?.RunningHoursTotalShaftGenerator ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.RunningHoursTotalShaftGenerator, value))
                    {
                        base.Entity.RunningHoursTotalShaftGenerator = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => RunningHoursTotalShaftGenerator);
                }
            }
        }
        /// <summary>
        /// When Entity is null, this setter returns without running any of its steps, so it throws
        /// nothing.
        /// </summary>
        public float? RunningHoursTotalTurboGenerator
        {
            get => base.Entity?.RunningHoursTotalTurboGenerator ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.RunningHoursTotalTurboGenerator, value))
                    {
                        base.Entity.RunningHoursTotalTurboGenerator = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => RunningHoursTotalTurboGenerator);
                }
            }
        }
        /// <summary>
        /// DateTime.Equals compares ticks and ignores Kind. Assigning the same ticks tagged Utc
        /// over a stored Local value counts as unchanged, so the stored Kind is kept. No time zone
        /// conversion happens here.
        /// </summary>
        public System.DateTime? SeaPassageActivityDate
        {
            get => base.Entity?.SeaPassageActivityDate ?? default(System.DateTime?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.SeaPassageActivityDate, value))
                    {
                        base.Entity.SeaPassageActivityDate = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => SeaPassageActivityDate);
                }
            }
        }
        /// <summary>
        /// Null, false and true are three distinct states. Changing null to false is a write and a
        /// dirty call, while false to false only notifies.
        /// </summary>
        public bool? SpaRouteChanged
        {
            get => base.Entity?.SpaRouteChanged ?? default(bool?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.SpaRouteChanged, value))
                    {
                        base.Entity.SpaRouteChanged = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => SpaRouteChanged);
                }
            }
        }
        /// <summary>
        /// Stored as entered and not computed from ObservedSlip, Rpm or the distances. Setting it
        /// changes none of them.
        /// </summary>
        public float? TrueSlip
        {
            get => base.Entity?.TrueSlip ?? default(float?);
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.TrueSlip, value))
                    {
                        base.Entity.TrueSlip = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => TrueSlip);
                }
            }
        }

        #endregion // Public Properties

    }
}
