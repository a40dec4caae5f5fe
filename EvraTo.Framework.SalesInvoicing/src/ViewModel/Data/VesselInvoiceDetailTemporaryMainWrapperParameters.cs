/*
 * Groups the navigation context, a VessInvoiceDetailTemporary entity, company ids, currency codes,
 * an attribute list, an optional invoice date, flags and a callback into one object so they can be
 * passed together. Every member is a plain auto-property with no change notification or checks of
 * its own.
 */
using System;
using System.Collections.Generic;
using EvraTo.Contracts.DtoClasses.VessInvoiceHeaderTemporaryMainTypes;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public class VesselInvoiceDetailTemporaryMainWrapperParameters:BaseViewModel
    {
        public INavigationContext Context { get; set; }
        public VessInvoiceDetailTemporary Entity { get; set; }
        public string ChartHeaderId { get; set; }
		public string HeaderCurrency { get; set; }
		public string BaseCurrency { get; set; }
		public string CoyId { get; set; }
		public List<DataServices.Shared.Contracts.Common.TableAttribute> InvoiceDetailAttributesList { get; set; }
		public string CustomerCoyId{ get; set; }
		public string CustomerCompanyId { get; set; }
		public DateTime? InvoiceDate { get; set; }
        public bool IsStartMarkDirty { get; set; }
        public string LocalCurrency { get; set; }
        /// <summary>
        /// The Action is only stored here; it may be left null and is never invoked by this class.
        /// </summary>
        public Action OntaxUpdated { get; set; }
		public bool IsTaxLine { get; set; }
        public bool IsReverseInvoice { get; set; }
        public bool IsMasterInvoice { get; set; }
    }
}
