/*
 * Supplies pages of received-document search results to a scrolling collection. GetItems sends the
 * current SearchRequest and the paging request to the document processing client, and wraps each
 * returned response in a SearchReceivedDocumentsResponseViewModel inside a scroll item. If either
 * request is missing, the call is cancelled, or no items come back, it returns an empty result. A
 * grid command clears every column filter, and Cleanup turns automatic paging off and drops the
 * request and command before base cleanup.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase.Accounting;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Resource.Controls;
using Telerik.Windows.Controls.GridView;
using GalaSoft.MvvmLight.Messaging;
using System.Threading;
using System.Threading.Tasks;
using System.Dynamic;
using System.Windows;
using EvraTo.Framework.Common.Model.Finance;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceSearch
{
    public class OcrSearchCollectionViewModel : BaseScrollCollection<BaseScrollItem<SearchReceivedDocumentsResponseViewModel>>
    {
        private SearchReceivedDocumentsRequest _searchRequest;
        public SearchReceivedDocumentsRequest SearchRequest
        {
            get => _searchRequest;
            set => Set(() => SearchRequest, ref _searchRequest, value);
        }

        private RelayCommand<VGridView> _clearFilterCommand;
        public RelayCommand<VGridView> ClearFilterCommand =>
                _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand<VGridView>(ClearFilters, CanClearFilters));
       
        public OcrSearchCollectionViewModel() : base(false)
        {
            // Paging is switched on here and switched off again in Cleanup before the base class
            // cleans up.
            AutoPage = true;
        }

        protected override async Task<ScrollResult<List<BaseScrollItem<SearchReceivedDocumentsResponseViewModel>>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, CancellationToken token)
        {
            // With no search request set, nothing is sent to the service and the collection just
            // receives an empty result.
            if (request != null && SearchRequest != null)
            {
                PagedListDTO<SearchReceivedDocumentsResponse> data = null;
                // This overwrites the caller's page size, so every fetch asks for up to 1000 rows
                // whatever the scroll collection requested.
                request.PageSize = 1000;

                // The busy count raised here is always lowered in the finally block, even on
                // cancellation. Any exception other than cancellation still propagates after that.
                AddIsBusy();
                try
                {
                    // A cancelled call leaves data null, so it falls through to the empty result
                    // below rather than throwing.
                    data = await VMService.DataService.DocumentProcessingClient.SearchReceivedDocuments(SearchRequest, request, token);
                }
                catch (OperationCanceledException)
                {
                    //If cancellation is requested
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (data != null && data.Items != null)
                {
                    var vms = data.Items.Select(x => new BaseScrollItem<SearchReceivedDocumentsResponseViewModel>(new SearchReceivedDocumentsResponseViewModel(x, NavigationContext))).ToList();
                    // Paging figures come from the service response, not the request. For example,
                    // a response reporting page 2 of 5 with 4200 items is passed on as is.
                    return new ScrollResult<List<BaseScrollItem<SearchReceivedDocumentsResponseViewModel>>>(vms, data.PageCount, data.TotalItemCount, data.PageSize, data.PageNumber);
                }
                return ScrollResult<List<BaseScrollItem<SearchReceivedDocumentsResponseViewModel>>>.EmptyResult();
            }

            return ScrollResult<List<BaseScrollItem<SearchReceivedDocumentsResponseViewModel>>>.EmptyResult();
        }


        #region Filtering

        /// <summary>
        /// The command is enabled only when a grid is passed as its parameter.
        /// </summary>
        private bool CanClearFilters(VGridView arg)
        {
            return arg != null;
        }

        private void ClearFilters(VGridView dataGrid)
        {
            if (dataGrid != null && dataGrid.FilterDescriptors != null)
            {
                // Notifications are suspended while each column clears its own filters and resumed
                // once all columns are done.
                dataGrid.FilterDescriptors.SuspendNotifications();

                foreach (var column in dataGrid.Columns)
                {
                    column.ClearFilters();
                }

                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }


        #endregion Filtering

        public override void Cleanup()
        {
            AutoPage = false;

            if (_searchRequest != null)
            { 
                _searchRequest = null; 
            }
            _clearFilterCommand = null;
            base.Cleanup();
        }
    }
}
