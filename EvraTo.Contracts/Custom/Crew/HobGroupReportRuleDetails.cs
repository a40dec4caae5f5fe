/*
 * Describes one HOB report rule as applied to a vessel and crew pool. It carries company and
 * vessel details, the master rule's id, name and description, and its value with a minimum and
 * maximum.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class HobGroupReportRuleDetails
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string CrewPoolId { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string ReportMasterRuleDescription { get; set; }
        [DataMember]
        public string ReportMasterRuleName { get; set; }
        [DataMember]
        public string ReportRuleMasterId { get; set; }
        [DataMember]
        public string HobReportRuleId { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselFlag { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        /// <summary>
        /// Value, minimum and maximum are nullable ints; nothing in this type checks that the value
        /// lies between the other two.
        /// </summary>
        [DataMember]
        public int? ReportMasterRuleValue { get; set; }
        [DataMember]
        public int? ReportMasterRuleMinValue { get; set; }
        [DataMember]
        public int? ReportMasterRuleMaxValue { get; set; }
    }
}
