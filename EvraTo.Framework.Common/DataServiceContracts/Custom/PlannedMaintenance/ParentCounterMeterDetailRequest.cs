/*
 * Request contract carrying three string keys, PtrId, VesId and ParentPprId, each null unless set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ParentCounterMeterDetailRequest
    {
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string ParentPprId { get; set; }
    }
}
