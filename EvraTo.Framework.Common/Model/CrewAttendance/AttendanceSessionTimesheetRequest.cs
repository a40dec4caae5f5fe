/*
 * Request bounding a timesheet query by a from and to date, with a flag for rows synced to
 * payroll.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewAttendance
{
    [DataContract]
    public class AttendanceSessionTimesheetRequest
    {
        [DataMember]
        public bool FetchSyncedToPayroll { get; set; }
        /// <summary>
        /// These dates are not nullable and default to DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
    }
}
