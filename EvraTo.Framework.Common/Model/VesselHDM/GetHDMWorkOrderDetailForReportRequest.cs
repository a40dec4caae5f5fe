/*
 * Carries a VesselId and an HdwId as strings for a work order report request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselHDM
{
    [DataContract]
    public class GetHDMWorkOrderDetailForReportRequest
    {
        [DataMember]
        public string VesselId { get; set; }

        [DataMember]
        public string HdwId { get; set; }
    }
}
