/*
 * Defines fixed value sets as nested enums: vessel status, cargo type, management sections and
 * history, engine, generator, fuel and sea-condition parameters, ISO corrections, hydraulic
 * readings, limit levels, history periods and daughter-vessel assignments. Most members carry an
 * EnumValueData attribute that pairs a display Name with a KeyValue string. Nothing here holds
 * state or calls other code, so other code only reads these values. A member's integer value comes
 * from its position in the declaration and is unrelated to its KeyValue. A stored key and a stored
 * integer can therefore never be swapped for one another.
 */
#region Using Directives

using System.ComponentModel;
using EvraTo.DataServices.Shared.DataAttributes;

#endregion Using Directives

namespace EvraTo.Framework.Vessel.ViewModels.Start.Data
{
    /// <summary>
    /// Only nests enum types, so code names them through the class, as Enumerations.VesselStatus,
    /// and being static it can never be instantiated. No member in any enum here has an explicit
    /// number, so the first member is 0 and each next one is one higher. The first member is
    /// therefore also the value of an unassigned field or default(T) of that enum.
    /// </summary>
    public static class Enumerations
    {
        #region Fairplay
        /// <summary>
        /// Enum for vessel status
        /// </summary>
        public enum VesselStatus
        {
            /// <summary>
            /// Keys and integers differ: InManagement is 0 with key "01", LeavingManagement 1 with
            /// "02", EnteringManagement 2 with "06" and Fairplay 3 with "08". Casting to int gives
            /// the position, so code that needs the key must read it from the attribute.
            /// </summary>
            [EnumValueData(Name = "In Management", KeyValue = "01")]
            InManagement,

            [EnumValueData(Name = "Leaving Management", KeyValue = "02")]
            LeavingManagement,

            /// <summary>
            /// The keys are not consecutive, since "06" follows "02", so no key can be worked out
            /// by adding to the one before it.
            /// </summary>
            [EnumValueData(Name = "Entering Management", KeyValue = "06")]
            EnteringManagement,

            /// <summary>
            /// Inserting a member above Fairplay would shift its integer from 3 to 4 while its key
            /// stays "08", so integers already saved would then read back as a different status.
            /// </summary>
            [EnumValueData(Name = "Fairplay", KeyValue = "08")]
            Fairplay
        }
        /// <summary>
        /// Enum for cargo vessel types.
        /// </summary>
        public enum CargoVesselTypes
        {
            /// <summary>
            /// KeyValue and Name both repeat the identifier here, so for all five members the key,
            /// the display name and ToString() give the same text, e.g. "Tanker". Container is 0
            /// and Passenger is 4.
            /// </summary>
            [EnumValueData(Name = "Container", KeyValue = "Container")]
            Container,

            [EnumValueData(Name = "Tanker", KeyValue = "Tanker")]
            Tanker,

            [EnumValueData(Name = "Carrier", KeyValue = "Carrier")]
            Carrier,

            [EnumValueData(Name = "Offshore", KeyValue = "Offshore")]
            Offshore,

            [EnumValueData(Name = "Passenger", KeyValue = "Passenger")]
            Passenger
        }



        #endregion
        #region Management Details
        /// <summary>
        /// Enum for Management Details Sections.
        /// </summary>
        public enum ManagementDetailsSection
        {
            /// <summary>
            /// Keys run "001" to "006" in declaration order while integers run 0 to 5, so General
            /// is 0 with "001" and CrewProfile is 5 with "006". Parsing a key as a number gives 1
            /// to 6, not the enum value.
            /// </summary>
            [EnumValueData(Name = "General", KeyValue = "001")]
            General,

            [EnumValueData(Name = "Services", KeyValue = "002")]
            Services,

            [EnumValueData(Name = "Responsibility", KeyValue = "003")]
            Responsibility,

            /// <summary>
            /// Name has a space ("Vessel Profile") that the identifier VesselProfile lacks, so text
            /// shown to a user comes from Name rather than ToString().
            /// </summary>
            [EnumValueData(Name = "Vessel Profile", KeyValue = "004")]
            VesselProfile,

            [EnumValueData(Name = "Purchasing Profile", KeyValue = "005")]
            PurchasingProfile,

            [EnumValueData(Name = "Crew Profile", KeyValue = "006")]
            CrewProfile
        }



        #region Management History

        /// <summary>
        /// Enum for Management History Services' Type.
        /// </summary>
        public enum ManagementHistoryServiceType
        {
            /// <summary>
            /// Office's key "GLAS00000261" is also the key of
            /// MainGeneratorMonthlyPerformance.PilotMGOPressureControl. Responsibility's
            /// "GLAS00000262" is also on EngineDetailsParameter.GasSupplySetPoint. A lookup from
            /// key to member is only unambiguous when it is limited to one enum type.
            /// </summary>
            [EnumValueData(Name = "Office", KeyValue = "GLAS00000261")]
            Office,

            /// <summary>
            /// ManagementDetailsSection also has a Responsibility member, keyed "003". The two are
            /// separate types, so the member name alone does not say which one is meant.
            /// </summary>
            [EnumValueData(Name = "Responsibility", KeyValue = "GLAS00000262")]
            Responsibility,

            /// <summary>
            /// Fleet's key uses a different prefix from the other two members, so no check may
            /// assume that every key in this enum starts alike.
            /// </summary>
            [EnumValueData(Name = "Fleet", KeyValue = "MRAA00000131")]
            Fleet
        }


        /// <summary>
        /// Events recorded in the management service history.
        /// </summary>
        public enum ManagementServiceHistoryEventType
        {
            /// <summary>
            /// No member of this enum has EnumValueData, so it offers no Name or KeyValue. Its only
            /// values are the integers 0 (NewServices) to 6 (ServiceDeleted) and the identifier
            /// text given by ToString().
            /// </summary>
            NewServices,
            ServicesRenewal,
            VesselManagement,
            ServiceOnVessel,
            ServiceUpdated,
            /// <summary>
            /// ServiceInsert is 5 only because of where it stands. Moving it, or adding a member
            /// above it, renumbers it and every member after it.
            /// </summary>
            ServiceInsert,
            ServiceDeleted
        }

        #endregion//Management History

