/*
 * Drives the dialog for creating a new wage scale. RefreshAsync loads eight lookup sources in
 * parallel, then builds a header view model and an editable collection of pay item rows, both
 * wired back to RaiseCommandChanges. The nationality and wage-group multi-selects each get a
 * synthetic "All" entry, which is kept consistent with the real entries by selection callbacks
 * that share one re-entrancy flag. Choosing a template reloads the pay item names, asking for
 * confirmation first if rows already exist. Choosing a seniority type decides whether a seniority
 * pay item is required, adding or removing its validation rule. Save validates this object and the
 * header, builds a request from dirty rows, rows queued for deletion and the selected ids, sends
 * it, and on success broadcasts the new header id and closes the dialog.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase.Crew;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.WageScaleMaintainer
{
    /// <summary>
    /// The busy counter, validation rules, cancellation tokens, NavigationContext and VMService
    /// used throughout are inherited members.
    /// </summary>
    public class AddWageScaleMaintainerDialogViewModel : BaseNavigationViewModel
    {
        #region Properties

        /// <summary>
        /// Stays null until RefreshAsync creates it, which is why the setters that forward values
        /// to it check for null first.
        /// </summary>
        private PayscaleHeaderDetailsViewModel _payScaleHeaderDetails = null;
        public PayscaleHeaderDetailsViewModel PayScaleHeaderDetails
        {
            get { return _payScaleHeaderDetails; }
            set { Set(() => PayScaleHeaderDetails, ref _payScaleHeaderDetails, value); }
        }

        /// <summary>
        /// Rows of pay scale items. SetSaveRequest sends only the dirty rows plus the rows held in
        /// PayscaleForDelete.
        /// </summary>
        private WageScaleMaintainerEditableCollectionViewModel _paySceleDetails = null;

        public WageScaleMaintainerEditableCollectionViewModel PaySceleDetails
        {
            get { return _paySceleDetails; }
            set { Set(() => PaySceleDetails, ref _paySceleDetails, value); }
        }

        private List<Lookup> _wageAgreementTypeList = null;
        public List<Lookup> WageAgreementTypeList
        {
            get { return _wageAgreementTypeList; }
            set { Set(() => WageAgreementTypeList, ref _wageAgreementTypeList, value); }
        }

        private List<Lookup> _currencyList = null;
        public List<Lookup> CurrencyList
        {
            get { return _currencyList; }
            set { Set(() => CurrencyList, ref _currencyList, value); }
        }

        /// <summary>
        /// Initialise creates this empty and GetNationalityAsync fills it once, with the "All
        /// Nationality" entry always placed first.
        /// </summary>
        private SpecialisedObservableCollection<SearchableDropDownItem> _nationalityList = null;
        public SpecialisedObservableCollection<SearchableDropDownItem> NationalityList
        {
            get { return _nationalityList; }
            set { Set(() => NationalityList, ref _nationalityList, value); }
        }

        private SpecialisedObservableCollection<SearchableDropDownItem> _wageGroupTypeList = null;
        public SpecialisedObservableCollection<SearchableDropDownItem> WageGroupTypeList
        {
            get { return _wageGroupTypeList; }
            set { Set(() => WageGroupTypeList, ref _wageGroupTypeList, value); }
        }

        private List<Lookup> _payScaleTemplateList = null;
        public List<Lookup> PayScaleTemplateList
        {
            get { return _payScaleTemplateList; }
            set { Set(() => PayScaleTemplateList, ref _payScaleTemplateList, value); }
        }

        private Lookup _selectedPayScaleTemplate = null;
        public Lookup SelectedPayScaleTemplate
        {
            get { return _selectedPayScaleTemplate; }
            set
            {
                // Set returns true only when the value actually changes, so picking the same
                // template again does not reload anything.
                if (Set(() => SelectedPayScaleTemplate, ref _selectedPayScaleTemplate, value))
                {
                    if (PayScaleHeaderDetails != null)
                    {
                        // TemplateId must be written before OnPayScaleTemplateSelectionChange
                        // runs, because that method reads TemplateId rather than the selected
                        // lookup.
                        PayScaleHeaderDetails.TemplateId = SelectedPayScaleTemplate?.Identifier;
                        OnPayScaleTemplateSelectionChange();
                    }
                }
            }
        }

        private List<Lookup> _contractDetailList = null;
        public List<Lookup> ContractDetailList
        {
            get { return _contractDetailList; }
            set { Set(() => ContractDetailList, ref _contractDetailList, value); }
        }

        private List<TableAttribute> _wageScaleSeniorityTypeList = null;
        public List<TableAttribute> WageScaleSeniorityTypeList
        {
            get { return _wageScaleSeniorityTypeList; }
            set { Set(() => WageScaleSeniorityTypeList, ref _wageScaleSeniorityTypeList, value); }
        }

        private TableAttribute _selectedWageScaleSeniorityType;
        public TableAttribute SelectedWageScaleSeniorityType
        {
            get { return _selectedWageScaleSeniorityType; }
            set
            {
                if(Set(() => SelectedWageScaleSeniorityType, ref _selectedWageScaleSeniorityType, value))
                {
                    // A null selection writes 1 to SeniorityType. Otherwise BitValue is converted
                    // to an int.
                    if (PayScaleHeaderDetails != null)
                        PayScaleHeaderDetails.SeniorityType = SelectedWageScaleSeniorityType != null ? Convert.ToInt32(SelectedWageScaleSeniorityType.BitValue) : 1;
                    // Runs even when the header does not exist yet, so CanEditSeniorityPay and its
                    // validation rule still follow the selected type.
                    OnSelectedWageScaleSeniorityTypeChanged();
                }
            }
        }

        private List<CrewPayscaleItemNamesResponseV2> _seniorityPayItems = null;
        public List<CrewPayscaleItemNamesResponseV2> SeniorityPayItems
        {
            get { return _seniorityPayItems; }
            set { Set(() => SeniorityPayItems, ref _seniorityPayItems, value); }
        }

        private CrewPayscaleItemNamesResponseV2 _selectedSeniorityPayItem;
        public CrewPayscaleItemNamesResponseV2 SelectedSeniorityPayItem
        {
            get { return _selectedSeniorityPayItem; }
            set
            {
                if(Set(() => SelectedSeniorityPayItem, ref _selectedSeniorityPayItem, value))
                {
                    // Forwards only the PsnId. Setting the selection to null also clears
                    // SeniorityPayPsnId on the header.
                    PayScaleHeaderDetails.SeniorityPayPsnId = SelectedSeniorityPayItem?.PsnId;
                }
            }
        }

        private bool _canEditSeniorityPay = false;
        public bool CanEditSeniorityPay
        {
            get { return _canEditSeniorityPay; }
            set
            {
                // Adds or removes the seniority pay validation rule, but only when the flag
                // actually flips.
                if(Set(() => CanEditSeniorityPay, ref _canEditSeniorityPay, value))
                {
                    ToggleSeniorityPayValidation();
                }
            }
        }


        #endregion

        #region Commands

        private RelayCommand _saveCommand = null;
        public RelayCommand SaveCommand
        {
            get
            {
                // Created lazily on first binding. Its CanSave predicate is re-queried whenever
                // RaiseCommandChanges is called.
                return _saveCommand
                       ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The same string is passed for both title arguments, and null is passed for the third.
        /// </summary>
        public AddWageScaleMaintainerDialogViewModel()
            : base("Add Wage Scale", "Add Wage Scale", null)
        {
        }

        /// <summary>
        /// Shared by OnNationalitySelectionChanged and OnWagesSelectionChanged. While either
        /// handler sets IsSelected on entries itself, the flag is true, so any nested call to
        /// either handler returns without doing anything.
        /// </summary>
        private bool _skipOnSelectedChanged = false;


        #endregion

        public override void RaiseCommandChanges()
        {
            // Re-evaluates whether Save is enabled, then lets the base class refresh its own
            // commands.
            _saveCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The three collections must exist before RefreshAsync runs, because their loaders append
        /// to them with Add and AddRange rather than replacing them.
        /// </summary>
        protected override void Initialise()
        {
            // Initialise all the validation methods
            CreateValidationRules();
            NationalityList = new SpecialisedObservableCollection<SearchableDropDownItem>();
            WageGroupTypeList = new SpecialisedObservableCollection<SearchableDropDownItem>();
            CurrencyList = new List<Lookup>();
            
        }

        public override async Task RefreshAsync(object parameter)
        {
            // All eight loaders share one token, so cancelling it stops all of them together.
            var token = GetCurrentCancellationToken();

            AddIsBusy();

            try
            {
                // The loaders run concurrently. Each one already swallows its own cancellation,
                // and the catch here covers cancellation surfacing from WhenAll itself.
                await Task.WhenAll(GetCurrencyListAsync(token), GetNationalityAsync(token), GetContractListAsync(token), GetPayscaleTemplateListAsync(token),
                        GetVesselWageGroupTypesAsync(token), GetWageAgreementTypesAsync(token), GetWageScaleSeniorityTypes(token), GetSeniorityPayItems(token));
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // The header and collection are created after loading finishes, even if loading was
            // cancelled, so the dialog always ends up with both child view models.
            PayScaleHeaderDetails = new PayscaleHeaderDetailsViewModel(NavigationContext, false, RaiseCommandChanges)
            {
                IsPayscaleHeaderActive = true
            };

            PayScaleHeaderDetails.SetStartMarkDirty();

            // Like the header, the collection receives RaiseCommandChanges so that edits to its
            // rows update whether Save is enabled.
            PaySceleDetails = new WageScaleMaintainerEditableCollectionViewModel(NavigationContext, null, null, false, RaiseCommandChanges);

            PaySceleDetails.Refresh();
        }

        #region Private methods
        private void CreateValidationRules()
        {
            // Passes as soon as any entry is selected, and the "All Nationality" entry counts as a
            // selection.
            AddPropertyValidation(() => NationalityList, () =>
            {
                 return NationalityList != null && NationalityList.Any(x => x.IsSelected) ? null : "Please select atleast one from nationality.";
            });

            AddPropertyValidation(() => SelectedPayScaleTemplate, () => SelectedPayScaleTemplate == null ? "Template cannot be blank." : null);

            AddPropertyValidation(() => SelectedWageScaleSeniorityType, () => SelectedWageScaleSeniorityType == null ? "Seniority Type cannot be blank." : null);
        }

        /// <summary>
        /// Declared async void because it is called from a property setter, so any exception from
        /// the load is not observed by the caller.
        /// </summary>
        private async void OnPayScaleTemplateSelectionChange()
        {
            // When rows already exist, they are cleared only after the user answers Yes. On No the
            // rows stay, while TemplateId already holds the newly selected template.
            if (PaySceleDetails != null && PaySceleDetails.Any())
            {

                DialogParameters dialogParameters = new DialogParameters
                {
                    Content = "Are you sure you want to cancel?\nYou will lose any unsaved data. Would you like to continue?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = async returnValue =>
                    {
                        if (object.Equals(returnValue, true))
                        {
                            // ToList takes a snapshot, so the removal does not run over the
                            // collection it is modifying.
                            PaySceleDetails.RemoveSelectedItems(PaySceleDetails.ToList());
                            await PaySceleDetails.GetPayScaleItemsNames(PayScaleHeaderDetails.TemplateId);
                        }
                    }
                };
                VMService.DialogService.Confirm(dialogParameters);
            }
            else
            {
                // With no existing rows, the names for the new template are loaded straight away
                // without asking.
                await PaySceleDetails.GetPayScaleItemsNames(PayScaleHeaderDetails.TemplateId);
            }
        }

        private async Task GetContractListAsync(CancellationToken token)
        {
            try
            {
                ContractDetailList = await VMService.DataService.CrewingDataserviceAPI.GetPayrollContracts(EvraTo.DataServices.Shared.Enumerations.Crew.StatusFilter.All, token);
            }
            catch (OperationCanceledException) { }
        }

        private async Task GetCurrencyListAsync(CancellationToken token)
        {
            // Stays null if the call is cancelled, in which case nothing is added to the list.
            List<Lookup> response = null; 

            try
            {
                response = await VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);
            }
            catch (OperationCanceledException) { }

            if (response != null && response.Any())
            {
                // Each description is prefixed with its identifier; for example, Identifier "EUR"
                // with Description "Euro" is shown as "EUR - Euro".
                CurrencyList.AddRange(response.Select(item => new Lookup
                {
                    Identifier = item.Identifier,
                    Description = String.Concat(item.Identifier, " - ", item.Description)
                }));
            }
        }


        public async Task GetVesselWageGroupTypesAsync(CancellationToken token)
        {
            List<Lookup> response = null;

            try
            {
                response = await VMService.DataService.CrewingDataserviceAPI.GetVesselWageGroupTypes(token);
            }
            catch (OperationCanceledException) { }

            if (response != null && response.Any())
            {
                // The "All Wages" entry is added only when the service returns at least one group.
                // Its callback passes "All Wages", while each real entry's callback passes its own
                // Identifier.
                WageGroupTypeList.Add(new SearchableDropDownItem(new Action(() => OnWagesSelectionChanged("All Wages"))) { Identifier = "All Wages", Description = "All Wages" });
                WageGroupTypeList.AddRange(response.Select(x => new SearchableDropDownItem(new Action(() => OnWagesSelectionChanged(x.Identifier))) { Identifier = x.Identifier, Description = x.Description }).ToList());
            }
        }

        /// <summary>
        /// Keeps the "All Wages" entry and the real entries consistent. For example, with four real
        /// groups plus "All Wages": ticking "All Wages" selects all five entries and sets the count
        /// to 4. Ticking three real groups leaves "All Wages" unticked with a count of 3, and
        /// ticking the fourth also ticks "All Wages", keeping the count at 4.
        /// </summary>
        private void OnWagesSelectionChanged(string description)
        {

            if (WageGroupTypeList != null && WageGroupTypeList.Any() && !_skipOnSelectedChanged)
            {
                // The "All" entry is found by its Description, while callers pass an Identifier;
                // both fields hold "All Wages" for that entry.
                var allWages = WageGroupTypeList.FirstOrDefault(x => Equals(x.Description, "All Wages"));

                if (allWages != null && allWages.IsSelected && Equals(description, "All Wages"))
                {
                    _skipOnSelectedChanged = true;
                    WageGroupTypeList.ToList().ForEach(x => x.IsSelected = true);
                    _skipOnSelectedChanged = false;

                    // The count excludes the "All Wages" entry itself.
                    WageGroupTypeList.SelectedItemCount = WageGroupTypeList.Count() - 1;
                }
                else if (allWages != null && !allWages.IsSelected && Equals(description, "All Wages"))
                {
                    _skipOnSelectedChanged = true;
                    WageGroupTypeList.ToList().ForEach(x => x.IsSelected = false);
                    _skipOnSelectedChanged = false;

                    WageGroupTypeList.SelectedItemCount = 0;
                }
                else if (!Equals(description, "All Wages"))
                {
                    var withoutAllWages = WageGroupTypeList.Where(x => !Equals(x.Description, "All Wages")).ToList();

                    _skipOnSelectedChanged = true;
                    // "All Wages" becomes ticked only when at least one real entry exists and
                    // every real entry is selected.
                    allWages.IsSelected = withoutAllWages.Any() && (withoutAllWages.All(x => x.IsSelected));
                    _skipOnSelectedChanged = false;

                    WageGroupTypeList.SelectedItemCount = (allWages.IsSelected ? WageGroupTypeList.Count() - 1 : WageGroupTypeList.Count(x => x.IsSelected));
                }

                //Enable the Header bar only if some value is modified in Combobox Selection
                if (PayScaleHeaderDetails != null && !PayScaleHeaderDetails.IsDirty)
                {
                    // AddIsDirty is called only when the header is not already dirty.
                    PayScaleHeaderDetails.AddIsDirty();
                }

                // A selection change can turn Save on through CanSave, so the command is
                // re-queried here.
                RaiseCommandChanges();
            }
        }

        private async Task GetWageScaleSeniorityTypes(CancellationToken token)
        {
            try
            {
                // Loads the list by its table name; each entry's BitValue later feeds
                // SeniorityType and decides CanEditSeniorityPay.
                WageScaleSeniorityTypeList = await VMService.DataService.SSSharedAPI.GetTableAttributesByName("WageScaleSeniorityType", token);
            }
            catch (OperationCanceledException) { }
        }

        private async Task GetSeniorityPayItems(CancellationToken token)
        {
            try
            {
                CrewPayscaleItemNamesRequestV2 request = new CrewPayscaleItemNamesRequestV2()
                {
                    FetchSeniorityItems = true
                };

                // ConfigureAwait(false) means the assignment below may run off the calling
                // context.
                var SeniorityPayItemsList = await VMService.DataService.CrewPayrollAPI.GetCrewPayscaleItemNamesV2(request, token).ConfigureAwait(false);
                // A null result is replaced with an empty list.
                SeniorityPayItems = SeniorityPayItemsList ?? new List<CrewPayscaleItemNamesResponseV2>();
            }
            catch (OperationCanceledException) { }
        }

        public async Task GetNationalityAsync(CancellationToken token)
        {
            List<Lookup> response = null;

            try
            {
                response = await VMService.DataService.CrewingDataserviceAPI.GetNationalities(token);
            }
            catch (OperationCanceledException) { }

            if (response != null && response.Any())
            {
                // The same pattern as the wage groups: the synthetic "All Nationality" entry comes
                // first, followed by one entry per nationality, each calling the handler with its
                // own Identifier.
                NationalityList.Add(new SearchableDropDownItem(new Action(() => OnNationalitySelectionChanged("All Nationality"))) { Identifier = "All Nationality", Description = "All Nationality" });
                NationalityList.AddRange(response.Select(x => new SearchableDropDownItem(new Action(() => OnNationalitySelectionChanged(x.Identifier))) { Identifier = x.Identifier, Description = x.Description }).ToList());
            }
        }

        private async Task GetWageAgreementTypesAsync(CancellationToken token)
        {
            try
            {
                WageAgreementTypeList = await VMService.DataService.CrewingDataserviceAPI.GetWageAgreementTypes(token);
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Mirrors OnWagesSelectionChanged, using "All Nationality" as the synthetic entry and
        /// NationalityList as the collection.
        /// </summary>
        private void OnNationalitySelectionChanged(string description)
        {

            if (NationalityList != null && NationalityList.Any() && !_skipOnSelectedChanged)
            {
                var allNationality = NationalityList.FirstOrDefault(x => Equals(x.Description, "All Nationality"));

                if (allNationality != null && allNationality.IsSelected && Equals(description, "All Nationality"))
                {
                    _skipOnSelectedChanged = true;
                    NationalityList.ToList().ForEach(x => x.IsSelected = true);
                    _skipOnSelectedChanged = false;

                    NationalityList.SelectedItemCount = NationalityList.Count() - 1;
                }
                else if (allNationality != null && !allNationality.IsSelected && Equals(description, "All Nationality"))
                {
                    _skipOnSelectedChanged = true;
                    NationalityList.ToList().ForEach(x => x.IsSelected = false);
                    _skipOnSelectedChanged = false;

                    NationalityList.SelectedItemCount = 0;
                }
                else if (!Equals(description, "All Nationality"))
                {
                    var withoutAllNationality = NationalityList.Where(x => !Equals(x.Description, "All Nationality")).ToList();

                    _skipOnSelectedChanged = true;
                    allNationality.IsSelected = withoutAllNationality.Any() && (withoutAllNationality.All(x => x.IsSelected));
                    _skipOnSelectedChanged = false;

                    // Reports the number of real nationalities selected and never counts the "All
                    // Nationality" entry.
                    NationalityList.SelectedItemCount = (allNationality.IsSelected ? NationalityList.Count() - 1 : NationalityList.Count(x => x.IsSelected));
                }

                //Enable the Header bar only if some value is modified in Combobox Selection
                if (PayScaleHeaderDetails != null && !PayScaleHeaderDetails.IsDirty)
                {
                    PayScaleHeaderDetails.AddIsDirty();
                }

                RaiseCommandChanges();
            }
        }

        private async Task GetPayscaleTemplateListAsync(CancellationToken token)
        {
            try
            {
                PayScaleTemplateList = await VMService.DataService.CrewingDataserviceAPI.GetPayscaleTemplates(EvraTo.DataServices.Shared.Enumerations.Crew.StatusFilter.All, token);
            }
            catch (OperationCanceledException) { }
        }


        /// <summary>
        /// Only decides whether Save is enabled: it is true if the collection reports it can save,
        /// the header is dirty, or any nationality or wage group is selected. Required-field checks
        /// run later, in Save.
        /// </summary>
        private bool CanSave()
        {

            if ((PaySceleDetails != null && PaySceleDetails.CanSave()) || (PayScaleHeaderDetails != null && PayScaleHeaderDetails.IsDirty) || (NationalityList != null && NationalityList.Any(x => x.IsSelected)) || (WageGroupTypeList != null && WageGroupTypeList.Any(x => x.IsSelected)))
                return true;
            else
                return false;
        }

        private async void Save()
        {
            // The non-short-circuit & makes both Validate calls run, so errors from this object
            // and from the header are all reported together.
            if (Validate() & PayScaleHeaderDetails.Validate())
            {
                await SaveWagescaleHeaderAndPayItemDetailsAsync();
            }
        }

        private async Task SaveWagescaleHeaderAndPayItemDetailsAsync()
        {
            // The busy indicator is shown before the request is built. SetSaveRequest returns null
            // when either child view model is missing, and that null is still passed to the
            // service.
            AddIsBusy();
            var request = SetSaveRequest();
            PayscaleHeaderResponseDetails response = null;
            try
            {
                response = await VMService.DataService.CrewingDataserviceAPI.SaveWagescaleHeaderAndPayItemDetails(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Success needs both an empty error message and a non-blank header id. If the server
            // returns an error message, that message is shown; any other outcome, including
            // cancellation, shows the generic failure alert.
            if (response != null && string.IsNullOrWhiteSpace(response.ErrorMessage) && !string.IsNullOrWhiteSpace(response.PayscaleHeaderId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Payscale saved successfully.");
                // to refresh the wagescale list on save of new wagescale without the need to press f5
                Messenger.Default.Send(response.PayscaleHeaderId, "RefreshWageScaleDetail");
                // Closes only on success, so after an error the dialog stays open with its edits
                // intact.
                CloseAfterSave();
            }
            else if (response != null && !string.IsNullOrWhiteSpace(response.ErrorMessage))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, response.ErrorMessage);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save payscale details.");
            }
        }

        /// <summary>
        /// Set the PayscaleHeader crewing object to be sent for save request.
        /// Earning and Contributions will not be added in case of Payscale being InActive
        /// </summary>
        private PayscaleHeaderDetails SetSaveRequest()
        {
            // Both child view models are required to build the request.
            if (PayScaleHeaderDetails == null || PaySceleDetails == null)
                return null;

            var payitems = new List<PayScaleItemDetails> ();

            // Only dirty rows are sent, so rows that were loaded but never edited are left out of
            // the request.
            foreach (var payitemDetail in PaySceleDetails.Where(x => x.IsDirty))
            {
                var payItem = new PayScaleItemDetails
                {
                    PayscaleWageId = payitemDetail.PswId,
                    RankId = payitemDetail.SeniorityRankId,
                    SeniorityYear = payitemDetail.SeniorityYear ?? 0,
                    IsPayscaleActive = payitemDetail.Payscales != null && payitemDetail.Payscales.Any()
                };

                if (payItem.IsPayscaleActive)
                {
                    // Any "Total" entry is excluded, and every other value is keyed by its column
                    // number converted to a string.
                    payItem.EarningAndContributions = payitemDetail.Payscales.Where(x => x.PsnId != "Total").Select(payScale => new EarningAndContribution { PayScaleNo = payScale.Entity.ColumnNumber.ToString(), PayScaleValue = payScale.Value }).ToList(); ;
                }
                payitems.Add(payItem);
            }


            // Rows queued for deletion are sent as inactive and without earnings.
            if (PaySceleDetails.PayscaleForDelete != null)
                payitems.AddRange(PaySceleDetails.PayscaleForDelete.Select(item => new PayScaleItemDetails
                {
                    PayscaleWageId = item.PswId,
                    RankId = item.SeniorityRankId,
                    SeniorityYear = item.SeniorityYear ?? 0,
                    IsPayscaleActive = false
                }));

            PayScaleHeaderDetails.WageGroupIds = (WageGroupTypeList != null && WageGroupTypeList.Any()) ?
                                       WageGroupTypeList.Where(x => x.IsSelected && x.Identifier != "All Wages").Select(y => y.Identifier).ToList() : null; // Hard coded "All Wages" description to preform the "All" functionality in wage group Combobox(Same as implemented in Nationality)
            // As with wage groups, the synthetic "All" entry is excluded, so only real nationality
            // ids are sent. The value is null when the list is empty.
            PayScaleHeaderDetails.NationalityIds = (NationalityList != null && NationalityList.Any()) ? NationalityList.Where(x => x.IsSelected && x.Identifier != "All Nationality").Select(x => x.Identifier).ToList() : null;
            PayScaleHeaderDetails.PayscaleItems = payitems;

            // The header's Entity is the object actually sent to the service.
            return PayScaleHeaderDetails.Entity;
        }

        private void OnSelectedWageScaleSeniorityTypeChanged()
        {
            // Only seniority types whose BitValue is 4 or 8 allow a seniority pay item. Any other
            // type, or no selection, disables it and clears the selected item.
            if(SelectedWageScaleSeniorityType != null && (SelectedWageScaleSeniorityType.BitValue == 4L || SelectedWageScaleSeniorityType.BitValue == 8L))
            {
                CanEditSeniorityPay = true;
            }
            else
            {
                CanEditSeniorityPay = false;
                SelectedSeniorityPayItem = null;

            }         
        }

        private void ToggleSeniorityPayValidation()
        {
            if (CanEditSeniorityPay)
            {
                // The rule is keyed by property name, and this check stops it from being
                // registered twice.
                if (!ValidationRules.ContainsKey(ObservableObject.GetPropertyName(() => SelectedSeniorityPayItem)))
                {
                    AddPropertyValidation(() => SelectedSeniorityPayItem, () =>
                    {
                        return CanEditSeniorityPay && SelectedSeniorityPayItem == null ? "Seniority Pay cannot be blank." : null;
                    });
                }
            }
            else
            {
                // Removing the rule when it is no longer needed keeps a stale "Seniority Pay
                // cannot be blank." error from blocking Validate.
                if (ValidationRules.ContainsKey(ObservableObject.GetPropertyName(() => SelectedSeniorityPayItem)))
                {
                    RemovePropertyValidation(() => SelectedSeniorityPayItem);
                }
            }
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// The child view models get their own Cleanup before being released through their
        /// properties. The lists and selections are cleared through their backing fields, so no
        /// selection setter side effects run during teardown.
        /// </summary>
        public override void Cleanup()
        {
            _saveCommand = null;

            if (PayScaleHeaderDetails != null)
            {
                PayScaleHeaderDetails.Cleanup();
                PayScaleHeaderDetails = null;
            }

            _wageAgreementTypeList?.Clear();
            _wageAgreementTypeList = null;

            if (PaySceleDetails != null)
            {
                PaySceleDetails.Cleanup();
                PaySceleDetails = null;
            }

            _currencyList?.Clear();
            _currencyList = null;

            // The two searchable lists use their own Cleanup rather than Clear.
            _nationalityList?.Cleanup();
            _nationalityList = null;

            _payScaleTemplateList?.Clear();
            _payScaleTemplateList = null;

            _contractDetailList?.Clear();
            _contractDetailList = null;

            _wageGroupTypeList?.Cleanup();
            _wageGroupTypeList = null;

            _selectedPayScaleTemplate = null;

            _wageScaleSeniorityTypeList?.Clear();
            _wageScaleSeniorityTypeList = null;

            _selectedWageScaleSeniorityType = null;

            _seniorityPayItems?.Clear();
            _seniorityPayItems = null;

            _selectedSeniorityPayItem = null;

            base.Cleanup();
        }
        #endregion

    }
}
