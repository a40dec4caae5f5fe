/*
 * Serializable filter request for invoices for approval, holding an optional awaiting-approval
 * type, accounting company id, the user's menu item, department and aged-invoice flags, and a list
 * of approval statuses.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class InvoiceForApprovalRequest
    {
        [DataMember]
        public AwaitingApprovalInvoiceTypeEnum? AwaitingApprovalInvoiceType { get; set; }
        [DataMember]
        public bool IsForEntityAccountingCompany { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public UserMenuItem MenuItem { get; set; }
        [DataMember]
        public bool IsShowAllDepartment { get; set; }
        [DataMember]
        public bool IsShowAgedInvoices { get; set; }
        /// <summary>
        /// As a list, it lets several statuses be requested at once; it is null unless the caller
        /// sets it.
        /// </summary>
        [DataMember]
        public List<InvoiceApprovalStatus> Status { get; set; }
    }
}