        #endregion //Management Details
        #region MainGeneratorMonthlyPerformance
        /// <summary>
        /// Indicates Main Generator Monthly Performance Component
        /// </summary>
        public enum MainGeneratorMonthlyPerformance
        {
            /// <summary>
            /// Keys rise with declaration order, from "GLAS00000136" for RPMEngine (0) to
            /// "GLAS00000155" for LCVofFuel (19), then jump to "GLAS00000180". The key therefore
            /// cannot be computed from the integer and has to be read from the attribute.
            /// </summary>
            [EnumValueData(KeyValue = "GLAS00000136", Name = "RPM Engine (rpm)")]
            RPMEngine,

            [EnumValueData(KeyValue = "GLAS00000137", Name = "Scav Air Pressure (bar)")]
            ScavAirPressure,

            /// <summary>
            /// This Name writes the degree sign as º, while SeaWaterTemp and others below use °.
            /// These are different characters, so plain string comparison treats the two spellings
            /// as unequal.
            /// </summary>
            [EnumValueData(KeyValue = "GLAS00000138", Name = "LO Inlet Temperature (ºC)")]
            LoInletTemperature,

            [EnumValueData(KeyValue = "GLAS00000139", Name = "LO Outlet Temperature")]
            LoOutletTemperature,

            [EnumValueData(KeyValue = "GLAS00000140", Name = "FW Pressure (bar)")]
            FWPressure,

            [EnumValueData(KeyValue = "GLAS00000141", Name = "FW Inlet Temperature (ºC)")]
            FWInletTemperature,

            [EnumValueData(KeyValue = "GLAS00000142", Name = "Governor Output (%)")]
            GovernorOutput,

            [EnumValueData(KeyValue = "GLAS00000143", Name = "Reactive Load (KVA)")]
            ReactiveLoad,

            [EnumValueData(KeyValue = "GLAS00000144", Name = "Current (AMPS)")]
            Current,

            [EnumValueData(KeyValue = "GLAS00000145", Name = "Max Design Load of Generator\u00A0 Set (kW)")]
            MaxDesignLoadofGeneratorSet,

            [EnumValueData(KeyValue = "GLAS00000146", Name = "Current Max Operating Load (kW)")]
            CurrentMaxOperatingLoad,

            [EnumValueData(KeyValue = "GLAS00000147", Name = "Frequency (Hz)")]
            Frequency,

            [EnumValueData(KeyValue = "GLAS00000148", Name = "Fuel Cons (mt/d)")]
            FuelCons,

            /// <summary>
            /// GradeType ("...149") and FuelType ("...205") in this enum do not share keys with
            /// EngineFuelConsumptionParameter's GradeType ("...198") and FuelType ("...197"), even
            /// though the identifiers match.
            /// </summary>
            [EnumValueData(KeyValue = "GLAS00000149", Name = "Grade Type")]
            GradeType,

            [EnumValueData(KeyValue = "GLAS00000150", Name = "Fuel Temp (ºC)")]
            FuelTemp,

            [EnumValueData(KeyValue = "GLAS00000151", Name = "Fuel  Viscosity (Cst)")]
            FuelViscosity,

            [EnumValueData(KeyValue = "GLAS00000152", Name = "Sulphur Content of Fuel (%)")]
            SulphurContentofFuel,

            [EnumValueData(KeyValue = "GLAS00000153", Name = "LO Cons (Daily) (LTRS/DAY)")]
            LOCons,

            [EnumValueData(KeyValue = "GLAS00000154", Name = "SFOC (g/kWh)")]
            SFOC,

            [EnumValueData(KeyValue = "GLAS00000155", Name = "LCV of Fuel")]
            LCVofFuel,

            /// <summary>
            /// After LCVofFuel's "...155" the keys resume at "...180". GeneratorParameter carries
            /// most of the keys in between.
            /// </summary>
            [EnumValueData(KeyValue = "GLAS00000180", Name = "Sea Water Temperature (°C)")]
            SeaWaterTemp,

            [EnumValueData(KeyValue = "GLAS00000181", Name = "LO Pressure (bar)")]
            LoPressureBar,

            [EnumValueData(KeyValue = "GLAS00000182", Name = "Engine/Generator room Temperature (°C)")]
            EngineGeneratorRoomTemp,

            [EnumValueData(KeyValue = "GLAS00000205", Name = "Fuel Type")]
            FuelType,

            [EnumValueData(KeyValue = "GLAS00000220", Name = "Fuel Oil Pressure")]
            FuelOilPressure,

            /// <summary>
            /// This Name is written without spaces, unlike
            /// MonthlyPerformanceEngineParameters.TotalRunningHours ("Total Running Hours"), so
            /// display text for the two differs.
            /// </summary>
            [EnumValueData(KeyValue = "GLAS00000221", Name = "TotalRunningHours")]
            TotalRunningHours,

            /// <summary>
            /// GasPressureInlet through PilotMGOPressureControl repeat the Names of
            /// GeneratorParameter's last eight members, with keys "...254" to "...261" in place of
            /// "...246" to "...253". A Name alone therefore does not show which enum a reading
            /// belongs to.
            /// </summary>
            [EnumValueData(KeyValue = "GLAS00000254", Name = "Gas Pressure Inlet (bar)")]
            GasPressureInlet,

            [EnumValueData(KeyValue = "GLAS00000255", Name = "GVU Gas Pressure in (bar)")]
            GVUGasPressure,

            [EnumValueData(KeyValue = "GLAS00000256", Name = "Global MFI Demand(ms)")]
            GlobalMFIDemand,

            [EnumValueData(KeyValue = "GLAS00000257", Name = "Main Gas Position Control(%)")]
            MainGasPositionControl,

            [EnumValueData(KeyValue = "GLAS00000258", Name = "Pilot MGO Pressure(bar)")]
            PilotMGOPressure,

            [EnumValueData(KeyValue = "GLAS00000259", Name = "Pilot MGO Temperature(°C)")]
            PilotMGOTemperature,

            [EnumValueData(KeyValue = "GLAS00000260", Name = "Pilot MGO Pump out Pressure(bar)")]
            PilotMGOPumpOutPressure,

            [EnumValueData(KeyValue = "GLAS00000261", Name = "Pilot MGO Pressure Control(%)")]
            PilotMGOPressureControl
        }

        #endregion//MainGeneratorMonthlyPerformance
        #region SeaConditions

