/*
 * Links a bookmark to job safety analysis items. It carries JabId plus the JadId, RavId, RahId and
 * JahId references, the updated site, and the bookmark's own id, type, document URL, number and
 * title.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.JobSafetyAnalysis
{
    [DataContract]
    public class JSABookmarkDetail
    {
        [DataMember]
        public string JabId { get; set; }
        [DataMember]
        public string JadId { get; set; }
        [DataMember]
        public string RavId { get; set; }
        [DataMember]
        public string RahId { get; set; }
        [DataMember]
        public string JahId { get; set; }
        [DataMember]
        public string UpdatedSite { get; set; }
        [DataMember]
        public string BklId { get; set; }
        [DataMember]
        public string BklType { get; set; }
        [DataMember]
        public string BklDocumentUrl { get; set; }
        [DataMember]
        public string BklNumber { get; set; }
        [DataMember]
        public string BklTitle { get; set; }
        /// <summary>
        /// Plain bool, so an absent value reads as false.
        /// </summary>
        [DataMember]
        public bool JadDeleted { get; set; }
    }
}
