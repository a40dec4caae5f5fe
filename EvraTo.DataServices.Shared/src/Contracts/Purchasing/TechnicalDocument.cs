/*
 * Metadata for a technical document attached to an order, keyed by document identifier with
 * accounting company and order number. It also holds a title, comment, category, creation time and
 * cloud sync state.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Document;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class TechnicalDocument
    {
        [DataMember]
        public string DocumentIdentifier { get; set; }

        [DataMember]
        public string EttId { get; set; }

        [DataMember]
        public string AccountingCompanyIdentifier { get; set; }

        [DataMember]
        public string OrderNumber { get; set; }

        /// <summary>
        /// Not nullable, so an unset creation time reads as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime CreatedOn { get; set; }

        /// <summary>
        /// CloudStatus is a raw int, while CloudDocumentStatus holds the CloudUploadStatus enum and
        /// may be null.
        /// </summary>
        [DataMember]
        public int CloudStatus { get; set; }

        [DataMember]
        public string Comment { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string DctId { get; set; }

        [DataMember]
        public string CategoryName { get; set; }

        [DataMember]
        public bool? RequiredToSync { get; set; }

        [DataMember]
        public CloudUploadStatus? CloudDocumentStatus { get; set; }

        [DataMember]
        public bool IsB2bUser { get; set; }
    }
}
