/*
 * Searches timesheet payscales by a TimesheetTrackerId and a VesselId, both plain strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class SearchDynamicTimesheetPayscaleRequest
    {
        [DataMember]
        public string TimesheetTrackerId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
