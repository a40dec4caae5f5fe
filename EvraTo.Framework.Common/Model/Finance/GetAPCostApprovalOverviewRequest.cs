/*
 * Asks for the payable cost approval overview of a menu item, optionally across all departments,
 * limited to one kind of invoice awaiting approval.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class GetAPCostApprovalOverviewRequest
    {
        [DataMember]
        public UserMenuItem UserMenuItem { get; set; }
        [DataMember]
        public bool IsShowAllDepartment { get; set; }
        /// <summary>
        /// When omitted, it reads as the enum's zero value.
        /// </summary>
        [DataMember]
        public AwaitingApprovalInvoiceTypeEnum AwaitingApprovalInvoiceType { get; set; }
    }
}
