/*
 * Names the order actions tied to an email source; in every member the EnumValueData key repeats
 * the display name text, so a lookup by key or by name finds the same string.
 */
using System.Linq;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    public enum CommunicationEmailSource
    {
        [EnumValueData(Name = "Issue Order", KeyValue = "Issue Order")]
        IssueOrder,

        [EnumValueData(Name = "Change Order Status", KeyValue = "Change Order Status")]
        ChangeOrderStatus,

        //EMail Communication is being raised from Re Issue order
        [EnumValueData(Name = "Re Issue Order", KeyValue = "Re Issue Order")]
        ReIssueOrder,
    }
}
