/*
 * Reports the outcome of an entity posting: a list of validation error messages, plus the voucher
 * number and invoice document id that are returned.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class EntityPostingResult
    {
        [DataMember]
        public List<string> ValidationErrors { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
        [DataMember]
        public string InvoiceDocumentId { get; set; }
    }
}