        /// <summary>
        /// Declaration order and key order differ here. WindCondition ("...087") sits between
        /// WindDirection ("...006") and WindSpeed ("...007"), so it is 6 and WindSpeed is 7.
        /// RelativeWindSpeed and RelativeWindDirection ("...057", "...058") are 8 and 9.
        /// Enum.GetValues lists members by integer, which is this declaration order, not key order.
        /// </summary>
        public enum SeaConditionParameter
        {
            [EnumValueData(KeyValue = "GLAS00000001", Name = "Ship Course")]
            ShipCourse,

            [EnumValueData(KeyValue = "GLAS00000002", Name = "Sea Conditions")]
            SeaConditions,

            [EnumValueData(KeyValue = "GLAS00000003", Name = "Tidal/Swell")]
            TidalOrSwell,

            [EnumValueData(KeyValue = "GLAS00000004", Name = "Wave Direction")]
            WaveDirection,

            [EnumValueData(KeyValue = "GLAS00000005", Name = "Wave Height")]
            WaveHeight,

            [EnumValueData(KeyValue = "GLAS00000006", Name = "Wind Direction")]
            WindDirection,

            [EnumValueData(KeyValue = "GLAS00000087", Name = "Wind Condition")]
            WindCondition,

            /// <summary>
            /// WindSpeed's Name gives m/s while RelativeWindSpeed's gives knots, so the two
            /// labelled values are in different units.
            /// </summary>
            [EnumValueData(KeyValue = "GLAS00000007", Name = "Wind Speed (m/s)")]
            WindSpeed,

            [EnumValueData(KeyValue = "GLAS00000057", Name = "Relative Wind Speed (Kts)")]
            RelativeWindSpeed,

            [EnumValueData(KeyValue = "GLAS00000058", Name = "Relative Wind Direction")]
            RelativeWindDirection,

            [EnumValueData(KeyValue = "GLAS00000008", Name = "Trial Run Distance N.M.")]
            TrialRunDistanceNM,

            /// <summary>
            /// The four speed members are 11 to 14 with keys "...009" to "...012": over ground and
            /// over water, each as a spot value and an average.
            /// </summary>
            [EnumValueData(KeyValue = "GLAS00000009", Name = "Speed Over Ground (Kts)")]
            SpeedOverGroundKts,

            [EnumValueData(KeyValue = "GLAS00000010", Name = "Avg. Speed Over Ground (Kts)")]
            AvgSpeedOverGroundKts,

            [EnumValueData(KeyValue = "GLAS00000011", Name = "Speed Over Water (Kts)")]
            SpeedOverWaterKts,

            [EnumValueData(KeyValue = "GLAS00000012", Name = "Avg. Speed Over Water (Kts)")]
            AvgSpeedOverWaterKts,
        }

        /// <summary>
        /// Eight compass points are listed clockwise, from North (0, "...036") to NorthWest (7,
        /// "...043"). SeaConditionParameter.WaveDirection is a member of another enum, so it does
        /// not clash with this nested type of the same name.
        /// </summary>
        public enum WaveDirection
        {
            [EnumValueData(KeyValue = "GLAS00000036", Name = "North")]
            North,

            [EnumValueData(KeyValue = "GLAS00000037", Name = "North East")]
            NorthEast,

            [EnumValueData(KeyValue = "GLAS00000038", Name = "East")]
            East,

            [EnumValueData(KeyValue = "GLAS00000039", Name = "South East")]
            SouthEast,

            [EnumValueData(KeyValue = "GLAS00000040", Name = "South")]
            South,

            [EnumValueData(KeyValue = "GLAS00000041", Name = "South West")]
            SouthWest,

            [EnumValueData(KeyValue = "GLAS00000042", Name = "West")]
            West,

            [EnumValueData(KeyValue = "GLAS00000043", Name = "North West")]
            NorthWest
        }
        #endregion//SeaConditions
        #region Engine Parameters
        #region MonthlyPerformance
        /// <summary>
        /// Keys rise with declaration order but with gaps. ERTemp's "...100" is followed by
        /// CylOilConsump at "...107", and the last members jump to "...200", "...201" and "...227".
        /// Key and position must each be read from the member, not derived from one another.
        /// </summary>
        public enum MonthlyPerformanceEngineParameters
        {
            [EnumValueData(KeyValue = "GLAS00000088", Name = "Total Running Hours")]
            TotalRunningHours,

            [EnumValueData(KeyValue = "GLAS00000089", Name = "Measuring Period (hours)")]
            MeasuringPeriod,

            [EnumValueData(KeyValue = "GLAS00000090", Name = "RPM Engine")]
            RPMEngine,

            [EnumValueData(KeyValue = "GLAS00000091", Name = "Revolutions(revs) of Engine")]
            RevolutionsOfEngine,

            [EnumValueData(KeyValue = "GLAS00000092", Name = "Distance by\u00A0Engine")]
            DistanceByEngine,
            [EnumValueData(KeyValue = "GLAS00000093", Name = "Load Indicator\u00A0(%)")]
            LoadIndicator,

            [EnumValueData(KeyValue = "GLAS00000094", Name = "Shaft alt load\u00A0(KW)")]
            ShaftAltLoad,

            [EnumValueData(KeyValue = "GLAS00000095", Name = "Exh Manifold Pr.Drop (mm of H2O)")]
            ExhManifold,

            [EnumValueData(KeyValue = "GLAS00000096", Name = "Economiser pressure drop\u00A0(mm H2O)")]
            EconomiserPressureDrop,

            [EnumValueData(KeyValue = "GLAS00000097", Name = "VIT Pressure (bar)")]
            VITPressure,

            [EnumValueData(KeyValue = "GLAS00000098", Name = "Fuel Rack Avg\u00A0(mm)")]
            FuelRackAverage,

            [EnumValueData(KeyValue = "GLAS00000099", Name = "SW Temp\u00A0(°C)")]
            SWTemp,

            [EnumValueData(KeyValue = "GLAS00000100", Name = "ER Temp\u00A0(°C)")]
            ERTemp,

            [EnumValueData(KeyValue = "GLAS00000107", Name = "Cyl oil Consump (lts)")]
            CylOilConsump,

            [EnumValueData(KeyValue = "GLAS00000108", Name = "Specfic Cyl oil consumption (SLOC)(g/KWH)")]
            SpecficCylOilConsumption,

            [EnumValueData(KeyValue = "GLAS00000109", Name = "LO Pressure (bar)")]
            LOPressure,

            [EnumValueData(KeyValue = "GLAS00000110", Name = "JCFW pressure (bar)")]
            JCFWPressure,

