/*
 * Selects salary transfer letter records by ids and PCN.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Crew
{
    [DataContract]
    public class SalaryTransferLatterRequest
    {
        [DataMember]
        public string CrewSalaryTransferLetterId { get; set; }
        [DataMember]
        public string CrewAllotmentId { get; set; }
        [DataMember]
        public string PCN { get; set; }
        /// <summary>
        /// Status is a list of raw integers rather than an enum, so several values can be sent at
        /// once. Type defaults to 0 when omitted.
        /// </summary>
        [DataMember]
        public List<int> Status { get; set; }
        [DataMember]
        public int Type { get; set; }
    }
}
