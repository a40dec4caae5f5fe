/*
 * A serializable data contract holding an optional leave start date and an optional integer leave
 * type.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Crew
{
    [DataContract]
    public class CrewEmploymentTypeDetail
    {
        [DataMember]
        public DateTime? LeaveStartDate { get; set; }
        [DataMember]
        public int? LeaveType { get; set; }
    }
}
