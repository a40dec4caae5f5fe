/*
 * Enumerates the event types for a client chart: creation, copying, description changes, summary
 * and posting account changes, deletion and rebuild. Each Name is a full sentence ending in a
 * period. Each KeyValue suffix is the ordinal plus one.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    public enum ClientChartEventType
    {
        [EnumValueData(Name = "Client Chart Created.", KeyValue = "GLAS00000001")]
        ClientChartCreated = 0,

        [EnumValueData(Name = "Client Chart Copied.", KeyValue = "GLAS00000002")]
        ClientChartCopied = 1,

        [EnumValueData(Name = "Chart Description Updated.", KeyValue = "GLAS00000003")]
        ChartDescriptionUpdated = 2,

        [EnumValueData(Name = "Summary Account Added.", KeyValue = "GLAS00000004")]
        SummaryAccountAdded = 3,

        [EnumValueData(Name = "Posting Account Added.", KeyValue = "GLAS00000005")]
        PostingAccountAdded = 4,

        [EnumValueData(Name = "Posting Account Updated.", KeyValue = "GLAS00000006")]
        PostingAccountUpdated = 5,


        /// <summary>
        /// The posting account events take 4 to 6, but the summary account update and removal come
        /// later at 8 and 9, after ClientChartDeleted. A range check over ordinals would therefore
        /// not select one group cleanly.
        /// </summary>
        [EnumValueData(Name = "Posting Account Removed.", KeyValue = "GLAS00000007")]
        PostingAccountRemoved = 6,

        [EnumValueData(Name = "Client Chart Deleted.", KeyValue = "GLAS00000008")]
        ClientChartDeleted = 7,

        [EnumValueData(Name = "Summary Account Updated.", KeyValue = "GLAS00000009")]
        SummaryAccountUpdated = 8,

        [EnumValueData(Name = "Summary Account Removed.", KeyValue = "GLAS00000010")]
        SummaryAccountRemoved = 9,

        /// <summary>
        /// ChartRebuild at 10 is the highest value in this enum.
        /// </summary>
        [EnumValueData(Name = "Chart Rebuild.", KeyValue = "GLAS00000011")]
        ChartRebuild = 10,

    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
