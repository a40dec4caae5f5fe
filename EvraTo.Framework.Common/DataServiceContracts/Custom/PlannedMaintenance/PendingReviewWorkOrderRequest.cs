/*
 * Request contract with a menu type and status identifiers, where StatusIds is one string rather
 * than a list.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class PendingReviewWorkOrderRequest
    {
        [DataMember]
        public string MenuType { get; set; }
        [DataMember]
        public string StatusIds { get; set; }
    }
}
