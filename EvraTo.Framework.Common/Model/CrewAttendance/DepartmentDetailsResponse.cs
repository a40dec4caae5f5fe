/*
 * Reply describing one department by id, name and short code, all strings that default to null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewAttendance
{
    [DataContract]
    public class DepartmentDetailsResponse
    {
        [DataMember]
        public string DeptId { get; set; }
        [DataMember]
        public string DeptName { get; set; }
        [DataMember]
        public string DeptShortCode { get; set; }
    }
}
