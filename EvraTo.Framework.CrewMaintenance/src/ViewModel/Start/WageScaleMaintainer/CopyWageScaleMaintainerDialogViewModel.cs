/*
 * Runs a dialog that copies an existing wage scale header, with its pay scale rows, seniority data
 * and rank equivalents, into a new header. RefreshAsync takes the source header id and loads every
 * lookup list in parallel. It then loads the source header, strips its code and description, and
 * mirrors its currency, template, seniority type, pay item, nationalities and wage groups into the
 * dialog's selections. Next it builds four child grid view models that read from the source id.
 * The nationality and wage-group lists carry a synthetic "All ..." entry, which change handlers
 * keep in step under a shared skip flag. Save validates, creates the new header by sending a null
 * header id, re-points the child grids at the new id with their row ids cleared, saves them,
 * copies rank equivalents, then broadcasts the new id and closes.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.GrossPayroll;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase.Crew;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.Data;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.WageScaleMaintainer
{
    public class CopyWageScaleMaintainerDialogViewModel : BaseNavigationViewModel
    {
        #region Variables

        /// <summary>
        /// Source header id, read from the "PayScaleHeaderId" entry of the RefreshAsync parameter.
        /// It is used to load the source header and the child grids, and it becomes SourcePhaId in
        /// the rank-equivalent copy.
        /// </summary>
        private string _payScaleHeaderId;
        /// <summary>
        /// Seniority type choices loaded by table name. The header's SeniorityType is matched
        /// against their BitValue when the source loads.
        /// </summary>
        private List<TableAttribute> _wageScaleSeniorityTypeList;
        /// <summary>
        /// Bit value of the seniority type matched when the source header loaded, or 0 when none
        /// matched. Only GetPayScaleHeaderDetailsAsync sets it; the SelectedWageScaleSeniorityType
        /// setter leaves it unchanged. FetchData and SaveAsync compare it with the Rates, Banding
        /// and ContractBased keys to decide which child data applies.
        /// </summary>
        private long _seniorityTypeBitValue;
        /// <summary>
        /// Seniority pay items fetched with FetchSeniorityItems set. The loaded header's
        /// SeniorityPayPsnId picks one of them by PsnId.
        /// </summary>
        private List<CrewPayscaleItemNamesResponseV2> _seniorityPayItems;
        /// <summary>
        /// Snapshot of the matched seniority pay item's PsnId and PsnName taken at load, or null
        /// when no item matched.
        /// </summary>
        private CrewPayscaleItemNamesResponse _previousSeniorityPayItem;

        private List<string> _nationalitiesList;
        private List<string> _wageGroupTypesList;
        /// <summary>
        /// Ranks gathered from loaded pay scale rows in OnPaysceleDetailsRefreshComplete, with no
        /// duplicates by Identifier. It is handed to both banding grid constructors.
        /// </summary>
        private List<Lookup> _bandingsRankList;

        /// <summary>
        /// Header being copied. Its Entity is the request sent by
        /// SaveWagescaleHeaderAndPayItemDetailsAsync.
        /// </summary>
        private PayscaleHeaderDetailsViewModel _paySceleHeaderDetails;
        private List<Lookup> _payScaleTemplateList;
        private List<Lookup> _contractDetailList;
        /// <summary>
        /// Multi-select nationality list. When the service returns items, its first entry is the
        /// synthetic "All Nationality" item.
        /// </summary>
        private SpecialisedObservableCollection<SearchableDropDownItem> _nationalityList;
        private SpecialisedObservableCollection<SearchableDropDownItem> _wageGroupTypeList;
        private List<Lookup> _currencyList;
        private List<Lookup> _wageAgreementTypeList;
        /// <summary>
        /// Pay scale rows of the source header. SetSaveRequest turns its rows and its
        /// PayscaleForDelete entries into the request's pay items.
        /// </summary>
        private WageScaleMaintainerEditableCollectionViewModel _paySceleDetails;
        private Lookup _selectedCurrency;
        private Lookup _selectedPayScaleTemplate;
        private TableAttribute _selectedWageScaleSeniorityType;
        private CrewPayscaleItemNamesResponseV2 _selectedSeniorityPayItem;
        private string _seniorityPayItemName;
        private bool _isPayScaleVisible;
        private bool _isSeniorityRatesVisible;
        private bool _isBandingsVisible;
        private bool _isContractBasedVisible;
        private PayScaleLinesEditableCollectionViewModel _seniorityRateDetails;
        private SeniorityBandingEditableCollectionViewModel _seniorityBandingDetails;
        private SeniorityBandingEditableCollectionViewModel _contractBasedSeniorityDetails;

        private RelayCommand _saveCommand;
        private RelayCommand _showPayscaleDetailsCommand;
        private RelayCommand _showSeniorityRatesCommand;
        private RelayCommand _showBandingsCommand;
        private RelayCommand _showContractBasedCommand;

        #endregion Variables

        #region Properties

        public PayscaleHeaderDetailsViewModel PaySceleHeaderDetails
        {
            get { return _paySceleHeaderDetails; }
            set { Set(() => PaySceleHeaderDetails, ref _paySceleHeaderDetails, value); }
        }

        public List<Lookup> PayScaleTemplateList
        {
            get { return _payScaleTemplateList; }
            set { Set(() => PayScaleTemplateList, ref _payScaleTemplateList, value); }
        }

        public List<Lookup> ContractDetailList
        {
            get { return _contractDetailList; }
            set { Set(() => ContractDetailList, ref _contractDetailList, value); }
        }

        public SpecialisedObservableCollection<SearchableDropDownItem> NationalityList
        {
            get { return _nationalityList; }
            set { Set(() => NationalityList, ref _nationalityList, value); }
        }

        public SpecialisedObservableCollection<SearchableDropDownItem> WageGroupTypeList
        {
            get { return _wageGroupTypeList; }
            set { Set(() => WageGroupTypeList, ref _wageGroupTypeList, value); }
        }

        public List<Lookup> CurrencyList
        {
            get { return _currencyList; }
            set { Set(() => CurrencyList, ref _currencyList, value); }
        }

        public List<Lookup> WageAgreementTypeList
        {
            get { return _wageAgreementTypeList; }
            set { Set(() => WageAgreementTypeList, ref _wageAgreementTypeList, value); }
        }

        public WageScaleMaintainerEditableCollectionViewModel PaySceleDetails
        {
            get { return _paySceleDetails; }
            set { Set(() => PaySceleDetails, ref _paySceleDetails, value); }
        }

        public Lookup SelectedCurrency
        {
            get
            {
                return _selectedCurrency;
            }
            set
            {
                // Set returns true only when the value actually changes. The header's currency id
                // is therefore written only on a real change, and only once a header exists;
                // clearing the selection writes a null id.
                var result = Set(() => SelectedCurrency, ref _selectedCurrency, value);
                if (result && PaySceleHeaderDetails != null)
                {
                    PaySceleHeaderDetails.CurrecnyId = value?.Identifier;
                }
            }
        }

        public Lookup SelectedPayScaleTemplate
        {
            get
            {
                return _selectedPayScaleTemplate;
            }
            set
            {
                // On a real change with a header present, the template id is written first and
                // then OnselectedTemplateChanged runs, which may offer to discard the grid rows.
                // The load path sets the backing field directly, so this does not happen while
                // loading.
                var result = Set(() => this.SelectedPayScaleTemplate, ref _selectedPayScaleTemplate, value);
                if (result && PaySceleHeaderDetails != null)
                {
                    PaySceleHeaderDetails.TemplateId = value.Identifier;
                    OnselectedTemplateChanged();
                }
            }
        }

        public TableAttribute SelectedWageScaleSeniorityType
        {
            get
            {
                return _selectedWageScaleSeniorityType;
            }
            set
            {
                var result = Set(() => this.SelectedWageScaleSeniorityType, ref _selectedWageScaleSeniorityType, value);
                if (result && PaySceleHeaderDetails != null)
                {
                    // The header receives the selected attribute's BitValue as an int, or 1 when
                    // the selection is cleared.
                    PaySceleHeaderDetails.SeniorityType = SelectedWageScaleSeniorityType != null ? Convert.ToInt32(SelectedWageScaleSeniorityType.BitValue) : 1;
                }
            }
        }

        public CrewPayscaleItemNamesResponseV2 SelectedSeniorityPayItem
        {
            get
            {
                return _selectedSeniorityPayItem;
            }
            set
            {
                var result = Set(() => SelectedSeniorityPayItem, ref _selectedSeniorityPayItem, value);
                if (result)
                {
                    // Writes the chosen item's PsnId as the header's seniority pay item, or null
                    // when the selection is cleared.
                    this.PaySceleHeaderDetails.SeniorityPayPsnId = SelectedSeniorityPayItem != null ? SelectedSeniorityPayItem.PsnId : null;
                }
            }
        }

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

        /// <summary>
        /// One of four panel flags. Each Show* command sets exactly one of them to true and the
        /// rest to false, and RefreshAsync starts with the pay scale panel shown.
        /// </summary>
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

        #endregion Properties

        #region Commands

        /// <summary>
        /// Each command is built on first access and cached in its field. Cleanup nulls these
        /// fields, so the next access builds a fresh command.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save));

        public RelayCommand ShowPayscaleDetailsCommand => _showPayscaleDetailsCommand ?? (_showPayscaleDetailsCommand = new RelayCommand(ShowPayscaleDetails));

        public RelayCommand ShowSeniorityRatesCommand => _showSeniorityRatesCommand ?? (_showSeniorityRatesCommand = new RelayCommand(ShowSeniorityRatesDetails));

        public RelayCommand ShowBandingsCommand => _showBandingsCommand ?? (_showBandingsCommand = new RelayCommand(ShowBandingsDetails));

        public RelayCommand ShowContractBasedCommand => _showContractBasedCommand ?? (_showContractBasedCommand = new RelayCommand(ShowContractBasedDetails));

        #endregion Commands

        #region Constructors

        /// <summary>
        /// Passes the dialog's title text to the base navigation view model.
        /// </summary>
        public CopyWageScaleMaintainerDialogViewModel() : base("Copy Wage Scale", "Copy Wage Scale", null)
        {
        }

        #endregion Constructors

        #region Overrides

        /// <summary>
        /// Creates the empty collections that the loaders later append to, so they must exist
        /// before RefreshAsync runs. Validation rules are registered here once.
        /// </summary>
        protected override void Initialise()
        {
            NationalityList = new SpecialisedObservableCollection<SearchableDropDownItem>();
            WageGroupTypeList = new SpecialisedObservableCollection<SearchableDropDownItem>();

            CurrencyList = new List<Lookup>();
            _bandingsRankList = new List<Lookup>();

            CreateValidationRules();
        }

        /// <summary>
        /// Raised while a handler changes IsSelected on many items at once, so the per-item
        /// callbacks those changes trigger return early instead of re-entering. Both the
        /// nationality and the wage-group handlers share it.
        /// </summary>
        bool _skipOnSelectedChanged = false;

        /// <summary>
        /// Does nothing for a null parameter. Otherwise the parameter is expected as a string-keyed
        /// dictionary. The previous token is released before a new one is made, so a refresh still
        /// in flight is cancelled. Cancellation is swallowed, and the busy indicator is always
        /// removed in finally.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                IsPayScaleVisible = true;

                var param = parameter as Dictionary<string, object>;

                _payScaleHeaderId = param["PayScaleHeaderId"] as string;

                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                AddIsBusy();
                try
                {
                    // Must finish before FetchData, because the header load matches currency,
                    // template, seniority type, pay item and list selections against the lists
                    // filled here.
                    await SetDropDownDetails(token);

                    await FetchData(token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        private void CreateValidationRules()
        {
            // Passes only when the list has items and at least one is ticked. A ticked "All
            // Nationality" entry also counts.
            AddPropertyValidation(() => NationalityList, () =>
            {
                return NationalityList != null && NationalityList.Any() && NationalityList.Any(x => x.IsSelected) ? null : "Please select atleast one from nationality.";
            });

            // The remaining rules reject a null template, seniority type or currency. Save runs
            // these through Validate before it touches the header.
            AddPropertyValidation(() => SelectedPayScaleTemplate, () => SelectedPayScaleTemplate == null ? "Template cannot be blank." : null);
            AddPropertyValidation(() => SelectedWageScaleSeniorityType, () => SelectedWageScaleSeniorityType == null ? "Seniority Type cannot be blank." : null);
            AddPropertyValidation(() => SelectedCurrency, () => SelectedCurrency == null ? "Currency cannot be blank." : null);
        }

        private async Task SetDropDownDetails(CancellationToken token)
        {
            try
            {
                // All eight loads run at the same time. Each loader catches its own
                // OperationCanceledException, so a cancelled call leaves its list unchanged rather
                // than ending the whole batch.
                await Task.WhenAll(GetPayscaleTemplateListAsync(token), GetContractListAsync(token),
                    GetNationalityAsync(token), GetVesselWageGroupTypesAsync(token), GetCurrencyListAsync(token),
                    GetWageAgreementTypesAsync(token), GetWageScaleSeniorityTypes(token), GetSeniorityPayItems(token));
            }
            catch (OperationCanceledException)
            {
            }
        }

        private async Task GetPayscaleTemplateListAsync(CancellationToken token)
        {
            try
            {
                // Requests templates with StatusFilter.All. The header's TemplateId is later
                // matched against this list by Identifier.
                PayScaleTemplateList = await VMService.DataService.CrewingDataserviceAPI.GetPayscaleTemplates(EvraTo.DataServices.Shared.Enumerations.Crew.StatusFilter.All, token);
            }
            catch (OperationCanceledException)
            {
            }
        }

        private async Task GetContractListAsync(CancellationToken token)
        {
            try
            {
                ContractDetailList = await VMService.DataService.CrewingDataserviceAPI.GetPayrollContracts(EvraTo.DataServices.Shared.Enumerations.Crew.StatusFilter.All, token);
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Appends to the list made in Initialise. On a null or empty response nothing is added,
        /// not even the "All Nationality" entry. Each item's callback passes its Identifier to
        /// OnNationalitySelectionChanged.
        /// </summary>
        public async Task GetNationalityAsync(CancellationToken token)
        {
            List<Lookup> response = null;
            try
            {
                response = await VMService.DataService.CrewingDataserviceAPI.GetNationalities(token);
            }
            catch (OperationCanceledException)
            {
            }

            if (response != null && response.Any())
            {
                // The synthetic entry uses "All Nationality" as both identifier and description.
                // The handler finds it by Description, and SetSaveRequest drops it by Identifier.
                NationalityList.Add(new SearchableDropDownItem(() => OnNationalitySelectionChanged("All Nationality")) { Identifier = "All Nationality", Description = "All Nationality" });

                NationalityList.AddRange(response.Select(x => new SearchableDropDownItem(() => OnNationalitySelectionChanged(x.Identifier))
                {
                    Identifier = x.Identifier,
                    Description = x.Description
                }).ToList());
            }
        }

        /// <summary>
        /// Runs after an item's selection changes; the argument is the item's Identifier. If the
        /// All entry was ticked, every item is ticked. If the All entry was cleared, every item is
        /// cleared. If another item changed, the All entry is ticked only when all real items are
        /// ticked. Example: with All plus three nationalities, two of them ticked, ticking the
        /// third also ticks All and sets the count to 3.
        /// </summary>
        private void OnNationalitySelectionChanged(string description)
        {
            // The skip flag stops this method from re-entering through callbacks raised by its own
            // IsSelected changes.
            if (_nationalityList != null && _nationalityList.Any() && !this._skipOnSelectedChanged)
            {
                var item = NationalityList.FirstOrDefault(x => Equals(x.Description, "All Nationality"));

                if (item != null)
                {
                    var isItemSelected = item.IsSelected;

                    if (isItemSelected && Equals(description, "All Nationality"))
                    {
                        _skipOnSelectedChanged = true;

                        //select all items in the list if all nationality item is selected
                        NationalityList.ToList().ForEach(x => x.IsSelected = true);

                        _skipOnSelectedChanged = false;

                        // The count leaves out the All entry. With All plus five nationalities,
                        // SelectedItemCount becomes 5.
                        NationalityList.SelectedItemCount = NationalityList.Count() - 1;
                    }
                    else if (!isItemSelected && Equals(description, "All Nationality"))
                    {
                        _skipOnSelectedChanged = true;

                        //reset the list if all nationality item is unselected
                        NationalityList.ToList().ForEach(x => x.IsSelected = false);

                        _skipOnSelectedChanged = false;

                        NationalityList.SelectedItemCount = 0;
                    }
                    else
                    {
                        if (!Equals(description, "All Nationality"))
                        {
                            var selectedItemCollection = NationalityList.ToList().Where(x => !Equals(x.Description, "All Nationality")).ToList();
                            //select / unselect the all nationality item depending on the item selected

                            _skipOnSelectedChanged = true;

                           
                            // The Any() check keeps the All entry unticked when the list holds no
                            // real items, since All() over an empty list is true.
                            item.IsSelected = (selectedItemCollection.Any() && selectedItemCollection.All(x => x.IsSelected));
                            

                            _skipOnSelectedChanged = false;

                            // If All ends up ticked, the count is the total minus one. Otherwise
                            // All is unticked, so counting ticked items counts only real ones.
                            // Example: 2 of 4 nationalities ticked gives 2.
                            NationalityList.SelectedItemCount = item.IsSelected ? NationalityList.Count() - 1 : NationalityList.Count(x => x.IsSelected);
                        }
                    }
                }
            }
        }

        public async Task GetVesselWageGroupTypesAsync(CancellationToken token)
        {
            List<Lookup> response = null;
            try
            {
                response = await VMService.DataService.CrewingDataserviceAPI.GetVesselWageGroupTypes(token);
            }
            catch (OperationCanceledException)
            {
            }

            if (response != null && response.Any())
            {
                WageGroupTypeList.Add(new SearchableDropDownItem(() => OnWagesSelectionChanged("All Wages")) { Identifier = "All Wages", Description = "All Wages" });

                WageGroupTypeList.AddRange(response.Select(x => new SearchableDropDownItem(() => OnWagesSelectionChanged(x.Identifier))
                {
                    Identifier = x.Identifier,
                    Description = x.Description
                }).ToList());
            }
        }

        /// <summary>
        /// Same three cases as the nationality handler, applied to wage groups and their "All
        /// Wages" entry, with the same shared skip flag.
        /// </summary>
        private void OnWagesSelectionChanged(string description)
        {
            if (_wageGroupTypeList != null && _wageGroupTypeList.Any() && !this._skipOnSelectedChanged)
            {
                var item = WageGroupTypeList.FirstOrDefault(x => Equals(x.Description, "All Wages"));

                if (item != null)
                {
                    var isItemSelected = item.IsSelected;

                    if (isItemSelected && Equals(description, "All Wages"))
                    {
                        _skipOnSelectedChanged = true;

                        //select all items in the list if all wages item is selected
                        WageGroupTypeList.ToList().ForEach(x => x.IsSelected = true);

                        _skipOnSelectedChanged = false;

                        WageGroupTypeList.SelectedItemCount = WageGroupTypeList.Count() - 1;
                    }
                    else if (!isItemSelected && Equals(description, "All Wages"))
                    {
                        _skipOnSelectedChanged = true;

                        //reset the list if all wages item is unselected
                        WageGroupTypeList.ToList().ForEach(x => x.IsSelected = false);

                        _skipOnSelectedChanged = false;

                        WageGroupTypeList.SelectedItemCount = 0;
                    }
                    else
                    {
                        if (!Equals(description, "All Wages"))
                        {
                            var selectedItemCollection = _wageGroupTypeList.ToList().Where(x => !Equals(x.Description, "All Wages")).ToList();

                            //select / unselect the all wages item depending on the item selected

                            _skipOnSelectedChanged = true;

                            item.IsSelected = (selectedItemCollection.Any() && selectedItemCollection.All(x => x.IsSelected));

                            _skipOnSelectedChanged = false;

                            // Example: All plus three wage groups with every group ticked gives a
                            // count of 3. With one group unticked, All is cleared and the count is
                            // 2.
                            this.WageGroupTypeList.SelectedItemCount = item.IsSelected ? this.WageGroupTypeList.Count() - 1 : this.WageGroupTypeList.Count(x => x.IsSelected);
                        }
                    }
                }
            }
        }

        private async Task GetCurrencyListAsync(CancellationToken token)
        {
            List<Lookup> response = null;
            try
            {
                response = await VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);
            }
            catch (OperationCanceledException)
            {
            }

            if (response != null && response.Any())
            {
                // The description is shown as "identifier - description", for example "X - Name".
                // Identifier is left as is, so the header's CurrecnyId still matches it.
                CurrencyList.AddRange(response.Select(item => new Lookup
                {
                    Identifier = item.Identifier,
                    Description = $"{item.Identifier} - {item.Description}"
                }).ToList());
            }
        }

        private async Task GetWageAgreementTypesAsync(CancellationToken token)
        {
            try
            {
                WageAgreementTypeList = await VMService.DataService.CrewingDataserviceAPI.GetWageAgreementTypes(token);
            }
            catch (OperationCanceledException)
            {
            }
        }

        private async Task GetWageScaleSeniorityTypes(CancellationToken token)
        {
            try
            {
                // The table name comes from nameof on the WageScaleSeniorityType enum, so renaming
                // that enum changes which attributes are requested.
                _wageScaleSeniorityTypeList = await VMService.DataService.SSSharedAPI.GetTableAttributesByName(nameof(WageScaleSeniorityType), token);
            }
            catch (OperationCanceledException)
            {
            }
        }

        private async Task GetSeniorityPayItems(CancellationToken token)
        {
            try
            {
                // Asks only for seniority items. The header's SeniorityPayPsnId is matched against
                // their PsnId.
                _seniorityPayItems = await VMService.DataService.CrewPayrollAPI.GetCrewPayscaleItemNamesV2(new CrewPayscaleItemNamesRequestV2 { FetchSeniorityItems = true }, token);
            }
            catch (OperationCanceledException)
            { }
        }

        /// <summary>
        /// Loads nothing when the source id is blank. The header loads first because the pay scale
        /// grid needs its TemplateId. The four grids' Refresh calls are started here but not
        /// awaited.
        /// </summary>
        private async Task FetchData(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_payScaleHeaderId))
            {
                await GetPayScaleHeaderDetailsAsync(token);

                if (PaySceleHeaderDetails != null)
                {
                    // Called only after the header and every load-time selection have been
                    // applied, and before the grids are built.
                    PaySceleHeaderDetails.SetStartMarkDirty();
                }

                string selectedTemplateId = PaySceleHeaderDetails?.TemplateId;

                #region Load Payscale details grid
                // Reads the source header's rows for the loaded template. The completion handler
                // is attached before Refresh so that the first load is handled.
                PaySceleDetails = new WageScaleMaintainerEditableCollectionViewModel(NavigationContext, _payScaleHeaderId, selectedTemplateId, true, RaiseCommandChanges);
                PaySceleDetails.OnRefreshComplete += OnPaysceleDetailsRefreshComplete;
                PaySceleDetails.Refresh();
                #endregion Load Payscale details grid

                #region Load Seniority rate details
                // True only when a header loaded and the seniority type captured at load equals
                // the Rates key.
                bool isSeniorityRateVisible = PaySceleHeaderDetails != null && this._seniorityTypeBitValue == Convert.ToInt16(EnumsHelper.GetKeyValue(WageScaleSeniorityType.Rates));

                SeniorityRateDetails = new PayScaleLinesEditableCollectionViewModel(NavigationContext, isSeniorityRateVisible, RaiseCommandChanges, null)
                {
                    PayScaleHeaderId = _payScaleHeaderId
                };

                SeniorityRateDetails.Refresh();
                #endregion Load Seniority rate details

                #region Load Banding details
                // The banding and contract-based grids are built the same way, differing only in
                // SeniorityType. Both get _bandingsRankList and the source id, and both are built
                // whatever the seniority type is. SaveAsync saves each one only when its type was
                // the loaded type.
                SeniorityBandingDetails = new SeniorityBandingEditableCollectionViewModel(NavigationContext, RaiseCommandChanges, _bandingsRankList, SeniorityType.Banding)
                {
                    PayScaleHeaderId = _payScaleHeaderId
                };

                SeniorityBandingDetails.Refresh();
                #endregion Load Banding details

                #region Load Contract Based details
                ContractBasedSeniorityDetails = new SeniorityBandingEditableCollectionViewModel(NavigationContext, RaiseCommandChanges, _bandingsRankList, SeniorityType.ContractBased)
                {
                    PayScaleHeaderId = _payScaleHeaderId
                };

                ContractBasedSeniorityDetails.Refresh();
                #endregion Load Contract Based details
            }
        }

        /// <summary>
        /// On cancellation or a null response nothing changes, and PaySceleHeaderDetails keeps its
        /// earlier value.
        /// </summary>
        private async Task GetPayScaleHeaderDetailsAsync(CancellationToken token)
        {
            PayscaleHeaderDetails dataDetails = null;
            try
            {
                dataDetails = await VMService.DataService.CrewingDataserviceAPI.GetPayScaleHeaderDetails(_payScaleHeaderId, token);
            }
            catch (OperationCanceledException)
            {
            }

            if (dataDetails != null)
            {
                // Cleared before wrapping, so the copy does not carry the source header's code and
                // description.
                dataDetails.Code = null;
                dataDetails.Description = null;
                PaySceleHeaderDetails = new PayscaleHeaderDetailsViewModel(dataDetails, NavigationContext, false, RaiseCommandChanges);
                // Goes through the setter. If the selection changes, the setter writes the matched
                // Identifier back into CurrecnyId.
                SelectedCurrency = CurrencyList != null ? CurrencyList.FirstOrDefault(x => x.Identifier == PaySceleHeaderDetails.CurrecnyId) : null;
                // Sets the backing field and raises the change by hand, which skips the setter's
                // TemplateId write and OnselectedTemplateChanged while the pay scale grid has not
                // been built yet.
                this._selectedPayScaleTemplate = PayScaleTemplateList != null ? PayScaleTemplateList.FirstOrDefault(x => x.Identifier == PaySceleHeaderDetails.TemplateId) : null;
                this.RaisePropertyChanged(() => SelectedPayScaleTemplate);

                var nationalityList = PaySceleHeaderDetails.NationalityIds;
                var wageGroupIds = PaySceleHeaderDetails.WageGroupIds;

                if (_wageScaleSeniorityTypeList != null && _wageScaleSeniorityTypeList.Any())
                {
                    // Matched by BitValue. A changed selection makes the setter write that value
                    // back into the header.
                    SelectedWageScaleSeniorityType = _wageScaleSeniorityTypeList.FirstOrDefault(x => x.BitValue == PaySceleHeaderDetails.SeniorityType);
                }

                // Captured once, from whatever matched just above. Later changes by the user do
                // not update it.
                this._seniorityTypeBitValue = this._selectedWageScaleSeniorityType != null ? this._selectedWageScaleSeniorityType.BitValue : 0;

                if (nationalityList != null && nationalityList.Any())
                {
                    // Ticks the items whose Identifier is in the header's nationality ids. The All
                    // entry is ticked only if its identifier is listed there.
                    NationalityList.Where(x => nationalityList.Contains(x.Identifier)).ToList().ForEach(x => x.IsSelected = true);
                }

                if (wageGroupIds != null && wageGroupIds.Any())
                {
                    WageGroupTypeList.Where(x => wageGroupIds.Contains(x.Identifier)).ToList().ForEach(x => x.IsSelected = true);
                }

                if (this._seniorityPayItems != null && this._seniorityPayItems.Any())
                {
                    // Matched by PsnId. A changed selection makes the setter write the PsnId back
                    // into the header.
                    SelectedSeniorityPayItem = this._seniorityPayItems.FirstOrDefault(x => x.PsnId == this._paySceleHeaderDetails.SeniorityPayPsnId);
                }

                if (this._selectedSeniorityPayItem != null)
                {
                    this._previousSeniorityPayItem = new CrewPayscaleItemNamesResponse { PsnId = SelectedSeniorityPayItem.PsnId, PsnName = SelectedSeniorityPayItem.PsnName };
                    // The pay item name is shown upper-cased.
                    this.SeniorityPayItemName = SelectedSeniorityPayItem.PsnName.ToUpper();
                }
                else
                {
                    this._previousSeniorityPayItem = null;
                    this.SeniorityPayItemName = null;
                }
            }
        }

        /// <summary>
        /// After the pay scale grid loads, each row with a non-blank PswId adds its SeniorityRankId
        /// and SeniorityRank to _bandingsRankList, unless that rank id is already there. Example:
        /// rows for ranks A, A, B add A once and B once.
        /// </summary>
        private void OnPaysceleDetailsRefreshComplete()
        {
            if (_paySceleDetails != null && _paySceleDetails.Any())
            {
                foreach (var item in PaySceleDetails.Where(x => !string.IsNullOrWhiteSpace(x.PswId)))
                {
                    if (!_bandingsRankList.Any(rank => item.SeniorityRankId == rank.Identifier))
                    {
                        _bandingsRankList.Add(new Lookup() { Identifier = item.SeniorityRankId, Description = item.SeniorityRank });
                    }
                }
            }
        }

        /// <summary>
        /// Runs as async void from the template setter, after TemplateId has already been written.
        /// When the grid has rows, the user is asked to confirm: Yes removes every row and reloads
        /// item names for the new template, No keeps the existing rows. An empty grid reloads the
        /// names at once.
        /// </summary>
        private async void OnselectedTemplateChanged()
        {
            if (_paySceleDetails != null && _paySceleDetails.Any())
            {
                DialogParameters parameters = new DialogParameters
                {
                    Content = "Are you sure you want to cancel?\nYou will lose payscale details. Would you like to continue?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = async returnValue =>
                    {
                        if (Equals(returnValue, true))
                        {
                            // Passes a ToList copy, so the grid is not enumerated while rows are
                            // being removed from it.
                            PaySceleDetails.RemoveSelectedItems(PaySceleDetails.ToList());
                            await PaySceleDetails.GetPayScaleItemsNames(PaySceleHeaderDetails.TemplateId);
                        }
                    }
                };
                VMService.DialogService.Confirm(parameters);
            }
            else
            {
                await PaySceleDetails.GetPayScaleItemsNames(PaySceleHeaderDetails.TemplateId);
            }
        }
        #endregion
        #region Save Commands

        /// <summary>
        /// Runs as async void because it is a command handler. It saves only when the dialog's
        /// rules and the header's own validation both pass.
        /// </summary>
        private async void Save()
        {
            if (Validate() && PaySceleHeaderDetails.Validate())
            {
                await SaveAsync();
            }
        }

        /// <summary>
        /// The header is saved first because every child save and the rank-equivalent copy need the
        /// new header id it returns.
        /// </summary>
        private async Task SaveAsync()
        {
            PayscaleHeaderResponseDetails payscaleHeaderResponseDetails = null;

            var isSeniorityRatesRecordsSaved = false;
            var isBandingsRecordsSaved = false;
            var isContractBasedDetailsSaved = false;

            // Both flags come from the seniority type captured at load, not from the current
            // selection.
            var isBanding = this._seniorityTypeBitValue == Convert.ToInt16(EnumsHelper.GetKeyValue(WageScaleSeniorityType.Banding));
            var isContractBased = this._seniorityTypeBitValue == Convert.ToInt16(EnumsHelper.GetKeyValue(WageScaleSeniorityType.ContractBased));

            AddIsBusy();
            try
            {
                payscaleHeaderResponseDetails = await SaveWagescaleHeaderAndPayItemDetailsAsync();

                // If the header save is cancelled, payscaleHeaderResponseDetails is null and
                // nothing further is saved.
                if (payscaleHeaderResponseDetails == null)
                {
                    return;
                }

                this.SeniorityRateDetails.PayScaleHeaderId = payscaleHeaderResponseDetails.PayscaleHeaderId;
                // Row ids are cleared so the seniority rate rows carry no source ids when saved
                // under the new header.
                this.SeniorityRateDetails.ForEach(x => x.PssId = null);

                // The flag passed in is true only when the loaded seniority type is Rates. The
                // result is one of the conditions for the success alert.
                isSeniorityRatesRecordsSaved = await SeniorityRateDetails.Save(_seniorityTypeBitValue == Convert.ToInt16(EnumsHelper.GetKeyValue(WageScaleSeniorityType.Rates)));

                if (isBanding)
                {
                    // Banding rows are re-pointed at the new header, given the selected seniority
                    // pay item's PsnId (or null), and stripped of their SeniorityBandingsId before
                    // saving.
                    this.SeniorityBandingDetails.PayScaleHeaderId = payscaleHeaderResponseDetails.PayscaleHeaderId;
                    this.SeniorityBandingDetails.SeniorityPsnId = this._selectedSeniorityPayItem != null ? this._selectedSeniorityPayItem.PsnId : null;
                    this.SeniorityBandingDetails.ForEach(x => x.SeniorityBandingsId = null);
                    isBandingsRecordsSaved = await SeniorityBandingDetails.Save();
                }

                if (isContractBased)
                {
                    // Contract-based rows go through the same steps as banding rows, using their
                    // own grid.
                    this.ContractBasedSeniorityDetails.PayScaleHeaderId = payscaleHeaderResponseDetails.PayscaleHeaderId;
                    this.ContractBasedSeniorityDetails.SeniorityPsnId = this._selectedSeniorityPayItem != null ? this._selectedSeniorityPayItem.PsnId : null;
                    this.ContractBasedSeniorityDetails.ForEach(x => x.SeniorityBandingsId = null);
                    isContractBasedDetailsSaved = await ContractBasedSeniorityDetails.Save();
                }

                // Runs after all child saves and shows its own success or error alert.
                await this.CopyPayscaleRankEquivalentDetailsAsync(payscaleHeaderResponseDetails.PayscaleHeaderId);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A service error message takes priority, then a missing header id. The success alert
            // appears only when every required child save returned true. Otherwise no alert is
            // shown here.
            if (payscaleHeaderResponseDetails != null)
            {
                if (!string.IsNullOrWhiteSpace(payscaleHeaderResponseDetails.ErrorMessage))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, payscaleHeaderResponseDetails.ErrorMessage);
                }
                else if (string.IsNullOrWhiteSpace(payscaleHeaderResponseDetails.PayscaleHeaderId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save wagescale details.");
                }
                else if ((string.IsNullOrWhiteSpace(payscaleHeaderResponseDetails.ErrorMessage)
                    && !string.IsNullOrWhiteSpace(payscaleHeaderResponseDetails.PayscaleHeaderId))
                    && isSeniorityRatesRecordsSaved
                    && (!isBanding || isBandingsRecordsSaved)
                    && (!isContractBased || isContractBasedDetailsSaved))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Wagescale copied successfully.");
                }
            }

            // When a new header id came back, the header is marked clean, the id is sent with the
            // "RefreshWageScaleDetail" token, and the dialog closes.
            if (!string.IsNullOrWhiteSpace(payscaleHeaderResponseDetails.PayscaleHeaderId))
            {
                PaySceleHeaderDetails.ClearIsDirty();
                Messenger.Default.Send<string>(payscaleHeaderResponseDetails.PayscaleHeaderId, "RefreshWageScaleDetail");
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Builds the request and then saves it with the token created in RefreshAsync. If that
        /// call is cancelled, it returns null, and SaveAsync treats null as a reason to stop.
        /// </summary>
        private async Task<PayscaleHeaderResponseDetails> SaveWagescaleHeaderAndPayItemDetailsAsync()
        {
            PayscaleHeaderDetails request = SetSaveRequest();
            PayscaleHeaderResponseDetails result = null;
            try
            {
                result = await VMService.DataService.CrewingDataserviceAPI.SaveWagescaleHeaderAndPayItemDetails(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            { }
            return result;
        }

        /// <summary>
        /// Copies rank-equivalent details from the source header to the new one. A cancelled call
        /// leaves the result false, so the error alert is shown.
        /// </summary>
        private async Task CopyPayscaleRankEquivalentDetailsAsync(string targetPhaId)
        {
            var request = new CopyPayscaleRankEquivalentDetailsRequest { SourcePhaId = this._payScaleHeaderId, TargetPhaId = targetPhaId };

            var result = false;
            try
            {
                result = await VMService.DataService.CrewingDataserviceAPI.CopyPayscaleRankEquivalentDetails(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            { }

            if (result)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Success, "Success! Rank Equivalent details copied successfully.");
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save Rank Equivalent details.");
            }
        }

        /// <summary>
        /// Each grid row becomes a pay item, and rows that have payscales also carry their
        /// earnings. Rows queued for deletion are added as inactive items keeping their PswId. The
        /// header id is nulled, and the ids of selected list items are attached without the All
        /// entries.
        /// </summary>
        private PayscaleHeaderDetails SetSaveRequest()
        {
            List<PayScaleItemDetails> payScaleItemDetailsList = new List<PayScaleItemDetails>();
            PayScaleItemDetails payScaleItemDetails;
            foreach (PayScaleItemsDetailsViewModel payScaleItem in _paySceleDetails)
            {
                payScaleItemDetails = new PayScaleItemDetails
                {
                    RankId = payScaleItem.SeniorityRankId,
                    SeniorityYear = payScaleItem.SeniorityYear.GetValueOrDefault(),
                    IsPayscaleActive = payScaleItem.Payscales != null && payScaleItem.Payscales.Any()
                };

                if (payScaleItemDetails.IsPayscaleActive)
                {
                    // The "Total" column is skipped. Each value is sent as its absolute value,
                    // with null treated as 0, for example -150.5 becomes 150.5. ColumnNumber is
                    // sent as a string.
                    payScaleItemDetails.EarningAndContributions = payScaleItem.Payscales.Where(x => x.PsnId != "Total").Select(payScale => new EarningAndContribution
                    {
                        PayScaleNo = payScale.Entity.ColumnNumber.ToString(),
                        PayScaleValue = Math.Abs(payScale.Value ?? 0)
                    }).ToList();
                }

                payScaleItemDetailsList.Add(payScaleItemDetails);
            }

            if (PaySceleDetails.PayscaleForDelete != null)
            {
                payScaleItemDetailsList.AddRange(PaySceleDetails.PayscaleForDelete.Select(item => new PayScaleItemDetails()
                {
                    PayscaleWageId = item.PswId,
                    RankId = item.SeniorityRankId,
                    SeniorityYear = item.SeniorityYear.GetValueOrDefault(),
                    IsPayscaleActive = false
                }));
            }

            //to check if we need to copy wagescale, we need to send payscaleheader id of target wage profile as null
            PaySceleHeaderDetails.PayscaleHeaderId = null;

            // Sends the ticked wage group ids without "All Wages", or null when the list is empty.
            // An empty list is sent when items exist but none are ticked.
            PaySceleHeaderDetails.WageGroupIds = WageGroupTypeList != null && WageGroupTypeList.Any() ? this.WageGroupTypeList.Where(x => x.IsSelected && x.Identifier != "All Wages").Select(y => y.Identifier).ToList() : null;
            // Nationality ids follow the same rule, excluding "All Nationality".
            PaySceleHeaderDetails.NationalityIds = NationalityList != null && NationalityList.Any() ? NationalityList.Where(x => x.IsSelected && x.Identifier != "All Nationality").Select(y => y.Identifier).ToList() : null;
            PaySceleHeaderDetails.PayscaleItems = payScaleItemDetailsList;

            var request = PaySceleHeaderDetails.Entity;
            return request;
        }

        #endregion

        #region Events

        /// <summary>
        /// Each of the four Show methods turns on its own panel and turns off the other three.
        /// </summary>
        private void ShowPayscaleDetails()
        {
            this.IsPayScaleVisible = true;
            this.IsSeniorityRatesVisible = false;
            this.IsBandingsVisible = false;
            this.IsContractBasedVisible = false;
        }

        private void ShowSeniorityRatesDetails()
        {
            this.IsSeniorityRatesVisible = true;
            this.IsPayScaleVisible = false;
            this.IsBandingsVisible = false;
            this.IsContractBasedVisible = false;
        }

        private void ShowBandingsDetails()
        {
            this.IsBandingsVisible = true;
            this.IsPayScaleVisible = false;
            this.IsSeniorityRatesVisible = false;
            this.IsContractBasedVisible = false;
        }

        private void ShowContractBasedDetails()
        {
            this.IsBandingsVisible = false;
            this.IsPayScaleVisible = false;
            this.IsSeniorityRatesVisible = false;
            this.IsContractBasedVisible = true;
        }
        #endregion

        #region Dispose commands method
        /// <summary>
        /// Cleans up and nulls each child view model and searchable list, clears and nulls the
        /// plain lists, drops the selections and cached commands, and then calls base.Cleanup.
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

            // With the command fields nulled, a later read of a command property builds a new
            // RelayCommand.
            _showPayscaleDetailsCommand = null;
            _showSeniorityRatesCommand = null;
            _showBandingsCommand = null;
            _showContractBasedCommand = null;
            _saveCommand = null;


            base.Cleanup();
        }

        #endregion
    }
}
