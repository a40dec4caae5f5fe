/*
 * Bundles what a vessel sales invoice header wrapper is given: navigation context, the header
 * entity, currency and company values, mode flags for edit, copy, credit note, reverse and master
 * invoices, and two callbacks.
 */
using System;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
	public class VesselSalesInvoiceHeaderWrapperParameters : BaseViewModel
	{
		public INavigationContext Context { get; set; }
		public VessInvoiceHeaderTemporaryMain Entity { get; set; }
		public Action OnValueChanges { get; set; }
		public string BaseCurrency { get; set; }
		public string ChartHeaderId { get; set; }
		public string SupplierCoyId { get; set; }
		public string SupplierCompanyName { get; set; }
		public bool IsInEditMode { get; set; }
		public bool IsCreditNote { get; set; }
		public bool IsMasterInvoice { get; set; }
		public string SourceCompanyId { get; set; }
		public string LocalCurrency { get; set; }
		/// <summary>
		/// This is a plain auto-property, so setting it only stores the flag and does not itself
		/// mark anything dirty.
		/// </summary>
		public bool MarkIsDirty { get; set; }
		public bool IsCopyMode { get; set; }
		public bool IsReverseInvoice { get; set; }
		public Action OnRefreshComplete { get; set; }
		public bool CreateFromMaster { get; set; }
	}
}
