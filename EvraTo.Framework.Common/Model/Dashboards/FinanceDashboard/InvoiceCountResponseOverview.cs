/*
 * Carries the invoice counts by status for one company and vessel, the USD totals for those
 * statuses, a count of journals awaiting approval and a list of pie chart slices, extending
 * BaseViewModel.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Dashboards.FinanceDashboard
{
    [DataContract]
    public class InvoiceCountResponseOverview : BaseViewModel
    {
        [DataMember]
        public string CoyID { get; set; }
        [DataMember]
        public string CoyName { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        /// <summary>
        /// Each status count has a USD total member, but the names do not always match.
        /// DisputeInvoiceCount pairs with DisputedInvoiceAmountUSDTotal, and
        /// AvailableForPostInvoiceCount pairs with AvailableForPostingInvoiceAmountUSDTotal. All of
        /// these are plain int, so unset ones read as 0.
        /// </summary>
        [DataMember]
        public int PendingInvoiceCount { get; set; }
        [DataMember]
        public int ConfirmInvoiceCount { get; set; }
        [DataMember]
        public int DisputeInvoiceCount { get; set; }
        [DataMember]
        public int FinalizeInvoiceCount { get; set; }
        [DataMember]
        public int AvailableForPostInvoiceCount { get; set; }
        [DataMember]
        public int PostedInvoiceCount { get; set; }
        [DataMember]
        public int DiscountInvoiceCount { get; set; }
        [DataMember]
        public int PendingInvoiceAmountUSDTotal { get; set; }
        [DataMember]
        public int ConfirmInvoiceAmountUSDTotal { get; set; }
        [DataMember]
        public int DisputedInvoiceAmountUSDTotal { get; set; }
        [DataMember]
        public int FinalizeInvoiceAmountUSDTotal { get; set; }
        [DataMember]
        public int AvailableForPostingInvoiceAmountUSDTotal { get; set; }
        [DataMember]
        public int PostedInvoiceAmountUSDTotal { get; set; }
        [DataMember]
        public int DiscountInvoiceAmountUSDTotal { get; set; }
        [DataMember]
        public int JournalAwaitingApproval { get; set; }
        /// <summary>
        /// Null unless assigned. Each slice pairs a description with an int value.
        /// </summary>
        [DataMember]
        public List<DashboardPiechartDetailsViewModel> VesselInvoicePieChartCountSummary { get; set; }
    }
}
