/*
 * Holds one search result as a data contract. Its ChildDocuments list holds items of the same
 * type, so results can nest into a tree of any depth.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentManager
{
    [DataContract]
    public class DocumentManagerSearchResponse
    {
        [DataMember]
        public string DmfFileType { get; set; }
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public string DocumentId { get; set; }
        [DataMember]
        public string DocumentName { get; set; }
        [DataMember]
        public string DocumentParentId { get; set; }
        /// <summary>
        /// IsFile and IsFolder are set independently of each other, and both default to false when
        /// unset.
        /// </summary>
        [DataMember]
        public bool IsFile { get; set; }
        [DataMember]
        public bool IsFolder { get; set; }
        [DataMember]
        public string SearchTag { get; set; }
        [DataMember]
        public string Author { get; set; }
        /// <summary>
        /// UpdatedDate and UpdatedDateUtc are separate nullable values; this type does not convert
        /// between them.
        /// </summary>
        [DataMember]
        public DateTime? UpdatedDate { get; set; }
        [DataMember]
        public int? Version { get; set; }
        [DataMember]
        public string VersionNumber { get; set; }
        [DataMember]
        public string DmcId { get; set; }
        [DataMember]
        public bool IsControlledFolder { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string DatId { get; set; }
        /// <summary>
        /// Nullable decimal, so the value can be absent and can be fractional.
        /// </summary>
        [DataMember]
        public decimal? DmSequenceNo { get; set; }
        [DataMember]
        public DateTime? UpdatedDateUtc { get; set; }
        /// <summary>
        /// Self-referencing list: serializing a deep tree recurses once per level, and a null list
        /// and an empty one serialize differently.
        /// </summary>
        [DataMember]
        public List<DocumentManagerSearchResponse> ChildDocuments { get; set; }
    }
}
