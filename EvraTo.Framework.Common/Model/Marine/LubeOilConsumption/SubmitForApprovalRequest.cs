/*
 * Serializable request carrying the LosId and VesselId keys, free-text remarks and two nullable
 * dates, where null means that no date was supplied.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.LubeOilConsumption
{
    [DataContract]
    public class SubmitForApprovalRequest
    {
        [DataMember]
        public DateTime? LastAnalysisReportOnboardDate { get; set; }
        [DataMember]
        public DateTime? LastSampleLandedDate { get; set; }
        [DataMember]
        public string LosId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string Remarks { get; set; }
    }
}
