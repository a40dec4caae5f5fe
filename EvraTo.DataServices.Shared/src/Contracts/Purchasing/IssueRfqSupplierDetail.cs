using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    /// <summary>
    /// Class is used to identify supplier details for issuing PO
    /// </summary>
    [DataContract]
    public class IssueRfqSupplierDetail
    {
        /// <summary>
        /// Gets or sets the Order Id for each supplier 
        /// </summary>
        [DataMember]
        public string SupplierOrderId { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether boolean value to send email
        /// </summary>
        [DataMember]
        public bool SendEmail { get; set; }
        /// <summary>
        /// Gets or sets the Cc Recipients to whom email is to be sent
        /// </summary>
        [DataMember]
        public List<string> CcRecipients { get; set; }
        /// <summary>
        /// Gets or sets the ATTACHED_DOCUMENT_IDS_FOR_ISSUE_PO
        /// </summary>
        [DataMember]
        public List<string> AttachedDocumentIds { get; set; }
        /// <summary>
        /// Gets or sets the Supplier Contacts
        /// </summary>
        [DataMember]
        public List<string> PurchasingContacts { get; set; }
        /// <summary>
        /// Gets or sets the its identifier
        /// </summary>
        [DataMember]
        public string ItsId { get; set; }
    }
}
