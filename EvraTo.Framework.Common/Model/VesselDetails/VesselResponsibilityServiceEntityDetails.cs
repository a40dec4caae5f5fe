/*
 * Links a user, by UsrId and an embedded UserDetailEntityDetails, to a responsibility type given
 * by VrtId and an embedded VesselResponsibilityTypeEntityDetails.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class VesselResponsibilityServiceEntityDetails
    {
        [DataMember]
        public string UsrId { get; set; }
        [DataMember]
        public UserDetailEntityDetails UserDetail { get; set; }
        [DataMember]
        public VesselResponsibilityTypeEntityDetails VesselResponsibilityType { get; set; }
        [DataMember]
        public string VrtId { get; set; }
    }
}
