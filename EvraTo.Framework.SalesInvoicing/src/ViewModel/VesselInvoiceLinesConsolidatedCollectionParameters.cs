/*
 * Bundles the inputs of a consolidated vessel invoice line collection into one settable object:
 * navigation context, detail rows, currency and company identifiers, an invoice date and two
 * callbacks. Every property is a plain auto-property with no checks.
 */
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using System;
using System.Collections.Generic;

namespace EvraTo.Framework.SalesInvoicing.ViewModel
{
    public class VesselInvoiceLinesConsolidatedCollectionParameters : Common.ViewModel.BaseViewModel
    {
        public INavigationContext Context { get; set; }
        public List<ConsolidatedVessInvoiceDetailResponse> VessInvoiceDetailList { get; set; }
        public string ChartHeaderId { get; set; }
        public string BaseCurrency { get; set; }
        public string CoyId { get; set; }
        /// <summary>
        /// Nullable, so a date may be absent.
        /// </summary>
        public DateTime? InvoiceDate { get; set; }
        public Action RaiseCommandChanges { get; set; }
        public string LocalCurrency { get; set; }
        public bool IsReverseInvoice { get; set; }
        public Action OnRefreshAction { get; set; }
        public AccCompanyHierarchyResponse ParentCoyItem { get; set; }
    }
}
