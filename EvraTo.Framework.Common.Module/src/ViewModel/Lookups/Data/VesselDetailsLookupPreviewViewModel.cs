/*
 * Builds vessel lookup rows from a vessel name and/or a company id by chaining vessel and company
 * API calls and joining their results. GetItems resets the shared response lists, marks the view
 * busy and awaits GetVesselLookupDetailsAsync, passing it the current cancellation token. That
 * method fills the lists in a fixed order: vessels and management rows are each fetched from the
 * other side, companies come from the CoyId and from management aux codes, and companies with an
 * "EVESS" service start a second aux-code pass. The rows of two joins are combined with Union into
 * the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Company;
using EvraTo.Framework.Common.Model.Company.NodeJs;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Maintainer;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public partial class VesselDetailsLookupPreviewViewModel : SpecialisedObservableCollection<VesselDetailsForLookupViewModel>
    {

        #region Private Properties

        /// <summary>
        /// These response lists are shared between the steps of GetVesselLookupDetailsAsync and
        /// rebuilt on each GetItems call; an API call may set any of them to null.
        /// </summary>
        private List<VesselDetailsResponse> _vesselDetailsResponses;
        private List<CompanyAuxCodeDetailsResponse> _companyDetailsResponses;
        private List<VesWelnerenDetailsResponseV2> _vesselManagmentResponse;
        private List<CompanyServiceDetailsResponse> _companyServiceDetailsResponses;
        /// <summary>
        /// Management rows whose VmoId is in this list are left out of the direct vessel join, and
        /// are the only rows used to pick vessels in the aux-code pass.
        /// </summary>
        private List<string> _vesselTPAType = new List<string> { "GLAS00000005", "GLAS00000001" };

        #endregion

        #region Constructor

        public VesselDetailsLookupPreviewViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        #endregion

        #region Initialise properties

        /// <summary>
        /// Gives each list an empty instance, so a search with only one field set still finds an
        /// empty list rather than null for the side it does not query.
        /// </summary>
        private void InitialiseNodeJsApiResponsePrivateProperties()
        {
            _vesselManagmentResponse = new List<VesWelnerenDetailsResponseV2>();
            _vesselDetailsResponses = new List<VesselDetailsResponse>();
            _companyDetailsResponses = new List<CompanyAuxCodeDetailsResponse>();
            _companyServiceDetailsResponses = new List<CompanyServiceDetailsResponse>();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns null when both search fields are empty or the search is cancelled; other
        /// exceptions reach the caller.
        /// </summary>
        public async Task<List<VesselDetailsForLookup>> GetItems()
        {
            // Cleanup clears and nulls three lists, then initialise replaces all four with new
            // empty ones; the service list is reset only here.
            CleanUpNodeJsApiResponsePrivateProperties();
            InitialiseNodeJsApiResponsePrivateProperties();
            if (!string.IsNullOrEmpty(VesselName) || !string.IsNullOrEmpty(VesselCoyId))
            {
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                List<VesselDetailsForLookup> response = null;

                // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy mark is
                // released on success, cancellation or error.
                AddIsBusy();
                try
                {
                    // Cancellation is swallowed, leaving response null.
                    response =await GetVesselLookupDetailsAsync(token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }
                return response;
            }
            return null;
        }

        #endregion

        #region Private Methods

        private async Task<List<VesselDetailsForLookup>> GetVesselLookupDetailsAsync(System.Threading.CancellationToken token)
        {

            // A name search fetches matching vessels and a CoyId search fetches that company's
            // management rows; with both fields set, both calls run.
            if (!string.IsNullOrEmpty(VesselName))
                _vesselDetailsResponses = await VMService.DataService.VesselAPI.GetVesselDetails(new VesselDetailsRequest()
                {
                    VesselName = VesselName
                }, token).ConfigureAwait(false);

            if (!string.IsNullOrEmpty(VesselCoyId))
                _vesselManagmentResponse = await VMService.DataService.VesselAPI.GetVesselManagementDetails(new VesselManagementRequestV2()
                {
                    CoyId = VesselCoyId
                }, token).ConfigureAwait(false);

            List<VesWelnerenDetailsResponseV2> vesManagementDetailsLocal =null;
            // Management rows for the vessels found by name are queried by distinct VesselId and
            // kept local, because they also drive the aux-code company lookup below.
            if (_vesselDetailsResponses != null && _vesselDetailsResponses.Any())
            {
                vesManagementDetailsLocal = await VMService.DataService.VesselAPI.GetVesselManagementDetails(new VesselManagementRequestV2()
                {
                    VesIds = _vesselDetailsResponses.Select(x => x.VesselId).Distinct().ToList()
                }, token).ConfigureAwait(false);
            }
            // Vessels named by the CoyId management rows are fetched and appended only when their
            // VesselId is new; e.g. a name search giving A and B plus CoyId rows for B and C
            // yields A, B and C.
            if (_vesselManagmentResponse != null && _vesselManagmentResponse.Any())
            {
                var managementVessel = await VMService.DataService.VesselAPI.GetVesselDetails(new VesselDetailsRequest()
                {
                    VesselIds = _vesselManagmentResponse.Select(x => x.VesId).ToList()
                }, token).ConfigureAwait(false);
                if (managementVessel != null && managementVessel.Any())
                {
                    // The name-search call may have returned null, so the list is recreated before
                    // AddRange.
                    if (_vesselDetailsResponses == null || !_vesselDetailsResponses.Any())
                    {
                        _vesselDetailsResponses = new List<VesselDetailsResponse>();
                    }

                    _vesselDetailsResponses.AddRange(managementVessel.Where(p2 => !_vesselDetailsResponses.Any(p1 => p1.VesselId == p2.VesselId)));
                }
            }

            if (vesManagementDetailsLocal != null && vesManagementDetailsLocal.Any())
            {
                if (_vesselManagmentResponse == null || !_vesselManagmentResponse.Any())
                {
                    _vesselManagmentResponse = new List<VesWelnerenDetailsResponseV2>();
                }

                // Merges the by-vessel management rows into the by-CoyId rows, skipping any WelnerenId
                // already held.
                _vesselManagmentResponse.AddRange(vesManagementDetailsLocal.Where(p2 => !_vesselManagmentResponse.Any(p1 => p1.WelnerenId == p2.WelnerenId)));
            }

            // Company rows for the searched CoyId; this call replaces the empty list set by
            // initialise.
            if (!string.IsNullOrEmpty(VesselCoyId))
                _companyDetailsResponses = await VMService.DataService.CompanyAPI.GetCompanyDetailsByCoyId(VesselCoyId, token).ConfigureAwait(false);


            if (vesManagementDetailsLocal != null && vesManagementDetailsLocal.Any())
            {
                // Empty aux codes are skipped, and the companies found are appended only when
                // their CmpId is not already held.
                var managementAuxCodesDetails = await VMService.DataService.CompanyAPI.GetCompanyDetailsByAuxCodes(vesManagementDetailsLocal.Where(x => !string.IsNullOrEmpty(x.AuxCode)).Select(x => x.AuxCode).Distinct().ToList(), token).ConfigureAwait(false);
                if (_companyDetailsResponses == null || !_companyDetailsResponses.Any())
                {
                    _companyDetailsResponses = new List<CompanyAuxCodeDetailsResponse>();
                }
                if (managementAuxCodesDetails != null && managementAuxCodesDetails.Any())
                    _companyDetailsResponses.AddRange(managementAuxCodesDetails.Where(p2 => !_companyDetailsResponses.Any(p1 => p1.CmpId == p2.CmpId)));
            }

            List<VesWelnerenDetailsResponseV2> vesManagementAuxCode = new List<VesWelnerenDetailsResponseV2>();
            List<VesselDetailsResponse> vesAuxCode = new List<VesselDetailsResponse>();

            if (_companyDetailsResponses != null && _companyDetailsResponses.Any())
            {
                // Service rows are requested for every distinct CmpId gathered from both company
                // sources.
                _companyServiceDetailsResponses = await VMService.DataService.CompanyAPI.GetCompanyServiceDetails(
                    _companyDetailsResponses.Select(x => x.CmpId).Distinct().ToList()
                    , token).ConfigureAwait(false);

                // Only companies having an "EVESS" service row continue; joining on CmpId yields
                // their AuxiliaryCode values as keys for a second management query.
                if (_companyServiceDetailsResponses != null && _companyServiceDetailsResponses.Any(x => string.Equals(x.CmtId, "EVESS")))
                {
                    var auxilaryCode = _companyDetailsResponses.Join(
                            _companyServiceDetailsResponses.Where(x => string.Equals(x.CmtId, "EVESS")),
                            cmp => cmp.CmpId,
                            cmpsrv => cmpsrv.CmpId,
                            (cmp, cmpsrv) => cmp.AuxiliaryCode
                        ).Distinct().ToList();

                    if (auxilaryCode != null && auxilaryCode.Any())
                    {
                        vesManagementAuxCode = await VMService.DataService.VesselAPI.GetVesselManagementDetails(new VesselManagementRequestV2()
                        {
                            AuxCodes = auxilaryCode
                        }, token).ConfigureAwait(false);

                        if (vesManagementAuxCode != null && vesManagementAuxCode.Any())
                        {
                            // Only management rows with a listed VmoId supply vessel ids; if none
                            // do, vesAuxCode stays empty and companyCoy has no rows.
                            var vesIds = vesManagementAuxCode.Where(x => _vesselTPAType.Contains(x.VmoId)).Select(x => x.VesId).Distinct().ToList();
                            if (vesIds != null && vesIds.Any())
                            {
                                vesAuxCode = await VMService.DataService.VesselAPI.GetVesselDetails(new VesselDetailsRequest()
                                {
                                    VesselIds = vesIds
                                }, token).ConfigureAwait(false);
                            }
                        }
                    }
                }
            }

            // Left join of each vessel to its management rows by VesId, skipping listed VmoIds and
            // rows without CoyId. E.g. vessel A with two matching rows gives two rows; vessel B
            // with none gives one row whose management fields are null. With CheckCoyId set, rows
            // lacking AccountingCompanyId are then dropped, so B disappears.
            var vesselCoy = _vesselDetailsResponses.SelectMany(v => _vesselManagmentResponse
                    .Where(mgmt => v != null && mgmt != null && v.VesselId == mgmt.VesId && (!_vesselTPAType.Contains(mgmt.VmoId) && !string.IsNullOrEmpty(mgmt.CoyId)))
                    .DefaultIfEmpty(),
                    (v, mgmt) => new VesselDetailsForLookup
                    {
                        VesselId = v.VesselId,
                        VesselName = v.VesselName,
                        AccountingCompanyId = mgmt?.CoyId,
                        ManagementEndDate = mgmt?.ManagementEndDate,
                        ManagementStartDate = mgmt?.ManagementStartDate,
                        VesselManagementId = mgmt?.WelnerenId,
                        VesselManagementPurchasingDateEnd = mgmt?.VesselManagementPurchasingDateEnd,
                        VesselManagementPurchasingDateStart = mgmt?.VesselManagementPurchasingDateStart,
                    }).Where(x => !CheckCoyId || !string.IsNullOrEmpty(x.AccountingCompanyId)).ToList();

            // Joins aux-code vessels to all their aux-code management rows by vessel id, then to
            // company rows by AuxCode against AuxiliaryCode; AccountingCompanyId comes from the
            // company's CoyId, not from the management row.
            var companyCoy = vesAuxCode.GroupJoin(vesManagementAuxCode
            ,
                v => v.VesselId,
                mgmt => mgmt.VesId,
                (v, vmgmt) => new { v, vmgmt }
            ).SelectMany(a => a.vmgmt.DefaultIfEmpty(),
                (a, vesmgmt) => new { a.v, vesmgmt }
            ).GroupJoin(_companyDetailsResponses,
                a => a.vesmgmt.AuxCode,
                cmp => cmp.AuxiliaryCode,
                (a, vcmp) => new { a.v, a.vesmgmt, vcmp }
            ).SelectMany(a => a.vcmp.DefaultIfEmpty(),
                (a, vescmp) => new VesselDetailsForLookup
                {
                    VesselId = a.v.VesselId,
                    VesselName = a.v.VesselName,
                    AccountingCompanyId = vescmp?.CoyId,
                    ManagementEndDate = a.vesmgmt?.ManagementEndDate,
                    ManagementStartDate = a.vesmgmt?.ManagementStartDate,
                    VesselManagementId = a.vesmgmt?.WelnerenId,
                    VesselManagementPurchasingDateEnd = a.vesmgmt?.VesselManagementPurchasingDateEnd,
                    VesselManagementPurchasingDateStart = a.vesmgmt?.VesselManagementPurchasingDateStart,
                }).Where(x => !CheckCoyId || !string.IsNullOrEmpty(x.AccountingCompanyId)).ToList();

            // Union removes items that the default equality comparer of VesselDetailsForLookup
            // treats as equal; vesselCoy rows come first.
            List<VesselDetailsForLookup> result = vesselCoy.Union(companyCoy).ToList();
            return result;
        }

        #endregion

        #region Cleanup
        /// <summary>
        /// Lists are cleared before being nulled, so any other holder of the same list instance
        /// also sees it empty.
        /// </summary>
        private void CleanUpNodeJsApiResponsePrivateProperties()
        {
            if (_companyDetailsResponses != null)
            {
                _companyDetailsResponses.Clear();
                _companyDetailsResponses = null;
            }
            if (_vesselManagmentResponse != null)
            {
                _vesselManagmentResponse.Clear();
                _vesselManagmentResponse = null;
            }
            if (_vesselDetailsResponses != null)
            {
                _vesselDetailsResponses.Clear();
                _vesselDetailsResponses = null;
            }

        }
        #endregion

        /// <summary>
        /// Searching by this id fetches management rows, company rows and, through them, vessels.
        /// </summary>
        public string VesselCoyId { get; set; }

        /// <summary>
        /// Searching by this name fetches vessels directly.
        /// </summary>
        public string VesselName { get; set; }

        /// <summary>
        /// When true, both joins keep only rows with a non-empty AccountingCompanyId.
        /// </summary>
        public bool CheckCoyId { get; set; }

    }
}
