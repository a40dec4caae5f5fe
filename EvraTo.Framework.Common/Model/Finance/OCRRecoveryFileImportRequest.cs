/*
 * OCR recovery upload request: target invoice ids, type ids, the uploader, and the file's name,
 * type and text content.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class OCRRecoveryFileImportRequest
    {
        [DataMember]
        public string AttachmentTypeId { get; set; }
        /// <summary>
        /// If this holds Base64 as its name states, every 3 bytes become 4 characters, so a 300 KB
        /// file adds about 400 KB to the message.
        /// </summary>
        [DataMember]
        public string Base64File { get; set; }
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public string FileType { get; set; }
        [DataMember]
        public string InvoiceDetailId { get; set; }
        [DataMember]
        public string InvoiceHeaderId { get; set; }
        [DataMember]
        public string ServiceTypeId { get; set; }
        [DataMember]
        public string UploadedBy { get; set; }
    }
}
