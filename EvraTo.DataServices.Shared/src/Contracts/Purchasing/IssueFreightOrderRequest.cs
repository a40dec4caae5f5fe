/*
 * Request contract for issuing a freight order, named by accounting company id and order number.
 * Flags choose email delivery, order notes, agent inclusion and reissue, and lists carry the CC
 * recipients and the ids of attachment documents.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class IssueFreightOrderRequest
    {
        [DataMember]
        public List<string> CcRecipients { get; set; }

        [DataMember]
        public bool IncludeOrderNotes { get; set; }

        [DataMember]
        public string AccountingCompanyId { get; set; }

        [DataMember]
        public string OrderNumber { get; set; }

        [DataMember]
        public bool IsEmailCommunicationSelected { get; set; }

        [DataMember]
        public bool IncludeAgent { get; set; }

        [DataMember]
        public bool IsReissueOrder { get; set; }

        [DataMember]
        public List<string> AttachmentDocumentsId { get; set; }
    }
}
