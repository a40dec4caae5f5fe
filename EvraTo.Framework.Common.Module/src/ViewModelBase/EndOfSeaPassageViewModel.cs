/*
 * Exposes the fields of an EndOfSeaPassage record as bindable properties on a view model built
 * over BaseEntityWrapper. Every getter reads straight from the wrapped Entity. When no entity is
 * attached, nullable properties yield null and the two non-nullable ones yield a default. Every
 * setter does nothing without an entity; otherwise it compares the incoming value with the stored
 * one through object.Equals, writes and calls AddConditionalIsDirty only on a difference, and then
 * raises a change notification for that property whether or not anything changed. No property
 * reads or writes another, so fields are independent and can be set in any order.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase;

/// <summary>
/// Holds no state of its own; the wrapped Entity is the only store, so code that mutates the entity
/// directly changes what these getters return without this class raising any notification.
/// </summary>
public class EndOfSeaPassageViewModel : BaseEntityWrapper<EndOfSeaPassage>
{
    /// <summary>
    /// Every other property in the class copies this shape, so the step comments below explain them
    /// all.
    /// </summary>
    public float? AverageSpeed
    {
        // The null-conditional read turns a missing entity into null, so a bound field shows empty
        // instead of throwing a NullReferenceException.
        get => Entity?.AverageSpeed;
        set
        {
            // With no entity the setter returns before notifying, so the edit is dropped: nothing
            // is stored, nothing is marked dirty and no notification is raised.
            if (Entity == null) return;
            // Static object.Equals boxes both nullables. Two nulls compare equal, null against a
            // value does not, and two floats compare by value, so setting 12.5 onto a stored 12.5
            // skips the write.
            if (!Equals(Entity.AverageSpeed, value))
            {
                Entity.AverageSpeed = value;
                // Reached only after a real write, so setting the same value repeatedly adds no
                // dirty call; what the call records is decided by the base class.
                AddConditionalIsDirty();
            }
            // Sits outside the if, so it fires on every set made while an entity is present,
            // including a set to the value already stored.
            RaisePropertyChanged(() => AverageSpeed);
        }
    }
    /// <summary>
    /// This setter writes only BoilerDieselOil and raises a notification for no other property,
    /// including any of the totals.
    /// </summary>
    public float? BoilerDieselOil
    {
        get => Entity?.BoilerDieselOil;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.BoilerDieselOil, value))
            {
                Entity.BoilerDieselOil = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => BoilerDieselOil);
        }
    }
    /// <summary>
    /// Null and zero differ here: clearing a stored 0 to null counts as a change and reaches the
    /// dirty call, while setting 0 onto 0 does not.
    /// </summary>
    public float? BoilerFuelOil
    {
        get => Entity?.BoilerFuelOil;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.BoilerFuelOil, value))
            {
                Entity.BoilerFuelOil = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => BoilerFuelOil);
        }
    }
    /// <summary>
    /// float.Equals treats NaN as equal to NaN, so setting NaN onto a stored NaN skips the write
    /// and the dirty call.
    /// </summary>
    public float? BoilerGasOil
    {
        get => Entity?.BoilerGasOil;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.BoilerGasOil, value))
            {
                Entity.BoilerGasOil = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => BoilerGasOil);
        }
    }
    /// <summary>
    /// Zero and negative zero compare equal under float.Equals, so switching between them performs
    /// no write and the stored sign stays as it was.
    /// </summary>
    public float? BoilerLowSulphurFuelOil
    {
        get => Entity?.BoilerLowSulphurFuelOil;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.BoilerLowSulphurFuelOil, value))
            {
                Entity.BoilerLowSulphurFuelOil = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => BoilerLowSulphurFuelOil);
        }
    }
    /// <summary>
    /// One of four per-grade break consumption fields; each is stored separately and none is
    /// derived from another in this class.
    /// </summary>
    public float? BreakConsumptionDieselOil
    {
        get => Entity?.BreakConsumptionDieselOil;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.BreakConsumptionDieselOil, value))
            {
                Entity.BreakConsumptionDieselOil = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => BreakConsumptionDieselOil);
        }
    }
    /// <summary>
    /// The comparison is exact float equality with no tolerance, so 1.0 and 1.0000001 count as
    /// different and reach the dirty call.
    /// </summary>
    public float? BreakConsumptionFuelOil
    {
        get => Entity?.BreakConsumptionFuelOil;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.BreakConsumptionFuelOil, value))
            {
                Entity.BreakConsumptionFuelOil = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => BreakConsumptionFuelOil);
        }
    }
    /// <summary>
    /// Negative values are stored as given, because the setter only compares and writes without
    /// inspecting the number.
    /// </summary>
    public float? BreakConsumptionGasOil
    {
        get => Entity?.BreakConsumptionGasOil;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.BreakConsumptionGasOil, value))
            {
                Entity.BreakConsumptionGasOil = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => BreakConsumptionGasOil);
        }
    }
    /// <summary>
    /// A set with an equal value still raises the notification, so bindings re-read the stored
    /// number after every edit.
    /// </summary>
    public float? BreakConsumptionLowSulphurFuelOil
    {
        get => Entity?.BreakConsumptionLowSulphurFuelOil;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.BreakConsumptionLowSulphurFuelOil, value))
            {
                Entity.BreakConsumptionLowSulphurFuelOil = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => BreakConsumptionLowSulphurFuelOil);
        }
    }
    /// <summary>
    /// Reads go through Entity on every access with no cached copy, so a value changed directly on
    /// the entity shows on the next read.
    /// </summary>
    public float? CargoHeatDieselOil
    {
        get => Entity?.CargoHeatDieselOil;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.CargoHeatDieselOil, value))
            {
                Entity.CargoHeatDieselOil = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => CargoHeatDieselOil);
        }
    }
    /// <summary>
    /// Setting null onto a stored null only raises the notification, because object.Equals(null,
    /// null) is true.
    /// </summary>
    public float? CargoHeatFuelOil
    {
        get => Entity?.CargoHeatFuelOil;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.CargoHeatFuelOil, value))
            {
                Entity.CargoHeatFuelOil = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => CargoHeatFuelOil);
        }
    }
    /// <summary>
    /// Changing from null to 0 counts as a change: a boxed 0 is not null, so the entity is written
    /// and the dirty call runs.
    /// </summary>
    public float? CargoHeatGasOil
    {
        get => Entity?.CargoHeatGasOil;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.CargoHeatGasOil, value))
            {
                Entity.CargoHeatGasOil = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => CargoHeatGasOil);
        }
    }
    /// <summary>
    /// Completes the four cargo heating grades; each grade notifies under its own name only.
    /// </summary>
    public float? CargoHeatLowSulphurFuelOil
    {
        get => Entity?.CargoHeatLowSulphurFuelOil;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.CargoHeatLowSulphurFuelOil, value))
            {
                Entity.CargoHeatLowSulphurFuelOil = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => CargoHeatLowSulphurFuelOil);
        }
    }
    /// <summary>
    /// decimal.Equals compares numeric value, not scale. Setting 1.00 onto a stored 1.0 counts as
    /// equal, so the entity keeps 1.0 and no dirty call is made.
    /// </summary>
    public decimal? Clock
    {
        get => Entity?.Clock;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.Clock, value))
            {
                Entity.Clock = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => Clock);
        }
    }
    /// <summary>
    /// Typed as a nullable byte, so only null or 0 to 255 can reach the entity; a wider number has
    /// to be converted before this setter receives it.
    /// </summary>
    public byte? CounterRollover
    {
        get => Entity?.CounterRollover;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.CounterRollover, value))
            {
                Entity.CounterRollover = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => CounterRollover);
        }
    }
    /// <summary>
    /// Stored exactly as given with no normalising, so 360 and 0 are distinct values and switching
    /// between them counts as a change.
    /// </summary>
    public float? Course
    {
        get => Entity?.Course;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.Course, value))
            {
                Entity.Course = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => Course);
        }
    }
    /// <summary>
    /// First of four diesel generator grades, shaped like the main engine, boiler, break and cargo
    /// heating groups.
    /// </summary>
    public float? DieselGeneratorConsumptionDieselOil
    {
        get => Entity?.DieselGeneratorConsumptionDieselOil;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.DieselGeneratorConsumptionDieselOil, value))
            {
                Entity.DieselGeneratorConsumptionDieselOil = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => DieselGeneratorConsumptionDieselOil);
        }
    }
    /// <summary>
    /// With a null Entity the getter gives null and the setter neither writes nor notifies.
    /// </summary>
    public float? DieselGeneratorConsumptionFuelOil
    {
        get => Entity?.DieselGeneratorConsumptionFuelOil;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.DieselGeneratorConsumptionFuelOil, value))
            {
                Entity.DieselGeneratorConsumptionFuelOil = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => DieselGeneratorConsumptionFuelOil);
        }
    }
    /// <summary>
    /// A value entered twice in a row reaches the dirty call at most once, since the second set
    /// finds the same float already stored.
    /// </summary>
    public float? DieselGeneratorConsumptionGasOil
    {
        get => Entity?.DieselGeneratorConsumptionGasOil;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.DieselGeneratorConsumptionGasOil, value))
            {
                Entity.DieselGeneratorConsumptionGasOil = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => DieselGeneratorConsumptionGasOil);
        }
    }
    /// <summary>
    /// The lambda names the property directly, so renaming the property with refactoring tools also
    /// renames it in the notification.
    /// </summary>
    public float? DieselGeneratorConsumptionLowSulphurFuelOil
    {
        get => Entity?.DieselGeneratorConsumptionLowSulphurFuelOil;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.DieselGeneratorConsumptionLowSulphurFuelOil, value))
            {
                Entity.DieselGeneratorConsumptionLowSulphurFuelOil = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => DieselGeneratorConsumptionLowSulphurFuelOil);
        }
    }
    /// <summary>
    /// Independent of DistanceOnLog and DistanceOnPassage; setting this raises no notification for
    /// either.
    /// </summary>
    public float? DistanceDuringBreak
    {
        get => Entity?.DistanceDuringBreak;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.DistanceDuringBreak, value))
            {
                Entity.DistanceDuringBreak = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => DistanceDuringBreak);
        }
    }
    /// <summary>
    /// The float is written exactly as given; a value of 0 stays 0 and is not turned into null.
    /// </summary>
    public float? DistanceOnLog
    {
        get => Entity?.DistanceOnLog;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.DistanceOnLog, value))
            {
                Entity.DistanceOnLog = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => DistanceOnLog);
        }
    }
    /// <summary>
    /// Not linked to TotalDistance here: changing one leaves the other and its binding untouched.
    /// </summary>
    public float? DistanceOnPassage
    {
        get => Entity?.DistanceOnPassage;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.DistanceOnPassage, value))
            {
                Entity.DistanceOnPassage = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => DistanceOnPassage);
        }
    }
    /// <summary>
    /// A null input is stored as null, clearing the field on the entity, provided the entity held a
    /// value before.
    /// </summary>
    public float? DistanceToGo
    {
        get => Entity?.DistanceToGo;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.DistanceToGo, value))
            {
                Entity.DistanceToGo = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => DistanceToGo);
        }
    }
    /// <summary>
    /// Paired with DraftForeOnDeparture but stored independently; editing the aft draft raises no
    /// notification for the fore draft.
    /// </summary>
    public float? DraftAftOnDeparture
    {
        get => Entity?.DraftAftOnDeparture;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.DraftAftOnDeparture, value))
            {
                Entity.DraftAftOnDeparture = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => DraftAftOnDeparture);
        }
    }
    /// <summary>
    /// Exact float comparison means a re-entered draft that parses to a different float, even in
    /// the last digit, counts as a change.
    /// </summary>
    public float? DraftForeOnDeparture
    {
        get => Entity?.DraftForeOnDeparture;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.DraftForeOnDeparture, value))
            {
                Entity.DraftForeOnDeparture = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => DraftForeOnDeparture);
        }
    }
    /// <summary>
    /// First of the domestic and technical fresh water pairs; consumption, production and remaining
    /// are separate fields, and none is computed from another here.
    /// </summary>
    public float? FreshWaterConsumptionDomestic
    {
        get => Entity?.FreshWaterConsumptionDomestic;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.FreshWaterConsumptionDomestic, value))
            {
                Entity.FreshWaterConsumptionDomestic = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => FreshWaterConsumptionDomestic);
        }
    }
    /// <summary>
    /// Read and written the same way as its domestic counterpart, under its own notification name.
    /// </summary>
    public float? FreshWaterConsumptionTechnical
    {
        get => Entity?.FreshWaterConsumptionTechnical;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.FreshWaterConsumptionTechnical, value))
            {
                Entity.FreshWaterConsumptionTechnical = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => FreshWaterConsumptionTechnical);
        }
    }
    /// <summary>
    /// Setting this does not adjust FreshWaterRemainingOnBoardDomestic; that field changes only
    /// through its own setter or on the entity.
    /// </summary>
    public float? FreshWaterProductionDomestic
    {
        get => Entity?.FreshWaterProductionDomestic;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.FreshWaterProductionDomestic, value))
            {
                Entity.FreshWaterProductionDomestic = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => FreshWaterProductionDomestic);
        }
    }
    /// <summary>
    /// Both null-to-value and value-to-null transitions count as changes and reach
    /// AddConditionalIsDirty.
    /// </summary>
    public float? FreshWaterProductionTechnical
    {
        get => Entity?.FreshWaterProductionTechnical;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.FreshWaterProductionTechnical, value))
            {
                Entity.FreshWaterProductionTechnical = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => FreshWaterProductionTechnical);
        }
    }
    /// <summary>
    /// Unlike its technical pair this is a nullable decimal, so decimal rules apply: 5 and 5.000
    /// compare equal, and the stored scale is kept.
    /// </summary>
    public decimal? FreshWaterRemainingOnBoardDomestic
    {
        get => Entity?.FreshWaterRemainingOnBoardDomestic;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.FreshWaterRemainingOnBoardDomestic, value))
            {
                Entity.FreshWaterRemainingOnBoardDomestic = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => FreshWaterRemainingOnBoardDomestic);
        }
    }
    /// <summary>
    /// A float, unlike the decimal domestic field, so a figure such as 0.1 is held exactly in the
    /// domestic field but only approximately here.
    /// </summary>
    public float? FreshWaterRemainingOnBoardTechnical
    {
        get => Entity?.FreshWaterRemainingOnBoardTechnical;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.FreshWaterRemainingOnBoardTechnical, value))
            {
                Entity.FreshWaterRemainingOnBoardTechnical = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => FreshWaterRemainingOnBoardTechnical);
        }
    }
    /// <summary>
    /// Held as a nullable short, so any whole number from -32768 to 32767 is stored as given,
    /// separately from the minutes field.
    /// </summary>
    public short? LatitudeDegrees
    {
        get => Entity?.LatitudeDegrees;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.LatitudeDegrees, value))
            {
                Entity.LatitudeDegrees = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => LatitudeDegrees);
        }
    }
    /// <summary>
    /// Degrees and minutes are set one at a time, so anything showing a combined position receives
    /// two separate notifications when both change.
    /// </summary>
    public short? LatitudeMinutes
    {
        get => Entity?.LatitudeMinutes;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.LatitudeMinutes, value))
            {
                Entity.LatitudeMinutes = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => LatitudeMinutes);
        }
    }
    /// <summary>
    /// The short comparison is exact integer equality; setting 0 onto a stored null is a change.
    /// </summary>
    public short? LongitudeDegrees
    {
        get => Entity?.LongitudeDegrees;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.LongitudeDegrees, value))
            {
                Entity.LongitudeDegrees = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => LongitudeDegrees);
        }
    }
    /// <summary>
    /// Whole minutes only, because the type is short; a fractional minute cannot be held by this
    /// property.
    /// </summary>
    public short? LongitudeMinutes
    {
        get => Entity?.LongitudeMinutes;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.LongitudeMinutes, value))
            {
                Entity.LongitudeMinutes = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => LongitudeMinutes);
        }
    }
    /// <summary>
    /// Main engine consumption is split by fuel grade in the same way as the boiler, break, cargo
    /// heating and diesel generator groups.
    /// </summary>
    public float? MainEngineConsumptionDieselOil
    {
        get => Entity?.MainEngineConsumptionDieselOil;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.MainEngineConsumptionDieselOil, value))
            {
                Entity.MainEngineConsumptionDieselOil = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => MainEngineConsumptionDieselOil);
        }
    }
    /// <summary>
    /// The write reaches the wrapped entity before the notification, so handlers reading the getter
    /// already see the new value.
    /// </summary>
    public float? MainEngineConsumptionFuelOil
    {
        get => Entity?.MainEngineConsumptionFuelOil;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.MainEngineConsumptionFuelOil, value))
            {
                Entity.MainEngineConsumptionFuelOil = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => MainEngineConsumptionFuelOil);
        }
    }
    /// <summary>
    /// No rounding happens here: the getter returns exactly the float that was stored.
    /// </summary>
    public float? MainEngineConsumptionGasOil
    {
        get => Entity?.MainEngineConsumptionGasOil;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.MainEngineConsumptionGasOil, value))
            {
                Entity.MainEngineConsumptionGasOil = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => MainEngineConsumptionGasOil);
        }
    }
    /// <summary>
    /// Raises no notification for TotalLSFO; that property changes only when it is set itself.
    /// </summary>
    public float? MainEngineConsumptionLowSulphurFuelOil
    {
        get => Entity?.MainEngineConsumptionLowSulphurFuelOil;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.MainEngineConsumptionLowSulphurFuelOil, value))
            {
                Entity.MainEngineConsumptionLowSulphurFuelOil = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => MainEngineConsumptionLowSulphurFuelOil);
        }
    }
    /// <summary>
    /// Stored independently of TrueSlip; setting one leaves the other as it was.
    /// </summary>
    public float? ObservedSlip
    {
        get => Entity?.ObservedSlip;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.ObservedSlip, value))
            {
                Entity.ObservedSlip = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => ObservedSlip);
        }
    }
    /// <summary>
    /// A fifth set of four grades, handled exactly like the main engine and boiler sets.
    /// </summary>
    public float? OtherDieselOil
    {
        get => Entity?.OtherDieselOil;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.OtherDieselOil, value))
            {
                Entity.OtherDieselOil = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => OtherDieselOil);
        }
    }
    /// <summary>
    /// An equal value skips the write but the notification still fires, so handlers run even when
    /// the entity did not change.
    /// </summary>
    public float? OtherFuelOil
    {
        get => Entity?.OtherFuelOil;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.OtherFuelOil, value))
            {
                Entity.OtherFuelOil = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => OtherFuelOil);
        }
    }
    /// <summary>
    /// Setting 2.5 onto a stored null writes 2.5 and makes the dirty call; setting 2.5 again only
    /// notifies.
    /// </summary>
    public float? OtherGasOil
    {
        get => Entity?.OtherGasOil;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.OtherGasOil, value))
            {
                Entity.OtherGasOil = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => OtherGasOil);
        }
    }
    /// <summary>
    /// Last of the other-consumption grades; no sum over the grades is kept in this class.
    /// </summary>
    public float? OtherLowSulphurFuelOil
    {
        get => Entity?.OtherLowSulphurFuelOil;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.OtherLowSulphurFuelOil, value))
            {
                Entity.OtherLowSulphurFuelOil = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => OtherLowSulphurFuelOil);
        }
    }
    /// <summary>
    /// Power outputs for the diesel engine, main engine, shaft generator and turbo generator are
    /// four unrelated fields with no shared total.
    /// </summary>
    public float? PowerOutputDieselEngine
    {
        get => Entity?.PowerOutputDieselEngine;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.PowerOutputDieselEngine, value))
            {
                Entity.PowerOutputDieselEngine = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => PowerOutputDieselEngine);
        }
    }
    /// <summary>
    /// Any float is stored, including 0, which is kept distinct from null by the Equals comparison.
    /// </summary>
    public float? PowerOutputMainEngine
    {
        get => Entity?.PowerOutputMainEngine;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.PowerOutputMainEngine, value))
            {
                Entity.PowerOutputMainEngine = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => PowerOutputMainEngine);
        }
    }
    /// <summary>
    /// Clearing this to null while the entity holds a number counts as a change.
    /// </summary>
    public float? PowerOutputShaftGenerator
    {
        get => Entity?.PowerOutputShaftGenerator;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.PowerOutputShaftGenerator, value))
            {
                Entity.PowerOutputShaftGenerator = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => PowerOutputShaftGenerator);
        }
    }
    /// <summary>
    /// Same comparison and notification steps as the other power outputs, under its own name.
    /// </summary>
    public float? PowerOutputTurboGenerator
    {
        get => Entity?.PowerOutputTurboGenerator;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.PowerOutputTurboGenerator, value))
            {
                Entity.PowerOutputTurboGenerator = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => PowerOutputTurboGenerator);
        }
    }
    /// <summary>
    /// Remaining-on-board figures are set directly and are not reduced by any consumption setter in
    /// this class.
    /// </summary>
    public float? RemainingOnBoardDieselOil
    {
        get => Entity?.RemainingOnBoardDieselOil;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.RemainingOnBoardDieselOil, value))
            {
                Entity.RemainingOnBoardDieselOil = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => RemainingOnBoardDieselOil);
        }
    }
    /// <summary>
    /// Setting 100 onto a stored 100 makes no write and no dirty call, but the binding is still
    /// told to re-read.
    /// </summary>
    public float? RemainingOnBoardFuelOil
    {
        get => Entity?.RemainingOnBoardFuelOil;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.RemainingOnBoardFuelOil, value))
            {
                Entity.RemainingOnBoardFuelOil = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => RemainingOnBoardFuelOil);
        }
    }
    /// <summary>
    /// Stored as given; nothing here checks it against the consumption or total gas oil figures.
    /// </summary>
    public float? RemainingOnBoardGasOil
    {
        get => Entity?.RemainingOnBoardGasOil;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.RemainingOnBoardGasOil, value))
            {
                Entity.RemainingOnBoardGasOil = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => RemainingOnBoardGasOil);
        }
    }
    /// <summary>
    /// Completes the four remaining-on-board grades; each notifies under its own name only.
    /// </summary>
    public float? RemainingOnBoardLowSulphurFuelOil
    {
        get => Entity?.RemainingOnBoardLowSulphurFuelOil;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.RemainingOnBoardLowSulphurFuelOil, value))
            {
                Entity.RemainingOnBoardLowSulphurFuelOil = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => RemainingOnBoardLowSulphurFuelOil);
        }
    }
    /// <summary>
    /// Held as a float, which represents whole numbers exactly only up to 16,777,216; larger totals
    /// are stored as the nearest representable value.
    /// </summary>
    public float? RevolutionsTotal
    {
        get => Entity?.RevolutionsTotal;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.RevolutionsTotal, value))
            {
                Entity.RevolutionsTotal = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => RevolutionsTotal);
        }
    }
    /// <summary>
    /// A float, so fractional revolutions per minute are kept as given.
    /// </summary>
    public float? Rpm
    {
        get => Entity?.Rpm;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.Rpm, value))
            {
                Entity.Rpm = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => Rpm);
        }
    }
    /// <summary>
    /// Daily running hours are kept separately from the matching totals; setting a daily figure
    /// does not add to RunningHoursTotalDieselGeneratorFour.
    /// </summary>
    public float? RunningHoursDailyDieselGeneratorFour
    {
        get => Entity?.RunningHoursDailyDieselGeneratorFour;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.RunningHoursDailyDieselGeneratorFour, value))
            {
                Entity.RunningHoursDailyDieselGeneratorFour = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => RunningHoursDailyDieselGeneratorFour);
        }
    }
    /// <summary>
    /// The generator number lives in the property name, so each of the four generators has its own
    /// field and notification.
    /// </summary>
    public float? RunningHoursDailyDieselGeneratorOne
    {
        get => Entity?.RunningHoursDailyDieselGeneratorOne;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.RunningHoursDailyDieselGeneratorOne, value))
            {
                Entity.RunningHoursDailyDieselGeneratorOne = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => RunningHoursDailyDieselGeneratorOne);
        }
    }
    /// <summary>
    /// An equal value only triggers the notification; a new value also writes the entity and makes
    /// the dirty call.
    /// </summary>
    public float? RunningHoursDailyDieselGeneratorThree
    {
        get => Entity?.RunningHoursDailyDieselGeneratorThree;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.RunningHoursDailyDieselGeneratorThree, value))
            {
                Entity.RunningHoursDailyDieselGeneratorThree = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => RunningHoursDailyDieselGeneratorThree);
        }
    }
    /// <summary>
    /// A change from 8 to 8.0 is no change, since both parse to the same float.
    /// </summary>
    public float? RunningHoursDailyDieselGeneratorTwo
    {
        get => Entity?.RunningHoursDailyDieselGeneratorTwo;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.RunningHoursDailyDieselGeneratorTwo, value))
            {
                Entity.RunningHoursDailyDieselGeneratorTwo = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => RunningHoursDailyDieselGeneratorTwo);
        }
    }
    /// <summary>
    /// Independent of the fresh water production fields; nothing here links running hours to water
    /// produced.
    /// </summary>
    public float? RunningHoursDailyFreshWaterGenerator
    {
        get => Entity?.RunningHoursDailyFreshWaterGenerator;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.RunningHoursDailyFreshWaterGenerator, value))
            {
                Entity.RunningHoursDailyFreshWaterGenerator = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => RunningHoursDailyFreshWaterGenerator);
        }
    }
    /// <summary>
    /// One of two main engine daily figures, each stored and notified on its own.
    /// </summary>
    public float? RunningHoursDailyMainEngineOne
    {
        get => Entity?.RunningHoursDailyMainEngineOne;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.RunningHoursDailyMainEngineOne, value))
            {
                Entity.RunningHoursDailyMainEngineOne = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => RunningHoursDailyMainEngineOne);
        }
    }
    /// <summary>
    /// Null is a valid stored value and differs from 0 in the comparison.
    /// </summary>
    public float? RunningHoursDailyMainEngineTwo
    {
        get => Entity?.RunningHoursDailyMainEngineTwo;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.RunningHoursDailyMainEngineTwo, value))
            {
                Entity.RunningHoursDailyMainEngineTwo = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => RunningHoursDailyMainEngineTwo);
        }
    }
    /// <summary>
    /// Separate from PowerOutputShaftGenerator; setting running hours raises no notification for
    /// power.
    /// </summary>
    public float? RunningHoursDailyShaftGenerator
    {
        get => Entity?.RunningHoursDailyShaftGenerator;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.RunningHoursDailyShaftGenerator, value))
            {
                Entity.RunningHoursDailyShaftGenerator = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => RunningHoursDailyShaftGenerator);
        }
    }
    /// <summary>
    /// Stored exactly as given; any range check happens outside this property.
    /// </summary>
    public float? RunningHoursDailyTurboGenerator
    {
        get => Entity?.RunningHoursDailyTurboGenerator;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.RunningHoursDailyTurboGenerator, value))
            {
                Entity.RunningHoursDailyTurboGenerator = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => RunningHoursDailyTurboGenerator);
        }
    }
    /// <summary>
    /// Totals are independent of the daily figures and are not recomputed when a daily value
    /// changes.
    /// </summary>
    public float? RunningHoursTotalDieselGeneratorFour
    {
        get => Entity?.RunningHoursTotalDieselGeneratorFour;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.RunningHoursTotalDieselGeneratorFour, value))
            {
                Entity.RunningHoursTotalDieselGeneratorFour = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => RunningHoursTotalDieselGeneratorFour);
        }
    }
    /// <summary>
    /// Setting a total lower than the stored one is written like any other change, because the
    /// comparison only tests equality.
    /// </summary>
    public float? RunningHoursTotalDieselGeneratorOne
    {
        get => Entity?.RunningHoursTotalDieselGeneratorOne;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.RunningHoursTotalDieselGeneratorOne, value))
            {
                Entity.RunningHoursTotalDieselGeneratorOne = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => RunningHoursTotalDieselGeneratorOne);
        }
    }
    /// <summary>
    /// Large totals held as float keep about seven significant digits, so small increments on a
    /// very large total may compare equal and be skipped.
    /// </summary>
    public float? RunningHoursTotalDieselGeneratorThree
    {
        get => Entity?.RunningHoursTotalDieselGeneratorThree;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.RunningHoursTotalDieselGeneratorThree, value))
            {
                Entity.RunningHoursTotalDieselGeneratorThree = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => RunningHoursTotalDieselGeneratorThree);
        }
    }
    /// <summary>
    /// The getter yields null when no entity is wrapped, just as for the daily figure of this
    /// generator.
    /// </summary>
    public float? RunningHoursTotalDieselGeneratorTwo
    {
        get => Entity?.RunningHoursTotalDieselGeneratorTwo;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.RunningHoursTotalDieselGeneratorTwo, value))
            {
                Entity.RunningHoursTotalDieselGeneratorTwo = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => RunningHoursTotalDieselGeneratorTwo);
        }
    }
    /// <summary>
    /// Stored apart from RunningHoursDailyFreshWaterGenerator; the two are set independently.
    /// </summary>
    public float? RunningHoursTotalFreshWaterGenerator
    {
        get => Entity?.RunningHoursTotalFreshWaterGenerator;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.RunningHoursTotalFreshWaterGenerator, value))
            {
                Entity.RunningHoursTotalFreshWaterGenerator = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => RunningHoursTotalFreshWaterGenerator);
        }
    }
    /// <summary>
    /// The main engine totals follow the same write-then-notify order as every other field.
    /// </summary>
    public float? RunningHoursTotalMainEngineOne
    {
        get => Entity?.RunningHoursTotalMainEngineOne;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.RunningHoursTotalMainEngineOne, value))
            {
                Entity.RunningHoursTotalMainEngineOne = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => RunningHoursTotalMainEngineOne);
        }
    }
    /// <summary>
    /// A null entity makes this set a no-op, with no notification.
    /// </summary>
    public float? RunningHoursTotalMainEngineTwo
    {
        get => Entity?.RunningHoursTotalMainEngineTwo;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.RunningHoursTotalMainEngineTwo, value))
            {
                Entity.RunningHoursTotalMainEngineTwo = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => RunningHoursTotalMainEngineTwo);
        }
    }
    /// <summary>
    /// Shaft generator total, kept separately from its daily hours and its power output.
    /// </summary>
    public float? RunningHoursTotalShaftGenerator
    {
        get => Entity?.RunningHoursTotalShaftGenerator;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.RunningHoursTotalShaftGenerator, value))
            {
                Entity.RunningHoursTotalShaftGenerator = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => RunningHoursTotalShaftGenerator);
        }
    }
    /// <summary>
    /// Last of the running-hours totals; no sum across engines or generators is kept here.
    /// </summary>
    public float? RunningHoursTotalTurboGenerator
    {
        get => Entity?.RunningHoursTotalTurboGenerator;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.RunningHoursTotalTurboGenerator, value))
            {
                Entity.RunningHoursTotalTurboGenerator = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => RunningHoursTotalTurboGenerator);
        }
    }
    /// <summary>
    /// DateTime.Equals compares ticks only and ignores Kind, so setting a Utc value onto a Local
    /// value with the same ticks skips the write and the entity keeps the old Kind.
    /// </summary>
    public DateTime? SeaPassageActivityDate
    {
        get => Entity?.SeaPassageActivityDate;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.SeaPassageActivityDate, value))
            {
                Entity.SeaPassageActivityDate = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => SeaPassageActivityDate);
        }
    }
    /// <summary>
    /// Three states are possible: null, true and false. Moving from null to false is a change
    /// because a boxed false is not null.
    /// </summary>
    public bool? SpaRouteChanged
    {
        get => Entity?.SpaRouteChanged;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.SpaRouteChanged, value))
            {
                Entity.SpaRouteChanged = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => SpaRouteChanged);
        }
    }
    /// <summary>
    /// Stored independently of ObservedSlip; neither value is derived from the other here.
    /// </summary>
    public float? TrueSlip
    {
        get => Entity?.TrueSlip;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.TrueSlip, value))
            {
                Entity.TrueSlip = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => TrueSlip);
        }
    }
    /// <summary>
    /// Totals are plain stored values: setting TotalFO does not touch any per-consumer fuel oil
    /// field, nor the reverse.
    /// </summary>
    public float? TotalFO
    {
        get => Entity?.TotalFO;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.TotalFO, value))
            {
                Entity.TotalFO = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => TotalFO);
        }
    }
    /// <summary>
    /// Kept apart from the per-consumer low sulphur fields, which never update it in this class.
    /// </summary>
    public float? TotalLSFO
    {
        get => Entity?.TotalLSFO;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.TotalLSFO, value))
            {
                Entity.TotalLSFO = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => TotalLSFO);
        }
    }
    /// <summary>
    /// Set directly and notified only under its own name.
    /// </summary>
    public float? TotalGO
    {
        get => Entity?.TotalGO;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.TotalGO, value))
            {
                Entity.TotalGO = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => TotalGO);
        }
    }
    /// <summary>
    /// Diesel oil total, stored as given and not summed from the diesel oil fields.
    /// </summary>
    public float? TotalDO
    {
        get => Entity?.TotalDO;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.TotalDO, value))
            {
                Entity.TotalDO = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => TotalDO);
        }
    }
    /// <summary>
    /// LNG has a total but no per-consumer fields in this class, so this is the only LNG figure
    /// exposed.
    /// </summary>
    public float? TotalLNG
    {
        get => Entity?.TotalLNG;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.TotalLNG, value))
            {
                Entity.TotalLNG = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => TotalLNG);
        }
    }
    /// <summary>
    /// Unlike the other date this property is non-nullable, so a binding can never set it to null
    /// through here.
    /// </summary>
    public DateTime CalculatedEOSP
    {
        // With no entity the ?? falls back to default(DateTime), which is DateTime.MinValue, so
        // the view shows that value rather than an empty field.
        get => Entity?.CalculatedEOSP ?? default;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.CalculatedEOSP, value))
            {
                Entity.CalculatedEOSP = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => CalculatedEOSP);
        }
    }
    /// <summary>
    /// A nullable float stored as given, with the same null-versus-zero distinction as the fuel
    /// fields.
    /// </summary>
    public float? CLO
    {
        get => Entity?.CLO;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.CLO, value))
            {
                Entity.CLO = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => CLO);
        }
    }
    /// <summary>
    /// Independent of BilgeWater and Slops; each raises its own notification only.
    /// </summary>
    public float? Sludge
    {
        get => Entity?.Sludge;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.Sludge, value))
            {
                Entity.Sludge = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => Sludge);
        }
    }
    /// <summary>
    /// Setting the same float twice leaves the dirty state untouched after the first change.
    /// </summary>
    public float? BilgeWater
    {
        get => Entity?.BilgeWater;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.BilgeWater, value))
            {
                Entity.BilgeWater = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => BilgeWater);
        }
    }
    /// <summary>
    /// A null input clears the stored quantity when one was present.
    /// </summary>
    public float? Slops
    {
        get => Entity?.Slops;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.Slops, value))
            {
                Entity.Slops = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => Slops);
        }
    }
    /// <summary>
    /// Not computed from DistanceOnPassage or DistanceOnLog here; it holds whatever was last set.
    /// </summary>
    public float? TotalDistance
    {
        get => Entity?.TotalDistance;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.TotalDistance, value))
            {
                Entity.TotalDistance = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => TotalDistance);
        }
    }
    /// <summary>
    /// TimeSpan.Equals compares ticks, so 90 minutes and 1.5 hours are equal and the second set
    /// makes no write.
    /// </summary>
    public TimeSpan? OffHireDuration
    {
        get => Entity?.OffHireDuration;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.OffHireDuration, value))
            {
                Entity.OffHireDuration = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => OffHireDuration);
        }
    }
    /// <summary>
    /// Stored as given; nothing here multiplies it by any distance, so TransportWork is not updated
    /// when this changes.
    /// </summary>
    public float? CargoQty
    {
        get => Entity?.CargoQty;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.CargoQty, value))
            {
                Entity.CargoQty = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => CargoQty);
        }
    }
    /// <summary>
    /// Non-nullable, so the view model cannot clear this field to null even if the entity allows
    /// it.
    /// </summary>
    public float TransportWork
    {
        // With no entity the getter returns 0, so an empty record cannot be told apart from a
        // genuine zero through this property.
        get => Entity?.TransportWork ?? 0f;
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.TransportWork, value))
            {
                Entity.TransportWork = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => TransportWork);
        }
    }
}
