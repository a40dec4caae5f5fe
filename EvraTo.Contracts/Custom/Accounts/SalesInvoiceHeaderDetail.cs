/*
 * Returns one temporary invoice header, its list of temporary detail lines, and a flag for whether
 * customer AP is enabled. The list is null if it was not set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class SalesInvoiceHeaderDetail
    {
        [DataMember]
        public InvoiceHeaderTemporaryMain InvoiceTemporaryHeader { get; set; }
        [DataMember]
        public List<InvoiceDetailTemporaryMain> InvoiceTemporaryDetail { get; set; }
        [DataMember]
        public bool IsCustomerAPEnabled { get; set; }
    }
}
