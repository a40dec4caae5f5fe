/*
 * Carries one queued request as a data contract. It holds an id, the file and folder paths, the
 * success and failure texts, display flags and an untyped extra payload, and every member is a
 * DataMember.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model
{
    [DataContract]
    public class CustomQueueRequest
    {
        [DataMember]
        public bool HideDownloadedDocumentOnUI { get; set; }
        [DataMember]
        public bool OpenDownloadedFile { get; set; }
        [DataMember]
        public string RequestId { get; set; }
        [DataMember]
        public bool ShowFileDownloadedMessage { get; set; }
        [DataMember]
        public string SuccessMessage { get; set; }
        [DataMember]
        public string FilePath { get; set; }
        [DataMember]
        public string FailureMessage { get; set; }
        [DataMember]
        public string ShortFileName { get; set; }
        [DataMember]
        public bool HideAlertOnUIMessage { get; set; }
        /// <summary>
        /// Typed as object, so under DataContractSerializer the runtime type stored here must be a
        /// known type, or serialization fails.
        /// </summary>
        [DataMember]
        public object AdditionalInformation { get; set; }
        [DataMember]
        public string FolderPath { get; set; }
        [DataMember]
        public bool RefreshRequired { get; set; }
    }
}
