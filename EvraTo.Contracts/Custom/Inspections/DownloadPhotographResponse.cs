/*
 * Response with a section sequence number, an attachment total and an attachment flag, all
 * nullable so each may be absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class DownloadPhotographResponse
    {
        [DataMember]
        public decimal? SectionSequence { get; set; }
        [DataMember]
        public int? TotalAttachments { get; set; }
        [DataMember]
        public bool? HasAttachmentAdded { get; set; }
    }
}
