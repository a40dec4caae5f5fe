/*
 * Office types in which the first eight members take 0 to 7 by position, each with a KeyValue
 * number one higher, so PurchasingOffice is 0 with GLAS00000001 and PostFixtures is 7 with
 * GLAS00000008.
 */
#pragma warning disable S1192 // String literals should not be duplicated

using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum VesselOfficeType
    {
        [EnumValueData(Name = "Purchasing Office", KeyValue = "GLAS00000001")] PurchasingOffice,
        [EnumValueData(Name = "DOC Holding Office", KeyValue = "GLAS00000002")] DOCHoldingOffice,
        [EnumValueData(Name = "Responsible Office", KeyValue = "GLAS00000003")] ResponsibleOffice,
        [EnumValueData(Name = "Accounting Office", KeyValue = "GLAS00000004")] AccountingOffice,
        [EnumValueData(Name = "Technical Office", KeyValue = "GLAS00000005")] TechnicalOffice,
        [EnumValueData(Name = "Crew Office", KeyValue = "GLAS00000006")] CrewOffice,
        [EnumValueData(Name = "Operations Office", KeyValue = "GLAS00000007")] OperationsOffice,
        [EnumValueData(Name = "Post Fixtures", KeyValue = "GLAS00000008")] PostFixtures,
        /// <summary>
        /// From here the numbers are fixed and continue at 8 after PostFixtures, and none of these
        /// members has a Name or KeyValue attribute.
        /// </summary>
        FLEET_MANAGER = 8,
        ManagementOfficeType = 9,
        Office = 10,
        Technical = 11,
    }
}
