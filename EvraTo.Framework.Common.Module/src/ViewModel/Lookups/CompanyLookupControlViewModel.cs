/*
 * Backs a company lookup control: it turns the typed text and the lookup parameters into paged
 * company searches and wraps each result as a scroll item. It can also open a full company lookup
 * view, which reports the chosen company back through an event. A separate command loads one
 * company's details for a callout. The constructor decides which company types every later search
 * uses, from the parameters. GetItems, Lookup and UpdateSelectionFromName all depend on the
 * parameters object that Cleanup finally releases.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class CompanyLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<CompanySearchResponse>>
    {
        /// <summary>
        /// Company type keys sent with every search. This stays null only when the constructor got
        /// no parameters. An empty list is kept as it is and sent empty, so the default types are
        /// not used in that case.
        /// </summary>
        private readonly List<string> _searchCompanyTypes;
        /// <summary>
        /// Filled by GetAsyncCompanyDetail. It is cleared before each load and in Cleanup, so it
        /// never shows the details of an earlier company.
        /// </summary>
        private EvraTo.Framework.Common.Model.Purchasing.CompanyInfoDetail _companyDetail;
        public EvraTo.Framework.Common.Model.Purchasing.CompanyInfoDetail CompanyDetail => _companyDetail;

        /// <summary>
        /// Shared with the full lookup view. Lookup writes SearchText into it and subscribes to its
        /// selection event before navigating.
        /// </summary>
        private CompanyLookupParameters _companySearchParameters;
        public CompanyLookupParameters CompanySearchParameters => _companySearchParameters;

        /// <summary>
        /// Whether the lookup serves a record being created.
        /// </summary>
        public bool IsNew { get; }

        public bool IsAdd { get; }

        #region Constructor

        /// <summary>
        /// With no parameters the lookup still opens, but GetItems returns an empty result for any
        /// text.
        /// </summary>
        public CompanyLookupControlViewModel(INavigationContext context, CompanyLookupParameters parameters = null, Action<BaseScrollItem<CompanySearchResponse>> selectionAction = null, bool enableFirstResultDefaultSelection = false, bool isNew = false, bool isAdd = false) : base(context, selectionAction, enableFirstResultDefaultSelection)
        {
            IsNew = isNew;
            IsAdd = isAdd;
            AllowLookup = true;

            if (parameters != null)
            {
                _companySearchParameters = parameters;
                if (parameters.SelectedItem != null)
                {
                    // A selection given in the parameters is shown at once, before any search has
                    // run.
                    _selectedItem = new BaseScrollItem<CompanySearchResponse>(parameters.SelectedItem);
                }

                // A single CompanyType takes precedence over CompanyTypes. For example,
                // CompanyType Supplier with CompanyTypes {Owner} searches Supplier's key value
                // only.
                if (parameters.CompanyType.HasValue)
                {
                    _searchCompanyTypes = new List<string>
                    {
                       EnumsHelper.GetKeyValue(parameters.CompanyType.Value)
                    };
                }
                else
                {
                    // Starts empty so that the field is never null once parameters were given,
                    // even when no types were supplied.
                    _searchCompanyTypes = new List<string>();

                    if (parameters.CompanyTypes != null && parameters.CompanyTypes.Any())
                    {
                        _searchCompanyTypes.AddRange(parameters.CompanyTypes.Select(x => EnumsHelper.GetKeyValue(x)));
                    }
                }
            }
        }

        #endregion

        #region Commands

        private RelayCommand<CompanySearchResponse> _companyDetailCommand;
        public RelayCommand<CompanySearchResponse> CompanyDetailCommand
        {
            // Created on first access and reused after that. Cleanup drops it, so a later access
            // would build a new one.
            get { return _companyDetailCommand ?? (_companyDetailCommand = new RelayCommand<CompanySearchResponse>(GetCompanyDetail)); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// A search runs only when parameters exist and either text was typed or a single
        /// CompanyType is set. With empty text and CompanyType set, the request is sent with
        /// CompanyName "" and filters by type alone. With empty text and only CompanyTypes set, the
        /// result is empty.
        /// </summary>
        protected override async Task<ScrollResult<List<BaseScrollItem<CompanySearchResponse>>>> GetItems(PagedRequest request, string searchText, CancellationToken cancellationToken)
        {
            if (_companySearchParameters != null && (!string.IsNullOrEmpty(searchText) || _companySearchParameters.CompanyType.HasValue))
            {
                var companySearchRequest = new CompanySearchRequest();
                companySearchRequest.FetchActiveCompServType = _companySearchParameters.FetchActiveCompServType;
                // A null or empty search text is sent as an empty string, never as null.
                companySearchRequest.CompanyName = !string.IsNullOrEmpty(searchText) ? searchText : "";
                companySearchRequest.FetchDefaultCurrency = _companySearchParameters.ShowCurrency;
                companySearchRequest.FetchDefaultCredit = _companySearchParameters.ShowCredit;
                companySearchRequest.CountryId = _companySearchParameters.CountryId;
                companySearchRequest.IsAgent = _companySearchParameters.IsAgent;
                companySearchRequest.IsDlAgent = _companySearchParameters.IsDlAgent;
                companySearchRequest.ClientBasedSupplierFlag = _companySearchParameters.ClientBasedSupplier;
                companySearchRequest.FetchAPValid = _companySearchParameters.FetchAPValid;
                companySearchRequest.FetchOnlyActivatedAccountingCompanies = _companySearchParameters.FetchOnlyActivatedAccountingCompanies;
                companySearchRequest.FetchIntercompany = _companySearchParameters.FetchInterCompany;
                companySearchRequest.IsFullTextSearch = _companySearchParameters.IsFullTextSearch;
                companySearchRequest.FetchOnlyAPEnable = _companySearchParameters.FetchOnlyApValid;
                // A non-null list is sent as it is, even when empty. Only a null list falls back
                // to charterer, manager, owner and supplier.
                if (_searchCompanyTypes != null)
                {
                    companySearchRequest.CompanyTypeIds = _searchCompanyTypes;
                }
                else
                {
                    companySearchRequest.CompanyTypeIds = new List<string>
                    {
                        EnumsHelper.GetKeyValue(CompanyTypeEnum.Charterer),
                        EnumsHelper.GetKeyValue(CompanyTypeEnum.Manager),
                        EnumsHelper.GetKeyValue(CompanyTypeEnum.Owner),
                        EnumsHelper.GetKeyValue(CompanyTypeEnum.Supplier)
                    };
                }

                // The page request and the cancellation token from the caller are passed straight
                // to the service.
                var data = await VMService.DataService.ShipsureMaintainerService.SearchCompaniesPaged(new SearchCompaniesPagedRequest
                {
                    SearchRequest = companySearchRequest,
                    PageRequest = request
                }, cancellationToken);

                // A null response or a null Result gives the empty result below rather than an
                // exception.
                if (data != null && data.Result != null)
                {
                    var vms = data.Result.Select(x => new BaseScrollItem<CompanySearchResponse>(x))
                                        .ToList();
                    return new ScrollResult<List<BaseScrollItem<CompanySearchResponse>>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
            }

            return ScrollResult<List<BaseScrollItem<CompanySearchResponse>>>.EmptyResult();
        }

        protected override void Lookup()
        {
            // The text typed so far is copied into the parameters so that the full lookup view can
            // start from it. The selection event is hooked before navigation so that a pick made
            // there reaches SelectedItemChanged.
            if (CanLookup())
            {
                _companySearchParameters.SearchText = CurrentTextSearch;
                _companySearchParameters.OnSelectedCompanyChange += SelectedItemChanged;
                VMService.ModuleNavigationService.Common.NavigateCompanyLookupView(NavigationContext, _companySearchParameters);
            }
        }

        /// <summary>
        /// Loads the company's details for the callout without waiting for them.
        /// </summary>
        private void GetCompanyDetail(CompanySearchResponse company)
        {
            // Starts the load without awaiting it, because the command handler is synchronous. The
            // callout reads CompanyDetail once the task has completed.
            var task = GetAsyncCompanyDetail(company);
        }

        private async Task GetAsyncCompanyDetail(CompanySearchResponse company)
        {
            // Clearing first means a null company, a cancelled load or a failed load all leave
            // CompanyDetail empty instead of showing the previous company.
            CompanyDetailCleanUp();
            if (company != null)
            {
                var request = new EvraTo.Framework.Common.Model.Purchasing.CompanyInfoDetail { CmpId = company.CompanyId };

                AddIsBusy();
                // The token created here is the one passed to the detail call.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                // A cancelled load is ignored and leaves CompanyDetail null. RemoveIsBusy runs on
                // every exit from the try, so each AddIsBusy stays paired with a matching release.
                try
                {
                    _companyDetail = await VMService.DataService.PurchasingDataserviceAPI.GetSupplierDetailById(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// The selection changes only when the service finds the company. Otherwise the current
        /// selection is kept.
        /// </summary>
        public async Task UpdateSelectionFromId(string id)
        {
            var company = await VMService.DataService.ShipsureMaintainerService.GetCompanySearchResponseById(id);
            if (company != null)
            {
                SelectedItem = new BaseScrollItem<CompanySearchResponse>(company, NavigationContext);
            }
        }

        /// <summary>
        /// Runs the same search as typing would, with a default page request, and selects the first
        /// match. It is bound by GetItems' conditions, so without parameters nothing is selected.
        /// </summary>
        public async Task UpdateSelectionFromName(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                var search = await GetItems(new PagedRequest(), name, GetCurrentCancellationToken());
                if (search != null && search.Result != null && search.Result.Any())
                    SelectedItem = search.Result.FirstOrDefault();
            }
        }

        /// <summary>
        /// Handler for the full lookup view's selection event. A null company leaves the current
        /// selection unchanged.
        /// </summary>
        private void SelectedItemChanged(CompanySearchResponse SelectedCompany)
        {
            if (SelectedCompany != null)
            {
                SelectedItem = new BaseScrollItem<CompanySearchResponse>(SelectedCompany);
            }
        }

        private void CompanyDetailCleanUp()
        {
            if (_companyDetail != null)
            {
                _companyDetail = null;
            }
        }

        #endregion

        /// <summary>
        /// Local state is released first: the details, the command, and the parameters with their
        /// own cleanup. base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            CompanyDetailCleanUp();

            _companyDetailCommand = null;

            if (_companySearchParameters != null)
            {
                _companySearchParameters.Cleanup();
                _companySearchParameters = null;
            }

            base.Cleanup();
        }
    }
}
