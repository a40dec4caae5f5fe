/*
 * Asks for a crew profile by vessel id and vessel management id, and both are plain strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselDetails
{
    [DataContract]
    public class VesselCrewProfileRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselManagementId { get; set; }
    }
}
