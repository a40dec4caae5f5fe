/*
 * Returns navigation data for a defect: vessel id and name, defect number, DwoId and status id,
 * plus optional original due and estimated completion dates that are null when absent.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class DefectNavigationParameterResponse
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string DefectNumber { get; set; }
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public DateTime? EstimatedCompletionDate { get; set; }
        [DataMember]
        public DateTime? OriginalDueDate { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string DefectStatusId { get; set; }
    }
}
