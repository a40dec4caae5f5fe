/*
 * Pages through component search results for an order. Each page request is paired with the
 * current search criteria and sent to the purchasing data service, and each returned component is
 * wrapped as a row view model for the scrolling base collection. Nothing is fetched until
 * SearchCompomponent is set, so callers set the criteria first and then trigger a load. Selection
 * changes go out through the OnSelectionChanged callback, which the owner assigns and Cleanup
 * releases.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class ComponentSearchScrollCollectionViewModel : BaseScrollCollection<ComponentSearchResponseViewModel>
    {
        #region Fields
        /// <summary>
        /// Criteria sent with every page request; while it is null, GetItems returns an empty page
        /// without calling the service.
        /// </summary>
        private ComponentSearchRequest _searchCompomponent;
        #endregion

        #region Properties
        public ComponentSearchRequest SearchCompomponent
        {
            get
            {
                return _searchCompomponent;
            }
            set
            {
                Set(() => SearchCompomponent, ref _searchCompomponent, value);
            }
        }
        /// <summary>
        /// Callback raised from OnSelectedItemChanged; it is a public field, so it holds one
        /// handler that the owner replaces rather than adds to.
        /// </summary>
        public Action OnSelectionChanged;
        #endregion

        #region Constructor
        public ComponentSearchScrollCollectionViewModel(INavigationContext context) : base(context, false)
        {

        }

        /// <summary>
        /// Parameterless constructor for designer use; outside design mode it leaves the collection
        /// empty.
        /// </summary>
        public ComponentSearchScrollCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            if (IsInDesignMode)
            {
                AutoPage = true;
                Items.Add(new ComponentSearchResponseViewModel(new ComponentSearchResponse
                {
                    ComponentId = "APHO00002955",
                    ComponentName = "Main Generator",
                    ComponentClassCode = "ABS",
                    ComponentPosition = "pst1",
                    MakerName = "B P MARINE LTD",
                    InventoryPlateSheetNumber = "HG98679879",
                    SerialNo = "CompSerNo",
                    SystemAreaId = "PAX005",
                    Model = "XL",
                    IsCritical = true,
                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));
            }
        }
        #endregion

        #region Override Methods

        /// <summary>
        /// Called by the base collection for each page. A cancelled request is swallowed and leaves
        /// result null, so cancellation, a null response and a null Result all end in the same
        /// empty page.
        /// </summary>
        protected override async Task<ScrollResult<List<ComponentSearchResponseViewModel>>> GetItems(
            PagedRequest request, CancellationToken token)
        {
            if (SearchCompomponent != null)
            {
                PagedResponse<List<ComponentSearchResponse>> result = null;
                try
                {
                    // Combines the paging values and the search criteria into the single request
                    // object the service takes.
                    var corePagedrequest = new CorePagedRequest<ComponentSearchRequest>(request, SearchCompomponent);
                    result = await VMService.DataService.PurchasingDataserviceAPI.GetComponentsForOrder(corePagedrequest, token);
                }
                catch (OperationCanceledException)
                {

                }

                if (result != null && result.Result != null)
                {
                    var data = result.Result.Select(x => new ComponentSearchResponseViewModel(x, NavigationContext)).ToList();
                    // Page count, totals, page size and page number come straight from the service
                    // response, not from the number of rows built here.
                    return new ScrollResult<List<ComponentSearchResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
                }
            }

            return ScrollResult<List<ComponentSearchResponseViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            if (OnSelectionChanged != null)
            {
                OnSelectionChanged();
            }
        }

        /// <summary>
        /// Drops the callback and the criteria before the base cleanup, so a later GetItems call on
        /// this instance returns an empty page.
        /// </summary>
        public override void Cleanup()
        {
            if (OnSelectionChanged != null)
            {
                OnSelectionChanged = null;
            }
            if (_searchCompomponent != null)
            {
                _searchCompomponent = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
