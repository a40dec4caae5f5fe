/*
 * Enumerates port and voyage report event types. Members 0 to 28 carry EnumValueData with a
 * display name and a short string key; members 29 to 59 have no attribute, so they get no name or
 * key from it. Several member names differ only by letter case, so name matching must stay
 * case-sensitive.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.DataAttributes;
namespace EvraTo.DataServices.Shared.Enumerations.VoyageReporting
{
    [DataContract]
    public enum PortEventType
    {
        /// <summary>
        /// Key values do not follow member values: EOSP is 0 with key 001 while FAOP is 1 with key
        /// 033, so converting between a member and its key needs the attribute, not arithmetic.
        /// </summary>
        [EnumValueData(Name = "End of Sea Passage (EOSP)", KeyValue = "001")]
        EOSP = 0,

        [EnumValueData(Name = "Full Away Of Passage (FAOP)", KeyValue = "033")]
        FAOP = 1,

        [EnumValueData(Name = "Berthed All Fast", KeyValue = "005")]
        BERTHED = 2,

        [EnumValueData(Name = "Left Berth", KeyValue = "027")]
        UNBERTHED = 3,

        [EnumValueData(Name = "Tugs In On Arrival", KeyValue = "021")]
        TUGARRIVAL = 4,

        [EnumValueData(Name = "Tugs Out On Departure", KeyValue = "034")]
        TUGDEPARTURE = 5,
        
        [EnumValueData(Name = "Loading Commenced/Completed", KeyValue = "016")]
        LoadCargoCommenced = 6,

        [EnumValueData(Name = "Discharging Commenced/Completed", KeyValue = "017")]
        DischargeCargoCommenced = 7,

        [EnumValueData(Name = "Bunkering commenced/completed", KeyValue = "073")]
        BunkerCommenced = 8,

        [EnumValueData(Name = "Debunkering Commenced/Resumed", KeyValue = "072")]
        DebunkerCommenced = 9,

        [EnumValueData(Name = "Port Noon Report", KeyValue = "077")]
        PortNoonReport = 10,

        [EnumValueData(Name = "Finished with Engine", KeyValue = "078")]
        FinishedWithEngines = 11,

        [EnumValueData(Name = "Stand by Engine", KeyValue = "079")]
        StandByEngines = 12,

        [EnumValueData(Name = "Midnight Report", KeyValue = "074")]
        MidnightReport = 13,

        [EnumValueData(Name = "Anchorage Commenced/Completed", KeyValue = "056")]
        AnchorageCommencedOrCompleted = 14,

        [EnumValueData(Name = "River Passage Commenced/Completed", KeyValue = "060")]
        RiverPassageCommencedOrCompleted = 15,

        [EnumValueData(Name = "Canal Passage Commenced/Completed", KeyValue = "061")]
        CanalPassageCommencedOrCompleted = 16,

        [EnumValueData(Name = "Ship to Ship Transfer (STS)", KeyValue = "071")]
        STS = 17,

        /// <summary>
        /// This key mixes a letter into its digits, so keys must be handled as strings rather than
        /// parsed as numbers.
        /// </summary>
        [EnumValueData(Name = "Maneouvring Commenced/Completed", KeyValue = "00M")]
        Maneouvring = 18,

        [EnumValueData(Name = "Bunker Tank(s) Quantity Survey", KeyValue = "080")]
        BunkerTankQuantitySurvey = 19,

        [EnumValueData(Name = "Fuel start change over", KeyValue = "081")]
        FuelStartChangeOver = 20,

        [EnumValueData(Name = "Fuel complete change over", KeyValue = "082")]
        FuelCompleteChangeOver = 21,

        [EnumValueData(Name = "CII Correction", KeyValue = "083")]
        CIICorrection = 22,

        /// <summary>
        /// Same display name as STS (value 17, key 071); only the key 084 tells the two apart, so a
        /// lookup by Name cannot pick one.
        /// </summary>
        [EnumValueData(Name = "Ship to Ship Transfer (STS)", KeyValue = "084")]
        ShiptoShipTransfer = 23,

        [EnumValueData(Name = "Daily Event Log", KeyValue = "085")]
        DailyEventLog = 24,

        [EnumValueData(Name = "Shore Power Connected/Disconnected", KeyValue = "086")]
        ShorePower = 25,

        [EnumValueData(Name = "Ice Condition Entry", KeyValue = "087")]
        IceConditionEntry = 26,

        [EnumValueData(Name = "Ice Condition Exit", KeyValue = "088")]
        IceConditionExit = 27,

        [EnumValueData(Name = "Ship to Ship Transfer (STS) Commenced", KeyValue = "090")]
        ShiptoShipTransferCommenced = 28,
        AARC = 29,
        ATA = 30,
        ActualArrivalTime = 31,
        ActualDepartureTime = 32,
        Anchoring = 33,
        Arrival = 34,
        Berth = 35,
        BerthTime = 36,
        /// <summary>
        /// Berthed (37) is separate from BERTHED (2), which holds the Berthed All Fast name and key
        /// 005.
        /// </summary>
        Berthed = 37,
        Berthing = 38,
        Callback = 39,
        CanalPassage = 40,
        Departure = 41,
        /// <summary>
        /// Eosp and Faop differ from EOSP and FAOP only in case and have values 42 and 43, not 0
        /// and 1.
        /// </summary>
        Eosp = 42,
        Faop = 43,
        MajorDarting = 44,
        MinorDarting = 45,
        MinorDartingPortCallNotFound = 46,
        OPS_PORT_TERMINAL_ACTIVITIES = 47,
        PortStay = 48,
        RiverPassage = 49,
        STSActivites = 50,
        StandbyEventSafety = 51,
        StandbyEventlWatch = 52,
        UnBerth = 53,
        UnBerthTime = 54,
        UnBerthed = 55,
        Unberth = 56,
        NOON = 57,
        /// <summary>
        /// BERTH and UNBERTH sit beside Berth (35), Unberth (56) and UnBerth (53), which differ
        /// only in case; each is a separate value.
        /// </summary>
        BERTH = 58,
        UNBERTH = 59,
    }
}
