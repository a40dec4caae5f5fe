/*
 * Holds a preview's filter and navigation values as plain auto-properties, with no validation or
 * change notification, so setting one raises no event.
 */
using System;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public partial class EntityAccountingCompanyPreviewViewModel
    {
		/// <summary>
		/// Null until assigned, and nothing here requires it to be set.
		/// </summary>
		public string AccountingCompanyId { get; set; }
		/// <summary>
		/// Starts at the enum's zero value unless set.
		/// </summary>
		public EntityInvoiceApprovalStatus Status { get; set; }
		public bool IsShowAllDepartment { get; set; }
        /// <summary>
        /// Null means no invoice type filter is applied.
        /// </summary>
        public AwaitingApprovalInvoiceTypeEnum? AwaitingApprovalInvoiceType { get; set; }

		public string EntityCompanyName { get; set; }
		public string VoucherNumber { get; set; }
		public bool IsNavigatedFromOtherPage { get; set; }
		/// <summary>
		/// String is the same type as string.
		/// </summary>
		public String EicId { get; set; }
		public UserMenuItemType UserMenuItemType { get; set; }
	}
}
