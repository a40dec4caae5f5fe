/*
 * Carries one report's type and status ids, its incident, report and close dates, the application
 * id, the ImrId, and the vessel.
 */
using System;
using System.Runtime.Serialization;

namespace Sdcontracts.DtoClasses
{
    [DataContract]
    public class HazOcsReport
    {
        [DataMember]
        public string ReportTypeId { get; set; }
        /// <summary>
        /// This is the only non-nullable date, so an omitted value arrives as DateTime.MinValue.
        /// CloseDate and ReportDate may be null.
        /// </summary>
        [DataMember]
        public DateTime IncidentDate { get; set; }
        [DataMember]
        public string ReportStatusId { get; set; }
        [DataMember]
        public DateTime? CloseDate { get; set; }
        [DataMember]
        public string ApplicationId { get; set; }
        [DataMember]
        public string ImrId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public DateTime? ReportDate { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
