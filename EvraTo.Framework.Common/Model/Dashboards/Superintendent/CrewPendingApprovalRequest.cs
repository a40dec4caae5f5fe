/*
 * Carries a paged query for crew pending approval: CoyId, ServiceId, an identifier, a type id,
 * three management-status flags, and PageNumber with PageSize.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.Superintendent
{
    [DataContract]
    public class CrewPendingApprovalRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public bool IsEnteringMgmt { get; set; }
        [DataMember]
        public bool IsLeavingMgmt { get; set; }
        [DataMember]
        public bool IsLeftMgmt { get; set; }
        [DataMember]
        public int TypeId { get; set; }
        /// <summary>
        /// PageNumber and PageSize default to 0 when not sent.
        /// </summary>
        [DataMember]
        public int PageNumber { get; set; }
        [DataMember]
        public int PageSize { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
    }
}
