/*
 * Runs a paged search for related companies and shows the hits as a scrollable list of row view
 * models, passing selection changes on through OnSelectedItemChange. The filters (search text,
 * country, company id, full-text flag, client-based-supplier flag and company types) live on the
 * instance. They are copied into a fresh request on every page load, so a changed filter takes
 * effect at the next refresh. Company types follow an order of precedence: the single selected
 * type first, then the list given at construction, then a default of agent and client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request;
using EvraTo.Framework.Common.Module.ViewModelBase.CompanyMaintainer;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class RelatedCompanyLookupPreviewViewModel : BaseScrollCollection<RelatedCompanySearchResponseViewModel>
    {
        
        public Action OnSelectedItemChange;

        private string _searchText;
        private bool _isFullTextSearch;
        /// <summary>
        /// Company types held as key values. Only the parameterised constructor creates this list,
        /// so it stays null after the parameterless one.
        /// </summary>
        private readonly List<string> _searchCompanyTypes;
        private CompanyTypeEnum? _selectedCompanyType;
        private string _countryId;
        private string _companyId;
        private bool _isClientBasedSupplier;
        public string SearchText
        {
            get => _searchText;
            set => _searchText = value;
        }
        public bool IsFullTextSearch
        {
            get => _isFullTextSearch; set => _isFullTextSearch = value;
        }
        public CompanyTypeEnum? SelectedCompanyType
        {
            get => _selectedCompanyType;
            set => _selectedCompanyType = value;
        }

        public string CountryId { get => _countryId; set => _countryId = value; }

        public string CompanyId { get => _companyId; set => _companyId = value; }

        /// <summary>
        /// An empty list whose filters are set before the first search.
        /// </summary>
        public RelatedCompanyLookupPreviewViewModel() : base(false)
        {
        }

        public RelatedCompanyLookupPreviewViewModel(string searchText , string companyId , List<CompanyTypeEnum> listOfCompanies , CompanyTypeEnum? companyType,bool isClientBasedSupplier) : base(false)
        {
            SearchText = searchText;
            CompanyId  = companyId;
            // The list is created here even when no company types are passed, so instances built
            // this way never reach the agent-and-client default in GetItems.
            _searchCompanyTypes = new List<string>();
            if (listOfCompanies != null)
            {
                _searchCompanyTypes.AddRange(listOfCompanies.Select(x => x.GetKeyValue()));
                
            }
            SelectedCompanyType = companyType;
            _isClientBasedSupplier = isClientBasedSupplier;
        }

        protected async override Task<ScrollResult<List<RelatedCompanySearchResponseViewModel>>> GetItems(PagedRequest request, System.Threading.CancellationToken cancellationToken)
        {
            // A null or empty SearchText is sent as an empty string; the other filters are passed
            // as they are.
            var companySearchRequest = new RelatedCompanySearchRequest()
            {
                SearchText = !string.IsNullOrEmpty(SearchText) ? SearchText : "",
                CountryId = CountryId,
                IsFullTextSearch = IsFullTextSearch,
                CompanyId = CompanyId,
                IsClientBasedSupplier = _isClientBasedSupplier
            };

            // Example: if listOfCompanies held agent and client and companyType is null, CmtIds
            // gets both keys. Setting SelectedCompanyType to agent narrows CmtIds to that one key.
            // A list that was constructed but left empty is sent as an empty CmtIds and is not
            // replaced by the default.
            if (SelectedCompanyType.HasValue)
            {
                companySearchRequest.CmtIds = new List<string>() { SelectedCompanyType.Value.GetKeyValue() };
            }
            else if (_searchCompanyTypes != null)
            {
                // The request is given the field's own list instance rather than a new list.
                companySearchRequest.CmtIds = _searchCompanyTypes;
            }
            else
            {
                companySearchRequest.CmtIds = new List<string>{CompanyTypeEnum.AGENT.GetKeyValue(), CompanyTypeEnum.Client.GetKeyValue()};

            }

            // The scroll collection's page request is passed through unchanged alongside the
            // filters. There is no try block here, so cancellation and service errors leave the
            // returned task faulted or cancelled.
            var data = await VMService.DataService.ShipsureMaintainerService.SearchRelatedCompaniesPaged(new EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request.SearchRelatedCompaniesPagedRequest() { SearchRequest =  companySearchRequest , PageRequest = request }, cancellationToken);

            if (data != null && data.Result != null)
            {
                var vms = data.Result.Select(x => new RelatedCompanySearchResponseViewModel(x,NavigationContext)).ToList();
                return new ScrollResult<List<RelatedCompanySearchResponseViewModel>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }
            return ScrollResult<List<RelatedCompanySearchResponseViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            OnSelectedItemChange?.Invoke();
        }

        /// <summary>
        /// Empties the type list and resets the selected type and the callback before the base
        /// cleanup runs. The list is cleared in place because the field is readonly.
        /// </summary>
        public override void Cleanup()
        {
            if (_searchCompanyTypes != null)
            {
                _searchCompanyTypes.Clear();
            }
            OnSelectedItemChange = null;
            SelectedCompanyType = null;
            base.Cleanup();
        }

        public bool IsClientBasedSupplier
        {
            get { return _isClientBasedSupplier; }
            set
            {
                // Raises the change notification on every assignment, whether or not the value
                // differs.
                _isClientBasedSupplier = value;
                RaisePropertyChanged(() => IsClientBasedSupplier);
            }
        }
    }
}
