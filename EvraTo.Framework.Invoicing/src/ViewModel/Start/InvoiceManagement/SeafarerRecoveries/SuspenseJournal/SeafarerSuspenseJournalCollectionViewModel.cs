/*
 * Loads seafarer recovery suspense journal rows one page at a time for a scrolling grid. Each page
 * request is paired with the current search filter in Request, sent to the finance API, and each
 * returned row is wrapped in a SuspenseJournalResponseViewModel. The owning view sets Request
 * before calling Refresh, and GetItems reads the private field when it runs. A busy indicator
 * covers the call, and a cancelled call ends in an empty result.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase.Invoicing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Model;
#endregion
namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.SeafarerRecoveries.SuspenseJournal
{
    public class SeafarerSuspenseJournalCollectionViewModel : BaseScrollCollection<SuspenseJournalResponseViewModel>
    {
        #region Constructor

        public SeafarerSuspenseJournalCollectionViewModel(INavigationContext context)
                 : base(context, false)
        {
            Request = new SuspenseJournalRequest();
        }
        #endregion

        #region Properties  
        private SuspenseJournalRequest _request;
        public SuspenseJournalRequest Request
        {
            get { return _request; }
            set { Set(() => Request, ref _request, value); }
        }
        #endregion
        #region Methods  
        protected override async Task<ScrollResult<List<SuspenseJournalResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<SuspenseJournalResponse>> data = null;
            // The page size is overwritten to 500 whatever the caller supplied, so every fetch
            // asks for up to 500 rows.
            request.PageSize = 500;
            SeafarerSuspenseJournalPagedSearchRequest SearchRequest = new SeafarerSuspenseJournalPagedSearchRequest()
            {
                PagedRequest = request,
                SearchRequest = _request
            };
            AddIsBusy();
            // If the call is cancelled, data stays null and the method falls through to the empty
            // result below.
            try
            {
                data = await VMService.DataService.SSFinanceAPI.GetSeafarerRecoverySuspenseJournals(SearchRequest, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // A null response, a null Result or a page with zero rows all give EmptyResult.
            if (data != null && data.Result != null && data.Result.Any())
            {
                var items = data.Result.Select(x => new SuspenseJournalResponseViewModel(x, NavigationContext)).ToList();
                // Paging totals and the page number come from the server response, not from the
                // outgoing request.
                return new ScrollResult<List<SuspenseJournalResponseViewModel>>(items, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }

            return ScrollResult<List<SuspenseJournalResponseViewModel>>.EmptyResult();
        }
        #endregion  

        #region Cleanup
        public override void Cleanup()
        {
            // Drops the search filter before base cleanup so this view model no longer holds it.
            if (_request != null)
            {
                _request = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
