/*
 * Lists the statuses of a centralised crew request, giving the first four members display names
 * and key values through EnumValueData.
 */
using System;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum CrewCentralisedRequestStatus
    {
        /// <summary>
        /// Integers start at 1, so default(CrewCentralisedRequestStatus) is 0 and matches no named
        /// member.
        /// </summary>
        [EnumValueData(Name = "Open", KeyValue="GLAS00000001")]
        Open = 1,
        [EnumValueData(Name = "In Progress", KeyValue = "GLAS00000002")]
        InProgress = 2,
        [EnumValueData(Name = "Completed", KeyValue = "GLAS00000003")]
        Completed = 3,
        [EnumValueData(Name = "Cancelled", KeyValue = "GLAS00000004")]
        Cancelled = 4,
        /// <summary>
        /// Closed has no EnumValueData attribute, so it carries no display name or key value.
        /// </summary>
        Closed = 5,
    }
}
