/*
 * Data contract of three string ids, VrpId, VesselId and VstId. VrpId and VstId also appear in
 * HistoricalInspectionReportRequest.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionQuestionAnswerDetailRequest
    {
        [DataMember]
        public string VrpId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VstId { get; set; }
    }
}
