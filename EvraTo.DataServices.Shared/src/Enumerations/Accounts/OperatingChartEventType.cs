/*
 * Audit event kinds for operating chart changes, each tied by EnumValueData to a sentence-style
 * Name ending in a full stop and to a KeyValue string. Values run from 0 to 13 in declaration
 * order. Each KeyValue's trailing number is one more than the value, from OperatingChartCreated
 * (0, GLAS00000001) to ChartRebuild (13, GLAS00000014).
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum OperatingChartEventType
    {
        [EnumValueData(Name = "Operating Chart Created.", KeyValue = "GLAS00000001")]
        OperatingChartCreated,
        [EnumValueData(Name = "Operating Chart Deleted.", KeyValue = "GLAS00000002")]
        OperatingChartDeleted,
        [EnumValueData(Name = "Operating Chart Copied.", KeyValue = "GLAS00000003")]
        OperatingChartCopied,
        [EnumValueData(Name = "Chart Description Updated.", KeyValue = "GLAS00000004")]
        ChartDescriptionUpdated,

        /// <summary>
        /// Header, summary and posting account events each come as an Added, Removed, Updated
        /// triple. Inserting a member anywhere shifts the values after it while their KeyValues
        /// stay the same, so the one-apart pattern would no longer hold.
        /// </summary>
        [EnumValueData(Name = "Chart Header Account Added.", KeyValue = "GLAS00000005")]
        ChartHeaderAccountAdded,
        [EnumValueData(Name = "Chart Header Account Removed.", KeyValue = "GLAS00000006")]
        ChartHeaderAccountRemoved,
        [EnumValueData(Name = "Chart Header Account Updated.", KeyValue = "GLAS00000007")]
        ChartHeaderAccountUpdated,

        [EnumValueData(Name = "Summary Account Added.", KeyValue = "GLAS00000008")]
        SummaryAccountAdded,
        [EnumValueData(Name = "Summary Account Removed.", KeyValue = "GLAS00000009")]
        SummaryAccountRemoved,
        [EnumValueData(Name = "Summary Account Updated.", KeyValue = "GLAS00000010")]
        SummaryAccountUpdated,

        [EnumValueData(Name = "Posting Account Added.", KeyValue = "GLAS00000011")]
        PostingAccountAdded,
        [EnumValueData(Name = "Posting Account Removed.", KeyValue = "GLAS00000012")]
        PostingAccountRemoved,
        [EnumValueData(Name = "Posting Account Updated.", KeyValue = "GLAS00000013")]
        PostingAccountUpdated,

        [EnumValueData(Name = "Chart Rebuild.", KeyValue = "GLAS00000014")]
        ChartRebuild,
    }
}
