/*
 * The result of an invoice-creation run: a message and a list of response identifiers, which is
 * null when not set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class CreateInvoiceProcessResponse
    {
        [DataMember]
        public string Message { get; set; }
            [DataMember]
        public List<string> ResponseIdList { get; set; }
}
}
