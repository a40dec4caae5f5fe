/*
 * Submits a batch of VesselTankLubeOilDetails records plus a RefetchAfterSave flag that is false
 * unless set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class VesselTankLubeOilRequest
    {
        [DataMember]
        public List<VesselTankLubeOilDetails> LubeOilTankDetails { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
