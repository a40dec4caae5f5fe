/*
 * Request carrying two id lists, AstsIds and SetIds, both null until a caller assigns them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewAttendance
{
    [DataContract]
    public class AttendanceSessionTimesheetDetailRequest
    {
        [DataMember]
        public List<string> AstsIds { get; set; }
        [DataMember]
        public List<string> SetIds { get; set; }
    }
}
