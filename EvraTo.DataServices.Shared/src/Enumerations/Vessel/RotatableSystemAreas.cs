/*
 * Identifies rotatable component areas of the slow-speed and medium-speed main propulsion engines
 * and of the main generator sets, each tagged with a display name and key value. Many display
 * names repeat across engine types, so only the key value or the member itself tells two areas
 * apart.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// Do not change the values of the enum since it causes breaking changes
    /// </summary>
    public enum RotatableSystemAreas
    {
        /// <summary>
        /// Numbering starts at 1 and there is no zero member, so default(RotatableSystemAreas)
        /// holds 0, which matches no named area.
        /// </summary>
        [EnumValueData(Name = "Cylinder Block", KeyValue = "GLAS00000868")]
        MainPropulsionMediumSpeedCylinderBlock = 1,

        /// <summary>
        /// This and the medium-speed cover at 3 share the display name Cylinder Cover; liners,
        /// exhaust valves, pistons, fuel injection valves and starting air valves repeat their
        /// names the same way.
        /// </summary>
        [EnumValueData(Name = "Cylinder Cover", KeyValue = "GLAS00000909")]
        MainPropulsionEngineSlowSpeedCylinderCover = 2,

        [EnumValueData(Name = "Cylinder Cover", KeyValue = "GLAS00000940")]
        MainPropulsionEngineMediumSpeedCylinderCover = 3,

        [EnumValueData(Name = "Cylinder Covers incl Valves & Fittings", KeyValue = "GLAS00000559")]
        MainGeneratorSetsCylinderCoversInclValvesAndFittings = 4,

        [EnumValueData(Name = "Cylinder Liner", KeyValue = "GLAS00000910")]
        MainPropulsionEngineSlowSpeedCylinderLiner = 5,

        [EnumValueData(Name = "Cylinder Liner", KeyValue = "GLAS00000932")]
        MainPropulsionEngineMediumSpeedCylinderLiner = 6,

        [EnumValueData(Name = "Cylinder Liners", KeyValue = "GLAS00000560")]
        MainGeneratorSetsCylinderLiners = 7,

        [EnumValueData(Name = "Exhaust Valves", KeyValue = "GLAS00000870")]
        MainPropulsionEngineSlowSpeedExhaustValves = 8,

        /// <summary>
        /// Despite its longer member name, this entry has the same display name as the slow-speed
        /// exhaust valves at 8 and differs only by key value.
        /// </summary>
        [EnumValueData(Name = "Exhaust Valves", KeyValue = "GLAS00000941")]
        MainPropulsionEngineMediumSpeedCylinderCoversExhaustValves = 9,

        [EnumValueData(Name = "Piston", KeyValue = "GLAS00000933")]
        MainPropulsionEngineMediumSpeedPiston = 10,

        [EnumValueData(Name = "Piston", KeyValue = "GLAS00000911")]
        MainPropulsionEngineSlowSpeedPiston = 11,

        [EnumValueData(Name = "Piston Rod", KeyValue = "GLAS00000912")]
        MainPropulsionEngineSlowSpeedPistonRod = 12,

        /// <summary>
        /// Generator-set entries use plural, combined names such as this one, which do not clash
        /// with the engine entries.
        /// </summary>
        [EnumValueData(Name = "Pistons & Connecting Rods", KeyValue = "GLAS00000566")]
        MainGeneratorSetsPistonsAndConnectingRods = 13,

        [EnumValueData(Name = "Fuel Injection Valves", KeyValue = "GLAS00000946")]
        MainPropulsionEngineMediumSpeedFuelInjectionValves = 14,

        [EnumValueData(Name = "Fuel Injection Valves", KeyValue = "GLAS00000921")]
        MainPropulsionEngineSlowSpeedFuelInjectionValves = 15,

        [EnumValueData(Name = "Fuel Pumps, Racks, & Piping", KeyValue = "GLAS00000564")]
        MainGeneratorSetsFuelPumpsRacksAndPiping = 16,

        [EnumValueData(Name = "Starting Air Valves", KeyValue = "GLAS00000922")]
        MainPropulsionEngineSlowSpeedStartingAirValves = 17,

        [EnumValueData(Name = "Scraper Box", KeyValue = "GLAS00000913")]
        MainPropulsionEngineSlowSpeedScraperBox = 18,

        [EnumValueData(Name = "HP Fuel Injection Pumps with Gear", KeyValue = "GLAS00000918")]
        MainPropulsionEngineSlowSpeedHPFuelInjectionPumpswithGear = 19,

        /// <summary>
        /// Values are not grouped by engine type: this medium-speed entry sits at 20, after
        /// slow-speed ones.
        /// </summary>
        [EnumValueData(Name = "Starting Air Valves", KeyValue = "GLAS00000947")]
        MainPropulsionEngineMediumSpeedStartingAirValves = 20
    }
}
