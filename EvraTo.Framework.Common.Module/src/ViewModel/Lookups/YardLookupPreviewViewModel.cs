/*
 * Supplies the result list of the full shipyard company lookup: each page is fetched from the
 * maintainer service using the current SearchText, CountryId, IsFullTextSearch and company type
 * filter. The owning YardLookupViewModel sets these properties and then calls Refresh, so a load
 * uses whatever filters were last copied in. A change of selected item is passed on through the
 * OnSelectedItemChange callback. Type filters are held as string keys produced by
 * EnumsHelper.GetKeyValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class YardLookupPreviewViewModel : BaseScrollCollection<ShipyardCompanyDetailResponseViewModel>
    {
        /// <summary>
        /// Public delegate field rather than an event; YardLookupViewModel adds its handler with +=
        /// and removes it before cleanup, and Cleanup here sets it to null.
        /// </summary>
        public Action OnSelectedItemChange;

        #region Fields
        private string _searchText;
        private bool _isFullTextSearch;
        /// <summary>
        /// Keys from the constructor's type list; the field is readonly, so Cleanup can only empty
        /// it.
        /// </summary>
        private readonly List<string> _searchCompanyTypes;
        private List<string> _excludeCompanyTypes;
        /// <summary>
        /// When set, this single type replaces the key list in searches.
        /// </summary>
        private CompanyTypeEnum? _selectedCompanyType;
        private string _countryId;
        #endregion

        #region Properties
        public string SearchText
        {
            get
            {
                return _searchText;
            }
            set
            {
                _searchText = value;
            }
        }

        public bool IsFullTextSearch
        {
            get { return _isFullTextSearch; }
            set
            {
                _isFullTextSearch = value;
            }
        }

        public List<string> ExcludeCompanyTypes
        {
            get
            {
                return _excludeCompanyTypes;
            }
            private set
            {
                _excludeCompanyTypes = value;
            }
        }

        public CompanyTypeEnum? SelectedCompanyType
        {
            get
            {
                return _selectedCompanyType;
            }
            set
            {
                _selectedCompanyType = value;
            }
        }

        public string CountryId
        {
            get
            {
                return _countryId;
            }
            set
            {
                _countryId = value;
            }
        }
        #endregion

        #region Constructors
        public YardLookupPreviewViewModel(string searchText, List<CompanyTypeEnum> listOfCompanies, CompanyTypeEnum? companyType)
            : base(false)
        {
            SearchText = searchText;

            // The key list is always created, so it is empty rather than null when no types are
            // passed.
            _searchCompanyTypes = new List<string>();
            if (listOfCompanies != null)
            {
                _searchCompanyTypes.AddRange(listOfCompanies.Select(x => EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(x)));
            }
            SelectedCompanyType = companyType;

            // In the designer the list loads at once so sample rows show; at run time loading
            // waits for an explicit Refresh.
            if (IsInDesignMode)
            {
                Refresh();
            }
        }
        #endregion

        #region Public Methods
        #endregion

        #region Internal Methods
        #endregion

        #region Private Methods
        protected override async System.Threading.Tasks.Task<ScrollResult<List<ShipyardCompanyDetailResponseViewModel>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, System.Threading.CancellationToken cancellationToken)
        {
            // CompanyName is sent as an empty string rather than null when no text is set.
            var companySearchRequest = new ShipyardCompanyDetailRequest
            {
                CompanyName = !string.IsNullOrEmpty(SearchText) ? SearchText : ""
				, CountryId = CountryId
				, IsFullTextSearch = IsFullTextSearch
            };

            // SelectedCompanyType takes precedence: with ShipyardCompany selected and a list of
            // two types, only the ShipyardCompany key is sent; with no selection and an empty
            // list, CompanyTypeIds is not set.
            if (SelectedCompanyType.HasValue)
            {
                companySearchRequest.CompanyTypeIds = new List<string>() { EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(SelectedCompanyType.Value) };
            }
            else if (_searchCompanyTypes != null && _searchCompanyTypes.Any())
            {
                companySearchRequest.CompanyTypeIds = _searchCompanyTypes;
            }

            PagedResponse<List<ShipyardCompanyDetailResponse>> data = await VMService.DataService.MaintainerService.GetShipyardCompanies(companySearchRequest, cancellationToken);
            // A null Result yields the empty scroll result.
            if (data.Result != null)
            {
                // Each response is wrapped in a ShipyardCompanyDetailResponseViewModel that shares
                // this list's NavigationContext.
                var vms = data.Result.Select(x => new ShipyardCompanyDetailResponseViewModel(x, NavigationContext)).ToList();
                return new ScrollResult<List<ShipyardCompanyDetailResponseViewModel>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }
            return ScrollResult<List<ShipyardCompanyDetailResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Forwards the base selection-change hook to whoever set OnSelectedItemChange; nothing
        /// happens when it is null.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange();
            }
        }
        #endregion

        #region Async Methods
        #endregion

        #region Delegates
        #endregion

        #region Lend
        #endregion

        #region ICleanable Members
        public override void Cleanup()
        {
            // Empties the keys, drops the callback and resets the type filter before the base
            // cleanup.
            if (_searchCompanyTypes != null)
            {
                _searchCompanyTypes.Clear();
            }
            OnSelectedItemChange = null;
            SelectedCompanyType = null;
            base.Cleanup();
        }
        #endregion
    }
}
