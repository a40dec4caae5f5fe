/*
 * Data contract for one association row linking a source record to a related record. It carries
 * both ids, the association type, the table name on each side, role and rank names, and a deleted
 * flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Maintainer.InspectionTypeMaintainer
{
    [DataContract]
    public class MarineMaintainerAssociationDetail
    {
        [DataMember]
        public string MmaId { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string RelatedId { get; set; }
        [DataMember]
        public string AssociationTypeId { get; set; }
        [DataMember]
        public string SourceTableName { get; set; }
        [DataMember]
        public string RelatedToTableName { get; set; }
        [DataMember]
        public string RoleName { get; set; }
        [DataMember]
        public string RankName { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
