/*
 * Waste and sewage discharge kinds; the first five pair short Names with ENV_MAN KeyValue codes,
 * the two sewage types use numeric keys, and values 7 to 11 have no attribute data.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum DischargeWasteType
    {
        [EnumValueData(Name = "D", KeyValue = "ENV_MAN00011")]
        OilyWaste_D = 0,

        [EnumValueData(Name = "E", KeyValue = "ENV_MAN00016")]
        OilyWaste_E = 1,

        [EnumValueData(Name = "C", KeyValue = "ENV_MAN00006")]
        Sludge_C = 2,

        [EnumValueData(Name = "G", KeyValue = "ENV_MAN00018")]
        Sludge_G = 3,

        [EnumValueData(Name = "Incinerator Ashes", KeyValue = "ENV_MAN00005")]
        IncineratorAshes = 4,

        /// <summary>
        /// KeyValue here is 0 and the next one is 1, though the values are 5 and 6, so the key is
        /// not the enum value.
        /// </summary>
        [EnumValueData(Name = "Type 1: Sewage Treated by treatment device", KeyValue = "0")]
        TreatedSewage = 5,

        [EnumValueData(Name = "Type 2: Untreated Sewage", KeyValue = "1")]
        UntreatedSewage = 6,
        Discharged = 7,
        HoldingTank = 8,
        Incinerator = 9,
        ProvisionalReceiver = 10,
        SewageTrappingTank = 11,
    }
}
