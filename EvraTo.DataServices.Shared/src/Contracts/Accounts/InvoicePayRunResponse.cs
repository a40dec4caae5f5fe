/*
 * Returns one pay run: its number, its paid date and a nullable invoice count that can be absent
 * rather than zero.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class InvoicePayRunResponse
    {
        [DataMember]
        public string PayRunNo { get; set; }
        [DataMember]
        public DateTime PaidDate { get; set; }
        [DataMember]
        public int? NoOfInvoices { get; set; }
    }
}
