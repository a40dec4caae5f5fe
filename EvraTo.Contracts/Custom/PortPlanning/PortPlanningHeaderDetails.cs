using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PortPlanning
{
    [DataContract]
    public class PortPlanningHeaderDetails
    {
        [DataMember]
        public string ActivityName { get; set; }
        [DataMember]
        public string FullPortName { get; set; }
        [DataMember]
        public string OfficeName { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string EndDateLabel { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public string StartDateLabel { get; set; }
    }
}
