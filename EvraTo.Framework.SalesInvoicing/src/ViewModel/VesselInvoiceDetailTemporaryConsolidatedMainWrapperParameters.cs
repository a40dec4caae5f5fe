/*
 * Carries the inputs for a consolidated vessel invoice detail wrapper in one object. It holds the
 * navigation context, the detail response entity, currency codes, company ids, the invoice date,
 * table attributes, several flags and a tax-update callback. It contains only auto-properties and
 * no logic.
 */
namespace EvraTo.Framework.SalesInvoicing.ViewModel
{
    using System;
    using System.Collections.Generic;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.Framework.Common.Model.Finance;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Although it derives from a view model base, these auto-properties raise no change
    /// notifications when set.
    /// </summary>
    public class VesselInvoiceDetailTemporaryConsolidatedMainWrapperParameters : BaseViewModel
    {
        public INavigationContext Context { get; set; }
        public ConsolidatedVessInvoiceDetailResponse Entity { get; set; }
        public string ChartHeaderId { get; set; }
        public string HeaderCurrency { get; set; }
        public string BaseCurrency { get; set; }
        public string CoyId { get; set; }
        public List<TableAttribute> InvoiceDetailAttributesList { get; set; }
        public string CustomerCoyId { get; set; }
        public string CustomerCompanyId { get; set; }
        public DateTime? InvoiceDate { get; set; }
        public bool IsStartMarkDirty { get; set; }
        public string LocalCurrency { get; set; }
        public Action OntaxUpdated { get; set; }
        public bool IsTaxLine { get; set; }
        public bool IsReverseInvoice { get; set; }
    }
}
