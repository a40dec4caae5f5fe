/*
 * Describes one inspection attachment for download. It holds a DocumentCategory value from the
 * shared document enumerations, the cloud status string, the EttId and the title.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Document;

namespace EvraTo.Framework.Common.Model.Marine.InspectionManager
{
    [DataContract]
    public class DownloadInspectionAttachmentDetail
    {
        [DataMember]
        public DocumentCategory Category { get; set; }
        [DataMember]
        public string CloudDocumentStatus { get; set; }
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public string Title { get; set; }
    }
}
