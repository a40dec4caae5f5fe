/*
 * Request contract for sending an issued order by email or as a file download, naming the order by
 * accounting company id and order number. Flags choose which order notes, supplier notes, prices
 * and agent copy go in. Enums set the delivery company type and the communication source, and
 * lists carry CC recipients, attachment document ids and purchasing contacts.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class IssueOrderEmailRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }

        [DataMember]
        public string OrderNumber { get; set; }

        [DataMember]
        public List<string> CcRecipients { get; set; }

        [DataMember]
        public bool IncludeOrderNotes { get; set; }

        [DataMember]
        public bool IncludeSupplierOrderNotes { get; set; }

        [DataMember]
        public bool IsDispatchDirect { get; set; }

        [DataMember]
        public CompanyTypeEnum DeliverToCompanyType { get; set; }

        [DataMember]
        public CommunicationEmailSource CommunicationType { get; set; }

        [DataMember]
        public bool IsIncludePrice { get; set; }

        [DataMember]
        public bool IsFileDownload { get; set; }

        /// <summary>
        /// The sender's email and name are passed in the request as plain strings.
        /// </summary>
        [DataMember]
        public string IssuedByUserEmail { get; set; }

        [DataMember]
        public string IssuedByUserName { get; set; }

        [DataMember]
        public List<string> AttachmentDocumentIds { get; set; }

        [DataMember]
        public bool IsIncludeAgentInEmail { get; set; }

        [DataMember]
        public List<string> PurchasingContacts { get; set; }
    }
}