            [EnumValueData(KeyValue = "GLAS00000111", Name = "Scav Air Pressure\u00A0 (Bar)")]
            ScavAirPressure,

            [EnumValueData(KeyValue = "GLAS00000112", Name = "LO Temp Outlet (°C)")]
            LOTempOutlet,

            [EnumValueData(KeyValue = "GLAS00000113", Name = "JCW Temp Outlet (°C)")]
            JCWTempOutlet,

            [EnumValueData(KeyValue = "GLAS00000114", Name = "Scav Air Temp (°C)")]
            ScavAirTemp,

            /// <summary>
            /// This Name, "Fuel Consumption", is also the Name of the
            /// FuelConsumption.FuelConsumption member, which has key "...127" rather than "...124".
            /// Resolving by Name would return whichever enum is searched.
            /// </summary>
            [EnumValueData(KeyValue = "GLAS00000124", Name = "Fuel Consumption")]
            FuelConsumptionParameter,

            [EnumValueData(KeyValue = "GLAS00000132", Name = "Torsion Meter Power (kW)")]
            TorsionMeterPower,

            [EnumValueData(KeyValue = "GLAS00000133", Name = "Indicative Power (kW)")]
            IndicativePower,

            [EnumValueData(KeyValue = "GLAS00000134", Name = "Effective Power (kW)")]
            EffectivePower,

            /// <summary>
            /// The identifier's wording differs from its Name "SFOC Corrected", so code that maps
            /// display text to members must use the Name exactly as written.
            /// </summary>
            [EnumValueData(KeyValue = "GLAS00000135", Name = "SFOC Corrected")]
            SpecificFuelOilConsumptionConsumption,

            [EnumValueData(KeyValue = "GLAS00000200", Name = "JCW Temp Inlet (°C)")]
            JCWTempInlet,

            [EnumValueData(KeyValue = "GLAS00000201", Name = "LO Temp Inlet (°C)")]
            LOTempInlet,

            [EnumValueData(KeyValue = "GLAS00000227", Name = "Fuel Pump Index")]
            FuelPumpIndex
        }
        #endregion//MonthlyPerformance


        #region FuelConsumption

        /// <summary>
        /// The enum has a member with its own name, so the full reference is
        /// Enumerations.FuelConsumption.FuelConsumption. RevolutionCounter is 0, MassFlowMeter 1
        /// and FuelConsumption 2.
        /// </summary>
        public enum FuelConsumption
        {
            [EnumValueData(KeyValue = "GLAS00000125", Name = "Revolution Counter")]
            RevolutionCounter,

            [EnumValueData(KeyValue = "GLAS00000126", Name = "Mass Flow Meter")]
            MassFlowMeter,

            [EnumValueData(KeyValue = "GLAS00000127", Name = "Fuel Consumption")]
            FuelConsumption
        }
        #endregion//FuelConsumption

        #region FuelConsumptionParameter
        /// <summary>
        /// Keys jump from SFOC's "...106" to StartRevolution's "...128". Near the end they run
        /// TierStandard "...278", then FuelConsMT "...280", skipping "...279", which
        /// ISOCylinderCorrectionParameters.FuelRack uses.
        /// </summary>
        public enum EngineFuelConsumptionParameter
        {
            /// <summary>
            /// FuelCons is labelled in m3 and FuelConsMT, at the end, in MT, so the two members
            /// hold fuel consumption in different units.
            /// </summary>
            [EnumValueData(KeyValue = "GLAS00000101", Name = "Fuel Cons. (m3)")]
            FuelCons,

            [EnumValueData(KeyValue = "GLAS00000102", Name = "Density of Fuel Oil")]
            DensityOfFuelOil,

            [EnumValueData(KeyValue = "GLAS00000103", Name = "FO Temp (°C)")]
            FOTemp,

            [EnumValueData(KeyValue = "GLAS00000104", Name = "Sulphur Content of Fuel (%)")]
            SulphurContentOfFuel,

            [EnumValueData(KeyValue = "GLAS00000105", Name = "LCV of Fuel")]
            LCV,

            [EnumValueData(KeyValue = "GLAS00000106", Name = "SFOC\u00A0(g/kWh)")]
            SFOC,

            /// <summary>
            /// Start and end readings sit in adjacent pairs: StartRevolution 6 and EndRevolution 7,
            /// StartMassFlow 8 and EndMassFlow 9.
            /// </summary>
            [EnumValueData(KeyValue = "GLAS00000128", Name = "Start Revolution Counter Reading")]
            StartRevolution,

            [EnumValueData(KeyValue = "GLAS00000129", Name = "End Revolution Counter Reading")]
            EndRevolution,

            [EnumValueData(KeyValue = "GLAS00000130", Name = "Start Mass Flow Meter Reading")]
            StartMassFlow,

            [EnumValueData(KeyValue = "GLAS00000131", Name = "End Mass Flow Meter Reading")]
            EndMassFlow,

            [EnumValueData(KeyValue = "GLAS00000197", Name = "Fuel Type")]
            FuelType,

            [EnumValueData(KeyValue = "GLAS00000198", Name = "Fuel Oil Grade Type")]
            GradeType,

            [EnumValueData(KeyValue = "GLAS00000199", Name = "Viscosity @ 50°C (mm2/s)")]
            Viscosity,

            [EnumValueData(KeyValue = "GLAS00000233", Name = "Fuel Oil Pressure (bar)")]
            FuelOilPressure,

            /// <summary>
            /// GasSupplySetPoint through FuelIndexGas repeat EngineDetailsParameter's Names, with
            /// keys "...271" to "...277" in place of "...262" to "...268".
            /// </summary>
            [EnumValueData(KeyValue = "GLAS00000271", Name = "Gas Supply (Set Point) (bar)")]
            GasSupplySetPoint,

            [EnumValueData(KeyValue = "GLAS00000272", Name = "Gas Supply (SVT from LFSS) (bar)")]
            GasSupplySVTLFSS,

            [EnumValueData(KeyValue = "GLAS00000273", Name = "Gas Return (RVT) (°C)")]
            GasReturnRVT,

            [EnumValueData(KeyValue = "GLAS00000274", Name = "Gas Supply (SVT to Engine) (bar)")]
            GasSupplySVTEngine,

            [EnumValueData(KeyValue = "GLAS00000275", Name = "Gas Supply filter Differential (SCVT) (bar)")]
            GasSupplyDifferentialSCVT,

