/*
 * Names a vessel within a HOB group and report through HobGroupId, HobReportId and VesselId.
 * RemoveVesselFromActiveReport is false unless sent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewHOB
{
    [DataContract]
    public class DeleteHobGroupVesselRequest
    {
        [DataMember]
        public string HobGroupId { get; set; }
        [DataMember]
        public string HobReportId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool RemoveVesselFromActiveReport { get; set; }
    }
}
