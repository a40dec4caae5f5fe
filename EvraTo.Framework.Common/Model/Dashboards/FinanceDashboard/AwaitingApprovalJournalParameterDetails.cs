/*
 * Bundles the parameters for one awaiting-approval journal voucher: the voucher number and its
 * creator, the accounting company in two separate forms, the journal type, and the view-mode and
 * consolidated-view flags.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Model.Dashboards.FinanceDashboard
{
    [DataContract]
    public class AwaitingApprovalJournalParameterDetails
    {
        [DataMember]
        public bool IsViewMode { get; set; }
        [DataMember]
        public AccountingCompanyPreview AccCompPreview { get; set; }
        [DataMember]
        public EvraTo.Contracts.Custom.Accounts.AccCompanyDetail AccoutingCompanyDetails { get; set; }
        /// <summary>
        /// Nullable, so null leaves the journal type unset instead of falling back to the enum's
        /// zero value.
        /// </summary>
        [DataMember]
        public JournalType? EntryType { get; set; }
        [DataMember]
        public bool IsConsolidatedGLView { get; set; }
        [DataMember]
        public string VoucherCreatorId { get; set; }
        [DataMember]
        public string VoucherNo { get; set; }
    }
}
