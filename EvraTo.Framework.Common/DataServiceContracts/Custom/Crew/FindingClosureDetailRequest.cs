/*
 * Identifies one finding by FindingId together with its InspectionId and VesselId; all three are
 * strings that stay null until set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Crew
{
    [DataContract]
    public class FindingClosureDetailRequest
    {
        [DataMember]
        public string FindingId { get; set; }
        [DataMember]
        public string InspectionId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
