/*
 * Declares the HazOcc type codes and gives members AC to OBM an EnumValueData display Name and
 * KeyValue. Among those primary members each KeyValue appears once, so a key maps back to a single
 * numeric value within this enum. Later attributed members are aliases that share both the value
 * and the attribute data of a primary member, and the remaining members carry no attribute. Values
 * from UnsafeAct onward are assigned implicitly by position.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// Value 2 is not used, so numbering jumps from AC = 1 to ILL = 3. Some keys here also appear
    /// in HazOccReportStatus; for example INCMAN000001 is Draft there and Crew Accident here.
    /// </summary>
    public enum HazOccTypeCodes
    {
        [EnumValueData(Name = "Accident", KeyValue = "INCMAN000021")]
        AC = 1,
        [EnumValueData(Name = "Illness", KeyValue = "INCMAN000037")]
        ILL = 3,
        /// <summary>
        /// INCMAN000003 is also the key of HazOccReportStatus.IR, so lookups by key alone need the
        /// enum type too.
        /// </summary>
        [EnumValueData(Name = "Near Miss", KeyValue = "INCMAN000003")]
        NM = 4,
        [EnumValueData(Name = "Enforcement Notice", KeyValue = "INCMAN000027")]
        EN = 5,
        [EnumValueData(Name = "Incident", KeyValue = "INCMAN000036")]
        IP = 6,
        [EnumValueData(Name = "Incident (Fire)", KeyValue = "INCMAN000029")]
        IF = 7,
        [EnumValueData(Name = "Incident (Grounding/Collision/Contact)", KeyValue = "INCMAN000030")]
        IC = 8,
        [EnumValueData(Name = "Incident (Equipment Failure)", KeyValue = "INCMAN000031")]
        IE = 9,
        [EnumValueData(Name = "Incident (Process Loss / Failure)", KeyValue = "INCMAN000032")]
        IL = 10,
        [EnumValueData(Name = "Incident (Environmental)", KeyValue = "INCMAN000033")]
        IV = 11,
        [EnumValueData(Name = "Incident (Security)", KeyValue = "INCMAN000034")]
        IS = 12,
        [EnumValueData(Name = "Safe Act/Condition", KeyValue = "INCMAN000024")]
        SA = 13,
        [EnumValueData(Name = "Unsafe Act/Condition", KeyValue = "INCMAN000020")]
        OB = 14,
        [EnumValueData(Name = "Crew Accident", KeyValue = "INCMAN000001")]
        CA = 15,
        [EnumValueData(Name = "Passenger Accident", KeyValue = "INCMAN000006")]
        PA = 16,
        [EnumValueData(Name = "Third Party Accident", KeyValue = "INCMAN000018")]
        TA = 17,
        [EnumValueData(Name = "Observation", KeyValue = "INCMAN000035")]
        SO = 18,
        /// <summary>
        /// ALL has the KeyValue "AllTypes" rather than an INCMAN code, so it matches no stored type
        /// row.
        /// </summary>
        [EnumValueData(Name = "All", KeyValue = "AllTypes")]
        ALL = 19,
        /// <summary>
        /// INCMAN000002 is also the key of HazOccReportStatus.AIP.
        /// </summary>
        [EnumValueData(Name = "Incident(DEL)", KeyValue = "INCMAN000002")]
        II = 20,
        [EnumValueData(Name = "Crew Illness", KeyValue = "INCMAN000038")]
        CI = 21,
        [EnumValueData(Name = "Passenger Illness", KeyValue = "INCMAN000039")]
        PI = 22,
        [EnumValueData(Name = "Third Party Illness", KeyValue = "INCMAN000040")]
        TI = 23,
        [EnumValueData(Name = "Allision", KeyValue = "INCMAN000042")]
        IA = 24,
        [EnumValueData(Name = "Collision", KeyValue = "INCMAN000041")]
        IO = 25,
        [EnumValueData(Name = "Heavy Weather Damage", KeyValue = "INCMAN000044")]
        IW = 26,
        [EnumValueData(Name = "Heavy Flooding", KeyValue = "INCMAN000045")]
        ID = 27,
        /// <summary>
        /// The three mobile variants are separate members with keys INCMAN000046 to 000048,
        /// distinct from their non-mobile counterparts.
        /// </summary>
        [EnumValueData(Name = "Observation-Mobile", KeyValue = "INCMAN000046")]
        SOM = 28,
        /// <summary>
        /// The name says Unsafe but the member is SAM, while the Safe name below is on OBM; this is
        /// the reverse of SA = 13 and OB = 14 above.
        /// </summary>
        [EnumValueData(Name = "Unsafe Act/Condition-Mobile", KeyValue = "INCMAN000047")]
        SAM = 29,
        [EnumValueData(Name = "Safe Act/Condition-Mobile", KeyValue = "INCMAN000048")]
        OBM = 30,
        /// <summary>
        /// Members from Acc = 31 onward that lack EnumValueData have no Name or KeyValue. Acc and
        /// Accident are separate values from AC = 1, not aliases.
        /// </summary>
        Acc = 31,
        Accident = 32,
        Accident_investigation = 33,
        AlcoholTestingRefusal = 34,
        AlcoholTestingUnauthorized = 35,
        Asset = 36,
        /// <summary>
        /// Collision equals IO, so both names give 25 and read the same Name and KeyValue; an
        /// equality check between them is true.
        /// </summary>
        [EnumValueData(Name = "Collision", KeyValue = "INCMAN000041")]
        Collision = IO,
        [EnumValueData(Name = "Crew Accident", KeyValue = "INCMAN000001")]
        CrewAccident = CA,
        [EnumValueData(Name = "Crew Illness", KeyValue = "INCMAN000038")]
        CrewIllness = CI,
        /// <summary>
        /// CrewRelatedHOC = 40 leaves 37, 38 and 39 unused; the same pattern leaves 48, 55, 61, 62,
        /// 74 and 75 unused below.
        /// </summary>
        CrewRelatedHOC = 40,
        Disc = 41,
        /// <summary>
        /// EQUIPMENTFAILURE, EquipmentFailure and Equipment_Failure are three distinct values, 42
        /// to 44, so code that compares against one of them does not match the others.
        /// </summary>
        EQUIPMENTFAILURE = 42,
        EquipmentFailure = 43,
        Equipment_Failure = 44,
        HazTSOB = 45,
        INCIDENTTYPE_ENVIRONMENTAL = 46,
        INCIDENTTYPE_PEOPLE = 47,
        [EnumValueData(Name = "Illness", KeyValue = "INCMAN000037")]
        Illness = ILL,
        IllnessInjuryCrew = 49,
        Inc = 50,
        Incident = 51,
        MedicalCases = 52,
        /// <summary>
        /// NearMiss = 53 is not an alias of NM = 4, unlike Near_Miss below, and it carries no
        /// attribute; a comparison with NM is false for it.
        /// </summary>
        NearMiss = 53,
        NearMissAudit = 54,
        [EnumValueData(Name = "Near Miss", KeyValue = "INCMAN000003")]
        Near_Miss = NM,
        NonConformityAudit = 56,
        Obs = 57,
        Observation = 58,
        ObservationAudit = 59,
        Other = 60,
        [EnumValueData(Name = "Passenger Accident", KeyValue = "INCMAN000006")]
        PassengerAccident = PA,
        [EnumValueData(Name = "Passenger Illness", KeyValue = "INCMAN000039")]
        PassengerIllness = PI,
        PassengerInjury = 63,
        PerFATAL = 64,
        PerMDI = 65,
        PerNM = 66,
        PerRECART = 67,
        PerSAO = 68,
        PerSUO = 69,
        SEC065 = 70,
        SafeConditions = 71,
        SafeObs = 72,
        Safe_Act_and_Condition = 73,
        [EnumValueData(Name = "Third Party Accident", KeyValue = "INCMAN000018")]
        ThirdPartyAccident = TA,
        [EnumValueData(Name = "Third Party Illness", KeyValue = "INCMAN000040")]
        ThirdPartyIllness = TI,
        ThirdPartyInjury = 76,
        UnsafeActOrCondition = 77,
        UnsafeObs = 78,
        Unsafe_Actand_Condition = 79,
        /// <summary>
        /// UnsafeAct has no explicit value, so it takes 80, one more than Unsafe_Actand_Condition,
        /// and each following member adds one up to PropertyDamage = 100. Inserting or reordering a
        /// member in this run shifts the number of every member after it, which changes the meaning
        /// of any value already held as a number.
        /// </summary>
        UnsafeAct,
        LostTime,
        LostTimeAccident,
        OilSpill,
        Fire,
        Grounding,
        Pollution,
        Navigation,
        Violation,
        Weather,
        PolicyProcedureAndStandards,
        SevereAccident,
        MinorAccident,
        MinorInjury,
        HumanInjury,
        Medivac,
        /// <summary>
        /// VesselCollision is 96, a separate value from Collision = 25.
        /// </summary>
        VesselCollision,
        /// <summary>
        /// GroundingStranding is 97, distinct from Grounding = 85 and from IC = 8.
        /// </summary>
        GroundingStranding,
        MachineryFailure,
        ENVPollutionOilContanmination,
        /// <summary>
        /// PropertyDamage is 100, the highest value in the enum.
        /// </summary>
        PropertyDamage,
    }
}
