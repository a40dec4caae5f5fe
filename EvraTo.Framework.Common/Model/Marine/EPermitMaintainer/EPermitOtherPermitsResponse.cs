/*
 * Item type of EPermitMaintainerDetail.OtherPermits, carrying the Mma link ids, the parent id,
 * name and description, a Vlk entry with its association type, and a sort index.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.EPermitMaintainer
{
    [DataContract]
    public class EPermitOtherPermitsResponse
    {
        /// <summary>
        /// MmaDeleted and SortIndex are non-nullable and default to false and 0 when missing.
        /// </summary>
        [DataMember]
        public bool MmaDeleted { get; set; }
        [DataMember]
        public string MmaRelatedId { get; set; }
        [DataMember]
        public string EpmParentName { get; set; }
        [DataMember]
        public string MmaId { get; set; }
        [DataMember]
        public string MmaSourceId { get; set; }
        [DataMember]
        public string VlkId { get; set; }
        [DataMember]
        public string VlkName { get; set; }
        [DataMember]
        public string VlkDescription { get; set; }
        [DataMember]
        public int SortIndex { get; set; }
        [DataMember]
        public string VlkIdAssociationType { get; set; }
        [DataMember]
        public string EpmParentId { get; set; }
        [DataMember]
        public string EpmDescription { get; set; }
    }
}
