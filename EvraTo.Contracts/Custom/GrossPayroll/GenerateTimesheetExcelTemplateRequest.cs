/*
 * Request with a list of CrewPlanningStatus enum values to include and a list of
 * TimesheetExcelTemplateRequest entries; both lists are null when not sent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class GenerateTimesheetExcelTemplateRequest
    {
        [DataMember]
        public List<CrewPlanningStatus> IncludedPlanningStatus { get; set; }
        [DataMember]
        public List<TimesheetExcelTemplateRequest> TimesheetExcelTemplate { get; set; }
    }
}
