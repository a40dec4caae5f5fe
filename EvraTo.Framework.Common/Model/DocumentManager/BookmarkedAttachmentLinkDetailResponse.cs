/*
 * Describes a bookmarked attachment link: DocManFileMarkDetails plus file, version, type and
 * vessel identifiers and names.
 */
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Document;

namespace EvraTo.Framework.Common.Model.DocumentManager
{
    [DataContract]
    public class BookmarkedAttachmentLinkDetailResponse
    {
        /// <summary>
        /// A nested object serialized with this one; it is null when no bookmark details are sent.
        /// </summary>
        [DataMember]
        public DocManFileMarkDetails BookmarkDetails { get; set; }
        [DataMember]
        public string DatId { get; set; }
        [DataMember]
        public string DmcId { get; set; }
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public string FileType { get; set; }
        [DataMember]
        public string Name { get; set; }
        /// <summary>
        /// SsmID keeps its capital D on the wire, because the member name is used exactly as
        /// written.
        /// </summary>
        [DataMember]
        public string SsmID { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string VersionNumber { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
