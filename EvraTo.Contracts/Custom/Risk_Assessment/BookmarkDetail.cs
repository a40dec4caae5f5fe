/*
 * Bookmark reference made of its Bkl id, number, title, type and document URL, all strings, and
 * the same Bkl fields appear in GenericBookmarkDetail.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Risk_Assessment
{
    [DataContract]
    public class BookmarkDetail
    {
        [DataMember]
        public string BklDocumentUrl { get; set; }
        [DataMember]
        public string BklId { get; set; }
        [DataMember]
        public string BklNumber { get; set; }
        [DataMember]
        public string BklTitle { get; set; }
        [DataMember]
        public string BklType { get; set; }
    }
}
