/*
 * Drives a dialog that creates or edits an allowance template header. Initialise builds an empty
 * header and subscribes to its changes. RefreshAsync then loads the payscale and currency lookups
 * in parallel and, when given a header id, replaces the header with the stored one and matches the
 * lookups to it. The selected payscale, currency and AllRanks flag live in this view model and are
 * copied into the header only when Save runs. A successful save clears the dirty state, broadcasts
 * an add or edit message and closes the dialog. Initialise must run before RefreshAsync, whose
 * new-template branch dereferences the header without a null check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Messaging;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.AllowanceMaintainer
{
    public class AddEditAllowanceMaintainerDialogViewModel : BaseNavigationViewModel
    {
        #region Properties

        private List<Lookup> _payscaleList;
        public List<Lookup> PayscaleList
        {
            get { return this._payscaleList; }
            set { this.Set(() => this.PayscaleList, ref this._payscaleList, value); }
        }

        private Lookup _payscaleItem;
        public Lookup PayscaleItem
        {
            get { return this._payscaleItem; }
            set
            {
                // Set returns true only when the value really changes, so re-selecting the same
                // payscale neither marks the dialog dirty nor requeries commands.
                if (this.Set(() => this.PayscaleItem, ref this._payscaleItem, value))
                {
                    // AddIsDirty is called only on the clean-to-dirty transition, so later changes
                    // do not repeat it.
                    if (!this.IsDirty)
                    {
                        this.AddIsDirty();
                    }

                    // Requerying here lets the Save button enable as soon as the selection makes
                    // the context dirty.
                    this.RaiseCommandChanges();
                }
            }
        }

        private PayAllowanceTemplateHeaderViewModel _allowanceTemplateHeader;
        public PayAllowanceTemplateHeaderViewModel AllowanceTemplateHeader
        {
            get { return this._allowanceTemplateHeader; }
            set { this.Set(() => this.AllowanceTemplateHeader, ref this._allowanceTemplateHeader, value); }
        }

        private List<Lookup> _currencyList;
        public List<Lookup> CurrencyList
        {
            get { return _currencyList; }
            set { this.Set(() => this.CurrencyList, ref this._currencyList, value); }
        }

        private Lookup _selectedCurrency;
        public Lookup SelectedCurrency
        {
            get { return _selectedCurrency; }
            set
            {
                // Same pattern as PayscaleItem: a real change marks dirty once and refreshes the
                // Save command.
                if (this.Set(() => this.SelectedCurrency, ref this._selectedCurrency, value))
                {
                    if (!this.IsDirty)
                    {
                        this.AddIsDirty();
                    }

                    this.RaiseCommandChanges();
                }
            }
        }

        private bool _allRanks;
        public bool AllRanks
        {
            get { return this._allRanks; }
            set
            {
                // The setter does not mark dirty itself; OnAllRanksChanged decides that. For a
                // template without an id, toggling this flag changes nothing else.
                if (this.Set(() => this.AllRanks, ref this._allRanks, value))
                {
                    OnAllRanksChanged(value);
                }
            }
        }
        #endregion

        #region UI Commands

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            // Created lazily on first binding. Cleanup resets it to null, and RaiseCommandChanges
            // skips it while it is null.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }
        #endregion

        #region Constructors

        public AddEditAllowanceMaintainerDialogViewModel()
            : base("Add Allowance", "Add Allowance", new ResourceIcon("RightGeometry"))
        {
            // Validation rules are registered before anything else, so they exist before any
            // property can change.
            this.CreateValidations();
            if (IsInDesignMode)
            {
                // Design-time sample header only. At runtime the header comes from Initialise or
                // the edit load.
                AllowanceTemplateHeader = new PayAllowanceTemplateHeaderViewModel(new Contracts.Custom.GrossPayroll.PayAllowanceTemplateHeader()
                {
                    PayScaleId = "GLAS00000001",
                    PayScaleName = "MNL_OFFSHORE",
                    AllowanceDescription = "Sample Agency MANILA",
                    AllRanks = true,
                    CurrencyId = "USD",
                    StartDate = DateTime.Now
                }, this.NavigationContext);
            }

        }

        #endregion

        #region Methods

        protected override void Initialise()
        {
            // Starts from an empty contract, so a new template begins blank. The subscription
            // re-evaluates Save whenever any header property changes.
            AllowanceTemplateHeader = new PayAllowanceTemplateHeaderViewModel(new Contracts.Custom.GrossPayroll.PayAllowanceTemplateHeader(), this.NavigationContext, false);
            AllowanceTemplateHeader.PropertyChanged += AllowanceTemplateHeader_PropertyChanged;
            // Empty lists keep bindings non-null until RefreshAsync fills them.
            PayscaleList = new List<Lookup>();
            CurrencyList = new List<Lookup>();
            base.Initialise();
        }

        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
                _saveCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        public async override Task RefreshAsync(object parameter)
        {
            // Releasing the previous token before creating a new one cancels any earlier refresh
            // still running.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            this.AddIsBusy();

            try
            {
                // Both loaders catch their own cancellation, so a cancelled lookup yields an
                // unchanged list rather than an exception. The lookups must finish first because
                // the edit path matches the header's ids against them.
                await Task.WhenAll(
                    GetAllowancePayscaleItems(token),
                    GetCurrencyList(token)
                    );
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }


            // A non-null parameter that is not a string, or is blank, takes neither branch. The
            // title stays "Add Allowance" and no defaults are applied.
            if (parameter != null)
            {
                string allowanceHeaderIdForEdit = parameter as string;
                if (!string.IsNullOrWhiteSpace(allowanceHeaderIdForEdit))
                {
                    this.Title = "Edit Allowance";
                    await GetAllowanceTemplateHeaderForEdit(allowanceHeaderIdForEdit);
                }

            }
            else
            {
                AllowanceTemplateHeader.IsActive = true;
                // Set ignores a value equal to the current one. When AllRanks is already false
                // this line does nothing and no prompt can appear.
                AllRanks = false;
            }

            // Runs after both branches, so it acts on whichever header is current, including one
            // replaced by the edit load.
            AllowanceTemplateHeader.SetStartMarkDirty();

        }

        public override bool Validate()
        {
            bool isValid = true;
            if (AllowanceTemplateHeader != null)
            {
                isValid = AllowanceTemplateHeader.Validate();
            }

            // The non-short-circuit & runs base validation even when the header fails, so all
            // errors are shown. Example: header false, base true gives false.
            return base.Validate() & isValid;
        }
        #endregion

        #region Private Methods

        private void CreateValidations()
        {
            // An empty string means valid. A null selection or a blank Identifier returns the
            // message.
            this.AddPropertyValidation(() => this.SelectedCurrency,
                   () => !((SelectedCurrency != null && SelectedCurrency != null && !string.IsNullOrWhiteSpace(SelectedCurrency.Identifier))) ?
                          "Currency cannot be blank." : string.Empty);

            this.AddPropertyValidation(() => this.PayscaleItem,
                   () => !((PayscaleItem != null && PayscaleItem != null && !string.IsNullOrWhiteSpace(PayscaleItem.Identifier))) ?
                          "Payscale cannot be blank." : string.Empty);


        }

        /// <summary>
        /// Prompts only for a saved template (non-blank id) and only when the new value differs
        /// from the header's stored AllRanks. Example: stored true, user unchecks, allRank is
        /// false, and the prompt says "unchecked". Switching back to the stored value shows no
        /// prompt.
        /// </summary>
        private void OnAllRanksChanged(bool allRank)
        {
            if (AllowanceTemplateHeader != null
                && !string.IsNullOrWhiteSpace(AllowanceTemplateHeader.AllowanceHeaderId)
                && AllowanceTemplateHeader.AllRanks != allRank)
            {
                DialogParameters dialog = new DialogParameters()
                {
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    Content = string.Format("All the value associated with the template will become inactive as All Ranks is {0}. \n Do you want to continue?", (allRank ? "checked" : "unchecked")),
                    Closed = async response =>
                    {
                        if (response.HasValue && response.Value)
                        {
                            // Confirming marks the dialog dirty. The header's own AllRanks is not
                            // changed until Save copies it.
                            if (!IsDirty)
                            {
                                this.AddIsDirty();
                            }

                            this.RaiseCommandChanges();
                        }
                        else
                        {
                            // Declining restores the previous value through UpdateAllRanks rather
                            // than the setter, so OnAllRanksChanged does not run again and no
                            // second prompt appears.
                            UpdateAllRanks(!allRank);
                            return;
                        }
                    }
                };
                this.VMService.DialogService.Confirm(dialog);
            }

        }

        /// <summary>
        /// Writes the backing field and raises the notification directly, so the view updates
        /// without a prompt or a dirty mark.
        /// </summary>
        public void UpdateAllRanks(bool value)
        {
            this._allRanks = value;
            this.RaisePropertyChanged(() => this.AllRanks);
        }

        void AllowanceTemplateHeader_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.RaiseCommandChanges();
        }

        private async Task GetAllowancePayscaleItems(System.Threading.CancellationToken token)
        {
            try
            {
                // On cancellation PayscaleList keeps its previous contents, which is the empty
                // list from Initialise on first load.
                PayscaleList = await this.VMService.DataService.GrossPayrollServiceCoreAPI.GetAllowancePayScaleLookup(token);
            }
            catch (OperationCanceledException)
            {
            }

        }


        private async Task GetCurrencyList(System.Threading.CancellationToken token)
        {
            try
            {                
                var localCurrencyList = await this.VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);
                // A null result leaves CurrencyList unchanged.
                if (localCurrencyList != null)
                {                    
                    // Builds new Lookup objects with a combined display text. Example: Identifier
                    // "USD" and Description "US Dollar" give LongDescription "USD - US Dollar".
                    this.CurrencyList = new List<Lookup>(localCurrencyList.Select(item => new Lookup
                    {
                        Identifier = item.Identifier,
                        Description = item.Description,
                        LongDescription = item.Identifier + " - " + item.Description
                    }));                    
                    return;
                }             
            }
            catch (OperationCanceledException)
            {
            }

        }

        private async Task GetAllowanceTemplateHeaderForEdit(string allowanceHeaderIdForEdit)
        {
            List<Contracts.Custom.GrossPayroll.PayAllowanceTemplateHeader> payAllowance = null;

            // Replaces the token RefreshAsync created, so this load can be cancelled on its own.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            this.AddIsBusy();

            try
            {
                // Only the header id is passed, and the first returned item is used. A null or
                // empty result, or cancellation, leaves the blank header from Initialise in place.
                payAllowance = await this.VMService.DataService.GrossPayrollServiceCoreAPI.GetAllowanceTemplateHeader(null, null, allowanceHeaderIdForEdit, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (payAllowance != null && payAllowance.Any())
            {
                if (AllowanceTemplateHeader != null)
                {
                    // Unsubscribing before Cleanup stops the discarded header from raising command
                    // requeries on this view model.
                    AllowanceTemplateHeader.PropertyChanged -= AllowanceTemplateHeader_PropertyChanged;
                    AllowanceTemplateHeader.Cleanup();
                    AllowanceTemplateHeader = null;
                }
                AllowanceTemplateHeader = new PayAllowanceTemplateHeaderViewModel(payAllowance.FirstOrDefault(), this.NavigationContext, false);
                this.AllowanceTemplateHeader.PropertyChanged += AllowanceTemplateHeader_PropertyChanged;

                // Copies the stored flag through UpdateAllRanks, so loading does not prompt or
                // mark dirty.
                UpdateAllRanks(AllowanceTemplateHeader.AllRanks);

                if (CurrencyList != null && CurrencyList.Any())
                {
                    // Assigned to the backing fields, not the setters, so matching on load does
                    // not mark the dialog dirty. No match gives null, which then fails validation.
                    _selectedCurrency = CurrencyList.Where(cuu => cuu.Identifier == AllowanceTemplateHeader.CurrencyId).FirstOrDefault();
                }

                if (PayscaleList != null && PayscaleList.Any())
                {
                    _payscaleItem = PayscaleList.Where(ps => ps.Identifier == AllowanceTemplateHeader.PayScaleId).FirstOrDefault();
                }

                // Notifications are raised by hand because the setters were bypassed above.
                this.RaisePropertyChanged(() => SelectedCurrency);
                this.RaisePropertyChanged(() => PayscaleItem);

            }
        }
        #endregion

        #region Button Methods

        private bool CanSave()
        {
            // Save stays disabled until the navigation context reports changes, and whenever no
            // context is set.
            return this.NavigationContext != null && this.NavigationContext.IsDirty;
        }

        private async void Save()
        {
            // Nothing is sent unless both this view model and the header validate.
            if (this.Validate())
            {
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();

                Contracts.Custom.GrossPayroll.PayAllowanceHeaderResponse response = null;

                if (AllowanceTemplateHeader != null)
                {                   

                    // Selections are copied into the header only here. A null selection leaves the
                    // header's existing id and name untouched.
                    AllowanceTemplateHeader.AllRanks = AllRanks;
                    if(_selectedCurrency != null)
                    {
                        AllowanceTemplateHeader.CurrencyId = _selectedCurrency.Identifier;
                        AllowanceTemplateHeader.CurrencyDescription = _selectedCurrency.Description;
                    }

                    if (_payscaleItem != null)
                    {
                        AllowanceTemplateHeader.PayScaleId = _payscaleItem.Identifier;
                        AllowanceTemplateHeader.PayScaleName = _payscaleItem.Description;
                    }

                    this.AddIsBusy();
                    try
                    {
                        // Cancellation leaves response null, which leads to the generic failure
                        // message below.
                        response = await this.VMService.DataService.GrossPayrollServiceCoreAPI.SavePayAllowanceTemplateHeader(this.AllowanceTemplateHeader.Entity, token);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    this.RemoveIsBusy();

                }
                if (response != null && response.IsSaveSuccesful)
                {
                    // Dirty state is cleared only when a parent context exists, and then on both
                    // the parent and this context.
                    if (this.NavigationContext != null && this.NavigationContext.ParentNavigationContext != null)
                    {
                        this.NavigationContext.ParentNavigationContext.ClearIsDirty();
                        this.NavigationContext.ClearIsDirty();
                    }

                    // An id already present before saving means an edit; a blank id means an add.
                    if (!string.IsNullOrWhiteSpace(AllowanceTemplateHeader.AllowanceHeaderId))
                    {
                        //Send Edit message.
                        this.VMService.DialogService.AlertOnUI(MessageType.Success, "Allowance template updated successfully.");

                        // Only recipients registered with the same token string receive this
                        // message.
                        Messenger.Default.Send(new EntityChangedMessage<PayAllowanceTemplateHeaderViewModel>(this.AllowanceTemplateHeader, ChangeTypes.Edit, "RefreshOnOnAllowanceToken"));
                    }
                    else
                    {
                        // For an add, the server-assigned id is copied into the header before the
                        // message is sent, so receivers see the new id.
                        AllowanceTemplateHeader.AllowanceHeaderId = response.AllowanceHeaderId;

                        this.VMService.DialogService.AlertOnUI(MessageType.Success, "Allowance template added successfully.");

                        //Send Add message.
                        Messenger.Default.Send(new EntityChangedMessage<PayAllowanceTemplateHeaderViewModel>(this.AllowanceTemplateHeader, ChangeTypes.Add, "RefreshOnOnAllowanceToken"));
                    }

                    // Only a successful save closes the dialog; every failure path leaves it open
                    // for another try.
                    this.CloseAfterSave();
                }
                else if (response != null && !string.IsNullOrWhiteSpace(response.Message))
                {

                    // A server-supplied message takes precedence over the generic add or edit
                    // failure text.
                    this.VMService.DialogService.AlertOnUI(MessageType.Error, response.Message);
                }
                else
                {
                    // The wording depends on whether the header had an id, which tells an update
                    // apart from an add.
                    if (!string.IsNullOrWhiteSpace(AllowanceTemplateHeader.AllowanceHeaderId))
                    {
                        this.VMService.DialogService.AlertOnUI(MessageType.Error, "Sorry! Updating allowance template has been failed.");
                    }
                    else
                    {
                        this.VMService.DialogService.AlertOnUI(MessageType.Error, "Sorry! Adding allowance template has been failed.");
                    }

                    return;
                }
            }
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// Unsubscribes from the header before cleaning it up, and nulls the lists, selections and
        /// command. A later access to SaveCommand creates a fresh command.
        /// </summary>
        public override void Cleanup()
        {
            if (PayscaleList != null)
            {
                PayscaleList.Clear();
                PayscaleList = null;
            }

            if (CurrencyList != null)
            {
                CurrencyList.Clear();
                CurrencyList = null;
            }

            if (AllowanceTemplateHeader != null)
            {
                AllowanceTemplateHeader.PropertyChanged -= AllowanceTemplateHeader_PropertyChanged;
                AllowanceTemplateHeader.Cleanup();
                AllowanceTemplateHeader = null;
            }

            this._selectedCurrency = null;
            this._payscaleItem = null;
            this._saveCommand = null;
            base.Cleanup();
        }


        #endregion



    }
}
