/*
 * Requests payscale items for a list of PswIds, which is null unless set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollPayscaleItemsRequest
    {
        [DataMember]
        public List<string> PswIds { get; set; }
    }
}
