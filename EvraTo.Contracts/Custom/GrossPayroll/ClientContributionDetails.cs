/*
 * A client's contribution setup: the contribution and union fee lists, and three-state flags for
 * pension fund applicability, union fee applicability and a pension fund match. It also holds a
 * nullable PF contribution limit; a null flag or limit means no value was given.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ClientContributionDetails
    {
        [DataMember]
        public List<ContributionDetailsListResponse> ContributionList { get; set; }
        [DataMember]
        public List<UnionFeesResponse> UnionFeeList { get; set; }
        [DataMember]
        public bool? IsPensionFundApplicable { get; set; }
        [DataMember]
        public bool? IsUnionFeesApplicable { get; set; }
        [DataMember]
        public bool? IsPensionFundMatch { get; set; }
        [DataMember]
        public decimal? PFMaxContributionLimit { get; set; }
        [DataMember]
        public string ClientId { get; set; }
    }
}
