/*
 * A scrolling collection of catalogue item view models, filled from a paged purchasing service
 * call. SetRequestDetails must run before GetCatalogueItemsAsync, because the fetch writes the
 * company id into the request it creates. Selection changes are forwarded to an optional callback.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.EntityCatalogue;
    using EvraTo.Framework.Common.Module.Model;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Model.Common;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    public class EntCatalogueItemDetailsScrollCollectionViewModel : BaseScrollCollection<EntCatalogueItemDetailsViewModel>
    {
        public Action SelectedItemChanged;
        #region Private
        private string _coyId;
        private EntCatalogueItemRequest _catalogueRequest;
        private bool _isAdvancedFilterApplied;        
        #endregion

        #region Public      

        public bool IsAdvancedFilterApplied => _isAdvancedFilterApplied;

        #endregion

        /// <summary>
        /// Raises SelectedItemChanged only when a handler is attached.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged();
            }
        }

        #region Public Functions
        /// <summary>
        /// Results are appended with AddRange, so existing items are not cleared. On cancellation
        /// no items are added, but OnRefreshComplete still fires.
        /// </summary>
        public async Task GetCatalogueItemsAsync()
        {
            CancellationToken token = GetCurrentCancellationToken();
            List<EntCatalogueItemDetails> items = new List<EntCatalogueItemDetails>();
            _catalogueRequest.CoyId = _coyId;
            AddIsBusy();

            try
            {
                // Page size is 500; each page call wraps the shared _catalogueRequest, so every
                // page uses the same filters.
                items = await SharedFunctions.GetTotalItemsByPagedServiceAsync(500, pageRequest => VMService.DataService.PurchasingDataserviceAPI.GetEntCatalogueDetailsPaged(new CorePagedRequest<EntCatalogueItemRequest>(pageRequest, _catalogueRequest), token));
            }
            catch (OperationCanceledException)
            {
                //Do Nothing
            }
            finally
            {
                RemoveIsBusy();
            }

            if (items != null && items.Any())
            {
                AddRange(items.Select(x => new EntCatalogueItemDetailsViewModel(x, NavigationContext)));
            }

            if (OnRefreshComplete != null)
            {
                OnRefreshComplete();
            }
        }

        /// <summary>
        /// Creates the request on first use, then overwrites only SectionId and CatlogueId and
        /// keeps the other request fields.
        /// </summary>
        public void SetRequestDetails(string sectionId, string catalogueId)
        {
            if (_catalogueRequest == null)
            {
                _catalogueRequest = new EntCatalogueItemRequest();
            }

            _catalogueRequest.SectionId = sectionId;
            _catalogueRequest.CatlogueId = catalogueId;
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// The request is nulled, so SetRequestDetails must be called again before another fetch.
        /// </summary>
        public override void Cleanup()
        {
            SelectedItemChanged = null;
            _catalogueRequest = null;
            base.Cleanup();
        }

        #endregion
    }
}
