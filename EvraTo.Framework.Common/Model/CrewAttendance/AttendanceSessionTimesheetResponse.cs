/*
 * Reply row giving an AstsId and whether it is synced in payroll.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewAttendance
{
    [DataContract]
    public class AttendanceSessionTimesheetResponse
    {
        [DataMember]
        public string AstsId { get; set; }
        [DataMember]
        public bool IsSyncedInPayroll { get; set; }
    }
}
