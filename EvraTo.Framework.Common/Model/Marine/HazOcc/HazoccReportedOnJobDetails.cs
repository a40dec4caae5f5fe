/*
 * Response contract for one hazardous occurrence report tied to a job. It carries the vessel,
 * report identifiers, title and date, class, category and actual severity, plus the direct and
 * root causes as lists of HazOccQuestions.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.HazOcc
{
    [DataContract]
    public class HazoccReportedOnJobDetails
    {
        [DataMember]
        public string ActualSeverity { get; set; }
        [DataMember]
        public string ActualSeverityId { get; set; }
        [DataMember]
        public string Category { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string ClassId { get; set; }
        [DataMember]
        public string ClassName { get; set; }
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// DirectCauses and RootCauses use the fully qualified HazOccQuestions type from the custom
        /// contracts namespace. Either list stays null when it is not set.
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<EvraTo.Contracts.Custom.HazardousOccurrences.HazOccQuestions> DirectCauses { get; set; }
        [DataMember]
        public string HroId { get; set; }
        [DataMember]
        public string ImrId { get; set; }
        /// <summary>
        /// ReportDate is a non-nullable DateTime, so an unset value is sent as DateTime.MinValue
        /// rather than null.
        /// </summary>
        [DataMember]
        public DateTime ReportDate { get; set; }
        [DataMember]
        public string ReportTitle { get; set; }
        [DataMember]
        public System.Collections.Generic.List<EvraTo.Contracts.Custom.HazardousOccurrences.HazOccQuestions> RootCauses { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