            [EnumValueData(KeyValue = "GLAS00000276", Name = "Fuel Index of Diesel")]
            FuelIndexDiesel,

            [EnumValueData(KeyValue = "GLAS00000277", Name = "Fuel Index of Gas")]
            FuelIndexGas,

            [EnumValueData(KeyValue = "GLAS00000278", Name = "Tier Standard")]
            TierStandard,

            [EnumValueData(KeyValue = "GLAS00000280", Name = "Fuel Cons (MT)")]
            FuelConsMT
        }

        #endregion

        #region EnginePerformanceDetailsParameter
        /// <summary>
        /// Three members are numbered 0 to 2 with keys "...202" to "...204". EEXIInstalled is 0, so
        /// it is also the value of an unassigned field of this type.
        /// </summary>
        public enum EnginePerformanceDetailsParameter
        {
            [EnumValueData(KeyValue = "GLAS00000202", Name = "EEXI SHaPoLi Installed")]
            EEXIInstalled,

            [EnumValueData(KeyValue = "GLAS00000203", Name = "Restricted MCR Power (kW)")]
            RestrictedMCRPower,

            [EnumValueData(KeyValue = "GLAS00000204", Name = "Restricted MCR Speed (rpm)")]
            RestrictedMCRSpeed
        }
        #endregion

        #region EngineOtherDetailsParameter
        /// <summary>
        /// LCV ("...191") and FuelOilPressure ("...229") have different keys from
        /// EngineFuelConsumptionParameter's LCV ("...105") and FuelOilPressure ("...233"). Members
        /// with the same name in different enums are not interchangeable.
        /// </summary>
        public enum EngineOtherDetailsParameter
        {
            [EnumValueData(KeyValue = "GLAS00000191", Name = "LCV")]
            LCV,

            [EnumValueData(KeyValue = "GLAS00000192", Name = "Specific Gravity")]
            SpecificGravity,

            [EnumValueData(KeyValue = "GLAS00000229", Name = "Fuel Oil Pressure (bar)")]
            FuelOilPressure
        }
        #endregion

        #region EngineCylinderParameterDetail
        /// <summary>
        /// ValueOfK comes last with key "...115", below the "...193" to "...196" of the other four.
        /// Its integer is 4 from its position, whatever its key.
        /// </summary>
        public enum EngineCylinderParameterDetail
        {
            [EnumValueData(KeyValue = "GLAS00000193", Name = "Cylinder constant")]
            CylinderConstant,

            [EnumValueData(KeyValue = "GLAS00000194", Name = "Cylinder Oil Brand")]
            CylinderOilBrand,

            [EnumValueData(KeyValue = "GLAS00000195", Name = "Cylinder Oil Grade")]
            CylinderOilGrade,

            [EnumValueData(KeyValue = "GLAS00000196", Name = "Cylinder Oil Density @15°C (t/m3)")]
            CylinderOilDensity,

            [EnumValueData(KeyValue = "GLAS00000115", Name = "Value of K (Spring cons of power chord)")]
            ValueOfK
        }
        #endregion

        #region EngineDetailsParameters
        /// <summary>
        /// 53 members run from 0 (EngineRPM) to 52 (PFIOffset). As everywhere here, a member added
        /// in the middle renumbers all members after it.
        /// </summary>
        public enum EngineDetailsParameter
        {
            [EnumValueData(KeyValue = "GLAS00000059", Name = "RPM Engine")]
            EngineRPM,

            [EnumValueData(KeyValue = "GLAS00000060", Name = "MIP (bar)")]
            MIP,

            [EnumValueData(KeyValue = "GLAS00000061", Name = "MEP (bar)")]
            MEP,

            [EnumValueData(KeyValue = "GLAS00000062", Name = "Max. Pressure (Pmax, (bar(abs))")]
            MaximumPressure,

            /// <summary>
            /// Pcomp and Pmax further down ("...184", "...185") are separate members from
            /// CompressionPressure and MaximumPressure. Pick the member by identifier or key, not
            /// by matching words in the Name.
            /// </summary>
            [EnumValueData(KeyValue = "GLAS00000063", Name = "Comp. Pressure (Pmax, (bar(abs))")]
            CompressionPressure,

            [EnumValueData(KeyValue = "GLAS00000064", Name = "Fuel Rack Avg\u00A0(mm)")]
            FuelRackAvg,

            [EnumValueData(KeyValue = "GLAS00000065", Name = "VIT (mm)")]
            VIT,

            [EnumValueData(KeyValue = "GLAS00000066", Name = "Scav Air Pressure\u00A0(bar)")]
            ScavAirPressure,

            [EnumValueData(KeyValue = "GLAS00000067", Name = "Exhaust Gas Temp. Receiver (°C)")]
            ExhaustGasTempReceiver,

            [EnumValueData(KeyValue = "GLAS00000068", Name = "Exhaust Gas Temp. Before Turbines (T/C Inlet (°C))")]
            ExhaustGasTempBeforeTurbines,

            [EnumValueData(KeyValue = "GLAS00000069", Name = "Exhaust Gas Temp. After Turbines (T/C Outlet (°C))")]
            ExhaustGasTempAfterTurbines,

            [EnumValueData(KeyValue = "GLAS00000070", Name = "Total Air Excess Ratio")]
            TotalAirExcessRatio,

            /// <summary>
            /// SFOC appears twice, in g/bhp (12) and g/kWh (13). Main engine power likewise appears
            /// in kW (22, 23) and in bhp (24, 25).
            /// </summary>
            [EnumValueData(KeyValue = "GLAS00000071", Name = "Specific Fuel Oil Consumption (g/bhp)")]
            SpecificFuelOilConsumptionbhp,

            [EnumValueData(KeyValue = "GLAS00000072", Name = "SFOC\u00A0(g/kWh)")]
            SpecificFuelOilConsumptionKWH,

            [EnumValueData(KeyValue = "GLAS00000073", Name = "Specific Cylinder Oil Consumption")]
            SpecificCylinderOilConsumption,

            [EnumValueData(KeyValue = "GLAS00000074", Name = "Specific Cylinder Oil Consumption (g/kWh)")]
            SpecificCylinderOilConsumptionKWH,

            [EnumValueData(KeyValue = "GLAS00000075", Name = "Jacket Water In (°C)")]
            JacketWaterIn,

            [EnumValueData(KeyValue = "GLAS00000076", Name = "Jacket Water Out (°C)")]
            JacketWaterOut,

