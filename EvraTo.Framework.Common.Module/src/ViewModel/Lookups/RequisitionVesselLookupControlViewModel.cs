/*
 * Backs a vessel lookup control for requisitions: typed text is sent as a quick search to the
 * procurement service, and the matching management vessels are shown as scroll items, while the
 * lookup button opens a full vessel lookup view. The constructors fix a set of filter flags once,
 * and both GetItems and Lookup read those same flags so the inline search and the full view filter
 * alike. The selection can also be set from code by vessel id or by name, and a choice made in the
 * full view comes back through SelectedItemChanged. Each service call is bracketed by AddIsBusy
 * and RemoveIsBusy so the busy state is raised and dropped in pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class RequisitionVesselLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<VesselLookupWrapper>>
    {
        private bool _showPurchasingDateColumns;
        public bool ShowPurchasingDateColumns
        {
            get => _showPurchasingDateColumns;
            private set => _showPurchasingDateColumns = value;
        }

        private bool _isVesselsCurrentlyInManagement;
        public bool IsVesselsCurrentlyInManagement
        {
            get => _isVesselsCurrentlyInManagement;
        }

        /// <summary>
        /// Set only in the constructors, and copied into every quick-search filter and every
        /// full-lookup parameter.
        /// </summary>
        private readonly bool _fetchOnlyActivatedAccountingCompanies;
        private readonly bool? _fetchOnlyActivatedCoys;
        private bool? _avoidCoyIdCheck;
        public bool? AvoidCoyIdCheck
        {
            get => _avoidCoyIdCheck;
        }

        private bool _isVesselsInPurchasingManagement;
        public bool IsVesselsInPurchasingManagement
        {
            get => _isVesselsInPurchasingManagement;
        }

        /// <summary>
        /// Public field that stays null until a caller sets it; its value at call time is sent as
        /// IsPFDLoy in the quick-search filter and as IsPostFixtureCoy to the full lookup, so it
        /// must be set before searching.
        /// </summary>
        public bool? IsPostFixtureCoy = null;

        /// <summary>
        /// Passes false for first-result default selection to the base and turns the purchasing
        /// date columns on; the activation and coy flags keep their defaults (false and null).
        /// </summary>
        public RequisitionVesselLookupControlViewModel(INavigationContext context, Action<BaseScrollItem<VesselLookupWrapper>> selectedVesselChanged, bool isVesselsCurrentlyInManagement) : base(context, selectedVesselChanged, false)
        {
            AllowLookup = true;
            ShowPurchasingDateColumns = true;
            _isVesselsCurrentlyInManagement = isVesselsCurrentlyInManagement;
        }

        public RequisitionVesselLookupControlViewModel(INavigationContext context, Action<BaseScrollItem<VesselLookupWrapper>> selectedVesselChanged, bool isVesselsCurrentlyInManagement, bool enableFirstResultDefaultSelection) : base(context, selectedVesselChanged, enableFirstResultDefaultSelection)
        {
            AllowLookup = true;
            ShowPurchasingDateColumns = true;
            _isVesselsCurrentlyInManagement = isVesselsCurrentlyInManagement;
        }

        /// <summary>
        /// Unlike the two shorter overloads, takes the purchasing date column choice from the
        /// caller; the two longer overloads chain here and then add the activation filters.
        /// </summary>
        public RequisitionVesselLookupControlViewModel(INavigationContext context, Action<BaseScrollItem<VesselLookupWrapper>> selectedVesselChanged, bool isVesselsCurrentlyInManagement, bool enableFirstResultDefaultSelection, bool showPurchasingDateColumns) : base(context, selectedVesselChanged, enableFirstResultDefaultSelection)
        {
            ShowPurchasingDateColumns = showPurchasingDateColumns;
            AllowLookup = true;
            _isVesselsCurrentlyInManagement = isVesselsCurrentlyInManagement;
        }

        public RequisitionVesselLookupControlViewModel(INavigationContext context, Action<BaseScrollItem<VesselLookupWrapper>> selectedVesselChanged, bool isVesselsCurrentlyInManagement, bool enableFirstResultDefaultSelection, bool showPurchasingDateColumns, bool fetchOnlyActivatedAccountingCompanies) : this(context, selectedVesselChanged, isVesselsCurrentlyInManagement, enableFirstResultDefaultSelection, showPurchasingDateColumns)
        {
            _fetchOnlyActivatedAccountingCompanies = fetchOnlyActivatedAccountingCompanies;
        }

        public RequisitionVesselLookupControlViewModel(INavigationContext context, Action<BaseScrollItem<VesselLookupWrapper>> selectedVesselChanged, bool isVesselsCurrentlyInManagement, bool enableFirstResultDefaultSelection, bool showPurchasingDateColumns, bool fetchOnlyActivatedAccountingCompanies, bool? fetchOnlyActivatedCoys) : this(context, selectedVesselChanged, isVesselsCurrentlyInManagement, enableFirstResultDefaultSelection, showPurchasingDateColumns, fetchOnlyActivatedAccountingCompanies)
        {
            _fetchOnlyActivatedCoys = fetchOnlyActivatedCoys;
        }

        /// <summary>
        /// Builds the filters from a parameter object; with a null parameter every flag keeps its
        /// default (false or null), and the purchasing date columns stay off.
        /// </summary>
        public RequisitionVesselLookupControlViewModel(INavigationContext context, Action<BaseScrollItem<VesselLookupWrapper>> selectedVesselChanged, VesselLookupParameter parameter, bool enableFirstResultDefaultSelection) : base(context, selectedVesselChanged, enableFirstResultDefaultSelection)
        {
            AllowLookup = true;
            if(parameter != null)
            {
                _isVesselsCurrentlyInManagement = parameter.IsVesselsCurrentlyInManagement;
                _avoidCoyIdCheck = parameter.AvoidCoyIdCheck;
                _isVesselsInPurchasingManagement = parameter.IsVesselsInPurchasingManagement;
                _fetchOnlyActivatedCoys = parameter.FetchOnlyActivatedCoys;
                _fetchOnlyActivatedAccountingCompanies = parameter.FetchOnlyActivatedAccountingCompanies;
                _showPurchasingDateColumns = parameter.ShowPurchasingDateColumns;
            }
        }

        protected override async Task<ScrollResult<List<BaseScrollItem<VesselLookupWrapper>>>> GetItems(PagedRequest request, string searchText,
          System.Threading.CancellationToken token)
        {
            // Blank or whitespace text returns an empty result without calling the service, which
            // also makes UpdateSelectionFromName do nothing for such names.
            if (string.IsNullOrWhiteSpace(searchText))
                return ScrollResult<List<BaseScrollItem<VesselLookupWrapper>>>.EmptyResult();

            // The same text goes to both VesselName and AccountingCompanyId, so typing "AB" sends
            // "AB" in both fields and the one text is offered to the service as a vessel name and
            // as an accounting company id.
            var vesselFilter = new ManagementVesselFilter
            {
                VesselName = searchText,
                AccountingCompanyId = searchText,
                IsVesselsCurrentlyInManagement = IsVesselsCurrentlyInManagement,
                IsQuickSearch=true,
                FetchOnlyActivatedAccountingCompanies=this._fetchOnlyActivatedAccountingCompanies,
                FetchOnlyActivatedCoys=this._fetchOnlyActivatedCoys,
                AvoidCoyIdCheck = this._avoidCoyIdCheck,
                IsVesselInPurchasingManagement=this._isVesselsInPurchasingManagement,
                IsPFDLoy=this.IsPostFixtureCoy
            };
            
            try
            {
                AddIsBusy();
                List<ManagementVesselDetail> items = await VMService.DataService.ProcurementServiceAPI.GetManagementVesselLookup(vesselFilter,token);
                // Busy is cleared in the finally block whatever the outcome.
                if (items != null)
                {
                    // The service returns the whole match list at once, so it is wrapped as a
                    // single page: 12 vessels give TotalRecords 12 and TotalPages 1.
                    var data = new PagedResponse<List<BaseScrollItem<VesselLookupWrapper>>>()
                    {
                        Result = items.Select(x => new BaseScrollItem<VesselLookupWrapper>(new VesselLookupWrapper(x))).ToList(),
                        TotalPages = 1,
                        TotalRecords = items.Count,
                        PageSize = 1,
                    };
                    return new ScrollResult<List<BaseScrollItem<VesselLookupWrapper>>>(data.Result, data.TotalPages, data.TotalRecords,
                        data.PageSize, data.PageNumber);
                }
            }
            catch (OperationCanceledException)
            {
                // For search cancellation token will be cancelled on each key press - most (if not all typing) will cancel current task and retry
                // - just catch any task cancelled error and ingore it
            }
            finally
            {
                RemoveIsBusy();
            }

            // Reached when the service returns null or the call was cancelled; any other exception
            // propagates after the finally block has cleared busy.
            return ScrollResult<List<BaseScrollItem<VesselLookupWrapper>>>.EmptyResult();
        }

        /// <summary>
        /// Opens the full vessel lookup view with the same filters as the quick search, passing
        /// SelectedItemChanged as the callback so a vessel picked there becomes this control's
        /// selection.
        /// </summary>
        protected override void Lookup()
        {
            if (CanLookup())
            {
                var parameter = new VesselLookupParameter();
                parameter.IsVesselsCurrentlyInManagement = IsVesselsCurrentlyInManagement;
                parameter.SelectedVesselChange = SelectedItemChanged;
                parameter.ShowPurchasingDateColumns = ShowPurchasingDateColumns;
                parameter.FetchOnlyActivatedCoys = this._fetchOnlyActivatedCoys;
                parameter.FetchOnlyActivatedAccountingCompanies = this._fetchOnlyActivatedAccountingCompanies;
                parameter.AvoidCoyIdCheck = this._avoidCoyIdCheck;
                parameter.IsVesselsInPurchasingManagement = this._isVesselsInPurchasingManagement;
                parameter.IsPostFixtureCoy = this.IsPostFixtureCoy;
                VMService.ModuleNavigationService.Common.NavigateVesselLookup(NavigationContext, parameter);
            }
        }

        /// <summary>
        /// Loads one vessel by id and selects it; if the call is cancelled or returns null the
        /// current selection is left as it was, and any other exception reaches the caller after
        /// busy is cleared.
        /// </summary>
        public async Task UpdateSelectionFromId(string id)
        {
           
            VesselDetails vessel=null;
            AddIsBusy();
            try
            {
                 vessel = await VMService.DataService.VesselServiceCoreAPI.GetVesselLightById(id);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            
            if (vessel!=null)
            {
                // Unlike the search results, this item is built from VesselDetails together with
                // the navigation context.
                SelectedItem = new BaseScrollItem<VesselLookupWrapper>
                {
                    Entity = new VesselLookupWrapper(vessel, NavigationContext),
                };
            }
        }

        public async Task UpdateSelectionFromName(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                // Reuses the quick search with a fresh PagedRequest and the current cancellation
                // token, then selects the first match; with no match the selection is left
                // unchanged.
                var search = await GetItems(new PagedRequest(), name, GetCurrentCancellationToken());
                if (search != null && search.Result.Any())
                    SelectedItem = search.Result.FirstOrDefault();
            }
        }

        /// <summary>
        /// Callback from the full lookup view; null or any object that is not a vessel scroll item
        /// is ignored, so the current selection is never cleared here.
        /// </summary>
        private void SelectedItemChanged(object selectedVessel)
        {
            var selected = selectedVessel as BaseScrollItem<VesselLookupWrapper>;
            if (selected != null)
                SelectedItem = selected;
        }

        /// <summary>
        /// Read-only views of the activation flags fixed at construction.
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
