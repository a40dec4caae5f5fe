/*
 * Audit event kinds for accounts, numbered by position from Misc = 0 to StockAccountUpdated = 24,
 * each carrying a display Name and a KeyValue. The digit suffix of KeyValue equals the value plus
 * one up to BaseCurrencyChanged and then jumps ahead, so neither number can be derived from the
 * other.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum AccountAuditEventType
    {
        /// <summary>
        /// Every later member takes its value from its position, so inserting or reordering members
        /// here changes the integers of all members below it.
        /// </summary>
        [EnumValueData(Name = "Miscellaneous", KeyValue = "GLAS00000001")]
        Misc = 0,

        [EnumValueData(Name = "Change in currency", KeyValue = "GLAS00000002")]
        CurrencyChange,

        [EnumValueData(Name = "Approved", KeyValue = "GLAS00000003")]
        Approved,

        [EnumValueData(Name = "Change in date", KeyValue = "GLAS00000004")]
        DateChange,

        [EnumValueData(Name = "New accounting company", KeyValue = "GLAS00000005")]
        NewAccountingCompany,

        [EnumValueData(Name = "Status changed", KeyValue = "GLAS00000006")]
        StatusChanged,

        [EnumValueData(Name = "Company name changed", KeyValue = "GLAS00000007")]
        CompanyNameChanged,

        [EnumValueData(Name = "Business stream changed", KeyValue = "GLAS00000008")]
        BusinessStreamChanged,

        [EnumValueData(Name = "External code changed", KeyValue = "GLAS00000009")]
        ExternalCodeChanged,

        [EnumValueData(Name = "Local currency changed", KeyValue = "GLAS00000010")]
        LocalCurrencyChanged,

        [EnumValueData(Name = "Base currency changed", KeyValue = "GLAS00000011")]
        BaseCurrencyChanged,

        /// <summary>
        /// ChartAccountChanged is 11, but its key ends in 14; suffixes 12 and 13 are not used in
        /// this enum.
        /// </summary>
        [EnumValueData(Name = "Chart Account changed", KeyValue = "GLAS00000014")]
        ChartAccountChanged,

        [EnumValueData(Name = "Vessel added", KeyValue = "GLAS00000015")]
        VesselAdded,

        [EnumValueData(Name = "Vessel removed", KeyValue = "GLAS00000016")]
        VesselRemoved,

        [EnumValueData(Name = "Vessel Changed", KeyValue = "GLAS00000017")]
        VesselChanged,

        /// <summary>
        /// Member name and display Name differ in word order here (CreateMemo against Memo
        /// Created), so text matched against Name will not match the member name.
        /// </summary>
        [EnumValueData(Name = "Memo Created", KeyValue = "GLAS00000018")]
        CreateMemo,

        [EnumValueData(Name = "Accounting company updated", KeyValue = "GLAS00000019")]
        AccountingCompanyUpdated,

        [EnumValueData(Name = "Procurement Tax Code Added", KeyValue = "GLAS00000020")]
        ProcurementTaxCodeAdded,

        [EnumValueData(Name = "Procurement Tax Code Updated", KeyValue = "GLAS00000021")]
        ProcurementTaxCodeUpdated,

        [EnumValueData(Name = "Withholding Tax Code Added", KeyValue = "GLAS00000022")]
        WithholdingTaxAdded,

        [EnumValueData(Name = "Withholding Tax Code Updated", KeyValue = "GLAS00000023")]
        WithholdingTaxUpdated,

        [EnumValueData(Name = "Suspense Account Code Added", KeyValue = "GLAS00000024")]
        SuspenseAccountAdded,
        
        [EnumValueData(Name = "Suspense Account Code Updated", KeyValue = "GLAS00000025")]
        SuspenseAccountUpdated,

        /// <summary>
        /// StockAccountAdded is 23 with key suffix 28, skipping 26 and 27.
        /// </summary>
        [EnumValueData(Name = "Stock Account Added", KeyValue = "GLAS00000028")]
        StockAccountAdded,

        [EnumValueData(Name = "Stock Account Updated", KeyValue = "GLAS00000029")]
        StockAccountUpdated
    }
}
