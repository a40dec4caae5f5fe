/*
 * Data contract for one validation result row: crew identity, vessel and rank, service dates,
 * contract length and an error count with its description.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewMoAPSValidationDetail
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string CrewPcn { get; set; }
        [DataMember]
        public int ErrorCount { get; set; }
        [DataMember]
        public string ErrorDescription { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string RankDesc { get; set; }
        /// <summary>
        /// SrvStartDate and SrvEndDate are non-nullable, so each is DateTime.MinValue when not set;
        /// no order between them is enforced here.
        /// </summary>
        [DataMember]
        public DateTime SrvStartDate { get; set; }
        [DataMember]
        public DateTime SrvEndDate { get; set; }
        /// <summary>
        /// Unlike ContractLength in CrewMOPoliciesDetails, this length is an int, with its unit
        /// held as a string in LOCUnit.
        /// </summary>
        [DataMember]
        public int LOCLength { get; set; }
        [DataMember]
        public string LOCUnit { get; set; }
    }
}
