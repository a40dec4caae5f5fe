/*
 * Carries an HjbId and a VesselId as plain strings in one serializable request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselHDM
{
    [DataContract]
    public class GetHMMVesselJobDescriptionRequest
    {
        [DataMember]
        public string HjbId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
