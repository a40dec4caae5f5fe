/*
 * One load point of a performance record, holding its engine parameter readings and sea condition
 * parameters as two child lists that are null when not sent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class VesselPerformanceLoadPointDetail
    {
        [DataMember]
        public string LoadPointID { get; set; }
        [DataMember]
        public int? LoadNumber { get; set; }
        /// <summary>
        /// Unlike LoadNumber and RunNumber, this is non-nullable and reads 0 when absent.
        /// </summary>
        [DataMember]
        public int LoadPercentage { get; set; }
        [DataMember]
        public int? RunNumber { get; set; }
        [DataMember]
        public List<VesselPerformanceEngineParameterDetail> EngineParameterDetails { get; set; }
        [DataMember]
        public List<VesselPerformanceSeaConditionParameterDetail> SeaConditionParameters { get; set; }
    }
}
