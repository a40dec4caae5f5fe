/*
 * Returns a report BatchRequestId with a client id list, serialized under the member name
 * ClienIdList exactly as spelled.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollReportBatchResponse
    {
        [DataMember]
        public string BatchRequestId { get; set; }

        [DataMember]
        public List<string> ClienIdList { get; set; }
    }
}
