/*
 * Pairs a report id with its direct causes for saving; both property names start in lower case and
 * are serialized exactly as written.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OfficeHazOcc
{
    [DataContract]
    public class SaveOfficeHazOccCausesRequest
    {
        [DataMember]
        public OfficeHazOccDirectCause directCauses { get; set; }
        [DataMember]
        public string incidentId { get; set; }
    }
}
