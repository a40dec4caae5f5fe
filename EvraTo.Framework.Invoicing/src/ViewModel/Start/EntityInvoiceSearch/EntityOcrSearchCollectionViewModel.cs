/*
 * Loads search results for received documents into a scrolling collection and can clear the column
 * filters on the grid that shows them. GetItems sends SearchRequest, together with the paging
 * request, to the document processing client, forcing the page size to 1000. It wraps each
 * response in a view model inside a scroll item and returns the items with the server's paging
 * metadata. Without a paging request or a SearchRequest it returns an empty result and makes no
 * call. AutoPage is switched on at construction and off in Cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase.Accounting;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceSearch
{
    public class EntityOcrSearchCollectionViewModel : BaseScrollCollection<BaseScrollItem<SearchReceivedDocumentsResponseViewModel>>
    {
        public SearchReceivedDocumentsRequest SearchRequest
        {
            get { return _searchRequest; }
            set { Set(() => SearchRequest, ref _searchRequest, value); }
        }

        private SearchReceivedDocumentsRequest _searchRequest;

        /// <summary>
        /// Passes maintainSelection false to the base collection and enables AutoPage.
        /// </summary>
        public EntityOcrSearchCollectionViewModel()
            : base(maintainSelection: false)
        {
            AutoPage = true;
        }

        #region RelayCommand

        public RelayCommand<VGridView> ClearFilterCommand
        {
            get
            {
                // Created lazily; CanClearFilters enables it only when a grid is passed as the
                // command parameter.
                return _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand<VGridView>(ClearFilters, CanClearFilters));
            }
        }

        private RelayCommand<VGridView> _clearFilterCommand;

        #endregion

        #region Retrieve Entities

        protected override async Task<ScrollResult<List<BaseScrollItem<SearchReceivedDocumentsResponseViewModel>>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Either value missing means no service call and an empty result.
            if (request != null && SearchRequest is not null)
            {
                PagedListDTO<SearchReceivedDocumentsResponse> data = null;

                // OCR Document always load max 1000 items (Temporary)
                request.PageSize = 1000;

                AddIsBusy();

                try
                {
                    // Cancellation is swallowed, leaving data null, which falls through to the
                    // empty result below.
                    data = await VMService.DataService.DocumentProcessingClient.SearchReceivedDocuments(SearchRequest, request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (data is not null && data.Items is not null)
                {
                    List<BaseScrollItem<SearchReceivedDocumentsResponseViewModel>> vms = data.Items.Select(x => new BaseScrollItem<SearchReceivedDocumentsResponseViewModel>(new SearchReceivedDocumentsResponseViewModel(x, NavigationContext))).ToList();
                    // Page count, total count, page size and page number come from the server
                    // response, not from the request that was sent.
                    return new ScrollResult<List<BaseScrollItem<SearchReceivedDocumentsResponseViewModel>>>(vms, data.PageCount, data.TotalItemCount, data.PageSize, data.PageNumber);
                }

                return ScrollResult<List<BaseScrollItem<SearchReceivedDocumentsResponseViewModel>>>.EmptyResult();
            }

            return ScrollResult<List<BaseScrollItem<SearchReceivedDocumentsResponseViewModel>>>.EmptyResult();
        }

        #endregion

        #region command helpers

        private bool CanClearFilters(VGridView arg)
        {
            return arg is not null;
        }

        private void ClearFilters(VGridView dataGrid)
        {
            // Filters are cleared only when the grid's FilterDescriptors is a
            // RadObservableCollection; any other collection type leaves the grid untouched.
            if (dataGrid is not null && dataGrid.FilterDescriptors is not null && dataGrid.FilterDescriptors is RadObservableCollection<IFilterDescriptor> filters)
            {
                // Notifications are suspended so that clearing each column's filters does not
                // raise a separate change per column; they resume after the loop.
                filters.SuspendNotifications();

                foreach (var column in dataGrid.Columns)
                {
                    column.ClearFilters();
                }

                filters.ResumeNotifications();
            }
        }

        #endregion

        #region cleanup

        public override void Cleanup()
        {
            // Paging is switched off and the request and command are dropped before the base
            // collection cleans up.
            AutoPage = false;

            if (_searchRequest is not null)
            {
                _searchRequest = null;
            }

            _clearFilterCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
