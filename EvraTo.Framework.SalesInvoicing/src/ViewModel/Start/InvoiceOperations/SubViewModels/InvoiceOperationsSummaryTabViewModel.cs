/*
 * Shows a summary of one sales invoice in a tab. Each Refresh with a selected search row loads
 * that invoice from the accounts service by InvoiceId. It then wraps the result in a new
 * InvoiceTemporaryHeaderViewModel exposed as SalesInvoiceSummary. A parameterless constructor
 * fills in sample data for the designer, and Cleanup releases the current summary through its own
 * Cleanup.
 */
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels
{
    class InvoiceOperationsSummaryTabViewModel : TabItemViewModel<SalesInvoiceSearchDetailViewModel>
    {
        private InvoiceTemporaryHeaderViewModel _salesInvoiceSummary;

        public InvoiceTemporaryHeaderViewModel SalesInvoiceSummary
        {
            get { return _salesInvoiceSummary; }
            set { Set(() => SalesInvoiceSummary, ref _salesInvoiceSummary, value); }
        }

        public InvoiceOperationsSummaryTabViewModel(INavigationContext context)
            : base(context,"Summary",true,true)
        {
        }

        public InvoiceOperationsSummaryTabViewModel()
            : base(NavigationContext.DesignContext(), "Summary", false)
        {
            // Sample data for the designer only; no service is called here.
            var amount = 123;
            SalesInvoiceSummary = new InvoiceTemporaryHeaderViewModel(base.NavigationContext) { InvoiceNumber = "STEC00153800", CustomerName = "Northwind Freight Co", Currency = "GBP", BankName = "Citibank", InvoiceTotal = 3524.23M, InvoiceDate = DateTime.Now.AddDays(-8).Date, PONumber = "28493", PaymentTerms = 30 };
            SalesInvoiceSummary.Entity.InvoiceDetails = new List<InvoiceTemporaryDetail>
            {
                new InvoiceTemporaryDetail
                {
                    AccountId = "748106", Amount = amount
                }
            };
        }
        
        public override async void Refresh(SalesInvoiceSearchDetailViewModel parameter)
        {
            // A null selection loads nothing and leaves the current summary in place, but
            // base.Refresh still runs.
            if (parameter != null)
            {
                InvoiceTemporaryHeader salesInvoice = new InvoiceTemporaryHeader();
                try
                {
                    // Cancellation is caught here so the rest of Refresh, including base.Refresh,
                    // still runs.
                    var token = CreateCurrentCancelationToken();
                    salesInvoice = await VMService.DataService.AccountsServiceCoreAPI.GetSalesInvoiceDetailByInvId(parameter.InvoiceId, token);
                }
                catch (OperationCanceledException) { }
                // A null result from the service keeps the previous summary rather than clearing
                // it.
                if (salesInvoice != null)
                {
                    SalesInvoiceSummary = new InvoiceTemporaryHeaderViewModel(salesInvoice,NavigationContext);
                }
            }
            base.Refresh(parameter);
        }

        public override void Cleanup()
        {
            // The null check and the reset below make a second Cleanup do nothing.
            if(_salesInvoiceSummary!=null)
            {
                _salesInvoiceSummary.Cleanup();
                _salesInvoiceSummary = null;
            }
            base.Cleanup();
        }
    }
}
