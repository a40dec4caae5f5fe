/*
 * Responsibility type description with a nullable key-contact flag and a department id string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselDetails
{
    [DataContract]
    public class VesselResponsibilityTypeDetails
    {
        [DataMember]
        public string VrtDesc { get; set; }
        [DataMember]
        public bool? VrtKeyContact { get; set; }
        [DataMember]
        public string DepId { get; set; }
    }
}
