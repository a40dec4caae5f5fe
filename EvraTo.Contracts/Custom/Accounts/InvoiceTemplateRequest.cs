/*
 * Bundles a company id with the template string, origin and logo objects, all from the DtoClasses
 * types, for an invoice template request.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class InvoiceTemplateRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public InvoiceTemplateStringMain InvoiceTemplateString { get; set; }
        [DataMember]
        public InvoiceAccCompanyApinhOriginMain InvoiceAccCompanyApinhOrigin { get; set; }
        /// <summary>
        /// No initializer, so it is null unless set or received.
        /// </summary>
        [DataMember]
        public List<InvoiceCompanyLogoMain> InvoiceCompanyLogo { get; set; }
    }
}
