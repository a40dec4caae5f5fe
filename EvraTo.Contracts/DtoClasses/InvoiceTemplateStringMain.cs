/*
 * Holds the text blocks for an invoice template: header and footer text plus TRN and VAT numbers,
 * all as optional strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class InvoiceTemplateStringMain
    {
        [DataMember]
        public string FooterText { get; set; }
        [DataMember]
        public string HeaderText { get; set; }
        [DataMember]
        public string TrnNumber { get; set; }
        [DataMember]
        public string VatNumber { get; set; }
    }
}
