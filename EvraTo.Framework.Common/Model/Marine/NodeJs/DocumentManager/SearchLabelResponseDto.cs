/*
 * Describes one label returned by a label search: its tags of the shared DMLabelTag contract type,
 * its parent, and its version, schema, customer and status numbers. The integers and ActiveVersion
 * read 0 or false when absent. CreatedOn is carried as a string, so no date parsing happens in
 * this type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.NodeJs.DocumentManager
{
    [DataContract]
    public class SearchLabelResponseDto
    {
        [DataMember]
        public List<EvraTo.DataServices.Shared.Contracts.FormManagement.DMLabelTag> Tags { get; set; }
        [DataMember]
        public string LabelName { get; set; }
        [DataMember]
        public int LabelId { get; set; }
        [DataMember]
        public int ParentLabelId { get; set; }
        [DataMember]
        public string ParentLabelName { get; set; }
        [DataMember]
        public int VersionId { get; set; }
        [DataMember]
        public bool ActiveVersion { get; set; }
        [DataMember]
        public int SchemaId { get; set; }
        [DataMember]
        public int CustomerId { get; set; }
        [DataMember]
        public int Status { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public string CreatedOn { get; set; }
    }
}
