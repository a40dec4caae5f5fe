/*
 * Request contract that pairs a job layout identifier with a vessel identifier, both strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class UnmapReportFormRequest
    {
        [DataMember]
        public string JobLayoutId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
