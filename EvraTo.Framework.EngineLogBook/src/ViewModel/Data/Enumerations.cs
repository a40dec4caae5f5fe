/*
 * Groups the engine logbook's enumerations as nested types of one class, so code names them as
 * Enumerations.EquipmentType, Enumerations.TimeSlot and so on. Most members carry an EnumValueData
 * attribute with a display Name and a KeyValue. FlowMeterAndOperatingHoursDataViewModel reads the
 * KeyValue of EquipmentType and MeterType through EnumsHelper.GetKeyValue to build its labels. The
 * last several enums have no attribute. Members without explicit numbers are numbered from 0 in
 * declaration order, so inserting or reordering members changes the integer each name stands for.
 */
using EvraTo.DataServices.Shared.DataAttributes;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Data
{
    public class Enumerations
    {
        /// <summary>
        /// Empty constructor; the nested enums are reached through the type name and need no
        /// instance.
        /// </summary>
        public Enumerations()
        {
        }
        public enum EngineLogBookFuctions
        {
            [EnumValueData(Name = "Parameters", KeyValue = "Parameters")]
            ManageParameters,
            [EnumValueData(Name = "Fetch Data (EMS)", KeyValue = "Fetch Data (EMS)")]
            Import,
            [EnumValueData(Name = "Approve", KeyValue = "Approve")]
            Approve,
            [EnumValueData(Name = "Complete Log Book", KeyValue = "Complete Log Book")]
            CompleteLogBook,
            /// <summary>
            /// Print is the only member here whose Name and KeyValue differ: it shows as "Engine
            /// Logbook" while its key is "Print".
            /// </summary>
            [EnumValueData(Name = "Engine Logbook", KeyValue = "Print")]
            Print,
        }
        /// <summary>
        /// Each member has the same name as one of the nested enums declared below
        /// (EngineLogBookEngineType and the four tab enums), and its Name and KeyValue repeat that
        /// name.
        /// </summary>
        public enum EngineLogBookEnum
        {
            [EnumValueData(Name = "EngineLogBookEngineType", KeyValue = "EngineLogBookEngineType")]
            EngineLogBookEngineType,
            [EnumValueData(Name = "EngineLogbookPropulsionTab", KeyValue = "EngineLogbookPropulsionTab")]
            EngineLogbookPropulsionTab,
            [EnumValueData(Name = "EngineLogbookGeneratorTab", KeyValue = "EngineLogbookGeneratorTab")]
            EngineLogbookGeneratorTab,
            [EnumValueData(Name = "EngineLogbookAuxBoilerTab", KeyValue = "EngineLogbookAuxBoilerTab")]
            EngineLogbookAuxBoilerTab,
            [EnumValueData(Name = "EngineLogbookAuxMachineryTab", KeyValue = "EngineLogbookAuxMachineryTab")]
            EngineLogbookAuxMachineryTab,
        }
        /// <summary>
        /// The only enum here with explicit values, 0 to 4, so each name keeps its number even if
        /// members are reordered; FlowMeterAndOperatingHoursDataViewModel treats values 1 and 2 as
        /// generators.
        /// </summary>
        public enum EquipmentType
        {
            [EnumValueData(Name = "Main Engine", KeyValue = "Main Engine")]
            MainEngine = 0,
            /// <summary>
            /// KeyValue is shorter than Name: GetKeyValue on HighSpeedGenerator gives "High Speed",
            /// which the flow meter label follows with "Generator No."; MediumSpeedGenerator works
            /// the same way.
            /// </summary>
            [EnumValueData(Name = "High Speed Generator", KeyValue = "High Speed")]
            HighSpeedGenerator = 1,
            [EnumValueData(Name = "Medium Speed Generator", KeyValue = "Medium Speed")]
            MediumSpeedGenerator = 2,
            [EnumValueData(Name = "Aux Boiler", KeyValue = "Aux Boiler")]
            AuxBoiler = 3,
            /// <summary>
            /// ThermalBoiler also appears in EngineLogbookAuxBoilerTab, where its KeyValue is
            /// "ThermalBoiler" without the space, so the two keys do not match.
            /// </summary>
            [EnumValueData(Name = "Thermal Boiler", KeyValue = "Thermal Boiler")]
            ThermalBoiler = 4,
        }
        /// <summary>
        /// In this and the other tab enums below, every Name and KeyValue equals the member name,
        /// so the key and the C# name can be matched against each other.
        /// </summary>
        public enum EngineLogbookGeneratorTab
        {
            [EnumValueData(Name = "GeneratorSets", KeyValue = "GeneratorSets")]
            GeneratorSets,
            [EnumValueData(Name = "ShaftAlternator", KeyValue = "ShaftAlternator")]
            ShaftAlternator,
            [EnumValueData(Name = "AirInletManifold", KeyValue = "AirInletManifold")]
            AirInletManifold,
            [EnumValueData(Name = "GeneratorCylinderValve", KeyValue = "GeneratorCylinderValve")]
            GeneratorCylinderValve,
            [EnumValueData(Name = "GeneratorTurboCharger", KeyValue = "GeneratorTurboCharger")]
            GeneratorTurboCharger,
            [EnumValueData(Name = "TurboAlternator", KeyValue = "TurboAlternator")]
            TurboAlternator,
        }
        public enum EngineLogbookPropulsionTab
        {
            [EnumValueData(Name = "Thruster", KeyValue = "Thruster")]
            Thruster,
            [EnumValueData(Name = "SlowSpeedCylinders", KeyValue = "SlowSpeedCylinders")]
            SlowSpeedCylinders,
            [EnumValueData(Name = "MediumSpeedCylinders", KeyValue = "MediumSpeedCylinders")]
            MediumSpeedCylinders,
            [EnumValueData(Name = "SlowSpeedTurboCharger", KeyValue = "SlowSpeedTurboCharger")]
            SlowSpeedTurboCharger,
            [EnumValueData(Name = "MediumSpeedTurboCharger", KeyValue = "MediumSpeedTurboCharger")]
            MediumSpeedTurboCharger,
            [EnumValueData(Name = "SlowSpeedScavengeAirCooler", KeyValue = "SlowSpeedScavengeAirCooler")]
            SlowSpeedScavengeAirCooler,
            [EnumValueData(Name = "MediumSpeedScavengeAirCooler", KeyValue = "MediumSpeedScavengeAirCooler")]
            MediumSpeedScavengeAirCooler,
            [EnumValueData(Name = "FixedPitchPropeller", KeyValue = "FixedPitchPropeller")]
            FixedPitchPropeller,
            [EnumValueData(Name = "VariablePitchPropeller", KeyValue = "VariablePitchPropeller")]
            VariablePitchPropeller,
        }
        public enum EngineLogbookAuxMachineryTab
        {
            [EnumValueData(Name = "ACCompressor", KeyValue = "ACCompressor")]
            ACCompressor,
            [EnumValueData(Name = "FWGAndRO", KeyValue = "FWGAndRO")]
            FWGAndRO,
            [EnumValueData(Name = "RefCompressor", KeyValue = "RefCompressor")]
            RefCompressor,
            [EnumValueData(Name = "MainAirCompressor", KeyValue = "MainAirCompressor")]
            MainAirCompressor,
            [EnumValueData(Name = "FuelOilPurifier", KeyValue = "FuelOilPurifier")]
            FuelOilPurifier,
            [EnumValueData(Name = "DieselOilPurifier", KeyValue = "DieselOilPurifier")]
            DieselOilPurifier,
            [EnumValueData(Name = "LubOilPurifier", KeyValue = "LubOilPurifier")]
            LubOilPurifier,
        }
        /// <summary>
        /// Two members, ThermalBoiler = 0 and OilFiredBoiler = 1, by declaration order.
        /// </summary>
        public enum EngineLogbookAuxBoilerTab
        {
            [EnumValueData(Name = "ThermalBoiler", KeyValue = "ThermalBoiler")]
            ThermalBoiler,
            [EnumValueData(Name = "OilFiredBoiler", KeyValue = "OilFiredBoiler")]
            OilFiredBoiler,
        }
        /// <summary>
        /// KeyValue holds a code rather than the caption, so code that needs the caption must read
        /// Name.
        /// </summary>
        public enum EngineLogBookTabStructure
        {
            [EnumValueData(Name = "Tanks", KeyValue = "GLAS00000006")]
            Tanks,
            [EnumValueData(Name = "Noon Counters", KeyValue = "GLAS00000007")]
            NoonCounters,
            [EnumValueData(Name = "Remarks", KeyValue = "GLAS00000008")]
            Remarks,
        }
        /// <summary>
        /// Six four-hour slots covering the day in order, Time0to4 = 0 through Time20to24 = 5; 0 is
        /// also the default, so an unassigned TimeSlot reads as Time0to4.
        /// </summary>
        public enum TimeSlot
        {
            [EnumValueData(Name = "00:00 - 04:00", KeyValue = "GLAS00000001")]
            Time0to4,
            [EnumValueData(Name = "04:00 - 08:00", KeyValue = "GLAS00000002")]
            Time4to8,
            [EnumValueData(Name = "08:00 - 12:00", KeyValue = "GLAS00000003")]
            Time8to12,
            [EnumValueData(Name = "12:00 - 16:00", KeyValue = "GLAS00000004")]
            Time12to16,
            [EnumValueData(Name = "16:00 - 20:00", KeyValue = "GLAS00000005")]
            Time16to20,
            /// <summary>
            /// This KeyValue is the same string as that of EngineLogBookTabStructure.Tanks, so a
            /// key alone does not tell the two enums apart.
            /// </summary>
            [EnumValueData(Name = "20:00 - 24:00", KeyValue = "GLAS00000006")]
            Time20to24,
        }
        /// <summary>
        /// None is the value FlowMeterAndOperatingHoursDataViewModel checks to leave the meter
        /// suffix off its label; FO is 0 and therefore the default.
        /// </summary>
        public enum MeterType
        {
            [EnumValueData(Name = "FO", KeyValue = "FO")]
            FO,
            [EnumValueData(Name = "DO", KeyValue = "DO")]
            DO,
            [EnumValueData(Name = "None", KeyValue = "None")]
            None
        }
        /// <summary>
        /// Its KeyValues match those of EquipmentType.HighSpeedGenerator and MediumSpeedGenerator.
        /// </summary>
        public enum SpeedType
        {
            [EnumValueData(Name = "High Speed", KeyValue = "High Speed")]
            HighSpeed,
            [EnumValueData(Name = "Medium Speed", KeyValue = "Medium Speed")]
            MediumSpeed
        }
        public enum EngineLogBookEngineType
        {
            [EnumValueData(Name = "MotorSlowSpeed", KeyValue = "MotorSlowSpeed")]
            MotorSlowSpeed,
            [EnumValueData(Name = "MotorMediumSpeed", KeyValue = "MotorMediumSpeed")]
            MotorMediumSpeed,
            [EnumValueData(Name = "Steam", KeyValue = "Steam")]
            Steam,
            [EnumValueData(Name = "GasTurbine", KeyValue = "GasTurbine")]
            GasTurbine,
            [EnumValueData(Name = "MotorDiselElectric", KeyValue = "MotorDiselElectric")]
            MotorDiselElectric
        }

        /// <summary>
        /// Keys here contain spaces, for example "Ref Compartments" for RefCompartments, so they
        /// differ from the member names.
        /// </summary>
        public enum TanksChangeType
        {
            [EnumValueData(Name = "Ref Compartments", KeyValue = "Ref Compartments")]
            RefCompartments,
            [EnumValueData(Name = "Water Tanks", KeyValue = "Water Tanks")]
            WaterTanks,
            [EnumValueData(Name = "Marpol Tanks", KeyValue = "Marpol Tanks")]
            MarpolTanks
        }
        /// <summary>
        /// Some keys are shorter than their member names: OilyWaterSeparator is keyed "OWS" and
        /// SulphurEmissionControlArea is keyed "SECA".
        /// </summary>
        public enum EngineLogBookNavigation
        {
            [EnumValueData(Name = "OWS", KeyValue = "OWS")]
            OilyWaterSeparator,
            [EnumValueData(Name = "Add Discharge", KeyValue = "Add Discharge")]
            AddDischarge,
            [EnumValueData(Name = "View OWS Details", KeyValue = "View OWS Details")]
            ViewOilyWaterSeparatorDetails,
            [EnumValueData(Name = "Incinerator", KeyValue = "Incinerator")]
            Incinerator,
            [EnumValueData(Name = "View Incinerator Details", KeyValue = "View Incinerator Details")]
            ViewIncineratorDetails,
            [EnumValueData(Name = "SECA", KeyValue = "SECA")]
            SulphurEmissionControlArea,
            [EnumValueData(Name = "Calculate Change Over", KeyValue = "Calculate Change Over")]
            CalculateChangeOver,
            [EnumValueData(Name = "Add SECA Details", KeyValue = "Add SECA Details")]
            AddSulphurEmissionControlAreaDetails,
            [EnumValueData(Name = "View SECA Details", KeyValue = "View SECA Details")]
            ViewSulphurEmissionControlAreaDetails
        }
        /// <summary>
        /// The states a meter reading can be remarked with instead of a value.
        /// </summary>
        public enum EngineLogBookMeterState
        {
            /// <summary>
            /// Unlike the enums above, this one and the enums after it carry no EnumValueData
            /// attribute, so they have no Name or KeyValue to read.
            /// </summary>
            Faulty,
            Negative,
            NoMeterAvailable,
            NotPastSea,
            OnDuty,
            Overage,
            Resting,
        }
        /// <summary>
        /// The engine logbook parameters the views read by name.
        /// </summary>
        public enum EngineLogBookParameters
        {
            /// <summary>
            /// Members are in alphabetical order, so each one's integer value depends on that
            /// order; adding a name in its sorted position renumbers every member after it.
            /// </summary>
            CylHeadInTemp,
            CylHeadOutTem,
            CylinderOilConsumed,
            CylinderOilOnHand,
            CylinderOilReceived,
            CylinderUnitCylHeadInTemp403cc,
            CylinderUnitCylHeadOutTemp403cc,
            CylinderUnitExhaManifoldInTemp403cc,
            CylinderUnitExhaManifoldInTemp480cc,
            CylinderUnitExhaManifoldOutTemp403cc,
            CylinderUnitExhaManifoldOutTemp480cc,
            CylinderUnitExhaManifoldTemp403cc,
            CylinderUnitExhaManifoldTemp480cc,
            CylinderUnitExhaOutletTemp403cc,
            CylinderUnitExhaOutletTemp480cc,
            ExhaManifInTem,
            ExhaManifOutTem,
            ExhaManifoldTem,
            FreshWaterConsumed,
            FreshWaterOnHand,
            FreshWaterReceived,
            Generator2RunHours,
            GeneratorCrankCaseConsumed,
            GeneratorCrankCaseOnHand,
            GeneratorCrankCaseReceived,
            MainEngine1AverageRPM3,
            MainEngine1LoadedSpeed2,
            MainEngineCrankCaseConsumed,
            MainEngineCrankCaseOnHand,
            MainEngineCrankCaseReceived,
            TotalEngineMiles,
            TotalObservedMiles,
            TotalRunningTimeL,
            /// <summary>
            /// Last of 34 members, so its value is 33.
            /// </summary>
            TotalTotalRevolutions,
        }
        /// <summary>
        /// The conditions the engine room can be logged in.
        /// </summary>
        public enum EngineRoomCondition
        {
            /// <summary>
            /// Shutdown is the only member, so it is also the default value 0 of any unassigned
            /// EngineRoomCondition.
            /// </summary>
            Shutdown,
        }
        /// <summary>
        /// The engine logbook tabs whose parameters are looked up by tab.
        /// </summary>
        public enum LogBookTabStructure
        {
            /// <summary>
            /// Sole member, value 0, and so also the default.
            /// </summary>
            MainEngineCounters,
        }
        /// <summary>
        /// The engine logbook module's security areas.
        /// </summary>
        public enum EngineLogBookModule
        {
            /// <summary>
            /// Sole member, value 0, and so also the default.
            /// </summary>
            EngineLogBook,
        }
    }
}
