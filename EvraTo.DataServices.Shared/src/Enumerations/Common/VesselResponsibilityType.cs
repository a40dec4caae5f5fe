/*
 * Vessel responsibility types numbered by position from Default at 0 to VarianceApprover at 14,
 * followed by fixed values 15 to 20 that carry no attribute.
 */
#pragma warning disable S1192 // String literals should not be duplicated

using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum VesselResponsibilityType
    {
        /// <summary>
        /// Default is the only attributed member here that sets a Name but no KeyValue.
        /// </summary>
        [EnumValueData(Name = "Default")] Default,
        /// <summary>
        /// From here to HSEQSuperintendentDPA the KeyValue number equals the integer, so
        /// PrimaryPurchasingContact is 1 with GLAS00000001 and HSEQSuperintendentDPA is 11 with
        /// GLAS00000011.
        /// </summary>
        [EnumValueData(Name = "Primary Purchasing Contact", KeyValue = "GLAS00000001")] PrimaryPurchasingContact,
        [EnumValueData(Name = "Primary Accounting Contact", KeyValue = "GLAS00000002")] PrimaryAccountingContact,
        [EnumValueData(Name = "Primary Crew Contact", KeyValue = "GLAS00000003")] PrimaryCrewContact,
        [EnumValueData(Name = "Primary Technical Contact", KeyValue = "GLAS00000004")] PrimaryTechnicalContact,
        [EnumValueData(Name = "Fleet Manager", KeyValue = "GLAS00000005")] FleetManager,
        [EnumValueData(Name = "Secondary Account Contact", KeyValue = "GLAS00000006")] SecondaryAccountContact,
        [EnumValueData(Name = "Secondary Purchasing Contact", KeyValue = "GLAS00000007")] SecondaryPurchasingContact,
        [EnumValueData(Name = "Primary Operations Contact", KeyValue = "GLAS00000008")] PrimaryOperationsContact,
        [EnumValueData(Name = "Secondary Operations Contact", KeyValue = "GLAS00000009")] SecondaryOperationsContact,
        [EnumValueData(Name = "Primary Technical Controller", KeyValue = "GLAS00000010")] PrimaryTechnicalController,
        [EnumValueData(Name = "HSEQ Superintendent (DPA)", KeyValue = "GLAS00000011")] HSEQSuperintendentDPA,
        /// <summary>
        /// The match stops here: CrewAccountsAdmin is 12 but holds GLAS00000014, and
        /// VarianceApprover is 14 but holds GLAS00000020. That is the same number
        /// Technical_Controller has as its integer, so KeyValue numbers and integers must not be
        /// mixed.
        /// </summary>
        [EnumValueData(Name = "Crew Accounts Admin", KeyValue = "GLAS00000014")] CrewAccountsAdmin,
        [EnumValueData(Name = "Crew Payroll", KeyValue = "GLAS00000015")] CrewPayroll,
        [EnumValueData(Name = "Variance Approver", KeyValue = "GLAS00000020")] VarianceApprover,
        AccountingContact = 15,
        Buyer = 16,
        MANAGER = 17,
        PrimaryAccountsContact = 18,
        Superintendent = 19,
        Technical_Controller = 20,
    }
}
