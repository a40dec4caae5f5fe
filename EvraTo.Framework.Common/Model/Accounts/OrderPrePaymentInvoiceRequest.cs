/*
 * Carries an accounting company identifier, an order number and an invoice comparator identifier
 * as three serializable strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class OrderPrePaymentInvoiceRequest
    {
        [DataMember]
        public string AccountingCompanyIdentifier { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string InvoiceComparatorIdentifier { get; set; }
    }
}
