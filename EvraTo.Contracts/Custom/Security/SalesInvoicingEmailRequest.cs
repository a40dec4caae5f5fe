/*
 * Describes an email for sales invoicing: the sender, To and Cc address lists, subject, body and a
 * list of document identifiers. Each list is null unless the caller sets it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Security
{
    [DataContract]
    public class SalesInvoicingEmailRequest
    {
        [DataMember]
        public List<string> CcRecipients { get; set; }
        [DataMember]
        public List<string> DocumentIds { get; set; }
        [DataMember]
        public string EmailBody { get; set; }
        [DataMember]
        public string FromEmailAddress { get; set; }
        [DataMember]
        public string Subject { get; set; }
        [DataMember]
        public List<string> ToRecipients { get; set; }
    }
}
