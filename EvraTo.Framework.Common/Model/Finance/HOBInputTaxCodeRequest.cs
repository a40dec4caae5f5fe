/*
 * Batch of HOBInputTaxDetails under one TaxCodeDetails list, which is null when absent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class HOBInputTaxCodeRequest
    {
        [DataMember]
        public List<HOBInputTaxDetails> TaxCodeDetails { get; set; }
    }
}
