/*
 * A serializable row for one user task about a crew member. It carries the task ids, crew names,
 * rank, nationality code, priority, availability and due dates, a preferred onboard date, and the
 * contract length with its unit. Every member is nullable or a string, so any field can be left
 * unset without a default value appearing.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class OBUserTaskDetail
    {
        [DataMember]
        public DateTime? AvailableFrom { get; set; }
        [DataMember]
        public string CrewAvailibityNotificationId { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public DateTime? DueBy { get; set; }
        /// <summary>
        /// The length is a bare number whose unit sits in the next member, so the two must be read
        /// together; nothing here checks that both are set.
        /// </summary>
        [DataMember]
        public int? LenghtOfContract { get; set; }
        /// <summary>
        /// A nullable enum, so a missing unit serializes as nil.
        /// </summary>
        [DataMember]
        public ContractLengthUnit? LenghtOfContractUnit { get; set; }
        [DataMember]
        public string NationalityCode { get; set; }
        [DataMember]
        public DateTime? PrefferedOnboard { get; set; }
        [DataMember]
        public string Priority { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string TskId { get; set; }
        [DataMember]
        public string UtrId { get; set; }
    }
}
