/*
 * Submits a batch of VesselTankSludgeOilDetails records plus a RefetchAfterSave flag that is false
 * unless set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class VesselTankSludgeOilRequest
    {
        [DataMember]
        public List<VesselTankSludgeOilDetails> SludgeOilTankDetails { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
