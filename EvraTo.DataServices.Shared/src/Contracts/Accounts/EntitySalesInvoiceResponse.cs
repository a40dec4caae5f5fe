/*
 * Reports the outcome of a sales invoice submission: the voucher number, the header and document
 * identifiers, and a list of validation error messages.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class EntitySalesInvoiceResponse
    {
        [DataMember]
        public string VoucherNumber { get; set; }

        /// <summary>
        /// Left null unless the sender assigns a list.
        /// </summary>
        [DataMember]
        public List<string> ValidationErrors { get; set; }

        [DataMember]
        public string InvoiceDocumentId { get; set; }

        [DataMember]
        public string InvoiceHeaderId { get; set; }
    }


}
