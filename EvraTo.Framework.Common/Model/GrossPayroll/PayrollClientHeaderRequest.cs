/*
 * Request data contract for a payroll client header by ClientId and PayId. Its two bool flags
 * default to false when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.GrossPayroll
{
    [DataContract]
    public class PayrollClientHeaderRequest
    {
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public bool IsDirectCrewClient { get; set; }
        [DataMember]
        public bool IsForPostToAccount { get; set; }
        [DataMember]
        public string PayId { get; set; }
    }
}
