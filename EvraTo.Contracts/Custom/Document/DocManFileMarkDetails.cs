/*
 * Bookmark data for a document file: an optional page number and a title.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Document
{
    [DataContract]
    public class DocManFileMarkDetails
    {
        [DataMember]
        public int? BookmarkedPageNumber { get; set; }
        [DataMember]
        public string BookmarkedTitle { get; set; }
    }
}
