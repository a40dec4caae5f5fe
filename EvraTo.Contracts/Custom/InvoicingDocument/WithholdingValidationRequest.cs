/*
 * Request that carries a list of WithholdingCompany entries, which can be null or empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.InvoicingDocument
{
    [DataContract]
    public class WithholdingValidationRequest
    {
        [DataMember]
        public List<EvraTo.Contracts.Custom.Accounts.WithholdingCompany> WithholdingSuppliersAndCoy { get; set; }
    }
}
