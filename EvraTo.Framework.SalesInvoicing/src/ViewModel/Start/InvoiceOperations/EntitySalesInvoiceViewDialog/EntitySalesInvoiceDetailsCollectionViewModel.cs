/*
 * Gives each line of an entity sales invoice a view model and loads those lines page by page for
 * one company and invoice. Each line wrapper formats its tax code and amount for display, builds a
 * customer callout that fetches company details through the maintainer service, and loads
 * auxiliary lookups for a line on request. The collection holds the company and invoice ids fixed
 * at construction and turns each paged service response into wrapped lines with its paging
 * figures. A blank id, a null response or a cancellation yields an empty page.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using Telerik.Windows.Controls;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Finance;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.EntitySalesInvoiceViewDialog
{
    public partial class EntitySalesInvoiceDetailLinesWrapperViewModel : EntitySalesInvoiceDetailViewModel
    {
        public CalloutViewModel<string, CompanyEntityDetails> CustomerDetail { get; private set; }

        /// <summary>
        /// Filled by ShowAuxDetails for the line whose row guid the command received; null until
        /// then.
        /// </summary>
        private List<Lookup> _auxiliaryList;
        public List<Lookup> AuxiliaryList
        {
            get { return _auxiliaryList; }
            set
            {
                Set(() => AuxiliaryList, ref _auxiliaryList, value);
            }
        }

        public string TaxCodeAndDescription
        {
            get
            {
                // "VAT" with "Standard" gives "VAT - Standard"; with no short code the result is "
                // Standard", with a leading space.
                return string.Format("{0} {1}", !string.IsNullOrWhiteSpace(TaxShortCode) ? TaxShortCode + " -" : "", TaxDescription);
            }
        }

        public decimal? TaxAmountForLineHavingTaxDesc
        {
            get
            {
                // Null when both the tax short code and description are blank, so untaxed lines
                // show no amount.
                return (!string.IsNullOrWhiteSpace(TaxShortCode) || !string.IsNullOrWhiteSpace(TaxDescription)) ? TaxAmount : default(decimal?);
            }
        }

        private RelayCommand<Guid> _showAuxDetailCommand;
        public RelayCommand<Guid> ShowAuxDetailCommand
        {
            get
            {
                return _showAuxDetailCommand ?? (_showAuxDetailCommand = new RelayCommand<Guid>(ShowAuxDetails));
            }
        }

        public EntitySalesInvoiceDetailLinesWrapperViewModel() { }

        /// <summary>
        /// Wraps a line of the invoice; the customer callout loads the customer's company details
        /// on demand.
        /// </summary>
        public EntitySalesInvoiceDetailLinesWrapperViewModel(EvraTo.Contracts.Custom.Accounts.EntitySalesInvoiceDetail entity, INavigationContext context)
            : base(entity, context)
        {
            CustomerDetail = new CalloutViewModel<string, CompanyEntityDetails>(NavigationContext, (companyId, token) => VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(companyId, token));
        }

        /// <summary>
        /// Cancellation is swallowed; the busy state is removed after the try block once the
        /// request ends.
        /// </summary>
        private async void ShowAuxDetails(Guid invDetRowGuid)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                AuxiliaryList = await VMService.DataService.AccountsServiceCoreAPI.GetEntitySalesAuxDetailByInvRowguid(invDetRowGuid, token);
            }
            catch (OperationCanceledException) { }

            RemoveIsBusy();
        }

        /// <summary>
        /// Cleans up and drops the callout, then the command and auxiliary list, before the base
        /// cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (this.CustomerDetail != null)
            {
                CustomerDetail.Cleanup();
                this.CustomerDetail = null;
            }

            this._showAuxDetailCommand = null;

            if (this._auxiliaryList != null)
            {
                this._auxiliaryList.Clear();
                this._auxiliaryList = null;
            }

            base.Cleanup();
        }
    }

    /// <summary>
    /// AutoPage is turned on in the constructor; each page is fetched by GetItems with the company
    /// and invoice ids passed in there.
    /// </summary>
    public class EntitySalesInvoiceDetailsLinesCollectionViewModel : BaseScrollCollection<EntitySalesInvoiceDetailLinesWrapperViewModel>
    {
        
        private string _coyId;
        private string _invoiceId;

        public EntitySalesInvoiceDetailsLinesCollectionViewModel(INavigationContext context, string coyId, string invoiceId) : base(context, false)
        {
            _coyId = coyId;
            _invoiceId = invoiceId;
            this.AutoPage = true;
        }

        protected override async Task<ScrollResult<List<EntitySalesInvoiceDetailLinesWrapperViewModel>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, CancellationToken token)
        {
            try
            {
                // Both ids are required; if either is blank, no request is sent and an empty
                // result is returned.
                if (!string.IsNullOrWhiteSpace(_coyId) && !string.IsNullOrWhiteSpace(_invoiceId))
                {
                    // The incoming paged request is wrapped with the invoice and company filter,
                    // so paging values pass straight through to the service.
                    var accounts = await VMService.DataService.AccountsServiceCoreAPI.GetEntitySalesInvoiceDetailsByInvIdAndCoyIdPaged(new CorePagedRequest<GetEntitySalesInvDetByInvIdAndCoyIdRequest>(request,
                        new GetEntitySalesInvDetByInvIdAndCoyIdRequest { InvoiceId = _invoiceId, CoyId = _coyId }), token);
                    if (accounts != null && accounts.Result != null)
                    {
                        var items = (from x in accounts.Result
                                     select new EntitySalesInvoiceDetailLinesWrapperViewModel(x, NavigationContext)).ToList();
                        // Total pages, total records, page size and page number come from the
                        // response, so the scroll state follows the server's figures.
                        return new ScrollResult<List<EntitySalesInvoiceDetailLinesWrapperViewModel>>(items, accounts.TotalPages, accounts.TotalRecords, accounts.PageSize, accounts.PageNumber);
                    }
                }
            }
            catch (OperationCanceledException) { }

            // Reached on missing ids, a null response or result, or cancellation; each gives the
            // same empty result.
            return ScrollResult<List<EntitySalesInvoiceDetailLinesWrapperViewModel>>.EmptyResult();
        }

    }
}
