/*
 * Submits a batch of VesselTankBilgeDetails records plus a RefetchAfterSave flag that is false
 * unless set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class VesselTankBilgeRequest
    {
        [DataMember]
        public List<VesselTankBilgeDetails> BilgeTankDetails { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