            [EnumValueData(KeyValue = "GLAS00000077", Name = "Scavenge Air Temp")]
            ScavengeAirTemp,

            [EnumValueData(KeyValue = "GLAS00000078", Name = "Turbo Charger (T/C RPM)")]
            TurboChargerRPM,

            [EnumValueData(KeyValue = "GLAS00000079", Name = "Air Cooler Air Temp In  (°C)")]
            AirCoolerTempIn,

            [EnumValueData(KeyValue = "GLAS00000080", Name = "Air Cooler Air Temp Out (°C)")]
            AirCoolerTempOut,

            [EnumValueData(KeyValue = "GLAS00000083", Name = "M/E Power (kW)")]
            MEPowerKW,

            [EnumValueData(KeyValue = "GLAS00000084", Name = "Avg M/E Power (kW)")]
            AverageMEPowerKW,

            [EnumValueData(KeyValue = "GLAS00000085", Name = "M/E Power (bhp)")]
            MEPowerbhp,

            [EnumValueData(KeyValue = "GLAS00000086", Name = "Avg M/E Power (bhp)")]
            AverageMEPowerbhp,

            [EnumValueData(KeyValue = "GLAS00000183", Name = "Air Cooler Pressure Drop (mmH2O)")]
            AirCoolerPressureDrop,

            [EnumValueData(KeyValue = "GLAS00000184", Name = "Pcomp (bar)")]
            Pcomp,

            [EnumValueData(KeyValue = "GLAS00000185", Name = "Pmax (bar)")]
            Pmax,

            [EnumValueData(KeyValue = "GLAS00000187", Name = "Exh Temp  (°C)")]
            ExhTemp,

            [EnumValueData(KeyValue = "GLAS00000188", Name = "Air Cooler CW In Temp (°C)")]
            AirCoolerCWInTemp,

            [EnumValueData(KeyValue = "GLAS00000189", Name = "Air Cooler CW Out Temp (°C)")]
            AirCoolerCWOutTemp,

            [EnumValueData(KeyValue = "GLAS00000190", Name = "T/C Blower Inlet Temp (°C)")]
            TCBlowerInletTemp,

            [EnumValueData(KeyValue = "GLAS00000206", Name = "Exhaust Gas Temperature")]
            ExhaustGasTemperature,

            [EnumValueData(KeyValue = "GLAS00000226", Name = "Fuel Pump Index")]
            FuelPumpIndex,

            [EnumValueData(KeyValue = "GLAS00000230", Name = "Lube Oil Pressure (bar)")]
            LubeOilPressure,

            [EnumValueData(KeyValue = "GLAS00000231", Name = "LO Inlet Temp (°C)")]
            LOInletTemp,

            [EnumValueData(KeyValue = "GLAS00000232", Name = "LO Outlet Temp (°C)")]
            LOOutletTemp,

            /// <summary>
            /// Swash plate positions 1 to 5 and HydraulicSystemPressure are 38 to 43 here, keyed
            /// "...234" to "...238" and "...244". They share their Names with the HydraulicSystem
            /// enum, which uses keys "...239" to "...243" and "...245".
            /// </summary>
            [EnumValueData(KeyValue = "GLAS00000234", Name = "No.1 HPS Swash Plate position (%)")]
            HPSSwashPlatePosition1,

            [EnumValueData(KeyValue = "GLAS00000235", Name = "No.2 HPS Swash Plate position (%)")]
            HPSSwashPlatePosition2,

            [EnumValueData(KeyValue = "GLAS00000236", Name = "No.3 HPS Swash Plate position (%)")]
            HPSSwashPlatePosition3,

            [EnumValueData(KeyValue = "GLAS00000237", Name = "No.4 HPS Swash Plate position (%)")]
            HPSSwashPlatePosition4,

            [EnumValueData(KeyValue = "GLAS00000238", Name = "No.5 HPS Swash Plate position (%)")]
            HPSSwashPlatePosition5,

            [EnumValueData(KeyValue = "GLAS00000244", Name = "Hydraulic System Pressure (bar)")]
            HydraulicSystemPressure,

            [EnumValueData(KeyValue = "GLAS00000262", Name = "Gas Supply (Set Point) (bar)")]
            GasSupplySetPoint,

            [EnumValueData(KeyValue = "GLAS00000263", Name = "Gas Supply (SVT from LFSS) (bar)")]
            GasSupplySVTLFSS,

            [EnumValueData(KeyValue = "GLAS00000264", Name = "Gas Return (RVT) (°C)")]
            GasReturnRVT,

            [EnumValueData(KeyValue = "GLAS00000265", Name = "Gas Supply (SVT to Engine) (bar)")]
            GasSupplySVTEngine,

            [EnumValueData(KeyValue = "GLAS00000266", Name = "Gas Supply filter Differential (SCVT) (bar)")]
            GasSupplyDifferentialSCVT,

            [EnumValueData(KeyValue = "GLAS00000267", Name = "Fuel Index of Diesel")]
            FuelIndexDiesel,

            [EnumValueData(KeyValue = "GLAS00000268", Name = "Fuel Index of Gas")]
            FuelIndexGas,

            [EnumValueData(KeyValue = "GLAS00000269", Name = "MFI offset (%)")]
            MFIOffset,

            [EnumValueData(KeyValue = "GLAS00000270", Name = "PFI offset (%)")]
            PFIOffset

        }

        #endregion

        #region GeneratorParameter
        /// <summary>
        /// Declaration order does not follow key order. ScavengeTemp ("...176") is 9, ahead of
        /// FuelOilTemp ("...165") at 10. TCRpm ("...177") is 22, after TCExhGasInlet and
        /// TCExhGasOutlet ("...178", "...179"). Lists built with Enum.GetValues come out in this
        /// declaration order.
        /// </summary>
        public enum GeneratorParameter
        {
            [EnumValueData(KeyValue = "GLAS00000156", Name = "Engine KW for different load")]
            EngineKW,

            [EnumValueData(KeyValue = "GLAS00000157", Name = "Generator Speed")]
            GeneratorSpeed,

            [EnumValueData(KeyValue = "GLAS00000158", Name = "SFOC (g/kWhr)")]
            SFOC,

            [EnumValueData(KeyValue = "GLAS00000159", Name = "Generator Efficiency")]
            GeneratorEfficiency,

