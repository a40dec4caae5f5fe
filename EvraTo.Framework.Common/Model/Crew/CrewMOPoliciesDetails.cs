/*
 * Data contract for one crew row in a policy listing: names, rank, vessel, contract start and
 * length, days left and status fields.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewMOPoliciesDetails
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewPcn { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        /// <summary>
        /// Non-nullable DateTime, so a missing start date becomes DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime StartDate { get; set; }
        /// <summary>
        /// Both the length and its unit are strings, so no arithmetic is done on them here; a
        /// length of 6 and its unit travel as two separate texts.
        /// </summary>
        [DataMember]
        public string ContractLength { get; set; }
        [DataMember]
        public string ContractLengthUnit { get; set; }
        /// <summary>
        /// Stored as its own int; nothing in this class derives it from StartDate or the contract
        /// length.
        /// </summary>
        [DataMember]
        public int DaysLeft { get; set; }
        [DataMember]
        public string PolicyStatus { get; set; }
        [DataMember]
        public string PlanningStatusShortCode { get; set; }
        [DataMember]
        public string PlanningStatusDescription { get; set; }
        [DataMember]
        public string CrewStatusId { get; set; }
    }
}
