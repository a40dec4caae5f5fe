/*
 * Links one VesId to one CoyId with several start and end date ranges, a short code, a vessel name
 * and update fields.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class AccountVessaccompDetails
    {
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        /// <summary>
        /// Each range is a pair of nullable start and end members, six pairs in all; nothing here
        /// checks that a start falls before its end or that both sides are set.
        /// </summary>
        [DataMember]
        public DateTime? VccRunMgmtStart { get; set; }
        [DataMember]
        public DateTime? VccRunMgmtEnd { get; set; }
        [DataMember]
        public string VccShortCode { get; set; }
        /// <summary>
        /// Winter and summer each have a season pair and a budget pair, apart from the
        /// run-management and management pairs.
        /// </summary>
        [DataMember]
        public DateTime? VccWinterSeasonStart { get; set; }
        [DataMember]
        public DateTime? VccWinterSeasonEnd { get; set; }
        [DataMember]
        public DateTime? VccWinterBudgetStart { get; set; }
        [DataMember]
        public DateTime? VccWinterBudgetEnd { get; set; }
        [DataMember]
        public DateTime? VccSummerSeasonStart { get; set; }
        [DataMember]
        public DateTime? VccSummerSeasonEnd { get; set; }
        [DataMember]
        public DateTime? VccSummerBudgetStart { get; set; }
        [DataMember]
        public DateTime? VccSummerBudgetEnd { get; set; }
        /// <summary>
        /// VccUpdatedOn is non-nullable and defaults to DateTime.MinValue when unset.
        /// </summary>
        [DataMember]
        public DateTime VccUpdatedOn { get; set; }
        [DataMember]
        public string VccUpdatedBy { get; set; }
        [DataMember]
        public string VccCmpid { get; set; }
        [DataMember]
        public DateTime? VccMgmtEnd { get; set; }
        [DataMember]
        public DateTime? VccMgmtStart { get; set; }
        [DataMember]
        public string VccVesName { get; set; }
        [DataMember]
        public string VccVcode { get; set; }
    }
}
