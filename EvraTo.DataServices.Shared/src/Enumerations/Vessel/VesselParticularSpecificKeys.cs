/*
 * Lists engine and generator particulars. Each member has a display name and lookup key in
 * EnumValueData and no explicit numeric value, so values run 0 to 19 by declaration order. Main
 * engine entries come first, then the Generator-prefixed ones starting with GeneratorStroke at 11.
 * Inserting or moving any member renumbers every later one.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel;

public enum VesselParticularSpecificKeys
{
    [EnumValueData(Name = $"Output At MCR (kw)", KeyValue = "GLAS00000001")]
    OutputAtMCRKiloWatt,

    [EnumValueData(Name = $"Output At CSR (kW)", KeyValue = "GLAS00000002")]
    OutputAtCSRKiloWatt,
    [EnumValueData(Name = $"Revolutions At MCR", KeyValue = "GLASB0000001")]
    RevolutionsAtMCR,
    [EnumValueData(Name = $"Revolutions At CSR", KeyValue = "GLASB0000002")]
    RevolutionsAtCSR,
    [EnumValueData(Name = $"Rated Power Of Alternator (kW)", KeyValue = "GLAS00000018")]
    RatedPowerOfAlternatorKiloWatt,
    [EnumValueData(Name = $"Evaporation Rate (max) m3/hr", KeyValue = "GLAS00000052")]
    EvaporationRate_max_m3hr,

    [EnumValueData(Name = $"Number Of Cylinders", KeyValue = "GLAS00000006")]
    NumberOfCylinders,
    [EnumValueData(Name = $"Number of Turbochargers", KeyValue = "GLASB0000004")]
    NumberOfTurbochargers,
    [EnumValueData(Name = $"Stroke Length (mm)", KeyValue = "GLAS00000012")]
    StrokeLength,
    [EnumValueData(Name = $"Bore (mm)", KeyValue = "GLAS00000007")]
    Bore,
    [EnumValueData(Name = $"Number of Scavenge / Charge Air Coolers", KeyValue = "GLASB0000007")]
    NumberOfAirCooler,

    [EnumValueData(Name = $"Stroke(mm)", KeyValue = "GLAS00000015")]
    GeneratorStroke,
    /// <summary>
    /// This name differs from NumberOfCylinders only by the plural, so the key is what separates
    /// the engine field from the generator field.
    /// </summary>
    [EnumValueData(Name = $"Number Of Cylinder", KeyValue = "GLAS00000016")]
    GeneratorNumberOfCylinder,
   
    
    /// <summary>
    /// This has the same display name as Bore, so only the key and member name tell them apart, and
    /// a lookup by name would be ambiguous.
    /// </summary>
    [EnumValueData(Name = $"Bore (mm)", KeyValue = "GLAS00000017")]
    GeneratorBore,
    [EnumValueData(Name = $"P max @MCR (bar)", KeyValue = "GLAS00000019")]
    GeneratorMCR,
    [EnumValueData(Name = $"RPM", KeyValue = "GLAS00000058")]
    GeneratorRPM,
    [EnumValueData(Name = $"Voltage (V)", KeyValue = "GLASB0000005")]
    GeneratorVoltage,
    [EnumValueData(Name = $"Frequency (hz)", KeyValue = "GLASB0000006")]
    GeneratorFrequency,
    /// <summary>
    /// Numeric order follows declaration, not key order: this member is 18, while the next member,
    /// which has the lower key, is 19.
    /// </summary>
    [EnumValueData(Name = $"Number of air coolers", KeyValue = "GLASB0000010")]
    GeneratorNumberOfAirCoolers,
    [EnumValueData(Name = $"Number of turbochargers", KeyValue = "GLASB0000009")]
    GeneratorNumberOfTurbochargers,
}
