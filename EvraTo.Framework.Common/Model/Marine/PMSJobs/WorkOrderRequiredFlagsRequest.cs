/*
 * Pairs a PwoId with a VesselId in a serializable request, both sent as plain strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSJobs
{
    [DataContract]
    public class WorkOrderRequiredFlagsRequest
    {
        [DataMember]
        public string PwoId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
