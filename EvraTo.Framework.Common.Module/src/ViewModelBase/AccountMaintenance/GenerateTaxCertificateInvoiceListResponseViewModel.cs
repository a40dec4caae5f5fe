/*
 * Wraps a GTCInvListResponse for binding in a list. It adds a selection callback that consumers
 * attach, and a header string that joins a fixed label with the entity's SelectedForPaymentDate,
 * formatted with the accounts-receivable application date format.
 */
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations.Common;
using System.Windows;
using System.Security.Claims;
using EvraTo.DataServices.Shared.Contracts.Common;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    public partial class GenerateTaxCertificateInvoiceListResponseViewModel : BaseEntityWrapper<GTCInvListResponse>
    {
		/// <summary>
		/// This is a public delegate field, not an event, so it stays null until assigned and any
		/// holder can replace it with one assignment.
		/// </summary>
		public Action SelectionChanged;
		
        decimal _currentPayRunInvTotal;

        /// <summary>
        /// Reads Entity without a null check, so this header throws when no entity is wrapped.
        /// </summary>
        public string PayDateAgregateHeader => " Payment Date " + Entity.SelectedForPaymentDate.ToString(Framework.Common.ModuleNavigation.AccountsReceivable.Constants.ApplicationDateFormat);
        
    }
}
