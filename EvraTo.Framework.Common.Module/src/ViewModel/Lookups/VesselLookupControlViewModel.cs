/*
 * Backs a vessel picker control. Typed text runs a quick search through the vessel service, and a
 * lookup button opens the full vessel lookup screen. The constructors only fix filter flags and
 * display options. GetItems turns those flags plus the search text into a ManagementVesselFilter,
 * and Lookup packs the same flags into a VesselLookupParameter for the navigation service. A
 * vessel chosen on that screen comes back through SelectedItemChanged and becomes SelectedItem.
 * UpdateSelectionFromId and UpdateSelectionFromName let code set the selection without the user,
 * and Cleanup releases the vessel type lists before the base cleanup runs.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.DataServices.Shared;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Contracts.Vessel;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    public class VesselLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<VesselLookupWrapper>>
    {
        public bool ShowPurchasingDateColumns { get => _showPurchasingDateColumns; }
        public bool IsVesselsCurrentlyInManagement { get => _isVesselsCurrentlyInManagement; set => _isVesselsCurrentlyInManagement = value; }
        private bool _showPurchasingDateColumns;
        private bool _isVesselsCurrentlyInManagement;
        /// <summary>
        /// IsPostFixtureCoy is a public field, so callers can change it after construction;
        /// GetItems and Lookup read it at call time, sending it as IsPFDLoy in the quick search and
        /// as IsPostFixtureCoy in the lookup screen parameter.
        /// </summary>
        [SuppressMessage("Design", "CA1051:Do not declare visible instance fields", Justification = "Need for  changes for 1.5.0 release")]
        public bool?  IsPostFixtureCoy;

        /// <summary>
        /// Readonly, so only the constructors set it; when true it narrows the quick search to
        /// activated accounting companies, and the same value is handed to the lookup screen.
        /// </summary>
        private readonly bool _fetchOnlyActivatedAccountingCompanies;
        /// <summary>
        /// Three-valued: null, true and false are passed as they are into the quick-search filter.
        /// </summary>
        private readonly bool? _fetchOnlyActivatedCoys;
        private bool? _avoidCoyIdCheck;
        private bool _isVesselsInPurchasingManagement;
        private List<string> _vesselTypes;
        public bool? AvoidCoyIdCheck { get => _avoidCoyIdCheck; }
        public bool IsVesselsInPurchasingManagement { get => _isVesselsInPurchasingManagement; }
        public List<string> VesselTypes { get => _vesselTypes; }
        /// <summary>
        /// Holds the copy of _vesselTypes that Lookup hands to the lookup screen; it is created on
        /// first use there and released in Cleanup.
        /// </summary>
        private List<string> _vesType;
        private bool _isFetchActiveUserResVesselFlag;

        public bool IsFetchActiveUserResVesselFlag { get => _isFetchActiveUserResVesselFlag; }

        public bool IsCoyVesselLookup { get => _isCoyVesselLookup; }
        public bool IsCoyVesselWithTotalDebitLookup { get => _isCoyVesselWithTotalDebitLookup; }
        public bool IsCoyVesselWithBroker { get => _isCoyVesselWithBroker; }
        public bool IsMultiSelect { get => _isMultiSelect; }
        public bool IsRequired { get => _isRequired; }
        public bool IncludeNull { get => _includeNull; }
        private bool _isCoyVesselLookup;
        private bool _isCoyVesselWithTotalDebitLookup;
        private bool _isCoyVesselWithBroker;
        private bool _isMultiSelect;
        private bool _isRequired;
        private bool _includeNull;

        /// <summary>
        /// Looks up every vessel, not only those currently in management.
        /// </summary>
        public VesselLookupControlViewModel(INavigationContext context)
            : this(context, null)
        {
        }

        /// <summary>
        /// Same as the three-argument form with isVesselsCurrentlyInManagement false, so the search
        /// is not limited to vessels in management and the purchasing date columns are shown.
        /// </summary>
        public VesselLookupControlViewModel(INavigationContext context,
            System.Action<BaseScrollItem<VesselLookupWrapper>> selectedVesselChanged)
            : this(context, selectedVesselChanged, false)
        {
        }

        public VesselLookupControlViewModel(INavigationContext context,
            System.Action<BaseScrollItem<VesselLookupWrapper>> selectedVesselChanged,
            bool isVesselsCurrentlyInManagement)
            : base(context, selectedVesselChanged)
        {
            // Turns the lookup button on and always shows the purchasing date columns for this and
            // the shorter overloads that chain here.
            AllowLookup = true;
            _showPurchasingDateColumns = true;
            _isVesselsCurrentlyInManagement = isVesselsCurrentlyInManagement;
        }

        /// <summary>
        /// Like the three-argument form, but also passes enableFirstResultDefaultSelection to the
        /// base.
        /// </summary>
        public VesselLookupControlViewModel(INavigationContext context,
            System.Action<BaseScrollItem<VesselLookupWrapper>> selectedVesselChanged,
            bool isVesselsCurrentlyInManagement,
            bool enableFirstResultDefaultSelection)
            : base(context, selectedVesselChanged, enableFirstResultDefaultSelection)
        {
            AllowLookup = true;
            _showPurchasingDateColumns = true;
            _isVesselsCurrentlyInManagement = isVesselsCurrentlyInManagement;
        }

        public VesselLookupControlViewModel(INavigationContext context,
            System.Action<BaseScrollItem<VesselLookupWrapper>> selectedVesselChanged,
            bool isVesselsCurrentlyInManagement,
            bool enableFirstResultDefaultSelection,
            bool showPurchasingDateColumns)
            : base(context, selectedVesselChanged, enableFirstResultDefaultSelection)
        {
            // Unlike the shorter forms, the date columns follow the argument instead of always
            // being shown; the six-argument form and the long optional-flag form chain through
            // here.
            _showPurchasingDateColumns = showPurchasingDateColumns;
            AllowLookup = true;
            _isVesselsCurrentlyInManagement = isVesselsCurrentlyInManagement;
        }

        public VesselLookupControlViewModel(INavigationContext context,
              System.Action<BaseScrollItem<VesselLookupWrapper>> selectedVesselChanged,
              bool isVesselsCurrentlyInManagement,
              bool enableFirstResultDefaultSelection,
              bool showPurchasingDateColumns,
              bool fetchOnlyActivatedAccountingCompanies)
          : this(context, selectedVesselChanged, isVesselsCurrentlyInManagement, 
              enableFirstResultDefaultSelection, showPurchasingDateColumns)
        {
            // Assigned after the chained constructor has run; readonly fields may still be set
            // here because this is a constructor body.
            _fetchOnlyActivatedAccountingCompanies = fetchOnlyActivatedAccountingCompanies;
        }

        public VesselLookupControlViewModel(INavigationContext context,
              System.Action<BaseScrollItem<VesselLookupWrapper>> selectedVesselChanged,
              bool isVesselsCurrentlyInManagement,
              bool enableFirstResultDefaultSelection = false,
              bool showPurchasingDateColumns = false,
              bool fetchOnlyActivatedAccountingCompanies = false, 
              bool? fetchOnlyActivatedCoys = null,
              bool enableMultiSelection = false,
              bool isNonPoyAddEditInvoice = false,
              bool isAgent = false,
              bool allowNull = true,
              bool showVesselLookupButton = true,
              bool hideConsolidated = false)
         : this(context, selectedVesselChanged, isVesselsCurrentlyInManagement,
             enableFirstResultDefaultSelection, showPurchasingDateColumns, fetchOnlyActivatedAccountingCompanies)
        {
            // By this point the chain through the six- and five-argument forms has already enabled
            // the lookup and set the date columns from showPurchasingDateColumns; only the extra
            // flags remain to be stored.
            _fetchOnlyActivatedCoys = fetchOnlyActivatedCoys;
            _isMultiSelect = enableMultiSelection;
            IsNonPoyAddEditInvoice = isNonPoyAddEditInvoice;
            IsAgent = isAgent;
            AllowNull = allowNull;
            ShowVesselLookupButton = showVesselLookupButton;
            HideConsolidated = hideConsolidated;
        }

        public VesselLookupControlViewModel(INavigationContext context,
             System.Action<BaseScrollItem<VesselLookupWrapper>> selectedVesselChanged,
             VesselLookupParameter parameter,
             bool enableFirstResultDefaultSelection = false)
          : base(context, selectedVesselChanged, enableFirstResultDefaultSelection)
        {
            AllowLookup = true;
            // When parameter is null every flag keeps its default: the search is not limited to
            // vessels in management, AvoidCoyIdCheck and FetchOnlyActivatedCoys stay null, and,
            // unlike the other constructors, the purchasing date columns stay hidden.
            if (parameter is not null)
            {
                _isVesselsCurrentlyInManagement = parameter.IsVesselsCurrentlyInManagement;
                _avoidCoyIdCheck = parameter.AvoidCoyIdCheck;
                _isVesselsInPurchasingManagement = parameter.IsVesselsInPurchasingManagement;
                _fetchOnlyActivatedCoys = parameter.FetchOnlyActivatedCoys;
                _fetchOnlyActivatedAccountingCompanies = parameter.FetchOnlyActivatedAccountingCompanies;
                _showPurchasingDateColumns = parameter.ShowPurchasingDateColumns;
                // Keeps the caller's list reference rather than a copy, so later changes to
                // parameter.VesselTypes show up here, and Cleanup clears that same list.
                _vesselTypes = parameter.VesselTypes;
                _isFetchActiveUserResVesselFlag = parameter.IsFetchActiveUserResVessel;
            }
        }

        /// <summary>
        /// The flags callers set by name. selectItemOnLoad selects the first result of a search,
        /// showAllVessels looks up every vessel instead of only those in management, and
        /// isPostFixtureCoy limits the search to post-fixture companies; the other flags are kept
        /// on the lookup for the views that show it.
        /// </summary>
        public VesselLookupControlViewModel(INavigationContext context,
             System.Action<BaseScrollItem<VesselLookupWrapper>> selectedVesselChanged,
             bool selectItemOnLoad = false,
             bool useExtendedWidth = false,
             bool loadAsTVFilter = false,
             bool loadVesselCompany = false,
             bool isCoyVesselLookup = false,
             bool isCoyVesselWithTotalDebitLookup = false,
             bool isCoyVesselWithBroker = false,
             bool? isPostFixtureCoy = null,
             bool isMultiSelect = false,
             bool isRequired = false,
             bool includeNull = false,
             bool showAllVessels = false,
             bool commonVesselNavigation = true,
             bool isSelectedNonActive = false)
          : base(context, selectedVesselChanged, selectItemOnLoad)
        {
            CommonVesselNavigation = commonVesselNavigation;
            IsSelectedNonActive = isSelectedNonActive;
            AllowLookup = true;
            // This constructor always shows the date columns, whatever flags are passed.
            _showPurchasingDateColumns = true;
            // Stored inverted. For example, the default showAllVessels false makes both GetItems
            // and Lookup send IsVesselsCurrentlyInManagement true.
            _isVesselsCurrentlyInManagement = !showAllVessels;
            IsPostFixtureCoy = isPostFixtureCoy;
            UseExtendedWidth = useExtendedWidth;
            LoadAsTVFilter = loadAsTVFilter;
            LoadVesselCompany = loadVesselCompany;
            _isCoyVesselLookup = isCoyVesselLookup;
            _isCoyVesselWithTotalDebitLookup = isCoyVesselWithTotalDebitLookup;
            _isCoyVesselWithBroker = isCoyVesselWithBroker;
            _isMultiSelect = isMultiSelect;
            _isRequired = isRequired;
            _includeNull = includeNull;
        }

        public bool UseExtendedWidth { get; }

        /// <summary>
        /// Whether the caller asked for non-active vessels to be selectable; as its caller passed it.
        /// </summary>
        public bool IsSelectedNonActive { get; }

        /// <summary>
        /// Whether the lookup takes part in the common vessel navigation; as its caller passed it.
        /// </summary>
        public bool CommonVesselNavigation { get; }

        public bool IsNonPoyAddEditInvoice { get; }

        public bool IsAgent { get; }

        public bool LoadAsTVFilter { get; }

        public bool LoadVesselCompany { get; }

        /// <summary>
        /// Starts as true, so every constructor except the long optional-flag form, the only one
        /// that assigns it, leaves null allowed.
        /// </summary>
        public bool AllowNull { get; } = true;

        /// <summary>
        /// Starts as true; only the long optional-flag form can hide the button, through
        /// showVesselLookupButton.
        /// </summary>
        public bool ShowVesselLookupButton { get; } = true;

        public bool HideConsolidated { get; }

        public VesselLookupControlViewModel(INavigationContext context,
             System.Action<BaseScrollItem<VesselLookupWrapper>> selectedVesselChanged,
             bool isVesselsCurrentlyInManagement,
             bool enableFirstResultDefaultSelection,
             bool showPurchasingDateColumns,
             bool fetchOnlyActivatedAccountingCompanies, 
             BaseScrollItem<VesselLookupWrapper> selectedItem)
      : this(context, selectedVesselChanged, isVesselsCurrentlyInManagement,
          enableFirstResultDefaultSelection, showPurchasingDateColumns) {
            _fetchOnlyActivatedAccountingCompanies = fetchOnlyActivatedAccountingCompanies;
            // Writes the base's _selectedItem field directly rather than through SelectedItem,
            // which gives the control a starting selection during construction.
            _selectedItem = selectedItem;
        }

        protected override async Task<ScrollResult<List<BaseScrollItem<VesselLookupWrapper>>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            // Blank or whitespace-only text returns an empty result without calling the vessel
            // service.
            if (string.IsNullOrWhiteSpace(searchText))
            {
                return ScrollResult<List<BaseScrollItem<VesselLookupWrapper>>>.EmptyResult();
            }
            // The same text fills both VesselName and AccountingCompanyId. For example, typing
            // "SILVER" sends "SILVER" in both fields together with every stored flag.
            var vesselFilter = new ManagementVesselFilter
            {
                VesselName = searchText,
                AccountingCompanyId = searchText,
                IsVesselsCurrentlyInManagement = IsVesselsCurrentlyInManagement,
                IsQuickSearch = true,
                FetchOnlyActivatedAccountingCompanies = _fetchOnlyActivatedAccountingCompanies,
                FetchOnlyActivatedCoys = _fetchOnlyActivatedCoys,
                AvoidCoyIdCheck = _avoidCoyIdCheck,
                IsVesselInPurchasingManagement = _isVesselsInPurchasingManagement,
                IsPFDLoy = IsPostFixtureCoy,
                VesselTypes = _vesselTypes,
                IsFetchActiveUserResVessel = _isFetchActiveUserResVesselFlag
            };
            try
            {
                // AddIsBusy sits inside the try, so the RemoveIsBusy in the finally block is
                // always paired with it.
                AddIsBusy();
                var items = await VMService.DataService.VesselServiceCoreAPI.GetManagementVesselLookup(vesselFilter, token);
                // Busy is cleared once, in the finally block; any exception other than
                // cancellation escapes after the busy count is lowered.
                if (items is not null)
                {
                    // The whole service list becomes a single page: each entry is wrapped as a
                    // scroll item, TotalPages is 1 and TotalRecords is the list count, so 7
                    // vessels give one page that reports 7 records.
                    var data = new PagedResponse<List<BaseScrollItem<VesselLookupWrapper>>>
                    {
                        Result = items.Select(x => new BaseScrollItem<VesselLookupWrapper>(new VesselLookupWrapper(x))).ToList(),
                        TotalPages = 1,
                        TotalRecords = items.Count,
                        PageSize = 1,
                    };

                    return new ScrollResult<List<BaseScrollItem<VesselLookupWrapper>>>(data.Result, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Reached after a cancellation or when the service returned null; both cases give an
            // empty result instead of an exception.
            return ScrollResult<List<BaseScrollItem<VesselLookupWrapper>>>.EmptyResult();
        }

        protected override void Lookup()
        {
            if (CanLookup())
            {
                // The lookup screen reads these values when it is refreshed with this parameter;
                // SelectedVesselChange routes the vessel chosen there back to SelectedItemChanged
                // in this control.
                var param = new VesselLookupParameter
                {
                    IsVesselsCurrentlyInManagement = IsVesselsCurrentlyInManagement,
                    SelectedVesselChange = SelectedItemChanged,
                    ShowPurchasingDateColumns = ShowPurchasingDateColumns,
                    FetchOnlyActivatedAccountingCompanies = _fetchOnlyActivatedAccountingCompanies,
                    AvoidCoyIdCheck = _avoidCoyIdCheck,
                    IsVesselsInPurchasingManagement = _isVesselsInPurchasingManagement,
                    IsPostFixtureCoy = IsPostFixtureCoy,
                    IsFetchActiveUserResVessel = _isFetchActiveUserResVesselFlag,
                };
                // A non-empty type list goes over as the _vesType copy, because the lookup
                // screen's Cleanup clears whatever list it was given, and passing _vesselTypes
                // itself would empty this control's filter. A null or empty list is passed as it
                // is, since clearing it changes nothing.
                if (_vesselTypes is not null && _vesselTypes.Any())
                {
                    if(_vesType == null)
                    {
                        _vesType = new List<string>();
                    }
                    _vesType.AddRange(_vesselTypes);
                    param.VesselTypes = _vesType;
                }
                else
                {
                    param.VesselTypes = _vesselTypes;
                }
                VMService.ModuleNavigationService.Common.NavigateVesselLookup(NavigationContext, param);
            }
        }

        /// <summary>
        /// Fetches the vessel by id and, if one is found, replaces SelectedItem with a new scroll
        /// item. A null result or a cancelled call leaves the current selection as it was.
        /// </summary>
        public async Task UpdateSelectionFromId(string id)
        {
            VesselDetails vessel = null;
            try
            {
                AddIsBusy();
                vessel = await VMService.DataService.VesselServiceCoreAPI.GetVesselLightById(id);
            }
            catch (OperationCanceledException)
            {
                // Do Nothing
            }
            finally
            {
                RemoveIsBusy();
            }

            if (vessel is not null)
            {
                // This wrapper is built with NavigationContext, unlike the items that GetItems
                // wraps from the quick search.
                SelectedItem = new BaseScrollItem<VesselLookupWrapper>
                {
                    Entity = new VesselLookupWrapper(vessel, NavigationContext)
                };
            }
        }

        /// <summary>
        /// Runs the same quick search as typing, with the same filter flags, and selects the first
        /// match. An empty name does nothing, and no matches keeps the current selection. A
        /// whitespace-only name passes this check, but GetItems returns an empty result for it.
        /// </summary>
        public async Task UpdateSelectionFromName(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                var search = await GetItems(new PagedRequest(), name, GetCurrentCancellationToken());
                if (search is not null && search.Result.Any())
                {
                    SelectedItem = search.Result.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Handed to the lookup screen as its SelectedVesselChange callback. A value of any other
        /// type, including null, is ignored.
        /// </summary>
        private void SelectedItemChanged(object selectedVessel)
        {
            if (selectedVessel is BaseScrollItem<VesselLookupWrapper> vessel)
            {
                SelectedItem = vessel;
            }
        }

        /// <summary>
        /// Clears and drops both type lists before the base cleanup. When the control was built
        /// from a VesselLookupParameter, _vesselTypes is that parameter's list, so the caller's
        /// list is emptied too.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselTypes is not null)
            {
                _vesselTypes.Clear();
                _vesselTypes = null;
            }

            if (_vesType is not null)
            {
                _vesType.Clear();
                _vesType = null;
            }
            base.Cleanup();
        }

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
