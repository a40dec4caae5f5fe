/*
 * Request contract with two string keys, a vessel identifier and a PtrId, each null unless set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class RescheduleViaMocAssociatedJobsRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
    }
}
