/*
 * Requests one page of cost approval details for a company, filtered by status and menu item type,
 * and by whether all departments are shown.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class GetEntityCostApprovalDetailsRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public bool IsShowAllDepartment { get; set; }
        /// <summary>
        /// Status is a plain int here, not an enum.
        /// </summary>
        [DataMember]
        public int Status { get; set; }
        [DataMember]
        public UserMenuItemType UserMenuItemType { get; set; }
        /// <summary>
        /// The lower-case name is also the serialized member name.
        /// </summary>
        [DataMember]
        public PagedRequest pagedRequest { get; set; }
    }
}
