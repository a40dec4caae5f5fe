/*
 * Serializable response pairing a vessel id with its technical fleet name and technical office
 * name, all as strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.InspectionManager
{
    [DataContract]
    public class VesselTechnicalDetailResponse
    {
        [DataMember]
        public string TechnicalFleetName { get; set; }
        [DataMember]
        public string TechnicalOfficeName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
