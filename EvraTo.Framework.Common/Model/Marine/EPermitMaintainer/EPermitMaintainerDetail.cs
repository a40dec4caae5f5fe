/*
 * Data contract for one e-permit definition: ids, name, version, three requirement flags, a mapped
 * vessel type count, and nested lists of sections and other permits.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Marine.Common;

namespace EvraTo.Framework.Common.Model.Marine.EPermitMaintainer
{
    [DataContract]
    public class EPermitMaintainerDetail
    {
        [DataMember]
        public string EpmId { get; set; }
        [DataMember]
        public string EpmName { get; set; }
        [DataMember]
        public string MlaIdAuthorityApproval { get; set; }
        [DataMember]
        public string Version { get; set; }
        [DataMember]
        public bool IsCrewListRequired { get; set; }
        [DataMember]
        public bool IsJsaRequired { get; set; }
        [DataMember]
        public bool IsOtherPermitsRequired { get; set; }
        /// <summary>
        /// A nullable count, unlike the plain int MappedVesselsCount on EPermitMaintainerResponse.
        /// </summary>
        [DataMember]
        public int? MappedVesselTypeCount { get; set; }
        /// <summary>
        /// Nested lists serialize as child collections, and either may be null.
        /// </summary>
        [DataMember]
        public List<EPermitSectionDetail> MappedSectionList { get; set; }
        [DataMember]
        public List<EPermitOtherPermitsResponse> OtherPermits { get; set; }
    }
}
