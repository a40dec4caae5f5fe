/*
 * One report group record: its RpgId and description, display order, global, hidden and deleted
 * flags, the ParentNode it sits under, and the user and time of its last update.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class ReportGroup
    {
        [DataMember]
        public bool Deleted { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public int DisplayOrder { get; set; }
        [DataMember]
        public bool IsGlobal { get; set; }
        [DataMember]
        public bool IsHidden { get; set; }
        /// <summary>
        /// ParentNode is a string id, so groups link to their parent by id. ReportGroupLight, by
        /// contrast, nests its children.
        /// </summary>
        [DataMember]
        public string ParentNode { get; set; }
        [DataMember]
        public string RpgId { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime UpdatedOn { get; set; }
    }
}
