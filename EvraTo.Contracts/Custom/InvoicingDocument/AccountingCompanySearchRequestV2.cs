/*
 * Request holding a list of accounting company id strings, which may be null, empty or filled.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.InvoicingDocument
{
    [DataContract]
    public class AccountingCompanySearchRequestV2
    {
        [DataMember]
        public List<string> AccountingCompanyIds { get; set; }
    }
}
