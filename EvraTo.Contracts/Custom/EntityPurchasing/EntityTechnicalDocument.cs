/*
 * Describes a technical document attached to an order: identifiers, title, company, order number,
 * category, creation time, cloud upload status and file name.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Document;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityTechnicalDocument
    {
        [DataMember]
        public string TechnicalDocumentId { get; set; }
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string EpoOrderNo { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string CategoryName { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        /// <summary>
        /// Nullable enum, so when no upload state is sent the value stays null instead of taking
        /// the enum's zero value.
        /// </summary>
        [DataMember]
        public CloudUploadStatus? CloudStatus { get; set; }
        [DataMember]
        public string FileName { get; set; }
    }
}
