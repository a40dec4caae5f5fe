/*
 * Drives the wage scale detail pane for one pay scale header, picked by the lookup passed to
 * Refresh. Refresh first fills the dropdown lists concurrently, then fetches the header, matches
 * its ids against those lists, and builds four child collections keyed by the same header id: pay
 * scale lines, seniority rates, seniority bandings and contract-based seniority. The selected
 * seniority type decides which seniority flags are set and whether a Seniority Pay rule is active.
 * Nationality and wage group multi-selects carry an "All" pseudo item and mark the header dirty on
 * the first user change. Save runs header and lines, rates, bandings, then contract-based data in
 * sequence, reporting each stage, and then broadcasts a refresh message.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.CrewMaintenance.ViewModel.Data;
using EvraTo.Framework.Common.Model.Crew;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.GrossPayroll;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.WageScaleMaintainer
{
    /// <summary>
    /// Detail side of a list/detail pair whose list entity is a LookupViewModel; the lookup
    /// entity's Identifier is used as the pay scale header id.
    /// </summary>
    public class WageScaleMaintainerStartItemViewModel : DetailViewModel<LookupViewModel>
    {
        #region Globalvariables

        /// <summary>
        /// Id of the header on screen. It stays null when Refresh gets no parameter, and then
        /// FetchData only cleans up the existing child collections.
        /// </summary>
        private string _payScaleHeaderId;
        /// <summary>
        /// Kept so RefreshAfterSave can reload the same header after the Add, Copy or Rank
        /// Equivalent dialogs finish.
        /// </summary>
        private LookupViewModel _parameter;
        /// <summary>
        /// Shared re-entry guard for both multi-select lists. It is set while the code ticks or
        /// unticks many items at once, so each item's own callback returns at once instead of
        /// rerunning the "All" logic.
        /// </summary>
        private bool _skipOnSelectedChanged = false;
        /// <summary>
        /// Seniority type BitValue as loaded from the server, or 0 when none matched. SaveAsync
        /// compares it with the current selection to detect a type change that would delete
        /// existing banding or contract-based rows.
        /// </summary>
        private long _seniorityTypeBitValue;
        /// <summary>
        /// Snapshot of the seniority pay item loaded with the header. SaveAsync uses it to detect a
        /// pay item change, and band or contract rows are saved only while the selection still
        /// matches it or no item was loaded.
        /// </summary>
        private CrewPayscaleItemNamesResponse _previousSeniorityPayItem;
        /// <summary>
        /// Becomes true on the first user change to nationality or wage group ticks, so the header
        /// is marked dirty once. It also makes CanSave true on its own. It is reset when a header
        /// loads and when a success message is shown.
        /// </summary>
        private bool _isNationalityOrWageGroupSelectedItemChanges;

        /// <summary>
        /// Set through the CheckValidWageScalePresent callback given to the seniority rates
        /// collection. The "no valid wagescale" warning appears only when both this flag and
        /// _isValidPayScalePresent are false.
        /// </summary>
        private bool _isValidWageScalePresent = true;
        /// <summary>
        /// Cleared when SetSaveRequest cannot build a request because the header or the pay scale
        /// lines are missing.
        /// </summary>
        private bool _isValidPayScalePresent = true;
        /// <summary>
        /// True only while GetPayScaleHeaderDetailsAsync restores the saved ticks. During that time
        /// the selection callbacks still update the "All" item and the counts, but they do not mark
        /// the header dirty.
        /// </summary>
        private bool _isFirstTimeLoad = false;

        #endregion

        #region Properties

        private PayscaleHeaderDetailsViewModel _paySceleHeaderDetails;
        /// <summary>
        /// Wrapper around the loaded header, or null before a load succeeds. Refresh(parameter)
        /// sets it to null before fetching, so bindings see no header while the load runs.
        /// </summary>
        public PayscaleHeaderDetailsViewModel PaySceleHeaderDetails
        {
            get
            {
                return _paySceleHeaderDetails;
            }
            set
            {
                Set(() => PaySceleHeaderDetails, ref _paySceleHeaderDetails, value);
            }
        }

        private PayScaleLinesEditableCollectionViewModel _seniorityRateDetails;
        /// <summary>
        /// Seniority rate lines for the current header. They are replaced on every FetchData, after
        /// the previous instance has been cleaned up.
        /// </summary>
        public PayScaleLinesEditableCollectionViewModel SeniorityRateDetails
        {
            get
            {
                return _seniorityRateDetails;
            }
            set
            {
                Set(() => SeniorityRateDetails, ref _seniorityRateDetails, value);
            }
        }

        private WageScaleMaintainerEditableCollectionViewModel _paySceleDetails;
        /// <summary>
        /// Pay scale lines per rank and seniority year. When they finish loading, their ranks feed
        /// _bandingsRankList, and their dirty rows and deleted rows go into the header save
        /// request.
        /// </summary>
        public WageScaleMaintainerEditableCollectionViewModel PaySceleDetails
        {
            get
            {
                return _paySceleDetails;
            }
            set
            {
                Set(() => PaySceleDetails, ref _paySceleDetails, value);
            }
        }

        private SeniorityBandingEditableCollectionViewModel _seniorityBandingDetails;
        /// <summary>
        /// Banding rows built with SeniorityType.Bands. They share the same rank list instance as
        /// ContractBasedSeniorityDetails.
        /// </summary>
        public SeniorityBandingEditableCollectionViewModel SeniorityBandingDetails
        {
            get
            {
                return _seniorityBandingDetails;
            }
            set
            {
                Set(() => SeniorityBandingDetails, ref _seniorityBandingDetails, value);
            }
        }

        private SeniorityBandingEditableCollectionViewModel _contractBasedSeniorityDetails;
        /// <summary>
        /// Same collection type as the bandings, but constructed with SeniorityType.ContractBased
        /// and saved in its own stage of SaveAsync.
        /// </summary>
        public SeniorityBandingEditableCollectionViewModel ContractBasedSeniorityDetails
        {
            get
            {
                return _contractBasedSeniorityDetails;
            }
            set
            {
                Set(() => ContractBasedSeniorityDetails, ref _contractBasedSeniorityDetails, value);
            }
        }

        private List<Lookup> _payScaleTemplateList;
        public List<Lookup> PayScaleTemplateList
        {
            get
            {
                return _payScaleTemplateList;
            }
            set
            {
                Set(() => PayScaleTemplateList, ref _payScaleTemplateList, value);
            }
        }

        /// <summary>
        /// Multi-select wage groups. Once filled, the first item is the "All Wages" pseudo item,
        /// followed by one item per wage group returned by the service.
        /// </summary>
        private SpecialisedObservableCollection<SearchableDropDownItem> _wageGroupTypeList;
        public SpecialisedObservableCollection<SearchableDropDownItem> WageGroupTypeList
        {
            get
            {
                return _wageGroupTypeList;
            }
            set
            {
                Set(() => WageGroupTypeList, ref _wageGroupTypeList, value);
            }
        }

        private List<Lookup> _contractDetailList;
        public List<Lookup> ContractDetailList
        {
            get
            {
                return _contractDetailList;
            }
            set
            {
                Set(() => ContractDetailList, ref _contractDetailList, value);
            }
        }

        private List<Lookup> _wageAgreementTypeList;
        public List<Lookup> WageAgreementTypeList
        {
            get
            {
                return _wageAgreementTypeList;
            }
            set
            {
                Set(() => WageAgreementTypeList, ref _wageAgreementTypeList, value);
            }
        }

        private Lookup _selectedPayScaleTemplate;
        public Lookup SelectedPayScaleTemplate
        {
            get
            {
                return _selectedPayScaleTemplate;
            }
            set
            {
                // The header is updated only when the selection really changes (Set returns true)
                // and a header exists. The template change handler can then prompt to discard
                // lines. GetPayScaleHeaderDetailsAsync writes the backing field directly so that
                // loading a header does not trigger this prompt.
                if (Set(() => SelectedPayScaleTemplate, ref _selectedPayScaleTemplate, value))
                {
                    if (PaySceleHeaderDetails != null)
                    {
                        PaySceleHeaderDetails.TemplateId = value == null ? null : value.Identifier;
                        //On template change
                        OnselectedTemplateChanged();
                    }
                }
            }
        }

        private Lookup _selectedCurrency;
        public Lookup SelectedCurrency
        {
            get
            {
                return _selectedCurrency;
            }
            set
            {
                // Copies the currency identifier into the header only on a real change. The loader
                // bypasses this setter by writing _selectedCurrency and raising the change
                // notification itself.
                if (Set(() => SelectedCurrency, ref _selectedCurrency, value))
                {
                    if (PaySceleHeaderDetails != null)
                    {
                        PaySceleHeaderDetails.CurrecnyId = value == null ? null : value.Identifier;
                    }
                }
            }
        }

        private SpecialisedObservableCollection<SearchableDropDownItem> _nationalityList;
        public SpecialisedObservableCollection<SearchableDropDownItem> NationalityList
        {
            get
            {
                return _nationalityList;
            }
            set
            {
                Set(() => NationalityList, ref _nationalityList, value);
            }
        }

        private List<Lookup> _currencyList;
        public List<Lookup> CurrencyList
        {
            get
            {
                return _currencyList;
            }
            set
            {
                Set(() => CurrencyList, ref _currencyList, value);
            }
        }

        private bool _isPayScaleVisible;
        public bool IsPayScaleVisible
        {
            get
            {
                return _isPayScaleVisible;
            }
            set
            {
                Set(() => IsPayScaleVisible, ref _isPayScaleVisible, value);
            }
        }

        private bool _isSeniorityRatesVisible;
        public bool IsSeniorityRatesVisible
        {
            get
            {
                return _isSeniorityRatesVisible;
            }
            set
            {
                Set(() => IsSeniorityRatesVisible, ref _isSeniorityRatesVisible, value);
            }
        }

        private bool _isBandingsVisible;
        public bool IsBandingsVisible
        {
            get
            {
                return _isBandingsVisible;
            }
            set
            {
                Set(() => IsBandingsVisible, ref _isBandingsVisible, value);
            }
        }

        private bool _isContractBasedVisible;
        public bool IsContractBasedVisible
        {
            get
            {
                return _isContractBasedVisible;
            }
            set
            {
                Set(() => IsContractBasedVisible, ref _isContractBasedVisible, value);
            }
        }

        public bool CanEditWageScaleDetails
        {
            get
            {
                // Re-read from the module security service on every get; the key is passed as it
                // stands. The constructor raises a change for it once, and the header load uses it
                // to choose between editable ticks and read-only text lists.
                return VMService.ModuleService.GetSecurityKey(nameof(CrewMaintenance), "EE24C8E2-FE2C-457E-BB75-28C26F7DA99C").Permission;
            }
        }

        public bool CanAddEditWageScaleHeaderDetails
        {
            get
            {
                // Header fields are editable only with permission and while the pay scale tab is
                // visible, so each Show method raises this after switching tabs.
                return CanEditWageScaleDetails && IsPayScaleVisible;
            }
        }

        public string SelectedContact
        {
            get
            {
                // Description of the contract whose Identifier equals the header's
                // PayrollContractId, or null when the header, the list or a match is missing. It
                // is raised only on the read-only path of the header load.
                return PaySceleHeaderDetails == null ||
                    ContractDetailList == null ||
                    !ContractDetailList.Any(x => x.Identifier == PaySceleHeaderDetails.PayrollContractId) ? null :
                    ContractDetailList.FirstOrDefault(x => x.Identifier == PaySceleHeaderDetails.PayrollContractId).Description;
            }
        }

        public string SelectedWageAgreement
        {
            get
            {
                // Same lookup pattern as SelectedContact, matching the header's WageAgreementId
                // against WageAgreementTypeList.
                return PaySceleHeaderDetails == null ||
                         WageAgreementTypeList == null ||
                        !WageAgreementTypeList.Any(x => x.Identifier == PaySceleHeaderDetails.WageAgreementId) ? null :
                        WageAgreementTypeList.FirstOrDefault(x => x.Identifier == PaySceleHeaderDetails.WageAgreementId).Description;
            }
        }

        private List<string> _nationalitiesList;
        /// <summary>
        /// Read-only text shown when the user cannot edit. It holds the header's nationality ids
        /// that also exist in NationalityList, trimmed, and not their descriptions.
        /// </summary>
        public List<string> NationalitiesList
        {
            get
            {
                return _nationalitiesList;
            }
            set
            {
                Set(() => NationalitiesList, ref _nationalitiesList, value);
            }
        }

        private List<string> _wageGroupTypesList;
        /// <summary>
        /// Read-only wage group descriptions for users without edit permission, built from the
        /// header's wage group ids.
        /// </summary>
        public List<string> WageGroupTypesList
        {
            get
            {
                return _wageGroupTypesList;
            }
            set
            {
                Set(() => WageGroupTypesList, ref _wageGroupTypesList, value);
            }
        }

        private List<TableAttribute> _wageScaleSeniorityTypeList;
        public List<TableAttribute> WageScaleSeniorityTypeList
        {
            get
            {
                return _wageScaleSeniorityTypeList;
            }
            set
            {
                Set(() => WageScaleSeniorityTypeList, ref _wageScaleSeniorityTypeList, value);
            }
        }

        private TableAttribute _selectedWageScaleSeniorityType;
        public TableAttribute SelectedWageScaleSeniorityType
        {
            get
            {
                return _selectedWageScaleSeniorityType;
            }
            set
            {
                if (Set(() => SelectedWageScaleSeniorityType, ref _selectedWageScaleSeniorityType, value))
                {
                    if (PaySceleHeaderDetails != null)
                    {
                        // On a real change, the header's SeniorityType receives the attribute's
                        // BitValue as an int, or 1 when the selection is cleared. The flags that
                        // control the seniority pay field and its validation are then recomputed.
                        PaySceleHeaderDetails.SeniorityType = SelectedWageScaleSeniorityType == null ? 1 : Convert.ToInt32(SelectedWageScaleSeniorityType.BitValue);
                        // On Seniority type changed show the respective view
                        OnSelectedWageScaleSeniorityTypeChanged();
                    }
                }
            }
        }

        private List<CrewPayscaleItemNamesResponseV2> _seniorityPayItems;
        public List<CrewPayscaleItemNamesResponseV2> SeniorityPayItems
        {
            get
            {
                return _seniorityPayItems;
            }
            set
            {
                Set(() => SeniorityPayItems, ref _seniorityPayItems, value);
            }
        }

        private CrewPayscaleItemNamesResponseV2 _selectedSeniorityPayItem;
        public CrewPayscaleItemNamesResponseV2 SelectedSeniorityPayItem
        {
            get
            {
                return _selectedSeniorityPayItem;
            }
            set
            {
                if (Set(() => SelectedSeniorityPayItem, ref _selectedSeniorityPayItem, value))
                {
                    // Copies the chosen item's PsnId into the header on every real change, or null
                    // when the selection is cleared.
                    PaySceleHeaderDetails.SeniorityPayPsnId = SelectedSeniorityPayItem == null ? null : SelectedSeniorityPayItem.PsnId;
                }
            }
        }

        private bool _isSeniorityTypeRates;
        public bool IsSeniorityTypeRates
        {
            get
            {
                return _isSeniorityTypeRates;
            }
            set
            {
                Set(() => IsSeniorityTypeRates, ref _isSeniorityTypeRates, value);
            }
        }

        private bool _isSeniorityTypeBandings;
        public bool IsSeniorityTypeBandings
        {
            get
            {
                return _isSeniorityTypeBandings;
            }
            set
            {
                // Both this setter and IsSeniorityTypeContractBased call the toggle, so the
                // Seniority Pay rule is rechecked after each intermediate flag change made by
                // OnSelectedWageScaleSeniorityTypeChanged.
                if (Set(() => IsSeniorityTypeBandings, ref _isSeniorityTypeBandings, value))
                {
                    ToggleSeniorityPayValidation();
                }
            }
        }

        private bool _isSeniorityTypeContractBased;
        public bool IsSeniorityTypeContractBased
        {
            get
            {
                return _isSeniorityTypeContractBased;
            }
            set
            {
                if (Set(() => IsSeniorityTypeContractBased, ref _isSeniorityTypeContractBased, value))
                {
                    ToggleSeniorityPayValidation();
                }
            }
        }

        private bool _canEditSeniorityPay;
        /// <summary>
        /// True only for the Bands and ContractBased seniority types; Rates and unknown types set
        /// it to false.
        /// </summary>
        public bool CanEditSeniorityPay
        {
            get
            {
                return _canEditSeniorityPay;
            }
            set
            {
                Set(() => CanEditSeniorityPay, ref _canEditSeniorityPay, value);
            }
        }

        private string _seniorityPayItemName;
        /// <summary>
        /// Upper-cased name of the loaded seniority pay item, or null when none matched.
        /// </summary>
        public string SeniorityPayItemName
        {
            get
            {
                return _seniorityPayItemName;
            }
            set
            {
                Set(() => SeniorityPayItemName, ref _seniorityPayItemName, value);
            }
        }

        private List<Lookup> _bandingsRankList;
        /// <summary>
        /// One list instance handed to both banding collections. OnPaysceleDetailsRefreshComplete
        /// rebuilds it in place, so both collections see the same ranks.
        /// </summary>
        public List<Lookup> BandingsRankList
        {
            get
            {
                return _bandingsRankList;
            }
            set
            {
                Set(() => BandingsRankList, ref _bandingsRankList, value);
            }
        }

        private RelayCommand _showPayscaleDetailsCommand;
        public RelayCommand ShowPayscaleDetailsCommand
        {
            get
            {
                return _showPayscaleDetailsCommand ?? (_showPayscaleDetailsCommand = new RelayCommand(ShowPayscaleDetails));
            }
        }

        private RelayCommand _showSeniorityRatesCommand;
        public RelayCommand ShowSeniorityRatesCommand
        {
            get
            {
                return _showSeniorityRatesCommand ?? (_showSeniorityRatesCommand = new RelayCommand(ShowSeniorityRatesDetails));
            }
        }

        private RelayCommand _showBandingsCommand;
        public RelayCommand ShowBandingsCommand
        {
            get
            {
                return _showBandingsCommand ?? (_showBandingsCommand = new RelayCommand(ShowBandingsDetails));
            }
        }

        private RelayCommand _showContractBasedCommand;
        public RelayCommand ShowContractBasedCommand
        {
            get
            {
                return _showContractBasedCommand ?? (_showContractBasedCommand = new RelayCommand(ShowContractBasedDetails));
            }
        }

        private RelayCommand _refreshCommand;
        public RelayCommand RefreshCommand
        {
            get
            {
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(Refresh));
            }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // Save and Cancel share the CanSave predicate, so both are enabled only while some
                // part of the screen has pending changes.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        private RelayCommand _cancelCommand;
        public RelayCommand CancelCommand
        {
            get
            {
                // Cancel runs the parameterless Refresh, which asks for confirmation when the
                // navigation context is dirty and then reloads the data.
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(Refresh, CanSave));
            }
        }

        private RelayCommand _addCommand;
        public RelayCommand AddCommand
        {
            get
            {
                return _addCommand ?? (_addCommand = new RelayCommand(Add));
            }
        }

        private RelayCommand _copyCommand;
        public RelayCommand CopyCommand
        {
            get
            {
                return _copyCommand ?? (_copyCommand = new RelayCommand(Copy));
            }
        }

        private RelayCommand _mapRankEquivalentCommand;
        public RelayCommand MapRankEquivalentCommand
        {
            get
            {
                // Enablement depends on dirty state and on a loaded header, so RaiseCommandChanges
                // re-queries it along with Save and Cancel.
                return _mapRankEquivalentCommand ?? (_mapRankEquivalentCommand = new RelayCommand(MapRankEquivalent, CanMapRankEquivalent));
            }
        }

        private MenuItem _wageScaleMenuActions;
        public MenuItem WageScaleMenuActions
        {
            get
            {
                // Built lazily on first access, so its permission checks run once per instance
                // until Cleanup drops the menu.
                return _wageScaleMenuActions ?? (_wageScaleMenuActions = CreateWageScaleMenu());
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The multi-select collections are created here because the nationality and wage group
        /// loaders add into them and return early once they hold items. The static validation rules
        /// are registered once, here.
        /// </summary>
        public WageScaleMaintainerStartItemViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
            RaisePropertyChanged(() => CanEditWageScaleDetails);
            NationalityList = new SpecialisedObservableCollection<SearchableDropDownItem>();
            WageGroupTypeList = new SpecialisedObservableCollection<SearchableDropDownItem>();
            CreateValidationRules();
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Entry point when an item is picked or after a dialog. It cancels any earlier load,
        /// returns to the pay scale tab, takes the header id from the lookup and drops the old
        /// header. Dropdowns load before the data because the header load matches its ids against
        /// those lists. The method is async void, so callers do not wait for it.
        /// </summary>
        public async override void Refresh(object parameter)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            _payScaleHeaderId = null;
            IsPayScaleVisible = true;
            IsSeniorityRatesVisible = false;
            IsBandingsVisible = false;
            IsContractBasedVisible = false;
            RaisePropertyChanged(() => CanAddEditWageScaleHeaderDetails);

            if (parameter != null)
            {
                _parameter = parameter as LookupViewModel;
                _payScaleHeaderId = _parameter.Entity.Identifier;
            }

            RaiseCommandChanges();
            if (PaySceleHeaderDetails != null)
            {
                // With no header, the bindings and the child builds in FetchData read defaults
                // until GetPayScaleHeaderDetailsAsync assigns a new one.
                PaySceleHeaderDetails = null;
            }

            await SetDropDownDetails(token);
            await FetchData(token);
            base.Refresh(parameter);
        }

        /// <summary>
        /// Runs all eight lookups concurrently under one busy marker, and cancellation is
        /// swallowed. Each loader except the template list returns early once its list holds items,
        /// so repeat refreshes refetch only the templates and any list that came back empty.
        /// </summary>
        private async Task SetDropDownDetails(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                await Task.WhenAll(GetPayscaleTemplateListAsync(token),
                                   GetContractListAsync(token),
                                   GetNationalityAsync(token),
                                   GetVesselWageGroupTypesAsync(token),
                                   GetCurrencyListAsync(token),
                                   GetWageAgreementTypesAsync(token),
                                   GetWageScaleSeniorityTypes(token),
                                   GetSeniorityPayItems(token)
                                   );
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Each rule returns an error string, or null when valid. The Seniority Pay rule is not
        /// registered here; ToggleSeniorityPayValidation adds and removes it.
        /// </summary>
        private void CreateValidationRules()
        {
            AddPropertyValidation(() => NationalityList,
                                    () =>
                                    {
                                        // At least one ticked item is required. The "All
                                        // Nationality" pseudo item counts, but ticking it selects
                                        // every real item too.
                                        return NationalityList != null && NationalityList.Any() && NationalityList.Any(x => x.IsSelected)
                                                                                                ? null
                                                                                                : "Please select atleast one from nationality.";
                                    });
            AddPropertyValidation(() => SelectedPayScaleTemplate, () => SelectedPayScaleTemplate == null ? "Template cannot be blank." : null);
            AddPropertyValidation(() => SelectedWageScaleSeniorityType, () => SelectedWageScaleSeniorityType == null ? "Seniority Type cannot be blank." : null);
            AddPropertyValidation(() => SelectedCurrency, () => SelectedCurrency == null ? "Currency cannot be blank." : null);
        }

        /// <summary>
        /// Cleans up the existing children; the rates and pay lines only when they have items, the
        /// two banding collections whenever they exist. Then, only when a header id is set, it
        /// loads the header and builds fresh children bound to that id. Each child gets
        /// RaiseCommandChanges, so edits re-evaluate Save, Cancel and Rank Equivalent. The child
        /// Refresh calls are not awaited.
        /// </summary>
        private async Task FetchData(CancellationToken token)
        {
            if (SeniorityRateDetails != null && SeniorityRateDetails.Any())
            {
                SeniorityRateDetails.Cleanup();
            }
            if (PaySceleDetails != null && PaySceleDetails.Any())
            {
                PaySceleDetails.Cleanup();
            }
            if (SeniorityBandingDetails != null)
            {
                SeniorityBandingDetails.Cleanup();
            }
            if (ContractBasedSeniorityDetails != null)
            {
                ContractBasedSeniorityDetails.Cleanup();
            }

            if (!string.IsNullOrWhiteSpace(_payScaleHeaderId))
            {
                await GetPayScaleHeaderDetailsAsync(_payScaleHeaderId, token);

                if (PaySceleHeaderDetails != null)
                {
                    PaySceleHeaderDetails.SetStartMarkDirty();
                }
                var templateId = PaySceleHeaderDetails != null ? PaySceleHeaderDetails.TemplateId : null;
                // The handler is attached before Refresh so that the rank list for the banding
                // collections is rebuilt once the lines arrive.
                PaySceleDetails = new WageScaleMaintainerEditableCollectionViewModel(NavigationContext, _payScaleHeaderId, templateId, true, RaiseCommandChanges);
                PaySceleDetails.OnRefreshComplete += OnPaysceleDetailsRefreshComplete;
                PaySceleDetails.Refresh();

                // Rate editing is enabled only when the header's SeniorityType equals the Rates
                // key value. The callback reports back whether a valid wage scale is present.
                SeniorityRateDetails = new PayScaleLinesEditableCollectionViewModel(NavigationContext,
                    (PaySceleHeaderDetails != null && PaySceleHeaderDetails.SeniorityType == Convert.ToInt16(EnumsHelper.GetKeyValue(WageScaleSeniorityType.Rates))), RaiseCommandChanges, CheckValidWageScalePresent);
                SeniorityRateDetails.PayScaleHeaderId = _payScaleHeaderId;
                SeniorityRateDetails.Refresh();

                // The rank list is created empty if needed, and the same reference is passed to
                // the contract-based collection below. Later in-place rebuilds therefore reach
                // both collections.
                SeniorityBandingDetails = new SeniorityBandingEditableCollectionViewModel(NavigationContext, RaiseCommandChanges, _bandingsRankList ?? (_bandingsRankList = new List<Lookup>()), SeniorityType.Bands);
                SeniorityBandingDetails.PayScaleHeaderId = _payScaleHeaderId;
                SeniorityBandingDetails.Refresh();

                ContractBasedSeniorityDetails = new SeniorityBandingEditableCollectionViewModel(NavigationContext, RaiseCommandChanges, _bandingsRankList, SeniorityType.ContractBased);
                ContractBasedSeniorityDetails.PayScaleHeaderId = _payScaleHeaderId;
                ContractBasedSeniorityDetails.Refresh();
            }
        }

        /// <summary>
        /// Collects distinct ranks from lines that have a non-blank PswId. Example: lines (rank A,
        /// PswId x), (rank A, PswId y) and (rank B, blank PswId) give the list [A]. When there are
        /// no lines, the existing list is left untouched.
        /// </summary>
        private void OnPaysceleDetailsRefreshComplete()
        {
            if (PaySceleDetails != null && PaySceleDetails.Any())
            {
                // To attach ranks to bandings and contract based
                if (_bandingsRankList == null)
                {
                    _bandingsRankList = new List<Lookup>();
                }
                else
                {
                    // Cleared rather than replaced, because both banding collections hold this
                    // same list instance.
                    _bandingsRankList.Clear();
                }

                foreach (var item in PaySceleDetails.Where(x => !string.IsNullOrWhiteSpace(x.PswId)))
                {
                    if (!_bandingsRankList.Any(rank => item.SeniorityRankId == rank.Identifier))
                    {
                        _bandingsRankList.Add(new Lookup { Identifier = item.SeniorityRankId, Description = item.SeniorityRank });
                    }
                }
            }
        }

        /// <summary>
        /// Runs after the header's TemplateId has already been changed. If lines exist, the user is
        /// asked whether to discard them; Yes removes every line and loads item names for the new
        /// template, while No leaves the lines and the new template id as they are. With no lines,
        /// the names are loaded at once. The method is async void.
        /// </summary>
        private async void OnselectedTemplateChanged()
        {
            if (PaySceleDetails != null && PaySceleDetails.Any())
            {
                var dialogParameters = new Common.Model.DialogParameters
                {
                    Content = $"Are you sure you want to cancel?\nYou will lose payscale details. Would you like to continue?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = async (returnValue) =>
                    {
                        if (object.Equals(returnValue, true))
                        {
                            // A snapshot list of every line is passed, so the removal does not
                            // enumerate the collection it changes.
                            PaySceleDetails.RemoveSelectedItems(PaySceleDetails.ToList());
                            await PaySceleDetails.GetPayScaleItemsNames(PaySceleHeaderDetails.TemplateId);
                        }
                    }
                };
                VMService.DialogService.Confirm(dialogParameters);
            }
            else
            {
                await PaySceleDetails.GetPayScaleItemsNames(PaySceleHeaderDetails.TemplateId);
            }
        }

        /// <summary>
        /// Parameterless refresh used by the Refresh and Cancel commands. When the navigation
        /// context is dirty, it asks first and does nothing on No. Otherwise it clears the dirty
        /// flags and refetches the data with the current token. It does not reload dropdowns,
        /// change tabs or change the header id.
        /// </summary>
        private async void Refresh()
        {
            if (NavigationContext != null && NavigationContext.IsDirty)
            {
                VMService.DialogService.Confirm($"Are you sure you want to cancel?\nYou will lose any unsaved data. Would you like to continue?",
                    async (confirmationResult) =>
                    {
                        if (confirmationResult.HasValue && confirmationResult.Value)
                        {
                            if (NavigationContext != null)
                            {
                                NavigationContext.ClearIsDirty();
                            }

                            if (SeniorityRateDetails != null)
                            {
                                // The flag is reset from the header's SeniorityType before
                                // FetchData, which then cleans up this collection and builds a new
                                // one.
                                SeniorityRateDetails.IsEnableSeniorityRates = (PaySceleHeaderDetails != null && PaySceleHeaderDetails.SeniorityType == Convert.ToInt16(EnumsHelper.GetKeyValue(WageScaleSeniorityType.Rates)));
                            }

                            ClearIsDirty();

                            await FetchData(GetCurrentCancellationToken());
                        }
                    });
            }
            else
            {
                if (SeniorityRateDetails != null)
                {
                    SeniorityRateDetails.IsEnableSeniorityRates = (PaySceleHeaderDetails != null && PaySceleHeaderDetails.SeniorityType == Convert.ToInt16(EnumsHelper.GetKeyValue(WageScaleSeniorityType.Rates)));
                }

                ClearIsDirty();

                await FetchData(GetCurrentCancellationToken());
            }
        }

        /// <summary>
        /// Unlike the other loaders this has no early return, so templates are fetched on every
        /// Refresh(parameter).
        /// </summary>
        private async Task GetPayscaleTemplateListAsync(CancellationToken token)
        {
            try
            {
                PayScaleTemplateList = await VMService.DataService.CrewingDataserviceAPI.GetPayscaleTemplates(StatusFilter.All, token);
            }
            catch (OperationCanceledException)
            { }
        }

        private async Task GetCurrencyListAsync(CancellationToken token)
        {
            // Fetched once per instance. An empty or cancelled response leaves the list as it was,
            // so a later refresh tries again.
            if (CurrencyList != null && CurrencyList.Any()) return;

            List<Lookup> response = null;
            try
            {
                response = await VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);
            }
            catch (OperationCanceledException)
            { }

            if (response != null && response.Any())
            {
                CurrencyList = new List<Lookup>();
                // The Identifier is kept as is so the header's currency id still matches. Only the
                // Description is prefixed; for example, identifier "USD" with description "US
                // Dollar" shows as "USD - US Dollar".
                CurrencyList.AddRange(response.Select(item => new Lookup { Identifier = item.Identifier, Description = item.Identifier + " - " + item.Description }));
            }
        }

        private async Task GetContractListAsync(CancellationToken token)
        {
            if (ContractDetailList != null && ContractDetailList.Any()) return;

            try
            {
                ContractDetailList = await VMService.DataService.CrewingDataserviceAPI.GetPayrollContracts(StatusFilter.All, token);
            }
            catch (OperationCanceledException)
            { }
        }

        private async Task GetWageAgreementTypesAsync(CancellationToken token)
        {
            if (WageAgreementTypeList != null && WageAgreementTypeList.Any()) return;

            try
            {
                WageAgreementTypeList = await VMService.DataService.CrewingDataserviceAPI.GetWageAgreementTypes(token);
            }
            catch (OperationCanceledException)
            { }
        }

        /// <summary>
        /// Public and idempotent once filled. It adds the "All Nationality" pseudo item first, then
        /// one item per nationality. Each callback passes the item's Identifier, which the handler
        /// receives in its description parameter.
        /// </summary>
        public async Task GetNationalityAsync(CancellationToken token)
        {
            if (NationalityList != null && NationalityList.Any()) return;

            List<Lookup> response = null;
            try
            {
                response = await VMService.DataService.CrewingDataserviceAPI.GetNationalities(token);
            }
            catch (OperationCanceledException)
            { }

            if (response != null && response.Any())
            {
                NationalityList.Add(new SearchableDropDownItem(() => OnNationalitySelectionChanged("All Nationality")) { Identifier = "All Nationality", Description = "All Nationality" });

                NationalityList.AddRange((from x in response
                                          select new SearchableDropDownItem(() => OnNationalitySelectionChanged(x.Identifier))
                                          {
                                              Identifier = x.Identifier,
                                              Description = x.Description
                                          }).ToList());
            }
        }

        /// <summary>
        /// Keeps the "All" item and the count consistent. Example with All plus three
        /// nationalities: ticking All selects all four and the count is 3. Unticking one
        /// nationality then unticks All and the count is 2. Ticking it back re-ticks All and the
        /// count is 3. The guard flag stops the bulk updates from re-entering this method.
        /// </summary>
        private void OnNationalitySelectionChanged(string description)
        {
            if (NationalityList != null && NationalityList.Any() && !_skipOnSelectedChanged)
            {
                var allNationality = NationalityList.FirstOrDefault(x => object.Equals(x.Description, "All Nationality"));
                if (allNationality != null && allNationality.IsSelected && object.Equals(description, "All Nationality"))
                {
                    _skipOnSelectedChanged = true;
                    NationalityList.ToList().ForEach(x => x.IsSelected = true);
                    _skipOnSelectedChanged = false;
                    // The count excludes the pseudo item, hence Count() - 1.
                    NationalityList.SelectedItemCount = NationalityList.Count() - 1;
                }
                else if (allNationality != null && !allNationality.IsSelected && object.Equals(description, "All Nationality"))
                {
                    _skipOnSelectedChanged = true;
                    NationalityList.ToList().ForEach(x => x.IsSelected = false);
                    _skipOnSelectedChanged = false;
                    NationalityList.SelectedItemCount = 0;
                }
                else if (!object.Equals(description, "All Nationality"))
                {
                    var addedItemsList = NationalityList.Where(x => !object.Equals(x.Description, "All Nationality")).ToList();
                    _skipOnSelectedChanged = true;

                    // All is ticked only when there is at least one real item and every real item
                    // is ticked.
                    allNationality.IsSelected = addedItemsList.Any() && addedItemsList.All(x => x.IsSelected) ? true : false;

                    _skipOnSelectedChanged = false;
                    NationalityList.SelectedItemCount = allNationality.IsSelected ? NationalityList.Count() - 1 : NationalityList.Count(x => x.IsSelected);
                }

                // Outside the initial restore, the first change marks the header dirty once and
                // refreshes command states. Later changes skip this because the flag stays set
                // until a reload or a success message.
                if (!_isFirstTimeLoad)
                {
                    if (!_isNationalityOrWageGroupSelectedItemChanges)
                    {
                        PaySceleHeaderDetails.AddIsDirty();

                        _isNationalityOrWageGroupSelectedItemChanges = true;
                        RaiseCommandChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as GetNationalityAsync, using the "All Wages" pseudo item and
        /// OnWagesSelectionChanged.
        /// </summary>
        public async Task GetVesselWageGroupTypesAsync(CancellationToken token)
        {
            if (WageGroupTypeList != null && WageGroupTypeList.Any()) return;

            List<Lookup> response = null;
            try
            {
                response = await VMService.DataService.CrewingDataserviceAPI.GetVesselWageGroupTypes(token);
            }
            catch (OperationCanceledException)
            { }

            if (response != null && response.Any())
            {
                WageGroupTypeList.Add(new SearchableDropDownItem(() => OnWagesSelectionChanged("All Wages")) { Identifier = "All Wages", Description = "All Wages" });
                WageGroupTypeList.AddRange((from x in response
                                            select new SearchableDropDownItem(() => OnWagesSelectionChanged(x.Identifier))
                                            {
                                                Identifier = x.Identifier,
                                                Description = x.Description
                                            }).ToList());
            }
        }

        /// <summary>
        /// Same rules as the nationality handler: ticking or unticking All sets every item, and
        /// changing a real item recalculates All and the count. The first user change marks the
        /// header dirty through the shared flag.
        /// </summary>
        private void OnWagesSelectionChanged(string description)
        {
            if (WageGroupTypeList != null && WageGroupTypeList.Any() && !_skipOnSelectedChanged)
            {
                var allWages = WageGroupTypeList.FirstOrDefault(x => object.Equals(x.Description, "All Wages"));
                if (allWages != null && allWages.IsSelected && object.Equals(description, "All Wages"))
                {
                    _skipOnSelectedChanged = true;
                    WageGroupTypeList.ToList().ForEach(x => x.IsSelected = true);
                    _skipOnSelectedChanged = false;
                    WageGroupTypeList.SelectedItemCount = WageGroupTypeList.Count() - 1;
                }
                else if (allWages != null && !allWages.IsSelected && object.Equals(description, "All Wages"))
                {
                    _skipOnSelectedChanged = true;
                    WageGroupTypeList.ToList().ForEach(x => x.IsSelected = false);
                    _skipOnSelectedChanged = false;
                    WageGroupTypeList.SelectedItemCount = 0;
                }
                else if (!object.Equals(description, "All Wages"))
                {
                    var addedItemsList = WageGroupTypeList.Where(x => !object.Equals(x.Description, "All Wages")).ToList();
                    _skipOnSelectedChanged = true;

                    allWages.IsSelected = addedItemsList.Any() && addedItemsList.All(x => x.IsSelected) ? true : false;

                    _skipOnSelectedChanged = false;
                    WageGroupTypeList.SelectedItemCount = allWages.IsSelected ? WageGroupTypeList.Count() - 1 : WageGroupTypeList.Count(x => x.IsSelected);
                }

                if (!_isFirstTimeLoad)
                {
                    if (!_isNationalityOrWageGroupSelectedItemChanges)
                    {
                        PaySceleHeaderDetails.AddIsDirty();

                        _isNationalityOrWageGroupSelectedItemChanges = true;

                        RaiseCommandChanges();
                    }
                }
            }
        }

        private async Task GetWageScaleSeniorityTypes(CancellationToken token)
        {
            if (WageScaleSeniorityTypeList != null && WageScaleSeniorityTypeList.Any()) return;

            try
            {
                // The types come from table attributes named "WageScaleSeniorityType". Their
                // BitValue is compared elsewhere with the EnumsHelper key values for Rates, Bands
                // and ContractBased.
                WageScaleSeniorityTypeList = await VMService.DataService.SSSharedAPI.GetTableAttributesByName("WageScaleSeniorityType", token);
            }
            catch (OperationCanceledException)
            { }
        }

        private async Task GetSeniorityPayItems(CancellationToken token)
        {
            if (SeniorityPayItems != null && SeniorityPayItems.Any()) return;

            try
            {
                // Requests the pay item names with FetchSeniorityItems set, and returns early when
                // a list is already loaded.
                CrewPayscaleItemNamesRequestV2 request = new CrewPayscaleItemNamesRequestV2()
                {
                    FetchSeniorityItems = true
                };

                SeniorityPayItems = await VMService.DataService.CrewPayrollAPI.GetCrewPayscaleItemNamesV2(request, token);
            }
            catch (OperationCanceledException)
            { }
        }

        /// <summary>
        /// Refresh is always present. Add, Copy and Rank Equivalent each appear only when their own
        /// security key grants permission, checked once because the menu is cached.
        /// </summary>
        private MenuItem CreateWageScaleMenu()
        {
            MenuItem menuItem = new MenuItem();

            menuItem.Items.Add(new MenuItem("Refresh", "Refresh", "RefreshGeometry", RefreshCommand)
            {
                DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.LargeAndSmall
            });

            if (VMService.ModuleService.GetSecurityKey(nameof(CrewMaintenance), "AAB2A039-234D-40EB-B6A5-31A79AC59397").Permission)
            {
                menuItem.Items.Add(new MenuItem("Add", "Add", "PlusGeometry", AddCommand)
                {
                    DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.LargeAndSmall
                });
            }

            if (VMService.ModuleService.GetSecurityKey(nameof(CrewMaintenance), "31871A80-8B5F-46DE-B3BF-85F1BA8F3460").Permission)
            {
                menuItem.Items.Add(new MenuItem("Copy", "Copy", "CopyGeometry", CopyCommand)
                {
                    DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.LargeAndSmall
                });
            }

            if (VMService.ModuleService.GetSecurityKey(nameof(CrewMaintenance), "90C7E966-A141-4512-B684-EBB3152B9130").Permission)
            {
                menuItem.Items.Add(new MenuItem("Rank Equivalent", "Payscale Rank Equivalents", "MapGeometry", MapRankEquivalentCommand)
                {
                    DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.LargeAndSmall
                });
            }

            return menuItem;
        }

        /// <summary>
        /// Each Show method leaves exactly one tab flag true and re-raises
        /// CanAddEditWageScaleHeaderDetails, which depends on IsPayScaleVisible.
        /// </summary>
        private void ShowPayscaleDetails()
        {
            IsPayScaleVisible = true;
            IsSeniorityRatesVisible = false;
            IsBandingsVisible = false;
            IsContractBasedVisible = false;
            RaisePropertyChanged(() => CanAddEditWageScaleHeaderDetails);
        }

        private void ShowSeniorityRatesDetails()
        {
            IsSeniorityRatesVisible = true;
            IsPayScaleVisible = false;
            IsBandingsVisible = false;
            IsContractBasedVisible = false;
            RaisePropertyChanged(() => CanAddEditWageScaleHeaderDetails);
        }

        private void ShowBandingsDetails()
        {
            IsBandingsVisible = true;
            IsPayScaleVisible = false;
            IsSeniorityRatesVisible = false;
            IsContractBasedVisible = false;
            RaisePropertyChanged(() => CanAddEditWageScaleHeaderDetails);
        }

        private void ShowContractBasedDetails()
        {
            IsBandingsVisible = false;
            IsPayScaleVisible = false;
            IsSeniorityRatesVisible = false;
            IsContractBasedVisible = true;
            RaisePropertyChanged(() => CanAddEditWageScaleHeaderDetails);
        }

        /// <summary>
        /// Callback from the seniority rates collection, read by the save result messages.
        /// </summary>
        private void CheckValidWageScalePresent(bool isValidWageScalePresent)
        {
            _isValidWageScalePresent = isValidWageScalePresent;
        }

        private bool CanSave()
        {
            // True when any part has pending work; for example, a dirty header alone enables Save
            // and Cancel even if every child collection is clean.
            return
                 (SeniorityRateDetails != null && SeniorityRateDetails.CanSave()) ||
                 (PaySceleDetails != null && PaySceleDetails.CanSave()) ||
                 (PaySceleHeaderDetails != null && PaySceleHeaderDetails.IsDirty) ||
                 (SeniorityBandingDetails != null && SeniorityBandingDetails.CanSave()) ||
                 (ContractBasedSeniorityDetails != null && ContractBasedSeniorityDetails.CanSave()) ||
                 _isNationalityOrWageGroupSelectedItemChanges;
        }

        /// <summary>
        /// Nothing is saved unless validation passes. Validation covers the nationality, template,
        /// seniority type and currency rules, plus Seniority Pay while the Bands or ContractBased
        /// type is active.
        /// </summary>
        private async void Save()
        {
            if (Validate())
            {
                await SaveAsync();
            }
        }

        /// <summary>
        /// Saves in fixed stages: header and pay lines, seniority rates, bandings, then
        /// contract-based rows. Each stage sets its flags and then calls displaySuccessOrFailure.
        /// Later stages clear the earlier stage flags, so the header messages are not repeated, but
        /// the header response stays in scope for the banding and contract checks.
        /// </summary>
        private async Task SaveAsync()
        {
            bool isSaveWageScaleHeaderAndPayItems = false;
            PayscaleHeaderResponseDetails payscaleHeaderResponseDetails = null;
            bool isSaveSeniorityRatesRecords = false;
            bool isSeniorityRatesRecordsSaved = false;
            bool isSaveBandings = false;
            bool isBandingsRecordsSaved = false;
            bool isSaveContractBasedDetails = false;
            bool isContractBasedDetailsSaved = false;

            #region InnerMethods

            // The lambda captures the locals, so it reads their values at the moment each stage
            // calls it, not when it was created.
            Action displaySuccessOrFailure = () =>
            {
                if (isSaveWageScaleHeaderAndPayItems)
                {
                    if (!_isValidWageScalePresent && !_isValidPayScalePresent)
                    {
                        VMService.DialogService.AlertOnUI(Common.Model.MessageType.Warning, "There is no valid wagescale for save.");
                    }
                    else if (payscaleHeaderResponseDetails != null && !string.IsNullOrWhiteSpace(payscaleHeaderResponseDetails.ErrorMessage))
                    {
                        VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, payscaleHeaderResponseDetails.ErrorMessage);
                    }

                    // Success needs a response with no error message and a returned header id. A
                    // response with no id reports a failure; an error message was already shown
                    // just above.
                    if (!isSaveBandings &&
                        payscaleHeaderResponseDetails != null &&
                        string.IsNullOrWhiteSpace(payscaleHeaderResponseDetails.ErrorMessage) &&
                        !string.IsNullOrWhiteSpace(payscaleHeaderResponseDetails.PayscaleHeaderId))
                    {
                        _isNationalityOrWageGroupSelectedItemChanges = false;
                        VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Wagescale saved successfully.");
                    }
                    else if (payscaleHeaderResponseDetails != null && string.IsNullOrWhiteSpace(payscaleHeaderResponseDetails.PayscaleHeaderId))
                    {
                        VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Failed to save wagescale details.");
                    }
                }
                else
                {
                    if (isSaveSeniorityRatesRecords)
                    {
                        if (!isSaveBandings && isSeniorityRatesRecordsSaved)
                        {
                            _isNationalityOrWageGroupSelectedItemChanges = false;
                            VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Seniority rates saved successfully.");
                        }
                        else if (!isSeniorityRatesRecordsSaved || (payscaleHeaderResponseDetails != null && string.IsNullOrWhiteSpace(payscaleHeaderResponseDetails.PayscaleHeaderId)))
                        {
                            VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Failed to save seniority rates.");
                        }
                    }
                }

                if (isSaveBandings)
                {
                    // Success needs the rows saved and either no header save in this run (a null
                    // response) or a header save that returned an id without an error.
                    if (isBandingsRecordsSaved && (payscaleHeaderResponseDetails == null || (payscaleHeaderResponseDetails != null && string.IsNullOrWhiteSpace(payscaleHeaderResponseDetails.ErrorMessage) && !string.IsNullOrWhiteSpace(payscaleHeaderResponseDetails.PayscaleHeaderId))))
                    {
                        VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, string.Format("{0} details saved successfully.", "Seniority banding"));
                    }
                    else if (!isBandingsRecordsSaved || (payscaleHeaderResponseDetails != null && string.IsNullOrWhiteSpace(payscaleHeaderResponseDetails.PayscaleHeaderId)))
                    {
                        VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, string.Format("Failed to save {0} details.", "seniority banding"));
                    }
                }

                if (isSaveContractBasedDetails)
                {
                    if (isContractBasedDetailsSaved && (payscaleHeaderResponseDetails == null || (payscaleHeaderResponseDetails != null && string.IsNullOrWhiteSpace(payscaleHeaderResponseDetails.ErrorMessage) && !string.IsNullOrWhiteSpace(payscaleHeaderResponseDetails.PayscaleHeaderId))))
                    {
                        VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, string.Format("{0} details saved successfully.", "Contract based"));
                    }
                    else if (!isContractBasedDetailsSaved || (payscaleHeaderResponseDetails != null && string.IsNullOrWhiteSpace(payscaleHeaderResponseDetails.PayscaleHeaderId)))
                    {
                        VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, string.Format("Failed to save {0} details.", "contract based"));
                    }
                }
            };
            #endregion

            string alertMessage = null;

            // The single & evaluates both sides, so the header's Validate() runs even when the
            // header is clean. Because & binds tighter than ||, dirty pay lines alone also enter
            // this block.
            if (PaySceleHeaderDetails.IsDirty & PaySceleHeaderDetails.Validate() || PaySceleDetails.IsDirty)
            {
                isSaveWageScaleHeaderAndPayItems = true;

                // Checked in order, first match wins. Example: the header was loaded as Bands, the
                // user now picks Rates, and banding rows exist; the prompt then warns that the
                // banding details will be deleted. The next branch covers the same case for
                // ContractBased.
                if (_seniorityTypeBitValue.ToString() == EnumsHelper.GetKeyValue(WageScaleSeniorityType.Bands) && SelectedWageScaleSeniorityType != null &&
                    _seniorityTypeBitValue != SelectedWageScaleSeniorityType.BitValue && SeniorityBandingDetails != null && SeniorityBandingDetails.Any())
                {
                    alertMessage = $"Seniority Type changed from '{"Bandings"}' to '{SelectedWageScaleSeniorityType.AttributeDescription}'. This will delete the existing {"seniority banding"} details.\nWould you like to continue?";
                }
                else if (_seniorityTypeBitValue.ToString() == EnumsHelper.GetKeyValue(WageScaleSeniorityType.ContractBased) && SelectedWageScaleSeniorityType != null &&
                _seniorityTypeBitValue != SelectedWageScaleSeniorityType.BitValue && ContractBasedSeniorityDetails != null && ContractBasedSeniorityDetails.Any())
                {
                    alertMessage = $"Seniority Type changed from '{"Contract Based"}' to '{SelectedWageScaleSeniorityType.AttributeDescription}'. This will delete the existing {"contract based"} details.\nWould you like to continue?";
                }
                else if (SelectedWageScaleSeniorityType != null && SelectedWageScaleSeniorityType.BitValue.ToString() == EnumsHelper.GetKeyValue(WageScaleSeniorityType.Bands)
                    && _previousSeniorityPayItem != null && _previousSeniorityPayItem.PsnId != null && SelectedSeniorityPayItem != null && SelectedSeniorityPayItem.PsnId != _previousSeniorityPayItem.PsnId
                    && SeniorityBandingDetails != null && SeniorityBandingDetails.Any())
                {
                    alertMessage = $"Seniority Pay changed from '{_previousSeniorityPayItem.PsnName}' to '{SelectedSeniorityPayItem.PsnName}'. This will delete the existing {"seniority banding"} details.\nWould you like to continue?";
                }
                else if (SelectedWageScaleSeniorityType != null && SelectedWageScaleSeniorityType.BitValue.ToString() == EnumsHelper.GetKeyValue(WageScaleSeniorityType.ContractBased)
                    && _previousSeniorityPayItem != null && _previousSeniorityPayItem.PsnId != null && SelectedSeniorityPayItem != null && SelectedSeniorityPayItem.PsnId != _previousSeniorityPayItem.PsnId
                    && ContractBasedSeniorityDetails != null && ContractBasedSeniorityDetails.Any())
                {
                    alertMessage = $"Seniority Pay changed from '{_previousSeniorityPayItem.PsnName}' to '{SelectedSeniorityPayItem.PsnName}'. This will delete the existing {"contract based"} details.\nWould you like to continue?";
                }

                // Null means no prompt was needed, and the save proceeds. False returns at once,
                // which also skips the rates, banding and contract stages and the final refresh
                // message.
                bool? hasUserConfirmed = !string.IsNullOrWhiteSpace(alertMessage) ? await NavigationHelper.GetConfirmationFromUserAsync(alertMessage) : default(bool?);

                if (hasUserConfirmed.HasValue && !hasUserConfirmed.Value)
                {
                    return;
                }

                if (hasUserConfirmed.HasValue && hasUserConfirmed.Value)
                {
                    payscaleHeaderResponseDetails = await SaveWagescaleHeaderAndPayItemDetailsAsync();
                    displaySuccessOrFailure();
                }
                else if (!hasUserConfirmed.HasValue)
                {
                    payscaleHeaderResponseDetails = await SaveWagescaleHeaderAndPayItemDetailsAsync();
                    displaySuccessOrFailure();
                }
            }

            // The rates stage runs whatever happened to the header stage. It saves only dirty
            // rows, passing whether the header's type is Rates, and clears the header flag so the
            // lambda reports only on the rates.
            if (SeniorityRateDetails.Any(x => x.IsDirty) && SeniorityRateDetails.CanSave())
            {
                isSaveSeniorityRatesRecords = true;
                isSaveWageScaleHeaderAndPayItems = false;
                var response = await SeniorityRateDetails.Save(PaySceleHeaderDetails.SeniorityType == Convert.ToInt16(EnumsHelper.GetKeyValue(WageScaleSeniorityType.Rates)));
                isSeniorityRatesRecordsSaved = response;

                displaySuccessOrFailure();
            }

            // Worked out before the duplicate check, so the save branch below does not repeat the
            // dirty and CanSave tests.
            var isValidSeniorityBandingsRecords = (SeniorityBandingDetails != null && SeniorityBandingDetails.Any(x => x.IsDirty) && SeniorityBandingDetails.CanSave());

            // When the duplicate-rank range check fails, the method returns. The contract-based
            // stage and the final broadcast are skipped.
            if (SeniorityBandingDetails != null && SeniorityBandingDetails.Any(x => x.IsDirty) && SeniorityBandingDetails.CanSave() && !SeniorityBandingDetails.ValidateDuplicateRanksInRange())
            {
                return;
            }
            else if (isValidSeniorityBandingsRecords && SelectedSeniorityPayItem != null && (_previousSeniorityPayItem == null || SelectedSeniorityPayItem.PsnId == _previousSeniorityPayItem.PsnId) &&
                SelectedWageScaleSeniorityType != null && SelectedWageScaleSeniorityType.BitValue.ToString() == EnumsHelper.GetKeyValue(WageScaleSeniorityType.Bands)
                    && SeniorityBandingDetails.All(banding => banding.Validate()))
            {
                isSaveSeniorityRatesRecords = false;
                isSaveWageScaleHeaderAndPayItems = false;
                isSaveBandings = true;
                isSaveContractBasedDetails = false;
                // The collection receives the chosen pay item id before saving.
                SeniorityBandingDetails.SeniorityPsnId = SelectedSeniorityPayItem == null ? null : SelectedSeniorityPayItem.PsnId;

                var response = await SeniorityBandingDetails.Save();
                isBandingsRecordsSaved = response;
                displaySuccessOrFailure();
            }

            var isValidContractBasedDetails = (ContractBasedSeniorityDetails != null && ContractBasedSeniorityDetails.Any(x => x.IsDirty) && ContractBasedSeniorityDetails.CanSave());

            // Contract rows with no ToYear go through UpdateNullValuesToFromValue before the
            // duplicate range check, so that check sees the updated rows.
            if (isValidContractBasedDetails && ContractBasedSeniorityDetails.Any(x => !x.ToYear.HasValue))
            {
                ContractBasedSeniorityDetails.UpdateNullValuesToFromValue();
            }

            if (ContractBasedSeniorityDetails != null && ContractBasedSeniorityDetails.Any(x => x.IsDirty) && ContractBasedSeniorityDetails.CanSave() && !ContractBasedSeniorityDetails.ValidateDuplicateRanksInRange())
            {
                return;
            }
            else if (isValidContractBasedDetails && SelectedSeniorityPayItem != null && (_previousSeniorityPayItem == null || SelectedSeniorityPayItem.PsnId == _previousSeniorityPayItem.PsnId) &&
                SelectedWageScaleSeniorityType != null && SelectedWageScaleSeniorityType.BitValue.ToString() == EnumsHelper.GetKeyValue(WageScaleSeniorityType.ContractBased)
                    && ContractBasedSeniorityDetails.All(banding => banding.Validate()))
            {
                isSaveSeniorityRatesRecords = false;
                isSaveWageScaleHeaderAndPayItems = false;
                isSaveBandings = false;
                isSaveContractBasedDetails = true;
                ContractBasedSeniorityDetails.SeniorityPsnId = SelectedSeniorityPayItem == null ? null : SelectedSeniorityPayItem.PsnId;

                var response = await ContractBasedSeniorityDetails.Save();
                isContractBasedDetailsSaved = response;
                displaySuccessOrFailure();
            }

            // Whenever this point is reached with a header id, the navigation dirty flag is
            // cleared and the id is sent through the MVVM Light messenger under the
            // "RefreshWageScaleDetail" token.
            if (!string.IsNullOrWhiteSpace(_payScaleHeaderId))
            {
                NavigationContext.ClearIsDirty();
                Messenger.Default.Send(_payScaleHeaderId, "RefreshWageScaleDetail");
            }
        }

        /// <summary>
        /// Fetches the header under a busy marker, wraps it and syncs every selection from it. It
        /// relies on SetDropDownDetails having filled the lists first. If the fetch returns
        /// nothing, all selections keep their earlier values.
        /// </summary>
        private async Task GetPayScaleHeaderDetailsAsync(string payScaleHeaderId, CancellationToken token)
        {
            PayscaleHeaderDetails payscaleHeaderDetails = null;

            AddIsBusy();
            try
            {
                payscaleHeaderDetails = await VMService.DataService.CrewingDataserviceAPI.GetPayScaleHeaderDetails(payScaleHeaderId, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if (payscaleHeaderDetails != null)
            {
                PaySceleHeaderDetails = new PayscaleHeaderDetailsViewModel(payscaleHeaderDetails, NavigationContext, false, RaiseCommandChanges);

                // Backing fields are written directly and then notified. This avoids the setters,
                // which would write back to the header and, for the template, could open the
                // discard prompt.
                _selectedCurrency = CurrencyList != null && CurrencyList.Any(x => x.Identifier == PaySceleHeaderDetails.CurrecnyId) ? CurrencyList.FirstOrDefault(x => x.Identifier == PaySceleHeaderDetails.CurrecnyId) : null;
                _selectedPayScaleTemplate = PayScaleTemplateList != null && PayScaleTemplateList.Any(x => x.Identifier == PaySceleHeaderDetails.TemplateId) ? PayScaleTemplateList.FirstOrDefault(x => x.Identifier == PaySceleHeaderDetails.TemplateId) : null;

                RaisePropertyChanged(() => SelectedCurrency);
                RaisePropertyChanged(() => SelectedPayScaleTemplate);

                var nationalityList = PaySceleHeaderDetails.NationalityIds;
                var wageGroupIds = PaySceleHeaderDetails.WageGroupIds;
                _isNationalityOrWageGroupSelectedItemChanges = false;
                // With edit permission, the saved ids are re-ticked in the multi-selects. Without
                // it, read-only text lists are built instead and the contract and agreement labels
                // are re-raised.
                if (CanEditWageScaleDetails)
                {
                    _isFirstTimeLoad = true;

                    // All ticks are cleared first, so nothing from a previously shown header stays
                    // selected.
                    UnCheckListDropdown();

                    if (nationalityList != null && nationalityList.Any())
                    {
                        // Ticking here runs while _isFirstTimeLoad is set. The selection handlers
                        // still adjust the "All" item and the counts but do not mark the header
                        // dirty.
                        NationalityList.Where(x => nationalityList.Contains(x.Identifier)).ForEach(x => x.IsSelected = true);
                    }

                    if (wageGroupIds != null && wageGroupIds.Any())
                    {
                        WageGroupTypeList.Where(x => wageGroupIds.Contains(x.Identifier)).ForEach(x => x.IsSelected = true);
                    }
                    _isFirstTimeLoad = false;
                }
                else
                {
                    if (PaySceleHeaderDetails.NationalityIds != null && PaySceleHeaderDetails.NationalityIds.Any())
                    {
                        NationalitiesList = PaySceleHeaderDetails.NationalityIds.Where(id => NationalityList.Any(x => x.Identifier == id)).Select(id => id.Trim()).ToList();
                    }

                    if (PaySceleHeaderDetails.WageGroupIds != null && PaySceleHeaderDetails.WageGroupIds.Any())
                    {
                        // Each id is mapped to its trimmed description; ids with no matching wage
                        // group give null and are dropped.
                        WageGroupTypesList = PaySceleHeaderDetails.WageGroupIds.Select(id =>
                        {
                            var wageGroupType = WageGroupTypeList.FirstOrDefault(x => x.Identifier == id);
                            return wageGroupType == null ? null : wageGroupType.Description.Trim();
                        }).Where(desc => !string.IsNullOrEmpty(desc)).ToList();
                    }

                    RaisePropertyChanged(() => SelectedContact);
                    RaisePropertyChanged(() => SelectedWageAgreement);
                }
                if (WageScaleSeniorityTypeList != null && WageScaleSeniorityTypeList.Any())
                {
                    // Assigned through the property, so on a real change the setter writes the
                    // type back to the header and recomputes the seniority flags and validation.
                    // If no attribute matches, the selection becomes null and the header's
                    // SeniorityType is set to 1.
                    SelectedWageScaleSeniorityType = WageScaleSeniorityTypeList.FirstOrDefault(x => x.BitValue == PaySceleHeaderDetails.SeniorityType);
                }
                _seniorityTypeBitValue = SelectedWageScaleSeniorityType == null ? 0 : SelectedWageScaleSeniorityType.BitValue;

                if (SeniorityPayItems != null && SeniorityPayItems.Any())
                {
                    // Assigned through the property, so on a real change the matched PsnId (or
                    // null) is written back to the header.
                    SelectedSeniorityPayItem = SeniorityPayItems.FirstOrDefault(x => x.PsnId == PaySceleHeaderDetails.SeniorityPayPsnId);
                }

                if (SelectedSeniorityPayItem != null)
                {
                    // Copied into a new object, so later selection changes do not alter this
                    // snapshot used by SaveAsync.
                    _previousSeniorityPayItem = new CrewPayscaleItemNamesResponse { PsnId = SelectedSeniorityPayItem.PsnId, PsnName = SelectedSeniorityPayItem.PsnName };
                    SeniorityPayItemName = SelectedSeniorityPayItem.PsnName.ToUpper();
                }
                else
                {
                    _previousSeniorityPayItem = null;
                    SeniorityPayItemName = null;
                }
            }
        }

        /// <summary>
        /// Unticks every item in both lists, including the "All" pseudo items, before the saved ids
        /// are applied.
        /// </summary>
        private void UnCheckListDropdown()
        {
            if (NationalityList != null && NationalityList.Any())
            {
                NationalityList.ForEach(x => x.IsSelected = false);
            }
            if (WageGroupTypeList != null && WageGroupTypeList.Any())
            {
                WageGroupTypeList.ForEach(x => x.IsSelected = false);
            }
        }

        /// <summary>
        /// Builds the request and sends it with the current token. A null request sets
        /// _isValidPayScalePresent to false and returns null, which the caller reports through its
        /// messages. Cancellation yields a null response.
        /// </summary>
        private async Task<PayscaleHeaderResponseDetails> SaveWagescaleHeaderAndPayItemDetailsAsync()
        {
            AddIsBusy();

            var request = SetSaveRequest();
            PayscaleHeaderResponseDetails payscaleHeaderResponseDetails = null;
            if (request != null)
            {
                try
                {
                    payscaleHeaderResponseDetails = await VMService.DataService.CrewingDataserviceAPI.SaveWagescaleHeaderAndPayItemDetails(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
            }
            else
            {
                _isValidPayScalePresent = false;
            }

            return payscaleHeaderResponseDetails;
        }

        /// <summary>
        /// Returns null unless both the header and the pay lines exist. Otherwise it sends only
        /// dirty lines plus deleted ones. Example: two dirty lines and one deleted line give three
        /// items, and the deleted one has IsPayscaleActive false. Ticked ids, without the "All"
        /// pseudo items, are written into the header before its Entity is returned as the request.
        /// </summary>
        private PayscaleHeaderDetails SetSaveRequest()
        {
            if (PaySceleHeaderDetails != null && PaySceleDetails != null)
            {
                #region PayScaleItems

                var payScaleItemDetails = new List<PayScaleItemDetails>();

                foreach (var payScaleItem in PaySceleDetails.Where(x => x.IsDirty))
                {
                    PayScaleItemDetails payScaleItemDetail = new PayScaleItemDetails
                    {
                        PayscaleWageId = payScaleItem.PswId,
                        RankId = payScaleItem.SeniorityRankId,
                        SeniorityYear = payScaleItem.SeniorityYear.GetValueOrDefault(),
                        IsPayscaleActive = (payScaleItem.Payscales != null && payScaleItem.Payscales.Any())
                    };

                    // Active lines carry every column except "Total", keyed by ColumnNumber as
                    // text. Values are sent as absolute numbers, so -150 becomes 150 and null
                    // becomes 0.
                    if (payScaleItemDetail.IsPayscaleActive)
                    {
                        payScaleItemDetail.EarningAndContributions = payScaleItem.Payscales.Where(x => x.PsnId != "Total")
                            .Select(payScale => new EarningAndContribution
                            {
                                PayScaleNo = payScale.Entity.ColumnNumber.ToString(),
                                PayScaleValue = Math.Abs(payScale.Value.GetValueOrDefault())
                            }).ToList();
                    }

                    payScaleItemDetails.Add(payScaleItemDetail);
                }

                if (PaySceleDetails.PayscaleForDelete != null)
                {
                    payScaleItemDetails.AddRange(PaySceleDetails.PayscaleForDelete.Select(item => new PayScaleItemDetails
                    {
                        PayscaleWageId = item.PswId,
                        RankId = item.SeniorityRankId,
                        SeniorityYear = item.SeniorityYear.GetValueOrDefault(),
                        IsPayscaleActive = false
                    }));
                }
                #endregion

                // Assign Wagegroups and nationalities
                PaySceleHeaderDetails.WageGroupIds = WageGroupTypeList != null && WageGroupTypeList.Any() ? WageGroupTypeList.Where(x => x.IsSelected && x.Identifier != "All Wages").Select(y => y.Identifier).ToList() : null;
                // The "All Nationality" pseudo item is excluded, so only real nationality ids are
                // sent. An empty list gives null.
                PaySceleHeaderDetails.NationalityIds = NationalityList != null && NationalityList.Any() ? NationalityList.Where(x => x.IsSelected && x.Identifier != "All Nationality").Select(y => y.Identifier).ToList() : null;

                // The request is the header's own Entity, so these assignments are what get sent.
                PaySceleHeaderDetails.PayscaleItems = payScaleItemDetails;

                var request = PaySceleHeaderDetails.Entity;
                return request;
            }
            return null;
        }

        /// <summary>
        /// Passed as a callback to the header and every child collection. It asks Save, Cancel and
        /// Rank Equivalent to re-query CanExecute after any edit.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            if (CancelCommand != null)
            {
                CancelCommand.RaiseCanExecuteChanged();
            }
            if (MapRankEquivalentCommand != null)
            {
                MapRankEquivalentCommand.RaiseCanExecuteChanged();
            }
        }

        private void Add()
        {
            // RefreshAfterSave is passed so the dialog can reload this header when it finishes.
            VMService.ModuleNavigationService.CrewMaintenance.NavigateToAddWageScaleMaintainerDialogView(NavigationContext, RefreshAfterSave);
        }

        private void Copy()
        {
            // Copies from the header currently shown; the id is null when nothing is loaded.
            VMService.ModuleNavigationService.CrewMaintenance.NavigateToCopyWageScaleMaintainerDialogView(NavigationContext, _payScaleHeaderId, RefreshAfterSave);
        }

        /// <summary>
        /// Opens the mapping dialog with the distinct non-blank rank ids from the pay lines. The
        /// rank of the first selected line, if any, is preselected. Nothing happens without a
        /// loaded header entity.
        /// </summary>
        private void MapRankEquivalent()
        {
            if (PaySceleHeaderDetails != null && PaySceleHeaderDetails.Entity != null)
            {
                List<string> seniorityRanks = null;
                string selectedSeniorityRank = null;
                if (PaySceleDetails != null)
                {
                    seniorityRanks = PaySceleDetails.Where(x => x.Entity != null && !string.IsNullOrWhiteSpace(x.Entity.SeniorityRankId)).Select(x => x.Entity.SeniorityRankId).Distinct().ToList();
                    selectedSeniorityRank = PaySceleDetails != null && PaySceleDetails.SelectedItems != null && PaySceleDetails.SelectedItems.Any() ? PaySceleDetails.SelectedItems.First().SeniorityRankId : null;
                }
                VMService.ModuleNavigationService.CrewMaintenance.NavigateToMapRankEquivalentDialogView(NavigationContext, PaySceleHeaderDetails.Entity, seniorityRanks, selectedSeniorityRank, RefreshAfterSave);
            }
        }

        private bool CanMapRankEquivalent()
        {
            // Mapping is allowed only with no unsaved changes, here or in the navigation context,
            // and with a header loaded by id.
            return !IsDirty && !base.NavigationContext.IsDirty && PaySceleHeaderDetails != null && !string.IsNullOrWhiteSpace(_payScaleHeaderId);
        }

        private void RefreshAfterSave()
        {
            // Reloads using the stored lookup, so dropdowns and data are refetched for the same
            // header.
            Refresh(_parameter);
        }

        /// <summary>
        /// Maps the chosen BitValue to the three seniority flags. Rates and unknown types clear the
        /// pay item and lock it; Bands and ContractBased unlock it. A null selection clears the
        /// flags and the pay item but leaves CanEditSeniorityPay unchanged.
        /// </summary>
        private void OnSelectedWageScaleSeniorityTypeChanged()
        {
            if (SelectedWageScaleSeniorityType != null)
            {
                if (SelectedWageScaleSeniorityType.BitValue.ToString() == EnumsHelper.GetKeyValue(WageScaleSeniorityType.Rates))
                {
                    IsSeniorityTypeRates = true;
                    IsSeniorityTypeBandings = false;
                    IsSeniorityTypeContractBased = false;
                    SelectedSeniorityPayItem = null;
                    CanEditSeniorityPay = false;
                }
                else if (SelectedWageScaleSeniorityType.BitValue.ToString() == EnumsHelper.GetKeyValue(WageScaleSeniorityType.Bands))
                {
                    IsSeniorityTypeRates = false;
                    IsSeniorityTypeBandings = true;
                    IsSeniorityTypeContractBased = false;

                    CanEditSeniorityPay = true;
                }
                else if (SelectedWageScaleSeniorityType.BitValue.ToString() == EnumsHelper.GetKeyValue(WageScaleSeniorityType.ContractBased))
                {
                    IsSeniorityTypeRates = false;
                    IsSeniorityTypeBandings = false;
                    IsSeniorityTypeContractBased = true;

                    CanEditSeniorityPay = true;
                }
                else
                {
                    IsSeniorityTypeRates = false;
                    IsSeniorityTypeBandings = false;
                    IsSeniorityTypeContractBased = false;
                    SelectedSeniorityPayItem = null;
                    CanEditSeniorityPay = false;
                }
            }
            else
            {
                IsSeniorityTypeRates = false;
                IsSeniorityTypeBandings = false;
                IsSeniorityTypeContractBased = false;
                SelectedSeniorityPayItem = null;
            }
        }

        /// <summary>
        /// The rule is added or removed as the flags change. Example of switching from Bands to
        /// ContractBased: setting IsSeniorityTypeBandings to false leaves both flags false, so the
        /// rule is removed; setting IsSeniorityTypeContractBased to true then adds it back. The
        /// ContainsKey checks stop it from being registered twice.
        /// </summary>
        private void ToggleSeniorityPayValidation()
        {
            if (IsSeniorityTypeBandings || IsSeniorityTypeContractBased)
            {
                if (!ValidationRules.ContainsKey(GetPropertyName(() => SelectedSeniorityPayItem)))
                {
                    // The rule rechecks the flags itself, so it reports no error if the flags
                    // change before the next validation.
                    AddPropertyValidation(() => SelectedSeniorityPayItem, () => (IsSeniorityTypeBandings || IsSeniorityTypeContractBased) && SelectedSeniorityPayItem == null ? "Seniority Pay cannot be blank." : null);
                }
            }
            else
            {
                if (ValidationRules.ContainsKey(GetPropertyName(() => SelectedSeniorityPayItem)))
                {
                    RemovePropertyValidation(() => SelectedSeniorityPayItem);
                }
            }
        }

        /// <summary>
        /// Cleans up the children, the menu, the stored lookup and the header, then clears and
        /// drops the lists. It works on backing fields, so no change notifications are raised.
        /// Commands are dropped and would be recreated by their getters; base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_seniorityRateDetails != null)
            {
                _seniorityRateDetails.Cleanup();
                _seniorityRateDetails = null;
            }
            if (_seniorityBandingDetails != null)
            {
                _seniorityBandingDetails.Cleanup();
                _seniorityBandingDetails = null;
            }
            if (_contractBasedSeniorityDetails != null)
            {
                _contractBasedSeniorityDetails.Cleanup();
                _contractBasedSeniorityDetails = null;
            }
            if (_paySceleDetails != null)
            {
                _paySceleDetails.Cleanup();
                _paySceleDetails = null;
            }
            if (_wageScaleMenuActions != null)
            {
                _wageScaleMenuActions.Cleanup();
                _wageScaleMenuActions = null;
            }
            if (_parameter != null)
            {
                _parameter.Cleanup();
                _parameter = null;
            }
            if (_paySceleHeaderDetails != null)
            {
                _paySceleHeaderDetails.Cleanup();
                _paySceleHeaderDetails = null;
            }
            if (_payScaleTemplateList != null)
            {
                _payScaleTemplateList.Clear();
                _payScaleTemplateList = null;
            }
            if (_contractDetailList != null)
            {
                _contractDetailList.Clear();
                _contractDetailList = null;
            }
            if (_wageAgreementTypeList != null)
            {
                _wageAgreementTypeList.Clear();
                _wageAgreementTypeList = null;
            }
            if (_nationalityList != null)
            {
                _nationalityList.Cleanup();
                _nationalityList = null;
            }
            if (_wageGroupTypeList != null)
            {
                _wageGroupTypeList.Cleanup();
                _wageGroupTypeList = null;
            }
            if (_wageGroupTypesList != null)
            {
                _wageGroupTypesList.Clear();
                _wageGroupTypesList = null;
            }
            if (_nationalitiesList != null)
            {
                _nationalitiesList.Clear();
                _nationalitiesList = null;
            }
            if (_currencyList != null)
            {
                _currencyList.Clear();
                _currencyList = null;
            }
            if (_selectedCurrency != null)
            {
                _selectedCurrency = null;
            }
            if (_selectedPayScaleTemplate != null)
            {
                _selectedPayScaleTemplate = null;
            }
            if (_wageScaleSeniorityTypeList != null)
            {
                _wageScaleSeniorityTypeList.Clear();
                _wageScaleSeniorityTypeList = null;
            }
            if (_selectedWageScaleSeniorityType != null)
            {
                _selectedWageScaleSeniorityType = null;
            }
            if (_seniorityPayItems != null)
            {
                _seniorityPayItems.Clear();
                _seniorityPayItems = null;
            }
            if (_selectedSeniorityPayItem != null)
            {
                _selectedSeniorityPayItem = null;
            }
            if (_bandingsRankList != null)
            {
                _bandingsRankList.Clear();
                _bandingsRankList = null;
            }
            if (_previousSeniorityPayItem != null)
            {
                _previousSeniorityPayItem = null;
            }

            _showPayscaleDetailsCommand = null;
            _showSeniorityRatesCommand = null;
            _showBandingsCommand = null;
            _showContractBasedCommand = null;
            _refreshCommand = null;
            _saveCommand = null;
            _cancelCommand = null;
            _addCommand = null;
            _copyCommand = null;
            _mapRankEquivalentCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
