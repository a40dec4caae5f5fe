/*
 * Links one model to a maker in the same shape as MakerDesignerDetail: usage count, relation type,
 * relation id and active and deleted flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.MakerMaintainer
{
    [DataContract]
    public class MakerModelDetail
    {
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string MakerId { get; set; }
        [DataMember]
        public string ModelId { get; set; }
        [DataMember]
        public string ModelName { get; set; }
        [DataMember]
        public int UsageCount { get; set; }
        [DataMember]
        public string RelationTypeId { get; set; }
        /// <summary>
        /// IsDeleted is a plain bool, so a link sent without it reads as not deleted.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string REL_Id { get; set; }
    }
}
