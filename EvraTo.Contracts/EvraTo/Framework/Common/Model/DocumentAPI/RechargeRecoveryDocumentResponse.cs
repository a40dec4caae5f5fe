/*
 * Describes one attached document: ids, file name, description, optional category and file type,
 * cloud storage details, an invoice inclusion flag, and who last updated it and when.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Document;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class RechargeRecoveryDocumentResponse
    {
        [DataMember]
        public string DocumentId { get; set; }
        /// <summary>
        /// Both enum members are nullable, so a document can arrive with no category or no file
        /// type.
        /// </summary>
        [DataMember]
        public DocumentCategory? DocumentCategory { get; set; }
        [DataMember]
        public DocumentFileType? FileType { get; set; }
        [DataMember]
        public bool IsCloudDoc { get; set; }
        /// <summary>
        /// CloudDocSize is a plain int, so it reads zero when unset whatever IsCloudDoc says, and
        /// it cannot exceed 2,147,483,647.
        /// </summary>
        [DataMember]
        public int CloudDocSize { get; set; }
        [DataMember]
        public string EtxId { get; set; }
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public bool IncludeOnInvoice { get; set; }
        [DataMember]
        public string DocumentDescription { get; set; }
        [DataMember]
        public string LinkedId { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
    }
}
