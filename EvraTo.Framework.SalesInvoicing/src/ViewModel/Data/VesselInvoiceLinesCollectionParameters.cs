/*
 * Groups the inputs passed to a vessel invoice line collection: navigation context, the detail
 * rows, chart, currency and company identifiers, invoice date and flags, and two callbacks.
 */
using System.Collections.Generic;
using EvraTo.Contracts.DtoClasses.VessInvoiceHeaderTemporaryMainTypes;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
	public class VesselInvoiceLinesCollectionParameters : BaseViewModel
	{
		public INavigationContext Context { get; set; }
		public List<VessInvoiceDetailTemporary> VessInvoiceDetailList { get; set; }
		public string ChartHeaderId { get; set; }
		public string BaseCurrency { get; set; }
		public string CoyId { get; set; }
		public DateTime? InvoiceDate { get; set; }
		/// <summary>
		/// These are plain auto-properties, so their setters raise no change notification, and this
		/// Action and OnRefreshAction stay null unless the caller assigns them.
		/// </summary>
		public Action RaiseCommandChanges { get; set; }
		public string LocalCurrency { get; set; }
		public bool IsReverseInvoice { get; set; }
		public Action OnRefreshAction { get; set; }
		public bool IsMasterInvoice { get; set; }
	}
}
