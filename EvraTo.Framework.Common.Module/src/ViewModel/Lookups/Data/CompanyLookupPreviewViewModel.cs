/*
 * Serves pages of company search results for a lookup list, gathering many search options into a
 * CompanySearchRequest each time a page is loaded. The first parameterised constructor sets the
 * display and fetch flags and the company types. The two longer constructors chain to it, then add
 * office, owner, AP and agent options and switch on full-text search. The parameterless
 * constructor leaves every option at its default. GetItems rereads the fields and properties on
 * every call, so changes to SearchText, CountryId, ExcludeCompanyTypes, SelectedCompanyType or
 * VesselManagementType take effect on the next page. Results are wrapped with the navigation
 * context, and selection changes are forwarded to OnSelectedItemChange.
 */
using System.Threading.Tasks;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using System.Collections.Generic;
using System;
using System.Threading;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public partial class CompanyLookupPreviewViewModel : BaseScrollCollection<CompanyLookupWrapper>
    {
        /// <summary>
        /// Assigned by the host; OnSelectedItemChanged calls it only when it is not null, and
        /// Cleanup sets it to null.
        /// </summary>
        public Action OnSelectedItemChange;


        private string _searchText;

        public string SearchText
        {
            get { return _searchText; }
            set { _searchText = value; }
        }

        private bool _isFullTextSearch;

        public bool IsFullTextSearch
        {
            get { return _isFullTextSearch; }
            set { _isFullTextSearch = value; }
        }

        /// <summary>
        /// Holds the key values of the company types given at construction. It stays null only
        /// after the parameterless constructor, which is what lets GetItems fall back to its
        /// default list of four types.
        /// </summary>
        private readonly List<string> _searchCompanyTypes;

        private List<string> _excludeCompanyTypes;



        /// <summary>
        /// Sent to the service only when non-null and non-empty; an empty list means that no types
        /// are excluded.
        /// </summary>
        public List<string> ExcludeCompanyTypes
        {
            get { return _excludeCompanyTypes; }
            set { _excludeCompanyTypes = value; }
        }

        private CompanyTypeEnum? _selectedCompanyType;

        /// <summary>
        /// When set, this one type replaces the construction-time type list in the request.
        /// </summary>
        public CompanyTypeEnum? SelectedCompanyType
        {
            get { return _selectedCompanyType; }
            set { _selectedCompanyType = value; }
        }

        private bool _showCurrency = true;

        /// <summary>
        /// Has no setter, so it can change only through a constructor; the parameterless
        /// constructor leaves it true.
        /// </summary>
        public bool ShowCurrency
        {
            get { return _showCurrency; }
        }

        private string _countryId;

        public string CountryId
        {
            get { return _countryId; }
            set { _countryId = value; }
        }

        private VesselManOffType? _vesselManagementType;

        /// <summary>
        /// Narrows the search to crew vessel or technical vessel companies; null narrows neither.
        /// </summary>
        public VesselManOffType? VesselManagementType
        {
            get { return _vesselManagementType; }
            set { _vesselManagementType = value; }
        }

        private bool _showCredit = false;

        private bool _fetchAPValid;
        private string _responsibleOfficeId;
        private string _vesselOwnerId;
        private bool _fetchOnlyAPEnable;
        /// <summary>
        /// These two are readonly, so only a constructor can set them; they stay false after the
        /// parameterless constructor.
        /// </summary>
        private readonly bool _fetchOnlyActivatedCompanies;
        private readonly bool _isAgent;

        private bool _fetchActiveCompServType;
        private bool _clientBasedSupplier;

        /// <summary>
        /// The base constructor for the other two parameterised constructors. A null
        /// listOfCompanies leaves an empty, non-null type list, so GetItems then sends no company
        /// types instead of the default four. The office, owner, AP-enable and agent options stay
        /// at null or false here.
        /// </summary>
        public CompanyLookupPreviewViewModel(string searchText, List<CompanyTypeEnum> listOfCompanies, CompanyTypeEnum? companyType, bool showCurrency, bool showCredit, bool fetchAPValid, bool fetchActivatedAccoutningCompanies, bool clientBasedSupplier) : base(false)
        {
            _showCredit = showCredit;
            _showCurrency = showCurrency;
            _fetchAPValid = fetchAPValid;
            SearchText = searchText;
            _fetchOnlyActivatedCompanies = fetchActivatedAccoutningCompanies;
            _clientBasedSupplier = clientBasedSupplier;
            _searchCompanyTypes = new List<string>();
            if (listOfCompanies != null)
            {
                // Each enum value is converted to its key string with GetKeyValue, which is the
                // form CompanyTypeIds expects.
                _searchCompanyTypes.AddRange(listOfCompanies.Select(x => x.GetKeyValue()));
            }
            SelectedCompanyType = companyType;
            if (IsInDesignMode)
            {
                Refresh();
            }
        }

        /// <summary>
        /// The chained constructor body runs first, so any design-mode Refresh it starts is called
        /// before the fields below are assigned.
        /// </summary>
        public CompanyLookupPreviewViewModel(string searchText, List<CompanyTypeEnum> listOfCompanies, CompanyTypeEnum? companyType, bool showCurrency, bool showCredit, bool fetchAPValid, string responsibleOfficeId, string ownerId, bool fetchOnlyAPEnable, bool fetchActivatedAccoutningCompanies, bool isAgent, bool clientBasedSupplier) : this(searchText, listOfCompanies, companyType, showCurrency, showCredit, fetchAPValid, fetchActivatedAccoutningCompanies, clientBasedSupplier)
        {
            _isAgent = isAgent;
            _responsibleOfficeId = responsibleOfficeId;
            _vesselOwnerId = ownerId;
            _fetchOnlyAPEnable = fetchOnlyAPEnable;
            // Both extended constructors switch full-text search on; the shorter constructor
            // leaves it false.
            _isFullTextSearch = true;
        }

        /// <summary>
        /// Same as the previous constructor, plus the active company service type flag.
        /// </summary>
        public CompanyLookupPreviewViewModel(string searchText, List<CompanyTypeEnum> listOfCompanies, CompanyTypeEnum? companyType, bool showCurrency, bool showCredit, bool fetchAPValid, string responsibleOfficeId, string ownerId, bool fetchOnlyAPEnable, bool fetchActivatedAccoutningCompanies, bool isAgent, bool fetchActiveCompServType, bool clientBasedSupplier) : this(searchText, listOfCompanies, companyType, showCurrency, showCredit, fetchAPValid, fetchActivatedAccoutningCompanies, clientBasedSupplier)
        {
            _isAgent = isAgent;
            _responsibleOfficeId = responsibleOfficeId;
            _vesselOwnerId = ownerId;
            _fetchOnlyAPEnable = fetchOnlyAPEnable;
            _isFullTextSearch = true;
            _fetchActiveCompServType = fetchActiveCompServType;
        }

        /// <summary>
        /// Leaves _searchCompanyTypes null, full-text search off and ShowCurrency true.
        /// </summary>
        public CompanyLookupPreviewViewModel() : base(false)
        {
        }

        protected override async Task<ScrollResult<List<CompanyLookupWrapper>>> GetItems(PagedRequest request, CancellationToken cancellationToken)
        {


            CompanySearchRequest companySearchRequest = new CompanySearchRequest();
            // Null or empty text becomes ""; whitespace-only text is sent unchanged.
            companySearchRequest.CompanyName = !string.IsNullOrEmpty(SearchText) ? SearchText : "";
            companySearchRequest.FetchDefaultCurrency = _showCurrency;
            companySearchRequest.FetchDefaultCredit = _showCredit;
            companySearchRequest.FetchAPValid = _fetchAPValid;
            companySearchRequest.CountryId = CountryId;
            companySearchRequest.IsFullTextSearch = IsFullTextSearch;
            companySearchRequest.ResponsibleOfficeId = _responsibleOfficeId;
            companySearchRequest.OwnerId = _vesselOwnerId;
            companySearchRequest.FetchOnlyAPEnable = _fetchOnlyAPEnable;
            companySearchRequest.FetchOnlyActivatedAccountingCompanies = _fetchOnlyActivatedCompanies;
            companySearchRequest.IsAgent = _isAgent;
            companySearchRequest.FetchActiveCompServType = _fetchActiveCompServType;
            companySearchRequest.ClientBasedSupplierFlag = _clientBasedSupplier;
            if (ExcludeCompanyTypes != null && ExcludeCompanyTypes.Any())
            {
                companySearchRequest.ExcludedCompanyTypeIds = ExcludeCompanyTypes;
            }

            // Type precedence: the single selected type, then the construction list, then four
            // defaults. For example, SelectedCompanyType Owner with a list of Supplier and
            // Charterer sends only Owner's key.
            if (SelectedCompanyType.HasValue)
            {
                companySearchRequest.CompanyTypeIds = new List<string>() { SelectedCompanyType.Value.GetKeyValue() };
            }
            else if (_searchCompanyTypes != null)
            {
                // The field's own list object is assigned, so anything done to it later, such as
                // the Clear in Cleanup, is seen through this request too.
                companySearchRequest.CompanyTypeIds = _searchCompanyTypes;
            }
            else
            {
                // Reached only when the instance came from the parameterless constructor.
                companySearchRequest.CompanyTypeIds = new List<string>() { CompanyTypeEnum.Supplier.GetKeyValue(), CompanyTypeEnum.Owner.GetKeyValue(), CompanyTypeEnum.Maintainer.GetKeyValue(), CompanyTypeEnum.Charterer.GetKeyValue() };
            }

            // CrewVessel sets IsCrewVessel; any other non-null value sets IsTechVessel; null sets
            // neither flag.
            if (VesselManagementType != null)
            {
                if (VesselManagementType == VesselManOffType.CrewVessel)
                {
                    companySearchRequest.IsCrewVessel = true;
                }
                else
                {
                    companySearchRequest.IsTechVessel = true;
                }
            }

            var data = await VMService.DataService.ShipsureMaintainerService.SearchCompaniesPaged(new SearchCompaniesPagedRequest { SearchRequest = companySearchRequest, PageRequest = request }, cancellationToken);
            // A null response or a null Result gives an empty page.
            if (data != null && data.Result != null)
            {
                List<CompanyLookupWrapper> vms = data.Result.Select(x => new CompanyLookupWrapper(NavigationContext, x)).ToList();
                return new ScrollResult<List<CompanyLookupWrapper>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }
            return ScrollResult<List<CompanyLookupWrapper>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange();
            }
        }

        /// <summary>
        /// Empties the type list without nulling it. A load after cleanup therefore sends an empty
        /// type list rather than the four defaults, and no selected type.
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
    }
}
