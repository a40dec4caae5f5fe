/*
 * Request for one page of a project's audit event logs, combining the shared PagedRequest paging
 * settings with a ProjectId string.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Model.PurchaseRequest
{
    [DataContract]
    public class GetEntityProjectAuditEventLogsPagedRequest
    {
        [DataMember]
        public PagedRequest PageRequest { get; set; }
        [DataMember]
        public string ProjectId { get; set; }
    }
}
