/*
 * Describes one account mapping of a customer group. It holds group and account descriptions,
 * invoice and period text, the line currency and an indirect customer. It also holds a set of
 * dimension switches, each paired with a short code.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class GetCustGroupAccMappingResponse
    {
        [DataMember]
        public string GroupDesc { get; set; }
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string AccDesc { get; set; }
        /// <summary>
        /// Each of IsAUO, IsAuxGen1 to IsAuxGen3, IsAuxVessel, IsHFMC1, IsHFMC3, IsNationality,
        /// IsRank, IsSeasonal and IsVessel is nullable, so a dimension can be on, off or unstated.
        /// For each one, the ShortCode member with the same stem further down holds a code for that
        /// dimension.
        /// </summary>
        [DataMember]
        public bool? IsAUO { get; set; }
        [DataMember]
        public bool? IsAuxGen1 { get; set; }
        [DataMember]
        public bool? IsAuxGen2 { get; set; }
        [DataMember]
        public bool? IsAuxGen3 { get; set; }
        [DataMember]
        public bool? IsAuxVessel { get; set; }
        [DataMember]
        public bool? IsHFMC1 { get; set; }
        [DataMember]
        public bool? IsHFMC3 { get; set; }
        /// <summary>
        /// Has no short code; it pairs with IndirectCustCmpId, IndirectCustCmpName and
        /// IndirectCustCoyId instead.
        /// </summary>
        [DataMember]
        public bool? IsIndirectCustomer { get; set; }
        [DataMember]
        public bool? IsNationality { get; set; }
        [DataMember]
        public bool? IsRank { get; set; }
        [DataMember]
        public bool? IsSeasonal { get; set; }
        [DataMember]
        public bool? IsVessel { get; set; }
        [DataMember]
        public string InvDesc { get; set; }
        [DataMember]
        public string PeriodDesc { get; set; }
        [DataMember]
        public string AuoShortCode { get; set; }
        [DataMember]
        public string AuxGen1ShortCode { get; set; }
        [DataMember]
        public string AuxGen2ShortCode { get; set; }
        [DataMember]
        public string AuxGen3ShortCode { get; set; }
        [DataMember]
        public string AuxVesselShortCode { get; set; }
        /// <summary>
        /// GcdId and GchId are keys of the mapping record; GchId shares its name with the request's
        /// GchId member.
        /// </summary>
        [DataMember]
        public string GcdId { get; set; }
        [DataMember]
        public string GchId { get; set; }
        [DataMember]
        public string HFMC1ShortCode { get; set; }
        [DataMember]
        public string HFMC3ShortCode { get; set; }
        [DataMember]
        public string IndirectCustCmpId { get; set; }
        [DataMember]
        public string IndirectCustCmpName { get; set; }
        [DataMember]
        public string IndirectCustCoyId { get; set; }
        /// <summary>
        /// Currency of the mapped line, held as an id string.
        /// </summary>
        [DataMember]
        public string LineCurr { get; set; }
        [DataMember]
        public string NationalityShortCode { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string SeasonalShortCode { get; set; }
        [DataMember]
        public string VesselShortCode { get; set; }
    }
}
