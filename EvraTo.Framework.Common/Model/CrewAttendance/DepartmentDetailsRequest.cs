/*
 * Request carrying a list of department ids, which is null until assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewAttendance
{
    [DataContract]
    public class DepartmentDetailsRequest
    {
        [DataMember]
        public List<string> DeptIds { get; set; }
    }
}
