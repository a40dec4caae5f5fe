/*
 * Data contract summarising the leave of one crew member, identified by CrwId.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.GrossPayroll
{
    [DataContract]
    public class CrewLeaveSummaryResponse
    {
        /// <summary>
        /// CurrentBalance is a non-nullable decimal, so a missing balance reads as 0 rather than
        /// null.
        /// </summary>
        [DataMember]
        public decimal CurrentBalance { get; set; }
        [DataMember]
        public DateTime? LeaveStartDate { get; set; }
        /// <summary>
        /// LeaveType is a nullable int code, not an enum.
        /// </summary>
        [DataMember]
        public int? LeaveType { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string CrwId { get; set; }
    }
}
