/*
 * Submits a batch of VesselBunkerDetails records with a RefetchAfterSave flag, which is false
 * unless the sender sets it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class VesselBunkerOilRequest
    {
        [DataMember]
        public List<VesselBunkerDetails> VesselBunkerOilDetails { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
