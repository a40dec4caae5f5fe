/*
 * Carries a request for accounts payable invoices: an optional menu item number, an input id, and
 * a flag choosing between the two invoice kinds.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class AccountsPayableInvoiceRequest
    {
        /// <summary>
        /// MenuItem is nullable, so the request may omit it.
        /// </summary>
        [DataMember]
        public int? MenuItem { get; set; }
        [DataMember]
        public string InputId { get; set; }
        [DataMember]
        public bool InvoiceType { get; set; }//Y(1)=PROFORMA, N(0)=ACTUAL
    }
}
