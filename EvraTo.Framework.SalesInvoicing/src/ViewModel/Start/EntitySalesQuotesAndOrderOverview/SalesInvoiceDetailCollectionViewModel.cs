/*
 * Pages through invoice detail rows for whichever status is set in SearchRequest, wraps each row
 * for display, and offers a command that opens an invoice details dialog. GetItems returns an
 * empty page until both the paging request and SearchRequest are set. Each fetch also recomputes
 * IsIssuedStatusSelected from the request's status, so bindings can tell when the issued status is
 * shown. Cleanup resets the search, the flag and the cached command.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesQuotesAndOrderOverview
{
    public class SalesInvoiceDetailCollectionViewModel: BaseScrollCollection<SalesOrderInvDashboardDetByStatusResponseViewModel>
    {
        private bool _isIssuedStatusSelected;
        private DashboardSalesQuoteInvDetRequest _searchRequest;
        private RelayCommand<SalesOrderInvDashboardDetByStatusResponseViewModel> _navigateInvoiceCommand;

        public bool IsIssuedStatusSelected
        {
            get
            {
                return _isIssuedStatusSelected;
            }

            set
            {
                // Set updates the field and raises a property-changed notification when the value
                // differs.
                Set(() => this.IsIssuedStatusSelected, ref _isIssuedStatusSelected, value);
            }
        }

        public DashboardSalesQuoteInvDetRequest SearchRequest
        {
            get
            {
                return _searchRequest;
            }

            set
            {
                Set(() => this.SearchRequest, ref _searchRequest, value);
            }
        }

        public RelayCommand<SalesOrderInvDashboardDetByStatusResponseViewModel> NavigateInvoiceCommand
        {
            get
            {
                // Created on first access and cached; after Cleanup clears it, the next access
                // builds a new command.
                return _navigateInvoiceCommand ?? (_navigateInvoiceCommand = new RelayCommand<SalesOrderInvDashboardDetByStatusResponseViewModel>(ShowInvoiceSummary));
            }
        }

        public SalesInvoiceDetailCollectionViewModel(INavigationContext context)  : base(context, false)
        {
            AutoPage = true;
        }

        protected override async Task<ScrollResult<List<SalesOrderInvDashboardDetByStatusResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Without a paging request or a search request, no call is made and
            // IsIssuedStatusSelected keeps its previous value.
            if (request != null && SearchRequest != null)
            {
                PagedResponse<List<SalesOrderInvDashboardDetByStatusResponse>> data = null;

                // The flag is updated before the API call, so it matches the current search even
                // if the fetch is cancelled or returns nothing.
                if (SearchRequest.StatusId == SalesInvoiceStatus.ISSUED)
                {
                    IsIssuedStatusSelected = true;
                }
                else
                {
                    IsIssuedStatusSelected = false;
                }

                try
                {
                    // A new paged wrapper pairs the page request with SearchRequest; SearchRequest
                    // itself is not modified here.
                    data = await VMService.DataService.AccountsServiceCoreAPI.GetSalesOrderInvDashboardDetByStatus(new CorePagedRequest<DashboardSalesQuoteInvDetRequest>(request, SearchRequest), token);
                }
                catch (OperationCanceledException) { }
                // Cancellation leaves data null and ends in the empty result below; other
                // exceptions are not caught.
                if (data != null && data.Result != null)
                {
                    List<SalesOrderInvDashboardDetByStatusResponseViewModel> vms = data.Result
                                .Select(x => new SalesOrderInvDashboardDetByStatusResponseViewModel(x, NavigationContext))
                                .ToList();

                    return new ScrollResult<List<SalesOrderInvDashboardDetByStatusResponseViewModel>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }

                return ScrollResult<List<SalesOrderInvDashboardDetByStatusResponseViewModel>>.EmptyResult();
            }
            else
            {
                return ScrollResult<List<SalesOrderInvDashboardDetByStatusResponseViewModel>>.EmptyResult();
            }
        }

        private void ShowInvoiceSummary(SalesOrderInvDashboardDetByStatusResponseViewModel selectedInvoice)
        {
            // Does nothing for a null row or when no search request is set; otherwise the dialog
            // is opened from the row's InvId and CoyId.
            if (selectedInvoice != null && this._searchRequest != null)
            {
                this.VMService.ModuleNavigationService.SalesInvoicing.EntitySalesInvoiceDetailsDialog(this.NavigationContext, selectedInvoice.InvId, selectedInvoice.CoyId, false);
            }
        }

        public override void Cleanup()
        {
            // Backing fields are written directly, so no change notification is raised for
            // SearchRequest or IsIssuedStatusSelected during cleanup.
            _searchRequest = null;
            _isIssuedStatusSelected = false;
            _navigateInvoiceCommand = null;
            base.Cleanup();
        }
    }
}
