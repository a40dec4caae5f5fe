/*
 * Request contract carrying three string keys, EpmId, SsmId and a vessel identifier, each null
 * unless set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class VesselEPermitDetailsRequest
    {
        [DataMember]
        public string EpmId { get; set; }
        [DataMember]
        public string SsmId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
