/*
 * Bundles a component history request and a group info object into one data contract; either may
 * be null when the sender omits it.
 */
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class GetPurchaseHistoryGroupInfoRequest
    {
        [DataMember]
        public ComponentHistoryRequest History { get; set; }
        [DataMember]
        public GroupInfo Info { get; set; }
    }
}
