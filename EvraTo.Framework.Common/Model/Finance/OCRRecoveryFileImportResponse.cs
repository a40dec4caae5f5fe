using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.Common.Model.Finance
{
    /// <summary>
    /// The outcome of an OCR recovery file upload: whether it passed, and the service's message.
    /// </summary>
    [DataContract]
    public class OCRRecoveryFileImportResponse
    {
        [DataMember]
        public OcrDocumentUploadStatus Status { get; set; }
        [DataMember]
        public string Message { get; set; }
    }
}
