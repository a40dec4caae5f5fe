/*
 * Carries a list of VesselTankBallDetails from the VesselDetails namespace, plus RefetchAfterSave,
 * which reads false when it is not sent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Vessel
{
    [DataContract]
    public class VesselTankBallastRequest
    {
        [DataMember]
        public List<EvraTo.Framework.Common.Model.VesselDetails.VesselTankBallDetails> BallTankDetails { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
