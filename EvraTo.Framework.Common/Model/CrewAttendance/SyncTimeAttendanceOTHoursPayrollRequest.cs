/*
 * Sync request combining the per-crew overtime payroll lines with one payroll period update, so
 * both travel in a single message.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewAttendance
{
    [DataContract]
    public class SyncTimeAttendanceOTHoursPayrollRequest
    {
        [DataMember]
        public List<CrewTimeAttendanceOTHoursPayrollRequest> CrewDetails { get; set; }
        [DataMember]
        public PayrollPeriodUpdateRequest PayrollPeriod { get; set; }
    }
}
