/*
 * Asks for one page of a user's audit log, pairing the shared PagedRequest paging settings with
 * the UserId.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Contracts.Custom.Security
{
    [DataContract]
    public class GetUserAuditLogsPagedRequest
    {
        [DataMember]
        public PagedRequest PagedRequest { get; set; }
        [DataMember]
        public string UserId { get; set; }
    }
}
