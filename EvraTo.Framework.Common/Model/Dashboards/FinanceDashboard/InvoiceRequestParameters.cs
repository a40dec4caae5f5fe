/*
 * Carries the filters for an invoice query: the company, user and menu identifiers, a priority
 * type, a status text, a journal detail type, and flags for disputed, credit-note and show-all
 * modes.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.FinanceDashboard
{
    [DataContract]
    public class InvoiceRequestParameters
    {
        [DataMember]
        public int? CompanyPriorityType { get; set; }
        [DataMember]
        public bool IsForDisputedInvoice { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string UserIdentifier { get; set; }
        [DataMember]
        public bool IsCreditNote { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string MenuItemType { get; set; }
        [DataMember]
        public bool IsShowAllAwaitingApproval { get; set; }
        [DataMember]
        public string InvoiceStatus { get; set; }
        /// <summary>
        /// A plain int, so it is sent as 0 when unset.
        /// </summary>
        [DataMember]
        public int JournalDetailType { get; set; }
    }
}
