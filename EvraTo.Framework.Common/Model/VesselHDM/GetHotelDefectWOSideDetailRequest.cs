/*
 * Carries an HdwId and a VesselId as strings for a side detail request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselHDM
{
    [DataContract]
    public class GetHotelDefectWOSideDetailRequest
    {
        [DataMember]
        public string HdwId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
