/*
 * Backs an inline shipyard company lookup: typing fetches pages of companies from the maintainer
 * service, filtered by country, full-text flag and company type keys taken from the
 * ShipyardLookupParameters given at construction. Lookup hands the same parameters object to the
 * full lookup screen and subscribes SelectedItemChanged, so a company chosen there becomes this
 * control's selection. A separate command loads purchasing detail for one company into
 * CompanyDetail for a callout. Cleanup releases the detail, the command and the parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class YardLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<ShipyardCompanyDetailResponse>>
    {
        #region Fields
        /// <summary>
        /// Company type keys sent with every search; filled once in the constructor and left null
        /// when no parameters are given.
        /// </summary>
        private readonly List<string> _searchCompanyTypes;
        #endregion

        #region Properties
        /// <summary>
        /// Holds the last detail loaded by GetAsyncCompanyDetail; it is cleared before each new
        /// load and on Cleanup.
        /// </summary>
        private EvraTo.Framework.Common.Model.Purchasing.CompanyInfoDetail _companyDetail;
        public EvraTo.Framework.Common.Model.Purchasing.CompanyInfoDetail CompanyDetail
        {
            get
            {
                return _companyDetail;
            }
            private set
            {
                _companyDetail = value;
            }
        }

        /// <summary>
        /// Caller-supplied filters shared with the full lookup screen; Lookup writes SearchText
        /// into this same object before navigating.
        /// </summary>
        private ViewModel.Lookups.Data.ShipyardLookupParameters _companySearchParameters;
        public ViewModel.Lookups.Data.ShipyardLookupParameters CompanySearchParameters
        {
            get
            {
                return _companySearchParameters;
            }
        }

        private RelayCommand<ShipyardCompanyDetailResponse> _companyDetailCommand;
        public RelayCommand<ShipyardCompanyDetailResponse> CompanyDetailCommand
        {
            get
            {
                // Created on first read; Cleanup nulls the field, so a later read builds a fresh
                // command.
                return _companyDetailCommand ?? (_companyDetailCommand = new RelayCommand<ShipyardCompanyDetailResponse>(GetCompanyDetail));
            }
        }
        #endregion

        #region Constructors
        public YardLookupControlViewModel(INavigationContext context,
            ViewModel.Lookups.Data.ShipyardLookupParameters parameters, Action<BaseScrollItem<ShipyardCompanyDetailResponse>> selectionAction)
            : base(context, selectionAction, false)
        {
            // AllowLookup is set whether or not parameters are supplied.
            AllowLookup = true;

            if (parameters != null)
            {
                _companySearchParameters = parameters;
                if (parameters.SelectedItem != null)
                {
                    // Wraps the preselected company and writes the base field directly, not
                    // through the SelectedItem property that SelectedItemChanged uses.
                    _selectedItem = new BaseScrollItem<ShipyardCompanyDetailResponse>(parameters.SelectedItem);
                }
                // A single CompanyType wins over the CompanyTypes list: with CompanyType set and a
                // list of three types, only the one key is searched.
                if (parameters.CompanyType.HasValue)
                {
                    _searchCompanyTypes = new List<string>() { EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(parameters.CompanyType.Value) };
                }
                else
                {
                    _searchCompanyTypes = new List<string>();
                    // A null or empty list leaves the key list empty, so GetItems sends no type
                    // filter.
                    if (parameters.CompanyTypes != null && parameters.CompanyTypes.Any())
                    {
                        _searchCompanyTypes.AddRange(parameters.CompanyTypes.Select(x => EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(x)));
                    }
                }
            }
        }
        #endregion

        #region Public Methods
        #endregion

        #region Internal Methods
        #endregion

        #region Private Methods
        protected override async System.Threading.Tasks.Task<ScrollResult<List<BaseScrollItem<ShipyardCompanyDetailResponse>>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, string searchText, System.Threading.CancellationToken cancellationToken)
        {
            // The service is queried only when text was typed or a single CompanyType is fixed;
            // with empty text and only a CompanyTypes list, the empty result is returned without a
            // call.
            if (!string.IsNullOrEmpty(searchText) || _companySearchParameters.CompanyType.HasValue)
            {
                // Page number and size come from the scroll request, so each page is a separate
                // call with the same filters; CompanyName is an empty string rather than null when
                // nothing was typed.
                var companySearchRequest = new ShipyardCompanyDetailRequest
                {
                    CompanyName = !string.IsNullOrEmpty(searchText) ? searchText : "",
                    CountryId = _companySearchParameters.CountryId,
                    IsFullTextSearch = _companySearchParameters.IsFullTextSearch,
                    PageNumber = request.PageNumber,
                    PageSize = request.PageSize
                };

                // CompanyTypeIds is set only for a non-empty key list; otherwise the request keeps
                // its default.
                if (_searchCompanyTypes != null && _searchCompanyTypes.Any())
                {
                    companySearchRequest.CompanyTypeIds = _searchCompanyTypes;
                }

                PagedResponse<List<ShipyardCompanyDetailResponse>> data = await VMService.DataService.MaintainerService.GetShipyardCompanies(companySearchRequest, cancellationToken);
                // A null response or a null Result falls through to the empty result below.
                if (data != null && data.Result != null)
                {
                    var vms = data.Result.Select(x => new BaseScrollItem<ShipyardCompanyDetailResponse>(x)).ToList();
                    // The server's paging figures are passed through unchanged to the scroll
                    // result.
                    return new ScrollResult<List<BaseScrollItem<ShipyardCompanyDetailResponse>>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
            }
            return ScrollResult<List<BaseScrollItem<ShipyardCompanyDetailResponse>>>.EmptyResult();
        }

        protected override void Lookup()
        {
            if (CanLookup())
            {
                // The text typed in the control becomes the starting search of the full screen;
                // YardLookupViewModel.Refresh reads SearchText, CountryId and
                // OnSelectedCompanyChange from this parameters type.
                _companySearchParameters.SearchText = CurrentTextSearch;
                // YardLookupViewModel.Save invokes OnSelectedCompanyChange with the chosen
                // company, which arrives in SelectedItemChanged here.
                _companySearchParameters.OnSelectedCompanyChange += this.SelectedItemChanged;
                VMService.ModuleNavigationService.Common.NavigateShipyardCompanyLookupView(NavigationContext, _companySearchParameters);
            }
        }
        #endregion

        #region Async Methods
        /// <summary>
        /// Loads the company's details for the callout without waiting for them.
        /// </summary>
        private void GetCompanyDetail(ShipyardCompanyDetailResponse company)
        {
            // The task is kept in a local and not awaited, so the command returns immediately and
            // the detail appears when the load finishes.
            var task = GetAsyncCompanyDetail(company);
        }

        private async System.Threading.Tasks.Task GetAsyncCompanyDetail(ShipyardCompanyDetailResponse company)
        {
            // Previous detail is cleared first, so a null company leaves CompanyDetail empty.
            CompanyDetailCleanUp();
            if (company != null)
            {
                // The busy counter is raised here and lowered in finally, so it stays balanced
                // whether the call succeeds, is cancelled or throws.
                AddIsBusy();
                // The current cancellation token is released and a new one is created before each
                // request.
                ReleaseCurrentCancelationToken();
                System.Threading.CancellationToken token = CreateCurrentCancelationToken();
                // Only the company id is carried over, as the CmpId of a CompanyInfoDetail used as
                // the request.
                var request = new EvraTo.Framework.Common.Model.Purchasing.CompanyInfoDetail
                {
                    CmpId = company.CompanyId
                };

                // Cancellation is swallowed, leaving CompanyDetail null from the cleanup above;
                // other exceptions escape into the task that GetCompanyDetail discards.
                try
                {
                    CompanyDetail = await VMService.DataService.PurchasingDataserviceAPI.GetSupplierDetailById(request, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        private void SelectedItemChanged(ShipyardCompanyDetailResponse SelectedCompany)
        {
            // A null company from the lookup screen leaves the current selection untouched.
            if (SelectedCompany != null)
            {
                base.SelectedItem = new BaseScrollItem<ShipyardCompanyDetailResponse>(SelectedCompany);
            }
        }
        #endregion

        #region Delegates
        #endregion

        #region Lend
        #endregion

        #region ICleanable Members
        /// <summary>
        /// Sets CompanyDetail to null only when it holds a value.
        /// </summary>
        private void CompanyDetailCleanUp()
        {
            if (this.CompanyDetail != null)
            {
                this.CompanyDetail = null;
            }
        }

        public override void Cleanup()
        {
            // The detail and command are dropped first, then the shared parameters are cleaned and
            // released, and the base cleanup runs last.
            CompanyDetailCleanUp();
            _companyDetailCommand = null;
            if (_companySearchParameters != null)
            {
                _companySearchParameters.Cleanup();
                _companySearchParameters = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
