/*
 * Data contract for one linked e-permit row: EPermitId, name and status, the MmaId link with its
 * SourceId and AssociationTypeId, and an IsDeleted flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.EPermitMaintainer
{
    [DataContract]
    public class LinkedEPermitMaintainerDetailResponse
    {
        [DataMember]
        public string EPermitId { get; set; }
        [DataMember]
        public string EPermitName { get; set; }
        [DataMember]
        public string EpermitStatus { get; set; }
        [DataMember]
        public string MmaId { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string AssociationTypeId { get; set; }
        /// <summary>
        /// A plain bool, false when omitted.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
