/*
 * Requests parts for one defect work order on a vessel, together with an MlaIdSource string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class DefectReportWorkDonePartsRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string DefectWorkOrderId { get; set; }
        [DataMember]
        public string MlaIdSource { get; set; }
    }
}
