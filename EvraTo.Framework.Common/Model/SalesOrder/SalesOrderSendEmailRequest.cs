/*
 * Request to send an email about a sales order, quote or memo: recipients, sender, subject, body,
 * attached documents as Lookup items, and flags that choose the kind of email and whether notes
 * are included or the document uploaded.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class SalesOrderSendEmailRequest
    {
        /// <summary>
        /// Both recipient lists may be null or empty; no checks run here.
        /// </summary>
        [DataMember]
        public List<string> CcRecipients { get; set; }
        [DataMember]
        public List<string> ToRecipients { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public bool IsIncludeNotes { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public List<Lookup> DocumentList { get; set; }
        [DataMember]
        public string EmailBody { get; set; }
        [DataMember]
        public string FromEmailAddress { get; set; }
        [DataMember]
        public bool IsUploadQuoteDocToCloud { get; set; }
        [DataMember]
        public string Slo_Id { get; set; }
        [DataMember]
        public string Subject { get; set; }
        /// <summary>
        /// These three flags are independent bools; nothing here stops more than one from being
        /// true, so the receiver decides how to handle that.
        /// </summary>
        [DataMember]
        public bool IsSalesOrderEmail { get; set; }
        [DataMember]
        public bool IsSalesOrderMemoEmail { get; set; }
        [DataMember]
        public bool IsSalesQuoteEmail { get; set; }
        [DataMember]
        public string MemoId { get; set; }
    }
}
