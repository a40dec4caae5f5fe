/*
 * Links a source record to a related record for a vessel, as a data contract of string ids with an
 * association type and names.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine
{
    [DataContract]
    public class VesModuleAssociationDetail
    {
        [DataMember]
        public string AssociationTypeId { get; set; }
        [DataMember]
        public string SourceName { get; set; }
        [DataMember]
        public string RelatedTo { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string RelatedId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string VmaId { get; set; }
        /// <summary>
        /// OrderNo is a string, so ordering on it is text ordering: "10" sorts before "9".
        /// </summary>
        [DataMember]
        public string OrderNo { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public bool IsSource { get; set; }
    }
}
