/*
 * Backs an inline company lookup that searches related companies page by page as the user types,
 * and can open the full related-company lookup screen with the same parameters. The constructor
 * turns the lookup parameters into a list of company type keys that GetItems sends with every
 * search. Lookup subscribes SelectedItemChanged to the parameters' OnSelectedCompanyChange before
 * navigating, so a company chosen on the full screen comes back as this control's SelectedItem.
 * Company details for a callout are fetched separately into CompanyDetail, and
 * UpdateSelectionFromId or UpdateSelectionFromName set the selection from outside.
 */
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using System;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class RelatedCompanyLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<RelatedCompanySearchResponse>>
    {
        /// <summary>
        /// Company type keys sent as CmtIds with each search. When parameters are given this is
        /// always a list, possibly empty; it stays null only when the constructor received no
        /// parameters.
        /// </summary>
        private readonly List<string> _searchCompanyTypes;
        public CompanyInfoDetail CompanyDetail { get; private set; }

        private RelatedCompanyLookupParameters _companySearchParameters;
        public RelatedCompanyLookupParameters CompanySearchParameters { get { return _companySearchParameters; } }

        public RelatedCompanyLookupControlViewModel(INavigationContext context, RelatedCompanyLookupParameters parameters, Action<BaseScrollItem<RelatedCompanySearchResponse>> selectionAction = null, bool enableFirstResultDefaultSelection = false)
            : base(context, selectionAction, enableFirstResultDefaultSelection)
        {
            AllowLookup = true;
            if (parameters != null)
            {
                _companySearchParameters = parameters;
                // A selection passed in is wrapped so the control can show it before any search
                // has run.
                if (parameters.SelectedItem != null)
                {
                    _selectedItem = new BaseScrollItem<RelatedCompanySearchResponse>(parameters.SelectedItem);
                }
                // A single CompanyType takes precedence over the CompanyTypes list: with
                // CompanyType set to SUPPLIER and three entries in CompanyTypes, only the supplier
                // key is sent.
                if (parameters.CompanyType.HasValue)
                {
                    _searchCompanyTypes = new List<string>
                    {
                        EnumsHelper.GetKeyValue(parameters.CompanyType.Value)
                    };
                }
                else
                {
                    _searchCompanyTypes = new List<string>();
                    if (parameters.CompanyTypes != null && parameters.CompanyTypes.Any())
                    {
                        _searchCompanyTypes.AddRange(parameters.CompanyTypes.Select(x => EnumsHelper.GetKeyValue(x)));
                    }
                }
            }
        }

        private RelayCommand<RelatedCompanySearchResponse> _companyDetailCommand;
        public RelayCommand<RelatedCompanySearchResponse> CompanyDetailCommand
        {
            get
            {
                return _companyDetailCommand ?? (_companyDetailCommand = new RelayCommand<RelatedCompanySearchResponse>(GetCompanyDetail));
            }
        }
        protected async override Task<ScrollResult<List<BaseScrollItem<RelatedCompanySearchResponse>>>> GetItems(PagedRequest request, string searchText, CancellationToken cancellationToken)
        {
            // Without search text, a search only runs when a single company type is fixed;
            // otherwise the empty result at the end is returned without calling the service.
            if (!string.IsNullOrEmpty(searchText) || _companySearchParameters.CompanyType.HasValue)
            {
                var companySearchRequest = new RelatedCompanySearchRequest();
              
                companySearchRequest.CompanyId = _companySearchParameters.SelectedCompanyId;
                companySearchRequest.IsClientBasedSupplier = _companySearchParameters.IsClientBasedSupplier;
                // Null search text is sent as an empty string, which is the case when the search
                // runs on CompanyType alone.
                companySearchRequest.SearchText = !string.IsNullOrEmpty(searchText) ? searchText : "";

                if (_searchCompanyTypes != null)
                {
                    companySearchRequest.CmtIds = _searchCompanyTypes;
                }
                else
                {
                    // Fallback used when the constructor built no type list: owners and suppliers
                    // together.
                    companySearchRequest.CmtIds = new List<string> 
                    {
                        EnumsHelper.GetKeyValue(CompanyTypeEnum.OWNER),
                        EnumsHelper.GetKeyValue(CompanyTypeEnum.SUPPLIER)
                    };
                }

                var data = await VMService.DataService.ShipsureMaintainerService.SearchRelatedCompaniesPaged(new SearchRelatedCompaniesPagedRequest {  SearchRequest = companySearchRequest, PageRequest = request }, cancellationToken);

                // A null response or a null Result falls through to the empty result instead of
                // throwing.
                if (data != null && data.Result != null)
                {
                    var vms = data.Result.Select(x => new BaseScrollItem<RelatedCompanySearchResponse>(x)).ToList();

                    return new ScrollResult<List<BaseScrollItem<RelatedCompanySearchResponse>>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
            }
            return ScrollResult<List<BaseScrollItem<RelatedCompanySearchResponse>>>.EmptyResult();
        }
        protected override void Lookup()
        {
            if (CanLookup())
            {
                // The text typed in the control becomes the starting search on the full screen.
                // That screen calls OnSelectedCompanyChange from its Save, which lands in
                // SelectedItemChanged here.
                _companySearchParameters.SearchText = CurrentTextSearch;
                _companySearchParameters.OnSelectedCompanyChange += SelectedItemChanged;
                VMService.ModuleNavigationService.Common.NavigateRelatedCompanyLookupView(NavigationContext, _companySearchParameters);
            }
        }
        /// <summary>
        /// Loads the company's details for the callout without waiting for them.
        /// </summary>
        private void GetCompanyDetail(RelatedCompanySearchResponse company)
        {
            // The task is started and not awaited, so the command returns at once while the detail
            // loads.
            var task = GetAsyncCompanyDetail(company);
        }

        private async Task GetAsyncCompanyDetail(RelatedCompanySearchResponse company)
        {
            // The previous detail is cleared first so the callout never shows the old company
            // while the new one loads.
            CompanyDetailCleanUp();
            if (company != null)
            {
                AddIsBusy();
                // A fresh token is created for each detail request after the current one is
                // released. If the call is cancelled, the empty catch below leaves CompanyDetail
                // null.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                try
                {
                    if (company != null && !string.IsNullOrWhiteSpace(company.CompanyId))
                    {
                        var request = new CompanyInfoDetail
                        {
                            CmpId = company.CompanyId,
                        };
                        var result =  await VMService.DataService.PurchasingDataserviceAPI.GetSupplierDetailById(request, token);

                        CompanyDetail = result;
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // Runs on success, cancellation and failure alike, balancing the AddIsBusy
                    // call above.
                    RemoveIsBusy();
                }
            }
        }
        public async Task UpdateSelectionFromId(string id)
        {
            var company = await VMService.DataService.ShipsureMaintainerService.GetCompanySearchResponseById(id);
            if (company != null)
            {
                // The fetched record has a different shape, so its fields are copied into a
                // RelatedCompanySearchResponse, with AccountingCompanyId mapped to CmpCoyId. A
                // null result leaves the selection unchanged.
                SelectedItem = new BaseScrollItem<RelatedCompanySearchResponse>(new RelatedCompanySearchResponse { CompanyId = company.CompanyId, CompanyName = company.CompanyName, CmpCoyId = company.AccountingCompanyId, Country = company.Country, Address = company.Address, SupplierType = company.SupplierType }, NavigationContext);
            }
        }
        public async Task UpdateSelectionFromName(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                // Reuses the normal search with a default page request, so the same type keys and
                // company id apply. The first match becomes the selection, and no match leaves the
                // selection as it was.
                var search = await GetItems(new PagedRequest(), name, base.GetCurrentCancellationToken());
                if (search != null && search.Result != null && search.Result.Any())
                    SelectedItem = search.Result.FirstOrDefault();
            }
        }
        /// <summary>
        /// Receives the company picked on the full lookup screen; a null pick is ignored.
        /// </summary>
        private void SelectedItemChanged(RelatedCompanySearchResponse SelectedCompany)
        {
            if (SelectedCompany != null)
            {
                SelectedItem = new BaseScrollItem<RelatedCompanySearchResponse>(SelectedCompany);
            }
        }

        private void CompanyDetailCleanUp()
        {
            if (this.CompanyDetail != null)
            {
                this.CompanyDetail = null;
            }
        }
        public override void Cleanup()
        {
            CompanyDetailCleanUp();
            _companyDetailCommand = null;
            if (_companySearchParameters != null)
            {
                // The parameters object is cleaned up together with this control and dropped
                // before the base cleanup runs.
                _companySearchParameters.Cleanup();
                _companySearchParameters = null;
            }
            base.Cleanup();
        }

    }
}
