/*
 * Serializable request that carries a status id, remarks and a list of grade rows for one LosId on
 * a vessel.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.LubeOilConsumption
{
    [DataContract]
    public class ApproveLubeOilReportRequest
    {
        [DataMember]
        public string LosId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string MlaIdStatus { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        /// <summary>
        /// GradeRobData uses the same row type as SaveLubeOilRobAndConsumptionRequest, so one set
        /// of rows can feed both requests.
        /// </summary>
        [DataMember]
        public List<LubeOilGradeConsumptionRobDetail> GradeRobData { get; set; }
    }
}
