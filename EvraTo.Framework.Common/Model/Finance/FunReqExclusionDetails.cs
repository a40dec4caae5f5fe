/*
 * Holds the exclusion switches for a fund request. Each switch is a nullable bool, so one that is
 * left out arrives as null rather than false, and the receiver must decide how null is treated.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FunReqExclusionDetails
    {
        [DataMember]
        public bool? IsComparator { get; set; }
        [DataMember]
        public bool? IsInsurance { get; set; }
        [DataMember]
        public bool? IsDisputed { get; set; }
        [DataMember]
        public bool? IsAccrualNonPoInv { get; set; }
        [DataMember]
        public bool? IsAgentAccount { get; set; }
        [DataMember]
        public bool? IsAgentSupLedger { get; set; }
        [DataMember]
        public bool? IsInvAvailForPost { get; set; }
        /// <summary>
        /// Numbered flags such as IsCompStatus11 or IsAgentStatus5 carry a status number only in
        /// their names; this type does not define what each number means.
        /// </summary>
        [DataMember]
        public bool? IsCompStatus11 { get; set; }
        [DataMember]
        public bool? IsCompStatus12 { get; set; }
        [DataMember]
        public bool? IsCompStatus13 { get; set; }
        [DataMember]
        public bool? IsAgentStatus5 { get; set; }
        [DataMember]
        public bool? IsAgentStatus6 { get; set; }
        [DataMember]
        public bool? IsAgentStatus10 { get; set; }
        /// <summary>
        /// IsAdvances and the IsAgentAdvStatus flags are independent members, and no rule here
        /// links them to the agent status flags above.
        /// </summary>
        [DataMember]
        public bool? IsAdvances { get; set; }
        [DataMember]
        public bool? IsAgentAdvStatus5 { get; set; }
        [DataMember]
        public bool? IsAgentAdvStatus6 { get; set; }
        [DataMember]
        public bool? IsAgentAdvStatus10 { get; set; }
        /// <summary>
        /// The Status24 and Status20 flags repeat across three families, NonPoInv, Advances and
        /// AgentInv, as six separate members that are set one by one.
        /// </summary>
        [DataMember]
        public bool? IsNonPoInvStatus24 { get; set; }
        [DataMember]
        public bool? IsAdvancesStatus24 { get; set; }
        [DataMember]
        public bool? IsAgentInvStatus24 { get; set; }
        [DataMember]
        public bool? IsNonPoInvStatus20 { get; set; }
        [DataMember]
        public bool? IsAdvancesStatus20 { get; set; }
        [DataMember]
        public bool? IsAgentInvStatus20 { get; set; }
    }
}
