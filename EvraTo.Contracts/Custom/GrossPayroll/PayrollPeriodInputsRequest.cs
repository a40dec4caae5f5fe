/*
 * Requests period inputs filtered by lists of PpcIds and PsnIds; either list is null unless set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollPeriodInputsRequest
    {
        [DataMember]
        public List<string> PpcIds { get; set; }
        [DataMember]
        public List<string> PsnIds { get; set; }
    }
}
