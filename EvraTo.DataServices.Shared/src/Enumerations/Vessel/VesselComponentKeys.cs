/*
 * Names vessel machinery and system components. The first thirteen members each carry a display
 * name and lookup key through EnumValueData, and the rest are bare explicit values. Names use $
 * strings without placeholders, so they stay constant text, which attribute arguments need.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel;

public enum VesselComponentKeys
{
    [EnumValueData(Name = $"Oil Fired Boilers", KeyValue = "GLAS00000087")]
    OilFiredBoilers,
    
    [EnumValueData(Name = $"Exhaust Gas Economiser", KeyValue = "GLAS00000088")]
    ExhaustGasEconomiser,
    
    [EnumValueData(Name = $"Main Generator Sets", KeyValue = "GLAS00000546")]
    MainGeneratorSets,
    
    [EnumValueData(Name = $"Turbocharger", KeyValue = "GLAS00000561")]
    Turbocharger,
    
    [EnumValueData(Name = $"Main Propulsion Engine (Slow Speed)", KeyValue = "GLAS00000853")]
    MainPropulsionEngine_SlowSpeed,
    
    [EnumValueData(Name = $"Main Propulsion Engine (Medium Speed)", KeyValue = "GLAS00000854")]
    MainPropulsionEngine_MediumSpeed,
    
    [EnumValueData(Name = $"Thrusters (Forward & Aft)", KeyValue = "GLAS00000860")]
    Thrusters_Forward_And_Aft,
    
    [EnumValueData(Name = $"Turbochargers", KeyValue = "GLAS00000889")]
    Turbochargers,
    
    /// <summary>
    /// Turbochargers2 has its own key, so it stays distinct from Turbochargers and Turbocharger
    /// despite the similar names.
    /// </summary>
    [EnumValueData(Name = $"Turbochargers2", KeyValue = "GLAS00000890")]
    Turbochargers2,
    
    [EnumValueData(Name = $"Main Propulsion Engine (Steam Turbine)", KeyValue = "GLAS00002020")]
    MainPropulsionEngine_SteamTurbine,

    [EnumValueData(Name=$"ECDIS", KeyValue = "SYST00000082")]
    ECDIS,
    
    /// <summary>
    /// This key is digits only, unlike the others, so code handling keys can't rely on one prefix
    /// format.
    /// </summary>
    [EnumValueData(Name= $"STORES (Consumables)",KeyValue = "1020")]
    StoreConsumables,
    
    [EnumValueData(Name =$"SURVEYS & SERVICES", KeyValue = "SYST00000190")]
    SurveysAndServices,
    /// <summary>
    /// The implicit members run 0 to 12, so explicit numbering starts at 13. Adding an implicit
    /// member above would make SurveysAndServices 13 and alias this one.
    /// </summary>
    DieselElectricMainEngineGenerator = 13,
    Engine = 14,
    MainEngineId = 15,
    MotorPropulsionMainEngine = 16,
    SteamEngine = 17,
    Thruster = 18,
}
