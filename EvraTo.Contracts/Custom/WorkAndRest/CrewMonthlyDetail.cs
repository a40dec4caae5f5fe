/*
 * A day in a crew member's monthly summary: status, comment, date and WktId, integer counts of
 * normal, overtime and drill hours, an error list and several flags.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.WorkAndRest
{
    [DataContract]
    public class CrewMonthlyDetail
    {
        [DataMember]
        public WorkAndRestStatus? Status { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public DateTime? TransactionDate { get; set; }
        [DataMember]
        public string WktId { get; set; }
        /// <summary>
        /// NormalHoursCount, OvertimeHoursCount and DrillHoursCount are independent ints. The type
        /// neither sums them nor checks DrillHoursCount against HasDrill.
        /// </summary>
        [DataMember]
        public int NormalHoursCount { get; set; }
        [DataMember]
        public int OvertimeHoursCount { get; set; }
        [DataMember]
        public bool? IsWatch { get; set; }
        [DataMember]
        public string WrkId { get; set; }
        [DataMember]
        public int CommentCount { get; set; }
        [DataMember]
        public List<CrewErrors> CrewErrors { get; set; }
        [DataMember]
        public int DrillHoursCount { get; set; }
        [DataMember]
        public bool HasDrill { get; set; }
        [DataMember]
        public bool HasMedicalLeave { get; set; }
        /// <summary>
        /// IsErrorWithNoComment is stored, not derived from CrewErrors and CommentCount. Producers
        /// must set it to agree with those members.
        /// </summary>
        [DataMember]
        public bool IsErrorWithNoComment { get; set; }
    }
}
