/*
 * Backs a vessel quick-search box. GetItems turns the typed text into a VesselLookupSearchRequest,
 * using the filter flags set at construction, and queries the marine service. Lookup opens the
 * full vessel lookup page with a VesselLookupParameter, whose callback writes the vessel picked
 * there back into SelectedItem. Apart from ImoNumber, the filter values are set only by the
 * constructors. UpdateSelectionFromId and UpdateSelectionFromName set the selection from outside,
 * either by fetching one vessel or by taking the first quick-search match. Each direct service
 * call is bracketed by AddIsBusy and RemoveIsBusy.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class CommonVesselLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<VesselLookupWrapper>>
    {
        private bool _showPurchasingDateColumns;
        private bool _isVesselsCurrentlyInManagement;
        private readonly bool _fetchOnlyActivatedAccountingCompanies;
        /// <summary>
        /// Nullable, and left null by the constructors that don't take it; the quick search sends
        /// it as it is.
        /// </summary>
        private readonly bool? _fetchOnlyActivatedCoys;
        /// <summary>
        /// Set only by the constructor that takes a VesselLookupParameter; otherwise it stays null.
        /// </summary>
        private bool? _avoidCoyIdCheck;
        private bool _isVesselsInPurchasingManagement;
        private string _imoNumber;

        public bool ShowPurchasingDateColumns => _showPurchasingDateColumns;

        public bool IsVesselsCurrentlyInManagement => _isVesselsCurrentlyInManagement;
        public bool? AvoidCoyIdCheck => _avoidCoyIdCheck;
        public bool IsVesselsInPurchasingManagement => _isVesselsInPurchasingManagement;
        /// <summary>
        /// The only filter value that can change after construction; the next GetItems call sends
        /// whatever it holds.
        /// </summary>
        public string ImoNumber { get => _imoNumber; set => _imoNumber = value; }
        public bool IsTechnical { get; set; }

        /// <summary>
        /// Leaves first-result default selection off and shows the purchasing date columns. The
        /// activation and purchasing-management filters stay false and the nullable ones stay null.
        /// </summary>
        public CommonVesselLookupControlViewModel(INavigationContext context, Action<BaseScrollItem<VesselLookupWrapper>> selectedVesselChanged = null, bool isVesselsCurrentlyInManagement = false) : base(context, selectedVesselChanged, false)
        {
            AllowLookup = true;
            _showPurchasingDateColumns = true;
            _isVesselsCurrentlyInManagement = isVesselsCurrentlyInManagement;
        }

        public CommonVesselLookupControlViewModel(INavigationContext context, Action<BaseScrollItem<VesselLookupWrapper>> selectedVesselChanged, bool isVesselsCurrentlyInManagement, bool enableFirstResultDefaultSelection) : base(context, selectedVesselChanged, enableFirstResultDefaultSelection)
        {
            AllowLookup = true;
            _showPurchasingDateColumns = true;
            _isVesselsCurrentlyInManagement = isVesselsCurrentlyInManagement;
        }

        /// <summary>
        /// Same as the overloads above, except that the caller decides whether the purchasing date
        /// columns show. The next two overloads chain to this one.
        /// </summary>
        public CommonVesselLookupControlViewModel(INavigationContext context, Action<BaseScrollItem<VesselLookupWrapper>> selectedVesselChanged, bool isVesselsCurrentlyInManagement, bool enableFirstResultDefaultSelection, bool showPurchasingDateColumns) : base(context, selectedVesselChanged, enableFirstResultDefaultSelection)
        {
            _showPurchasingDateColumns = showPurchasingDateColumns;
            AllowLookup = true;
            _isVesselsCurrentlyInManagement = isVesselsCurrentlyInManagement;
        }

        /// <summary>
        /// Chains to the overload above, then adds the accounting-company activation filter; the
        /// readonly field can still be assigned because this is a constructor.
        /// </summary>
        public CommonVesselLookupControlViewModel(INavigationContext context, Action<BaseScrollItem<VesselLookupWrapper>> selectedVesselChanged, bool isVesselsCurrentlyInManagement, bool enableFirstResultDefaultSelection, bool showPurchasingDateColumns, bool fetchOnlyActivatedAccountingCompanies) : this(context, selectedVesselChanged, isVesselsCurrentlyInManagement, enableFirstResultDefaultSelection, showPurchasingDateColumns)
        {
            _fetchOnlyActivatedAccountingCompanies = fetchOnlyActivatedAccountingCompanies;
        }

        public CommonVesselLookupControlViewModel(INavigationContext context, Action<BaseScrollItem<VesselLookupWrapper>> selectedVesselChanged, bool isVesselsCurrentlyInManagement, bool enableFirstResultDefaultSelection, bool showPurchasingDateColumns, bool fetchOnlyActivatedAccountingCompanies, bool? fetchOnlyActivatedCoys) : this(context, selectedVesselChanged, isVesselsCurrentlyInManagement, enableFirstResultDefaultSelection, showPurchasingDateColumns, fetchOnlyActivatedAccountingCompanies)
        {
            _fetchOnlyActivatedCoys = fetchOnlyActivatedCoys;
        }

        /// <summary>
        /// Takes every filter from one parameter object. With a null parameter the booleans stay
        /// false and the nullable flags null, so unlike the other overloads the purchasing date
        /// columns are hidden.
        /// </summary>
        public CommonVesselLookupControlViewModel(INavigationContext context, Action<BaseScrollItem<VesselLookupWrapper>> selectedVesselChanged, VesselLookupParameter parameter, bool enableFirstResultDefaultSelection) : base(context, selectedVesselChanged, enableFirstResultDefaultSelection)
        {
            AllowLookup = true;
            if (parameter != null)
            {
                _isVesselsCurrentlyInManagement = parameter.IsVesselsCurrentlyInManagement;
                _avoidCoyIdCheck = parameter.AvoidCoyIdCheck;
                _isVesselsInPurchasingManagement = parameter.IsVesselsInPurchasingManagement;
                _fetchOnlyActivatedCoys = parameter.FetchOnlyActivatedCoys;
                _fetchOnlyActivatedAccountingCompanies = parameter.FetchOnlyActivatedAccountingCompanies;
                _showPurchasingDateColumns = parameter.ShowPurchasingDateColumns;
            }
        }

        protected override async Task<ScrollResult<List<BaseScrollItem<VesselLookupWrapper>>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            // Blank or whitespace-only text returns the empty result without calling the service.
            if (string.IsNullOrWhiteSpace(searchText))
            {
                return ScrollResult<List<BaseScrollItem<VesselLookupWrapper>>>.EmptyResult();
            }

            // Raises the busy count before the call. The finally block lowers it again on success,
            // on cancellation and on any other exception, so the indicator doesn't stay on.
            AddIsBusy();

            var vesselFilter = GetVesselFilter(searchText);
            List<ManagementVesselDetail> result = null;

            try
            {
                // A cancelled token ends here with result still null, which falls through to the
                // empty result below. Other exceptions propagate after the finally block has run.
                result = await VMService.DataService.SSMarineAPI.GetVesselLookupSearch(vesselFilter, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Only a non-empty list is wrapped; null and empty both give the empty result.
            if (result != null && result.Any())
            {
                // The service returns an unpaged list, so it is presented as one page. For
                // example, three vessels give TotalPages 1, TotalRecords 3 and PageSize 1, with
                // PageNumber left at the PagedResponse default.
                var data = new PagedResponse<List<BaseScrollItem<VesselLookupWrapper>>>
                {
                    Result = result.Select(x => new BaseScrollItem<VesselLookupWrapper>(new VesselLookupWrapper(x)))
                        .ToList(),
                    TotalPages = 1,
                    TotalRecords = result.Count,
                    PageSize = 1
                };
                return new ScrollResult<List<BaseScrollItem<VesselLookupWrapper>>>(data.Result, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }

            return ScrollResult<List<BaseScrollItem<VesselLookupWrapper>>>.EmptyResult();
        }

        /// <summary>
        /// Opens the full lookup page only when the base CanLookup allows it; the page reports the
        /// chosen vessel back through SelectedItemChanged.
        /// </summary>
        protected override void Lookup()
        {
            if (CanLookup())
            {
                VMService.ModuleNavigationService.Common.NavigateCommonVesselLookup(NavigationContext, GetVesselLookupParameter());
            }
        }

        /// <summary>
        /// Sends the typed text as both VesselName and AccountingCompanyId with IsQuickSearch set,
        /// so the same text is offered as a name and as a company id. The remaining flags are
        /// copied straight from this instance.
        /// </summary>
        private VesselLookupSearchRequest GetVesselFilter(string searchText)
        {
            return new VesselLookupSearchRequest
            {
                VesselName = searchText, AccountingCompanyId = searchText,
                IsVesselsCurrentlyInManagement = IsVesselsCurrentlyInManagement, IsQuickSearch = true,
                FetchOnlyActivatedAccountingCompanies = _fetchOnlyActivatedAccountingCompanies,
                FetchOnlyActivatedCoys = _fetchOnlyActivatedCoys, AvoidCoyIdCheck = _avoidCoyIdCheck,
                IsVesselInPurchasingManagement = _isVesselsInPurchasingManagement,
                ImoNumber = ImoNumber
            };
        }

        /// <summary>
        /// Carries the settings the full lookup page reads, plus SelectedItemChanged as the
        /// callback that brings the page's choice back into this control.
        /// </summary>
        private VesselLookupParameter GetVesselLookupParameter()
        {
            return new VesselLookupParameter
            {
                IsVesselsCurrentlyInManagement = IsVesselsCurrentlyInManagement,
                SelectedVesselChange = SelectedItemChanged,
                ShowPurchasingDateColumns = ShowPurchasingDateColumns,
                FetchOnlyActivatedAccountingCompanies = _fetchOnlyActivatedAccountingCompanies,
                AvoidCoyIdCheck = _avoidCoyIdCheck,
                IsVesselsInPurchasingManagement = _isVesselsInPurchasingManagement
            };
        }

        /// <summary>
        /// Loads one vessel by id and makes it the selection. If the call is cancelled or returns
        /// null, the current selection is kept.
        /// </summary>
        public async Task UpdateSelectionFromId(string id)
        {
            VesselDetails vessel = null;
            AddIsBusy();
            try
            {
                // Passes a default token, so this fetch can't be cancelled through the base
                // class's cancellation token.
                vessel = await VMService.DataService.VesselServiceCoreAPI.GetVesselLightById(id, default(CancellationToken));
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (vessel != null)
            {
                // Unlike GetItems, this builds the wrapper from VesselDetails together with the
                // navigation context.
                SelectedItem = new BaseScrollItem<VesselLookupWrapper> { Entity = new VesselLookupWrapper(vessel, NavigationContext) };
            }
        }

        /// <summary>
        /// Runs the same quick search that typing the name would, then takes the first match. An
        /// empty or null name, or a search with no match, leaves the selection as it is.
        /// </summary>
        public async Task UpdateSelectionFromName(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                // GetItems already manages the busy indicator and swallows cancellation, so this
                // call needs no extra handling around it.
                var search = await GetItems(new PagedRequest(), name, GetCurrentCancellationToken());
                if (search != null && search.Result.Any())
                {
                    SelectedItem = search.Result.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// The callback handed to the full lookup page. Anything that isn't a
        /// BaseScrollItem&lt;VesselLookupWrapper&gt;, null included, is ignored.
        /// </summary>
        private void SelectedItemChanged(object selectedVessel)
        {
            if (selectedVessel is BaseScrollItem<VesselLookupWrapper> vessel)
            {
                SelectedItem = vessel;
            }
        }

        /// <summary>
        /// Read-only view of a filter set only by the constructors; GetItems sends it with every
        /// quick search.
        /// </summary>
        public bool FetchOnlyActivatedAccountingCompanies
        {
            get { return _fetchOnlyActivatedAccountingCompanies; }
        }

        public bool? FetchOnlyActivatedCoys
        {
            get { return _fetchOnlyActivatedCoys; }
        }
    }
}
