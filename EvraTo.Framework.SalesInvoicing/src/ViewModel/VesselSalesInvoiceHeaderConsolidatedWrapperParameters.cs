/*
 * Carries the state handed to a consolidated vessel sales invoice header wrapper: the header
 * response entity, supplier and source company identifiers, currencies, flags for edit, copy,
 * credit note and reversal modes, and callbacks. No property is validated or linked to another;
 * each is a plain auto-property.
 */
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using System;

namespace EvraTo.Framework.SalesInvoicing.ViewModel
{
    public class VesselSalesInvoiceHeaderConsolidatedWrapperParameters : Common.ViewModel.BaseViewModel
    {
        public INavigationContext Context { get; set; }
        public ConsolidatedVessInvoiceHeaderResponse Entity { get; set; }
        /// <summary>
        /// Delegate properties stay null unless a caller assigns them.
        /// </summary>
        public Action OnValueChanges { get; set; }
        public string BaseCurrency { get; set; }
        public string ChartHeaderId { get; set; }
        public string SupplierCoyId { get; set; }
        public string SupplierCompanyName { get; set; }
        public bool IsInEditMode { get; set; }
        public bool IsCreditNote { get; set; }
        public string SourceCompanyId { get; set; }
        public string LocalCurrency { get; set; }
        public bool MarkIsDirty { get; set; }
        public bool IsCopyMode { get; set; }
        public bool IsReverseInvoice { get; set; }
        public Action OnRefreshComplete { get; set; }
        public AccCompanyHierarchyResponse ParentCoyItem { get; set; }
        public bool IsReversedEdit { get; set; }
        public string CurrencyId { get; set; }
    }
}
