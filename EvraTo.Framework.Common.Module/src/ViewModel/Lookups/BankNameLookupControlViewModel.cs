/*
 * Supplies a paged, searchable list of banks for a lookup control. The base lookup class calls
 * GetItems with a page request, the typed text and a cancellation token. GetItems builds a bank
 * search from that text plus the country and IsFetchProvider values, asks the crewing data service
 * for one page, and wraps each returned lookup as a scroll item along with the service's paging
 * counts. Cleanup drops the delegate fields before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class BankNameLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<Lookup>>
    {
        /// <summary>
        /// The optional selection action is handed only to the base lookup class; this constructor
        /// does nothing else.
        /// </summary>
        public BankNameLookupControlViewModel(INavigationContext navigationContext, Action<BaseScrollItem<Lookup>> selectionAction = null)
            : base(navigationContext, selectionAction)
        {
        }

        #region  Field

        private Action<BaseScrollItem<Lookup>> _selectionAction;
        private string _searchText;
        private string _countryId;
        private bool _isFetchProvider;

        #endregion


        #region PROPERTIES

        /// <summary>
        /// These values are read-only here and are copied into every bank request.
        /// </summary>
        public string SearchText => this._searchText;
        public string CountryId => this._countryId;
        /// <summary>
        /// Unlike the other two values, this flag has a setter, so an owner can choose the
        /// IsFetchProvider value sent with later searches.
        /// </summary>
        public bool IsFetchProvider { get => this._isFetchProvider; set => this._isFetchProvider = value; }
        #endregion

        #region Public member functions

        public Action<string> SearchTextChanged;

        #endregion

        protected override async Task<ScrollResult<List<BaseScrollItem<Lookup>>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            var bankSearchRequest = new BankSearchRequest();
            // The text comes from the searchText argument, not from the SearchText property.
            bankSearchRequest.BankSearchText = searchText;
            bankSearchRequest.CountryId = CountryId;
            bankSearchRequest.IsFetchProvider = IsFetchProvider;

            PagedResponse<List<Lookup>> response = null;
            try
            {
                // A cancelled call leaves response null, which falls through to an empty result.
                response = await VMService.DataService.CrewingDataserviceAPI.GetCrewAllotmentBanksPaged(new CorePagedRequest<BankSearchRequest>(request, bankSearchRequest),  token);
            }
            catch (OperationCanceledException ex)
            {
                
            }

            // A response with a null Result is treated like no response, so the caller gets an
            // empty page instead of a null list.
            if (response != null && response.Result != null)
            {
                var bankData = response.Result.Select(x => new BaseScrollItem<Lookup>(x)).ToList();
                // Total pages, total records, page size and page number are passed through from
                // the service response unchanged.
                return new ScrollResult<List<BaseScrollItem<Lookup>>>(bankData, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
            }
            return ScrollResult<List<BaseScrollItem<Lookup>>>.EmptyResult();
        }

        #region Methods

        /// <summary>
        /// OnSelectedItemChanged
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if (_selectionAction != null)
            {
                _selectionAction(this.SelectedItem);
            }

            // The selection callback runs before the base handling.
            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Dropping the delegates releases references to the owners that subscribed.
            this._selectionAction = null;
            // Assigning null to the public delegate also drops every handler an owner attached to
            // it.
            SearchTextChanged = null;
            base.Cleanup();
        }

        

        #endregion
    }
}
