/*
 * Requests payscale headers for a list of PhaIds, which is null unless set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollPayscaleHeaderRequest
    {
        [DataMember]
        public List<string> PhaIds { get; set; }
    }
}
