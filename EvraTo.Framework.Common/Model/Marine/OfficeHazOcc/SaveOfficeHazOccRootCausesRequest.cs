/*
 * Pairs a report id with its root causes for saving, using PascalCase member names unlike the
 * direct-cause request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OfficeHazOcc
{
    [DataContract]
    public class SaveOfficeHazOccRootCausesRequest
    {
        [DataMember]
        public string IncidentId { get; set; }
        [DataMember]
        public OfficeHazOccRootCause RootCauses { get; set; }
    }
}
