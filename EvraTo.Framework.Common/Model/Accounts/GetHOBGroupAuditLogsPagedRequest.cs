/*
 * Carries three id strings, CoyId, CustomerCmpId and CustomerCoyId, as a serializable request;
 * each is null when not sent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class GetHOBGroupAuditLogsPagedRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CustomerCmpId { get; set; }
        [DataMember]
        public string CustomerCoyId { get; set; }
    }
}
