/*
 * Reply row linking a SetId and an AstsId to a count of overtime minutes, which stays null when
 * unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewAttendance
{
    [DataContract]
    public class AttendanceSessionTimesheetDetailResponse
    {
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string AstsId { get; set; }
        [DataMember]
        public int? OtMinutes { get; set; }
    }
}
