/*
 * Data contract for a crew member's mobile account: its id, the user email, and nullable created,
 * updated and last-login times, where null means no time was supplied.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewMobileDetail
    {
        [DataMember]
        public string AccountMobileId { get; set; }
        [DataMember]
        public string UserEmail { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public DateTime? LastLogin { get; set; }
    }
}
