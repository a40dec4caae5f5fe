/*
 * Names one accounting company and a list of invoice ids whose documents are to be regenerated.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Modules.Accounts
{
    [DataContract]
    public class RegenerateSalesInvoiceDocumentRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public List<string> InvoiceIds { get; set; }
    }
}
