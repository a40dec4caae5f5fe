/*
 * Carries a VesselId and an HjbId as strings for a job preview request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselHDM
{
    [DataContract]
    public class GetHotelDefectJobPreviewRequest
    {
        [DataMember]
        public string VesselId { get; set; }

        [DataMember]
        public string HjbId { get; set; }
    }
}
