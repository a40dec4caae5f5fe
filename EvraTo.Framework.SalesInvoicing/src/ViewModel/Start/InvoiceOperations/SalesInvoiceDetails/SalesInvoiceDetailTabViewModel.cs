/*
 * Runs the details tab of a sales invoice view. Refresh first loads the invoice header through a
 * vessel or a standard endpoint. It then uses the customer and client company ids from that header
 * to fetch both entities, each only when its id is not blank. All three results are exposed as
 * notifying properties for binding, and Cleanup resets them to null.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SalesInvoiceDetails
{
    public class SalesInvoiceDetailTabViewModel : TabItemViewModel<SalesInvoiceSearchDetailViewModel>
    {
        private InvoiceTemporaryHeader _invoiceSummary;
        private EvraTo.Framework.Common.Model.Accounts.CompanyEntityDetails _customerDetail;
        private EvraTo.Framework.Common.Model.Accounts.CompanyEntityDetails _clientCompany;
        #region Properties
        public InvoiceTemporaryHeader InvoiceSummary
        {
            get { return _invoiceSummary; }
            set { Set(() => InvoiceSummary, ref _invoiceSummary, value); }
        }
        public EvraTo.Framework.Common.Model.Accounts.CompanyEntityDetails CustomerDetail
        {
            get { return _customerDetail; }
            set { Set(() => CustomerDetail, ref _customerDetail, value); }
        }
        public EvraTo.Framework.Common.Model.Accounts.CompanyEntityDetails ClientCompany
        {
            get { return _clientCompany; }
            set { Set(() => ClientCompany, ref _clientCompany, value); }
        }
        #endregion Properties

        public SalesInvoiceDetailTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "DETAILS", false)
        {
        }

        public SalesInvoiceDetailTabViewModel(INavigationContext context) : base(context, "DETAILS", false)
        {
        }

        /// <summary>
        /// Does nothing, not even a busy state, when the parameter is null. The calls are
        /// sequential because both entity lookups need ids from the header.
        /// </summary>
        public override async void Refresh(SalesInvoiceSearchDetailViewModel parameter)
        {
            if (parameter != null)
            {
                try
                {
                    AddIsBusy();

                    var token = CreateCurrentCancelationToken();

                    if (parameter.IsVessel)
                    {
                        InvoiceSummary = await VMService.DataService.AccountsServiceCoreAPI.GetVesselSalesInvoiceDetailByInvId(parameter.InvoiceId, token);
                    }
                    else
                    {
                        InvoiceSummary = await VMService.DataService.AccountsServiceCoreAPI.GetSalesInvoiceDetailByInvId(parameter.InvoiceId, token);
                    }

                    // A null header skips both lookups, so CustomerDetail and ClientCompany keep
                    // whatever an earlier refresh set.
                    if (InvoiceSummary != null)
                    {
                        // A blank id skips the lookup and leaves the previous value in place.
                        if (!string.IsNullOrWhiteSpace(InvoiceSummary.CustomerId))
                        {
                            CustomerDetail = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(InvoiceSummary.CustomerId, token);
                        }

                        if (!string.IsNullOrWhiteSpace(InvoiceSummary.ClientCompanyId))
                        {
                            ClientCompany = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(InvoiceSummary.ClientCompanyId, token);
                        }
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Resets through the property setters, so bound views are notified before the base cleanup
        /// runs.
        /// </summary>
        public override void Cleanup()
        {
            InvoiceSummary = null;
            CustomerDetail = null;
            ClientCompany = null;

            base.Cleanup();
        }
    }
}
