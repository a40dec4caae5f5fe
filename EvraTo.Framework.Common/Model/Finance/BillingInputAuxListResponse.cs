/*
 * Serializable set of auxiliary settings for a billing input. For each auxiliary kind it pairs a
 * nullable IsX flag with an XShortCode string. The kinds are AUO, three general slots, the
 * auxiliary vessel, HFMC1, HFMC3, nationality, rank, seasonal and vessel. It also carries the
 * GLRId, GLTId, IDRId, RATId, HBA_Id and HBI_Id identifiers as strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class BillingInputAuxListResponse
    {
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
        [DataMember]
        public string GLRId { get; set; }
        [DataMember]
        public string GLTId { get; set; }
        [DataMember]
        public string HFMC1ShortCode { get; set; }
        [DataMember]
        public string HFMC3ShortCode { get; set; }
        [DataMember]
        public string IDRId { get; set; }
        [DataMember]
        public string NationalityShortCode { get; set; }
        [DataMember]
        public string RATId { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string SeasonalShortCode { get; set; }
        [DataMember]
        public string VesselShortCode { get; set; }
        [DataMember]
        public string HBA_Id { get; set; }
        [DataMember]
        public string HBI_Id { get; set; }
        /// <summary>
        /// Each flag is nullable, so an unset flag reads as null rather than false, and nothing
        /// here ties a flag to its short code.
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
        [DataMember]
        public bool? IsNationality { get; set; }
        [DataMember]
        public bool? IsRank { get; set; }
        [DataMember]
        public bool? IsSeasonal { get; set; }
        [DataMember]
        public bool? IsVessel { get; set; }
    }
}
