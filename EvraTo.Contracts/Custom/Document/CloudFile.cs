/*
 * Data contract bundling a document's content stream with its file name, crew, vessel, company and
 * match references, its category and an optional file category.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Document;

namespace EvraTo.Contracts.Custom.Document
{
    [DataContract]
    public class CloudFile
    {
        [DataMember]
        public System.IO.Stream DocumentByteStream { get; set; }
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public string MatchedId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public DocumentCategory DocumentCategory { get; set; }
        /// <summary>
        /// Nullable, so a file may carry no file category, while the non-nullable DocumentCategory
        /// always holds some enum value.
        /// </summary>
        [DataMember]
        public DocumentFileCategory? DocumentFileCategory { get; set; }
    }
}