            [EnumValueData(KeyValue = "GLAS00000160", Name = "Cooling Water Pressure Jacket")]
            CoolingWaterPressureJacket,

            [EnumValueData(KeyValue = "GLAS00000161", Name = "Cooling Water Pressure Cooler")]
            CoolingWaterPressureCooler,

            [EnumValueData(KeyValue = "GLAS00000162", Name = "LO Pressure Engine")]
            LOPressureEngine,

            [EnumValueData(KeyValue = "GLAS00000163", Name = "LO Pressure Turbocharger")]
            LOPressureTurbocharger,

            [EnumValueData(KeyValue = "GLAS00000164", Name = "Scavenge Air Pressure")]
            ScavengeAirPressure,

            [EnumValueData(KeyValue = "GLAS00000176", Name = "Scavenge Temperature")]
            ScavengeTemp,

            [EnumValueData(KeyValue = "GLAS00000165", Name = "Fuel Oil Temp")]
            FuelOilTemp,

            [EnumValueData(KeyValue = "GLAS00000166", Name = "ER Temp")]
            ERTemp,

            [EnumValueData(KeyValue = "GLAS00000167", Name = "LO Temp In")]
            LOTempIn,

            [EnumValueData(KeyValue = "GLAS00000168", Name = "LO Temp Out")]
            LOTempOut,

            [EnumValueData(KeyValue = "GLAS00000169", Name = "Cooling Water Temp In")]
            CoolingWaterTempIn,

            [EnumValueData(KeyValue = "GLAS00000170", Name = "Cooling Water Temp Out")]
            CoolingWaterTempOut,

            [EnumValueData(KeyValue = "GLAS00000171", Name = "Oil Cooler Cooling Water In")]
            OilCoolerCoolingWaterIn,

            [EnumValueData(KeyValue = "GLAS00000172", Name = "Oil Cooler Cooling Water Out")]
            OilCoolerCoolingWaterOut,

            [EnumValueData(KeyValue = "GLAS00000173", Name = "Air Cooler Cooling Water In")]
            AirCoolerCoolingWaterIn,

            [EnumValueData(KeyValue = "GLAS00000174", Name = "Air Cooler Cooling Water Out")]
            AirCoolerCoolingWaterOut,

            [EnumValueData(KeyValue = "GLAS00000178", Name = "Turbocharger Exh Gas Inlet Temp")]
            TCExhGasInlet,

            [EnumValueData(KeyValue = "GLAS00000179", Name = "Turbocharger Exh Gas Outlet Temp")]
            TCExhGasOutlet,

            [EnumValueData(KeyValue = "GLAS00000177", Name = "Turbo Charger (RPM)")]
            TCRpm,

            [EnumValueData(KeyValue = "GLAS00000222", Name = "Governor Load Indicator position (%)")]
            GovernorLoadIndicator,

            [EnumValueData(KeyValue = "GLAS00000223", Name = "Fuel Oil pressure (bar)")]
            FuelOilPressure,

            [EnumValueData(KeyValue = "GLAS00000224", Name = "Air cooler air temp inlet (C)")]
            AirCoolerAirTempInlet,

            [EnumValueData(KeyValue = "GLAS00000225", Name = "Air cooler air temp outlet (C)")]
            AirCoolerAirTempOutlet,

            [EnumValueData(KeyValue = "GLAS00000246", Name = "Gas Pressure Inlet (bar)")]
            GasPressureInlet,

            [EnumValueData(KeyValue = "GLAS00000247", Name = "GVU Gas Pressure in (bar)")]
            GVUGasPressure,

            [EnumValueData(KeyValue = "GLAS00000248", Name = "Global MFI Demand(ms)")]
            GlobalMFIDemand,

            [EnumValueData(KeyValue = "GLAS00000249", Name = "Main Gas Position Control(%)")]
            MainGasPositionControl,

            [EnumValueData(KeyValue = "GLAS00000250", Name = "Pilot MGO Pressure(bar)")]
            PilotMGOPressure,

            [EnumValueData(KeyValue = "GLAS00000251", Name = "Pilot MGO Temperature(°C)")]
            PilotMGOTemperature,

            [EnumValueData(KeyValue = "GLAS00000252", Name = "Pilot MGO Pump out Pressure(bar)")]
            PilotMGOPumpOutPressure,

            [EnumValueData(KeyValue = "GLAS00000253", Name = "Pilot MGO Pressure Control(%)")]
            PilotMGOPressureControl
        }
        #endregion

        #region ISOCorrectionParameters
        /// <summary>
        /// Members 0 to 7 use keys "...209" to "...216", then FuelPumpIndex (8) uses "...228".
        /// Three FuelPumpIndex members exist across the enums, keyed "...226", "...227" and
        /// "...228".
        /// </summary>
        public enum ISOCorrectionParameters
        {
            [EnumValueData(KeyValue = "GLAS00000209", Name = "SFOC (g/kWh)")]
            SFOC,

            [EnumValueData(KeyValue = "GLAS00000210", Name = "Scav Air Pressure (Bar)")]
            ScavAirPressure,

            [EnumValueData(KeyValue = "GLAS00000211", Name = "Turbo Charger (RPM)")]
            TCRpm,

            [EnumValueData(KeyValue = "GLAS00000212", Name = "Max. Pressure (bar)")]
            MaxPressure,

            [EnumValueData(KeyValue = "GLAS00000213", Name = "Comp. Pressure (bar)")]
            CompPressure,

            [EnumValueData(KeyValue = "GLAS00000214", Name = "Turbo Charger Inlet (°C)")]
            TCInlet,

            [EnumValueData(KeyValue = "GLAS00000215", Name = "Turbo Charger Outlet (°C)")]
            TCOutlet,

            [EnumValueData(KeyValue = "GLAS00000216", Name = "Turbo Charger Exh Temp. Diff (°C)")]
            TCExhTempDiff,

            [EnumValueData(KeyValue = "GLAS00000228", Name = "Fuel Pump Index")]
            FuelPumpIndex
        }        
        #endregion

        #region ISOCylinderCorrectionParameters
        /// <summary>
        /// Four members are numbered 0 to 3. FuelRack's key "...279" is the one skipped in
        /// EngineFuelConsumptionParameter between TierStandard and FuelConsMT.
        /// </summary>
        public enum ISOCylinderCorrectionParameters
        {

            [EnumValueData(KeyValue = "GLAS00000217", Name = "Maximum (Peak) Pressures (Bar)")]
            MaxPressure,

