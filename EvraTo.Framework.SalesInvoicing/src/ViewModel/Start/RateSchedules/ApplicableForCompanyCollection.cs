/*
 * Provides a paged company lookup for rate-schedule screens. The constructor fixes most search
 * filters and a list of company type keys, while SearchText, SelectedCompanyType, CountryId and
 * VesselManagementType can change afterwards. Each time the base collection asks for a page,
 * GetItems builds a fresh CompanySearchRequest from the current values, and each returned company
 * is wrapped as a CompanyLookupWrapper. Selection changes are passed to the callback given to the
 * constructor. Cleanup drops that callback and the type filters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Unity;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Model;

using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.RateSchedules
{
    /// <summary>
    ///  Applicable for company collection this is the colleciton of applicable for companies 
    /// </summary>
    public class ApplicableForCompanyCollection : BaseScrollCollection<CompanyLookupWrapper>
    {
        /// <summary>
        /// input for the search text
        /// </summary>
        private string _searchText;

        /// <summary>
        /// This is the list of search company type
        /// </summary>
        private readonly List<string> _searchCompanyTypes;
        /// <summary>
        /// Read each time a page is fetched. A null or empty value is sent as an empty company
        /// name.
        /// </summary>
        public string SearchText
        {
            get { return _searchText; }
            set
            {
                Set(() => SearchText, ref _searchText, value);
            }
        }
        /// <summary>
        /// Wrapped company type enum to shared company type enum
        /// </summary>
        private CompanyTypeEnum? _selectedCompanyType;


        /// <summary>
        /// search company type property
        /// </summary>
        public CompanyTypeEnum? SelectedCompanyType
        {
            // When this has a value, it replaces the constructor's type list as the type filter in
            // GetItems.
            get { return _selectedCompanyType; }
            set { Set(() => SelectedCompanyType, ref _selectedCompanyType, value); }
        }
        
        private bool _showCurrency = true;
        /// <summary>
        /// Has no setter, so the value given to the constructor holds for the life of the
        /// collection.
        /// </summary>
        public bool ShowCurrency
        {
            get { return _showCurrency; }
        }

        private string _countryId;
        /// <summary>
        /// No constructor argument sets this, so it stays null unless assigned. It is copied into
        /// every request.
        /// </summary>
        public string CountryId
        {
            get { return _countryId; }
            set { Set(() => CountryId, ref _countryId, value); }
        }

      
        private bool _showCredit = false;
        private bool _fetchAPValid;
        private string _responsibleOfficeId;
        private string _vesselOwnerId;
        private bool _fetchOnlyAPEnable;
        private readonly bool _fetchOnlyActivatedCompanies;
        private readonly bool _isAgent;
        /// <summary>
        /// Called with no arguments from OnSelectedItemChanged. Cleanup sets it to null.
        /// </summary>
        private System.Action OnSelectedItemChange;
        /// <summary>
        /// If null, neither vessel flag is set on the request. CrewManagement sets IsCrewVessel,
        /// and any other value sets IsTechVessel.
        /// </summary>
        public VesselManOffType? VesselManagementType { get; set;}
        /// <summary>
        /// This is the constructor for the company search 
        /// </summary>
        /// <param name="searchText">search text</param>
        /// <param name="listOfCompanies">list of searched companies</param>
        /// <param name="showCurrency">This is to chekc whether to show currency or not </param>
        /// <param name="showCredit">is set to true when credit limits are shown for a company</param>
        public ApplicableForCompanyCollection(string searchText, List<CompanyTypeEnum> listOfCompanies, CompanyTypeEnum? companyType, bool showCurrency, bool showCredit, bool fetchAPValid, string responsibleOfficeId , string ownerId, bool fetchOnlyAPEnable, bool fetchActivatedAccoutningCompanies, bool isAgent, Action actionParameter)
            : base(false)
        {
            AutoPage = true;
            _isAgent = isAgent;

            // vessel owner filter
            _responsibleOfficeId = responsibleOfficeId;
            _vesselOwnerId = ownerId;
            _fetchOnlyAPEnable = fetchOnlyAPEnable;
            
            _showCredit = showCredit;
            OnSelectedItemChange = actionParameter;
            _showCurrency = showCurrency;
            _fetchAPValid = fetchAPValid;
            SearchText = searchText;
            _fetchOnlyActivatedCompanies = fetchActivatedAccoutningCompanies;
            _searchCompanyTypes = new List<string>();
            // listOfCompanies must not be null, because Select throws on null. Each enum value
            // becomes its key string, so passing [Customer] gives a one-element filter list.
            _searchCompanyTypes.AddRange(listOfCompanies.Select(x => x.GetKeyValue()));
            // Assigned last. A non-null companyType overrides the list built above when the search
            // runs.
            SelectedCompanyType = companyType;
        }

        /// <summary>
        /// Get items in the query search 
        /// </summary>
        /// <param name="request">defines the search control</param>
        /// <param name="cancellationToken">param to support cancellation over certain time</param>
        /// <returns></returns>
        protected override async Task<ScrollResult<List<CompanyLookupWrapper>>> GetItems(PagedRequest request, CancellationToken cancellationToken)
        {
            var companySearchRequest = new CompanySearchRequest();
            companySearchRequest.CompanyName = !string.IsNullOrEmpty(SearchText) ? SearchText : "";
            companySearchRequest.FetchDefaultCurrency = _showCurrency;
            companySearchRequest.FetchDefaultCredit = _showCredit;

            companySearchRequest.FetchAPValid = _fetchAPValid;
            companySearchRequest.CountryId = CountryId;

            companySearchRequest.IsFullTextSearch = true;
            companySearchRequest.ResponsibleOfficeId = _responsibleOfficeId;
            companySearchRequest.OwnerId = _vesselOwnerId;
            companySearchRequest.FetchOnlyAPEnable = _fetchOnlyAPEnable;
            companySearchRequest.FetchOnlyActivatedAccountingCompanies = _fetchOnlyActivatedCompanies;
            companySearchRequest.IsAgent = _isAgent;
            companySearchRequest.IsFetchAuxCode = true;
            // Type filter precedence: first the single selected type, then the constructor's list,
            // then the fixed set of four types below.
            if(SelectedCompanyType.HasValue)
            {
                companySearchRequest.CompanyTypeIds = new List<string> { SelectedCompanyType.Value.GetKeyValue() };
            }
            else if (_searchCompanyTypes != null)
            {
                // Passes the same list instance rather than a copy, so clearing the list in
                // Cleanup also empties this request's filter.
                companySearchRequest.CompanyTypeIds = _searchCompanyTypes;
            }
            else
            {
                companySearchRequest.CompanyTypeIds = new List<string> { CompanyTypeEnum.PreSupplier.GetKeyValue(), CompanyTypeEnum.ChargeSupplier.GetKeyValue(), CompanyTypeEnum.Customer.GetKeyValue(), CompanyTypeEnum.ThirdParty.GetKeyValue() };
            }

            // A request gets at most one of the two vessel flags.
            if(this.VesselManagementType != null)
            {
                if(this.VesselManagementType == VesselManOffType.CrewManagement)
                {
                    companySearchRequest.IsCrewVessel = true;
                }
                else
                {
                    companySearchRequest.IsTechVessel = true;
                }
                
            }

            // Overwrites whatever page size the caller put in the request, so every page holds up
            // to 350 records.
            request.PageSize = 350;

            // The cancellation token from the base collection is passed to the service, so a
            // cancelled search ends the await there.
            var data = await VMService.DataService.ShipsureMaintainerService.SearchCompaniesPaged(new EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request.SearchCompaniesPagedRequest()
            {
                SearchRequest = companySearchRequest,
                PageRequest = request
            }, cancellationToken);

            // A null Result becomes an empty scroll result. Otherwise the paging counts are copied
            // from the service response unchanged.
            if (data.Result != null)
            {

                var vms = data.Result.Select(x => new CompanyLookupWrapper(NavigationContext, x)).ToList();
                return new ScrollResult<List<CompanyLookupWrapper>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }
            else
            {
                return ScrollResult<List<CompanyLookupWrapper>>.EmptyResult();
            }
        }

        protected override void OnSelectedItemChanged()
        {
            if(OnSelectedItemChange != null)
                OnSelectedItemChange();
        }

        /// <summary>
        /// Clean up
        /// </summary>
        public override void Cleanup()
        {
            // The list is cleared rather than replaced, and the callback is dropped, so later
            // selection changes call nothing. base.Cleanup runs last.
            if(_searchCompanyTypes != null)
            {
                _searchCompanyTypes.Clear();
            }
            OnSelectedItemChange = null;
            SelectedCompanyType = null;
            base.Cleanup();
        }
    }
}
