/*
 * Supplies a scrolling list of company lookups for choosing a customer, filled by one of two paths
 * that GetItems picks. When an office with a non-blank Identifier is set, GetCompanyList loads
 * that office's active owned operations vessels. It then fetches accounting, company and
 * vessel-management details for their company ids in parallel and joins them into one unpaged list
 * held in _officeVesselResponse. Otherwise a full-text company search is sent with the search
 * text, a company-type filter and an optional crew or technical vessel flag. The filters are set
 * only in the constructor, and Cleanup releases them along with the selection callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.DataServices.Shared.Common;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using NodeJsContracts = EvraTo.Framework.Common.Model.Company.NodeJs;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public class CustomerCollectionViewModel : BaseScrollCollection<CompanyLookupWrapper>
    {
        #region Init
        /// <summary>
        /// With no filters set, _searchCompanyTypes and _selectedCompanyType stay null, so GetItems
        /// searches the default Charterer, Owner, Manager and Broker types with no office and no
        /// search text.
        /// </summary>
        public CustomerCollectionViewModel()
            : base(false)
        {
        }

        /// <summary>
        /// listOfCompanies must not be null, because Select is called on it directly. Refresh runs
        /// here only in design mode, so outside the designer the first load has to be triggered
        /// elsewhere.
        /// </summary>
        public CustomerCollectionViewModel(string searchText, List<CompanyTypeEnum> listOfCompanies, CompanyTypeEnum? companyType, VesselManOffType? selectedVesselManagementType, LookupViewModel SelectedOffice = null)
            : base(false)
        {
            if (_companySearchPagedRequest == null)
            {
                _companySearchPagedRequest = new CompanySearchPagedRequest();
            }
            AutoPage = true;
            _searchText = searchText;
            _searchCompanyTypes = new List<String>();
            // An empty listOfCompanies still gives a non-null list, and GetItems sends that empty
            // list as-is instead of falling back to the default types.
            _searchCompanyTypes.AddRange(listOfCompanies.Select(x => x.GetKeyValue()));
            _vesselManagementType = selectedVesselManagementType;
            _selectedCompanyType = companyType;
            _selectedOffice = SelectedOffice;
            if (IsInDesignMode)
            {
                Refresh();
            }
        }

        public override void Cleanup()
        {
            AutoPage = false;

            if(_searchCompanyTypes != null)
                _searchCompanyTypes.Clear();

            // The office view model passed to the constructor is cleaned up here, so the caller
            // must not reuse it after this collection is cleaned up.
            if (_selectedOffice != null)
            {
                _selectedOffice.Cleanup();
                _selectedOffice = null;
            }

            if (_officeVesselResponse != null)
            {
                _officeVesselResponse.Clear();
                _officeVesselResponse = null;
            }


            OnSelectedItemChange = null;
            _selectedCompanyType = null;
            base.Cleanup();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Invoked before the base selection handling whenever the selected item changes; Cleanup
        /// sets it to null.
        /// </summary>
        public Action OnSelectedItemChange;
        #region _searchText
        private string _searchText;
        #endregion _searchText
        #region _searchCompanyTypes
        private readonly List<String> _searchCompanyTypes;
        #endregion _searchCompanyTypes
        #region _selectedCompanyType
        private CompanyTypeEnum? _selectedCompanyType;
        private VesselManOffType? _vesselManagementType { get; set; }
        #endregion _selectedCompanyType
        #region _companySearchPagedRequest
        private CompanySearchPagedRequest _companySearchPagedRequest = new CompanySearchPagedRequest();
        private LookupViewModel _selectedOffice;
        /// <summary>
        /// Holds the joined result of the latest GetCompanyList call that succeeded. It is replaced
        /// only when all three detail calls complete.
        /// </summary>
        private List<CompanySearchResponse> _officeVesselResponse = null;

        #endregion _companySearchPagedRequest

        #endregion Properties

        #region Private/Protected Methods

        /// <summary>
        /// Only the office path returns the whole list as a single page. For 12 joined companies it
        /// builds (vms, 1, 12, 12, 1): one page of 12 records, page size 12, page 1, matching the
        /// TotalPages, TotalRecords, PageSize, PageNumber order used below. An office path that
        /// yields nothing returns EmptyResult and does not fall back to the search.
        /// </summary>
        protected override async Task<ScrollResult<List<CompanyLookupWrapper>>> GetItems(PagedRequest request, CancellationToken token)
        {
            if(_selectedOffice != null && !string.IsNullOrWhiteSpace(_selectedOffice.Identifier))
            {
                await GetCompanyList(_selectedOffice.Identifier);
                if(_officeVesselResponse != null && _officeVesselResponse.Any())
                {
                    var vms = _officeVesselResponse.Select(x => new CompanyLookupWrapper(NavigationContext, x)).ToList();

                    return new ScrollResult<List<CompanyLookupWrapper>>
                        (vms, 1, _officeVesselResponse.Count() ,_officeVesselResponse.Count(), 1);
                }
            }
            else
            {
                if (_companySearchPagedRequest.Request == null)
                {
                    _companySearchPagedRequest.Request = new CompanySearchRequest();
                }

                // A null or empty search text is sent as an empty company name, so the search is
                // filtered only by type and the flags below.
                _companySearchPagedRequest.Request.CompanyName = !string.IsNullOrEmpty(_searchText) ? _searchText : "";
                _companySearchPagedRequest.Request.FetchAPValid = true;


                _companySearchPagedRequest.Request.IsFullTextSearch = true;
                _companySearchPagedRequest.Request.FetchOnlyActivatedAccountingCompanies = true;
                // The caller's PagedRequest object is stored and changed in place, with its
                // PageSize forced to 5000.
                _companySearchPagedRequest.PagedRequest = request;
                _companySearchPagedRequest.PagedRequest.PageSize = 5000;

                PagedResponse<List<CompanySearchResponse>> result = null;

                // A single chosen company type wins over the constructor's type list; only when
                // both are null are the four default types used.
                if (_selectedCompanyType != null)
                {
                    _companySearchPagedRequest.Request.CompanyTypeIds = new List<String>() { _selectedCompanyType.Value.GetKeyValue() };
                }
                else if (_searchCompanyTypes != null)
                {
                    _companySearchPagedRequest.Request.CompanyTypeIds = _searchCompanyTypes;
                }
                else
                {
                    _companySearchPagedRequest.Request.CompanyTypeIds = new List<String>() { CompanyTypeEnum.Charterer.GetKeyValue(),
                                                                                              CompanyTypeEnum.Owner.GetKeyValue(),
                                                                                              CompanyTypeEnum.Manager.GetKeyValue(),
                                                                                              CompanyTypeEnum.Broker.GetKeyValue() };

                }

                if (_vesselManagementType != null)
                {
                    // Crew sets IsCrewVessel and every other value sets IsTechVessel. These flags
                    // are only ever set to true on the reused request.
                    if (_vesselManagementType == VesselManOffType.Crew)
                    {
                        _companySearchPagedRequest.Request.IsCrewVessel = true;
                    }
                    else
                    {
                        _companySearchPagedRequest.Request.IsTechVessel = true;
                    }
                }
                // Cancellation is swallowed, which leaves result null so the method returns
                // EmptyResult; any other exception propagates to the caller.
                try
                {
                    result = await VMService.DataService.SSFinanceAPI.SearchCompanies(_companySearchPagedRequest, token);
                }
                catch (OperationCanceledException)
                {
                }
                if (result != null && result.Result != null)
                {
                    var vms = result.Result.Select(x => new CompanyLookupWrapper(NavigationContext, x)).ToList();

                    return new ScrollResult<List<CompanyLookupWrapper>>
                        (vms, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
                }
            }
           
            return ScrollResult<List<CompanyLookupWrapper>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            if (OnSelectedItemChange != null)
                OnSelectedItemChange();
            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// The current cancellation token is released first, then the items are cleaned up and
        /// cleared before the base reset runs.
        /// </summary>
        public override void Reset()
        {
            ReleaseCurrentCancelationToken();
            CleanupItems();
            ClearItems();
            base.Reset();
        }
        #endregion Private/Protected Methods

        #region Public Methods
        /// <summary>
        /// Called only from GetItems. It fills _officeVesselResponse and returns nothing, so
        /// callers read the outcome from that field.
        /// </summary>
        private async Task GetCompanyList(string officeId)
        {
            VesFleetDetailRequestV2 fleetRequest = new VesFleetDetailRequestV2();
            List<VesFleetDetailResponseV2> fleetResponse = new List<VesFleetDetailResponseV2>();
            fleetRequest.officeId = new List<String>() { officeId };
            fleetRequest.fleetType = new List<String>() { FleetType.Owned.GetKeyValue() };
            fleetRequest.deptId = new List<String>() { Departments.Operations.GetKeyValue() };
            fleetRequest.fetchActiveOnly = true;

            // Every AddIsBusy is matched by a RemoveIsBusy in a finally block, so the busy count
            // is restored even when a call is cancelled or throws.
            AddIsBusy();
            try
            {
                // If this call is cancelled, fleetResponse keeps the empty list created above, and
                // the method then ends without touching _officeVesselResponse.
                fleetResponse = await VMService.DataService.FleetAPI.GetVesFleetDetails(fleetRequest, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();

            }

            // A whitespace-only coyId passes this check but is dropped by the IsNullOrWhiteSpace
            // filter below. That is why coyIds is checked again before the detail calls.
            if (fleetResponse != null && fleetResponse.Any() && fleetResponse.Any(x => !string.IsNullOrEmpty(x.coyId)))
            {
                Task<List<AccountingCompanyDetails>> accCompanyResponse = null;
                Task<List<NodeJsContracts.CompanyAuxDetailsV2>> companyResponse = null;
                Task<List<VesManagementDetailResponse>> vesselManagementResponse = null;

                List<string> coyIds = new List<string>();
                coyIds = fleetResponse.Where(x => !string.IsNullOrWhiteSpace(x.coyId)).Select(x => x.coyId).ToList();
                if (coyIds != null && coyIds.Any())
                {
                    AddIsBusy();
                    try
                    {
                        // All three requests start together, and each task is assigned inside the
                        // argument list so its own status can be checked after WhenAll. This
                        // matters most when WhenAll ends by cancellation. The company-details
                        // request also carries the search text as CmpName.
                        await Task.WhenAll(accCompanyResponse = VMService.DataService.AccountServiceOMNI.GetAccCompanyDetails(coyIds, GetCurrentCancellationToken()),
                                        companyResponse = VMService.DataService.CompanyAPI.GetCompanyDetailsByCoyIdV2(new NodeJsContracts.CompanyDetailsByCoyIdRequestV2 { CoyIds = coyIds, CmpName = _searchText }, GetCurrentCancellationToken()),
                                        vesselManagementResponse = VMService.DataService.VesselAPI.GetVesManagementDetailByCoyId(new VesManagementDetailRequest { coyIds = coyIds }, GetCurrentCancellationToken())
                        );
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    // The join runs only if all three tasks ran to completion with non-null
                    // results; a cancelled or faulted call leaves _officeVesselResponse as it was.
                    if (accCompanyResponse != null && accCompanyResponse.Status == TaskStatus.RanToCompletion && accCompanyResponse.Result != null
                        && companyResponse != null && companyResponse.Status == TaskStatus.RanToCompletion && companyResponse.Result != null 
                        && vesselManagementResponse != null && vesselManagementResponse.Status == TaskStatus.RanToCompletion && vesselManagementResponse.Result != null)
                    {
                        // Both joins are inner joins on the company id, so a company appears only
                        // if it is also in the accounting and vessel-management results. Duplicate
                        // ids multiply the rows: one company entry, one accounting entry and two
                        // vessel-management entries for the same id give two CompanySearchResponse
                        // rows.
                        _officeVesselResponse = companyResponse.Result.Join(accCompanyResponse.Result, cmpResponse => cmpResponse.CoyId, accCmpResponse => accCmpResponse.CoyId, (cmpResponse, accCmpResponse) => new { cmpResponse, accCmpResponse })
                                                                     .Join(vesselManagementResponse.Result, a => a.cmpResponse.CoyId, vesMgmtResponse => vesMgmtResponse.coyId, (a, vesMgmtResponse) => new CompanySearchResponse()
                                                                     {
                                                                             CompanyId = a.cmpResponse.CmpId,
                                                                             CompanyName = a.cmpResponse.CmpName,
                                                                             AccountingCompanyId = a.cmpResponse.CoyId,
                                                                             IsAPValid = a.accCmpResponse.CoyEntityAPValid,

                                                                        }).ToList();
                    }



                }
            }
        }
        #endregion Public Methods
    }
}