            [EnumValueData(KeyValue = "GLAS00000218", Name = "Compression Pressures (Bar)")]
            CompPressure,

            [EnumValueData(KeyValue = "GLAS00000219", Name = "Cylinder Exhaust Temperatures (°C)")]
            ExhTemp,

            [EnumValueData(KeyValue = "GLAS00000279", Name = "Fuel Rack (MM)")]
            FuelRack
        }

        #endregion

        #region HydraulicSystem
        /// <summary>
        /// The swash plate numbers 1 to 5 in the identifiers are the integers 0 to 4, and
        /// HydraulicSystemPressure is 5. The key "...244" between them belongs to
        /// EngineDetailsParameter.HydraulicSystemPressure.
        /// </summary>
        public enum HydraulicSystem
        {
            [EnumValueData(KeyValue = "GLAS00000239", Name = "No.1 HPS Swash Plate position (%)")]
            HPSSwashPlatePosition1,

            [EnumValueData(KeyValue = "GLAS00000240", Name = "No.2 HPS Swash Plate position (%)")]
            HPSSwashPlatePosition2,

            [EnumValueData(KeyValue = "GLAS00000241", Name = "No.3 HPS Swash Plate position (%)")]
            HPSSwashPlatePosition3,

            [EnumValueData(KeyValue = "GLAS00000242", Name = "No.4 HPS Swash Plate position (%)")]
            HPSSwashPlatePosition4,

            [EnumValueData(KeyValue = "GLAS00000243", Name = "No.5 HPS Swash Plate position (%)")]
            HPSSwashPlatePosition5,

            [EnumValueData(KeyValue = "GLAS00000245", Name = "Hydraulic System Pressure (bar)")]
            HydraulicSystemPressure
        }
        #endregion

        #region EngineType
        /// <summary>
        /// Two members, Slow (0) and Medium (1), whose key and Name both equal the identifier text.
        /// </summary>
        public enum EngineTypeEnum
        {
            [EnumValueData(KeyValue = "Slow", Name = "Slow")]
            Slow,

            [EnumValueData(KeyValue = "Medium", Name = "Medium")]
            Medium
        }

        /// <summary>
        /// KeyValue has a space ("High Speed") that the identifier HighSpeed lacks, so ToString()
        /// and the key differ for the first two members.
        /// </summary>
        public enum SpeedType
        {
            [EnumValueData(KeyValue = "High Speed", Name = "High Speed")]
            HighSpeed,

            [EnumValueData(KeyValue = "Medium Speed", Name = "Medium Speed")]
            MediumSpeed,

            /// <summary>
            /// RPM (2) has no EnumValueData, so reading the attribute for it finds none. Code
            /// reading Name or KeyValue must allow for that.
            /// </summary>
            RPM
        }
        #endregion

        #region SystemAreas
        /// <summary>
        /// The two keys use different prefixes, "GLAS" for MainEngine and "SYST" for Generators, so
        /// no check may assume one prefix for all keys.
        /// </summary>
        public enum SystemAreasEnum
        {
            [EnumValueData(KeyValue = "GLAS00000908", Name = "Main Engine")]
            MainEngine,

            [EnumValueData(KeyValue = "SYST00000082", Name = "Generators")]
            Generators
        }
        #endregion

        #region StandardValueType
        /// <summary>
        /// Four limit levels run from OfficeLimit (0) to Level3Limit (3). Keys equal the
        /// identifiers and Names add spaces, e.g. key "Level2Limit" and Name "Level 2 Limit".
        /// </summary>
        public enum StandardValueType
        {
            [EnumValueData(KeyValue = "OfficeLimit", Name = "Office Limit")]
            OfficeLimit,

            [EnumValueData(KeyValue = "Level1Limit", Name = "Level 1 Limit")]
            Level1Limit,

            [EnumValueData(KeyValue = "Level2Limit", Name = "Level 2 Limit")]
            Level2Limit,

            [EnumValueData(KeyValue = "Level3Limit", Name = "Level 3 Limit")]
            Level3Limit
        }
        #endregion

        #region PerformanceGraphType
        /// <summary>
        /// MonthlyPerformance is the only member and has value 0, the same as
        /// default(PerformanceGraphType), so an unset field of this type already reads as
        /// MonthlyPerformance.
        /// </summary>
        public enum PerformanceGraphType
        {
            [EnumValueData(KeyValue = "MonthlyPerformance", Name = "Monthly Performance")]
            MonthlyPerformance
        }
        #endregion
        #endregion // Engine Parameters

        #region ComponentCounterHistoryPeriod
        /// <summary>
        /// Keys count from 1 while integers count from 0: SixMonths is 0 with "1", TwelveMonths 1
        /// with "2", TwoYears 2 with "3" and ThreeYears 3 with "4". Adding 1 to the integer matches
        /// the key only while this order stays as it is.
        /// </summary>
        public enum ComponentCounterHistoryPeriod
        {
            [EnumValueData(KeyValue = "1", Name = "Last 6 Months")]
            SixMonths,

            [EnumValueData(KeyValue = "2", Name = "Last 12 Months")]
            TwelveMonths,

            [EnumValueData(KeyValue = "3", Name = "Last 2 Years")]
            TwoYears,

            [EnumValueData(KeyValue = "4", Name = "Last 3 Years")]
            ThreeYears
        }
        #endregion

        #region Daughter Vessel
        /// <summary>
        /// Mother is 0 with key "...542" and Workshop is 1 with "...543". Mother is therefore the
        /// default of an unassigned field.
        /// </summary>
        public enum DaughterAssignmentType
        {
            [EnumValueData(KeyValue = "GLAS00000542", Name = "Mother")]
            Mother,

            [EnumValueData(KeyValue = "GLAS00000543", Name = "Workshop")]
            Workshop
        }

        /// <summary>
        /// AssignMotherVessel is 0 with key "...544" and AssignWorkshop is 1 with "...545". The
        /// identifiers differ from the Names, so displayed text comes from Name rather than
        /// ToString().
        /// </summary>
        public enum DaughterMovementReason
        {
            [EnumValueData(KeyValue = "GLAS00000544", Name = "Assign to another Mother Vessel")]
            AssignMotherVessel,

            [EnumValueData(KeyValue = "GLAS00000545", Name = "Moving to Workshop")]
            AssignWorkshop
        }
        #endregion
    }
}
