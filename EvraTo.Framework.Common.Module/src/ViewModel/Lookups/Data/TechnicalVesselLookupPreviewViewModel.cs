/*
 * Lists technical vessels for a vessel-name search within an accounting company, one page at a
 * time. The search text and company id come from the constructor or from SetParameters. GetItems
 * passes them with the page request to the maintainer service and wraps each
 * TechnicalVesselListDetail in a TechnicalVesselListDetailViewModel row. A parameterless
 * constructor fills one sample row for the designer. Selection changes go to OnSelectedItemChange,
 * which Cleanup clears.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.Marine.PrimaryCharterDetail;
    using EvraTo.DataServices.Shared;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseScrollCollection{EvraTo.Framework.Common.ViewModel.BaseScrollItem{EvraTo.Framework.Common.Module.ViewModelBase.TechnicalVesselListDetailViewModel}}" />
    public class TechnicalVesselLookupPreviewViewModel : BaseScrollCollection<BaseScrollItem<TechnicalVesselListDetailViewModel>>
    {
        #region Private members

        private string _searchText;
        private string _accountingCompanyId;

        #endregion

        #region Public Properties

        public string SearchText { get => _searchText; private set => _searchText = value; }
        /// <summary>
        /// Both setters are private, so outside code changes the criteria only through
        /// SetParameters.
        /// </summary>
        public string AccountingCompanyId { get => _accountingCompanyId; private set => _accountingCompanyId = value; }

        #endregion

        /// <summary>
        /// Sets the vessel name and accounting company the next refresh searches with.
        /// </summary>
        public void SetParameters(string searchText, string coyId)
        {
            SearchText = searchText;
            AccountingCompanyId = coyId;
        }

        #region Actions

        public Action OnSelectedItemChange;

        #endregion

        #region Constructor
        public TechnicalVesselLookupPreviewViewModel(INavigationContext context, string searchText, string coyId) : base(context, false)
        {
            SearchText = searchText;
            AccountingCompanyId = coyId;
            // AutoPage is set only in this constructor, not in the design-time one.
            AutoPage = true;
        }


        /// <summary>
        /// Uses a design navigation context; outside design mode the collection starts empty and
        /// both criteria stay null.
        /// </summary>
        public TechnicalVesselLookupPreviewViewModel() : base(Services.Default.NavigationContext.DesignContext(), false)
        {
            if (IsInDesignMode)
            {
                SearchText = "Northern Star";
                AccountingCompanyId = "2055";

                // The sample row reads the backing fields just set through the properties, so it
                // shows the same company and name.
                Add(new BaseScrollItem<TechnicalVesselListDetailViewModel>(new TechnicalVesselListDetailViewModel(new TechnicalVesselListDetail()
                {
                    CoyId = _accountingCompanyId,
                    Type = "Cruiser",
                    VesselName = _searchText
                }
                , NavigationContext)));
            }
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// No criteria are checked: the service is called even with null search text or a null
        /// company id.
        /// </summary>
        protected override async Task<ScrollResult<List<BaseScrollItem<TechnicalVesselListDetailViewModel>>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<TechnicalVesselListDetail>> response = null;
            AddIsBusy();
            try
            {
                response = await
                 VMService.DataService.MaintainerService.GetTechnicalVesselListPaged(SearchText, _accountingCompanyId, false, request, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // A response with an empty but non-null Result still produces a ScrollResult, with
            // zero rows and the server's paging. Only a null response, as after cancellation, or a
            // null Result gives the empty result.
            if (response != null && response.Result != null)
            {

                var baseScrollItemList = response.Result.Select(x => new BaseScrollItem<TechnicalVesselListDetailViewModel>(new TechnicalVesselListDetailViewModel(x, NavigationContext, false))).ToList();

                return new ScrollResult<List<BaseScrollItem<TechnicalVesselListDetailViewModel>>>(baseScrollItemList,
                    response.TotalPages,
                    response.TotalRecords,
                    response.PageSize,
                    response.PageNumber);
            }
            return ScrollResult<List<BaseScrollItem<TechnicalVesselListDetailViewModel>>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange();
            }
        }
        #endregion
        #region Public Method

        public override void Cleanup()
        {
            // Only the callback is released; the search criteria are kept.
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange = null;
            }
            base.Cleanup();
        }

        #endregion

    }
}
