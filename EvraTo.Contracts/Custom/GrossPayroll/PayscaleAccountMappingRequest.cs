/*
 * Requests payscale account mappings for one CliId and a list of PsnCodes, which is null unless
 * set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayscaleAccountMappingRequest
    {
        [DataMember]
        public string CliId { get; set; }
        [DataMember]
        public List<string> PsnCodes { get; set; }
    }
}
