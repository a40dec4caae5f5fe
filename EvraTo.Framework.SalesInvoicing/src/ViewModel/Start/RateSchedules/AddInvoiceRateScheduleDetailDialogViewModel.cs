/*
 * Runs a dialog that adds or edits one rate detail of an invoice rate schedule. Refresh first
 * loads the unit-of-measure list and reads its inputs from a parameter dictionary. It then builds
 * the receivable-account, rank and currency lookups and wraps the incoming detail twice:
 * _rateScheduleDetail supplies the preset values, and RateDetails holds the values being edited.
 * Selections in the lookups are copied back into RateDetails as account id, rank short code,
 * currency id and unit description. Save validates RateDetails and sends its entity to the
 * accounts service. When the service returns no errors, Save broadcasts _rateScheduleDetail and
 * closes the dialog; every property change on RateDetails re-queries whether Save is allowed.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.RateSchedules
{
    /// <summary>
    /// Represents the add invoice rate schedule detail dialog viewmodel.
    /// </summary>
    public class AddInvoiceRateScheduleDetailDialogViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// The add rate for invoice issue detail viewModel.
        /// </summary>
        private AddRateForInvoiceIssueDetailViewModel _ratedDetails;

        /// <summary>
        /// the receivable account readonly
        /// </summary>
        private bool _isReceivableAccountReadOnly;

        /// <summary>
        /// the receivable account lookup viewmodel
        /// </summary>
        private ChartDetailAccountLookupControlViewModel _receivableAccountLookup;

        /// <summary>
        /// the rank lookup viewmodel
        /// </summary>
        private AuxiliaryListLookupControlViewModel _rankLookup;

        /// <summary>
        /// received rank auxiliary
        /// </summary>
        private bool _isRankAuxReadOnly;

        /// <summary>
        ///  Lookup control for Currency type field
        /// </summary>
        private List<Lookup> _currencyList;

        /// <summary>
        /// selected currency type
        /// </summary>
        private Lookup _currencyTypeSelected;

        /// <summary>
        /// Rate schedule detail 
        /// </summary>
        private InvoiceSchRateDetailsWrapperViewModel _rateScheduleDetail;

        /// <summary>
        /// Chart header id for Start Chart account number
        /// </summary>
        private string _chartHeaderId;
        /// <summary>
        /// Company id read from the "Coy Id" key; it scopes the rank lookup and is sent as
        /// AccountingCompanyId in the auxiliary search.
        /// </summary>
        private string _coyId;
        /// <summary>
        /// Read from the "IsNew" key. It picks the title and decides whether default attribute
        /// flags are added, whether the receivable account is locked and whether choosing an
        /// account triggers the rank check. It is also sent with the save request.
        /// </summary>
        private bool _isNew;
        /// <summary>
        /// Attributes of Invoice Schedule Rate Details
        /// </summary>
        private List<TableAttribute> _attributeDefinitionsForInvSRDetails;

        /// <summary>
        /// The save command field.
        /// </summary>
        private RelayCommand _saveCommand;

        /// <summary>
        /// Filled at the start of Refresh; it stays null if that load is cancelled.
        /// </summary>
        private List<UnitOfMeasureMain> _invUOMList;

        /// <summary>
        /// Selected UnitOfMeasure for ListBox
        /// </summary>
        private UnitOfMeasureMain _invUOMSelected;


        #endregion


        #region Properties
        public List<UnitOfMeasureMain> INVUOMList
        {
            get
            {
                return _invUOMList;
            }
            set
            {
                Set(() => INVUOMList, ref _invUOMList, value);
            }
        }


        /// <summary>
        /// Gets or sets selected UnitOfMeasure
        /// </summary>
        public UnitOfMeasureMain INVUOMSelected
        {
            get
            {
                return _invUOMSelected;
            }

            // Only acts when the value really changed. It stores the unit's description, not its
            // id, in RateDetails.LineItemUom, and clearing the selection writes null. RateDetails
            // must already exist when this runs.
            set
            {
                if (Set(() => INVUOMSelected, ref _invUOMSelected, value))
                {
                    if (_invUOMSelected != null)
                    {
                        RateDetails.LineItemUom = INVUOMSelected.UnitOfMeasureDesciption;
                    }
                    else
                        RateDetails.LineItemUom = null;
                }
            }
        }
        

            /// <summary>
            /// Gets or sets the entity.
            /// </summary>
            /// <value>
            /// The add rate for invoice issue detail viewModel.
            /// </value>
            public AddRateForInvoiceIssueDetailViewModel RateDetails
        {
            get
            {
                return _ratedDetails;
            }

            set
            {
                Set(() => RateDetails, ref _ratedDetails, value);
            }
        }

        /// <summary>
        /// Gets or sets isReceivableAccountReadOnly
        /// </summary>
        public bool IsReceivableAccountReadOnly
        {
            get
            {
                return _isReceivableAccountReadOnly;
            }

            set
            {
                Set(() => IsReceivableAccountReadOnly, ref _isReceivableAccountReadOnly, value);
            }
        }

        /// <summary>
        /// Gets or sets the lookup viewmodel for receivable account
        /// </summary>
        public ChartDetailAccountLookupControlViewModel ReceivableAccountLookup
        {
            get
            {
                return _receivableAccountLookup;
            }

            set
            {
                Set(() => ReceivableAccountLookup, ref _receivableAccountLookup, value);
            }
        }

        /// <summary>
        /// Gets or sets the rank auxiliary lookup viewmodel
        /// </summary>
        public AuxiliaryListLookupControlViewModel RankLookup
        {
            get
            {
                return _rankLookup;
            }

            set
            {
                Set(() => RankLookup, ref _rankLookup, value);
            }
        }

        /// <summary>
        ///  Gets or sets isRankAuxReadOnly
        /// </summary>
        public bool IsRankAuxReadOnly
        {
            get
            {
                return _isRankAuxReadOnly;
            }

            set
            {
                Set(() => IsRankAuxReadOnly, ref _isRankAuxReadOnly, value);
            }
        }

        /// <summary>
        /// Gets or sets currency type lookup list
        /// </summary>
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

        /// <summary>
        /// Gets or sets currency type selected
        /// </summary>
        public Lookup CurrencyTypeSelected
        {
            get
            {
                return _currencyTypeSelected;
            }

            set
            {
                // Only a changed value reaches OnCurrencyChangedSelection, and a null selection
                // there leaves CurId as it was.
                if (Set(() => CurrencyTypeSelected, ref _currencyTypeSelected, value))
                {
                    OnCurrencyChangedSelection(CurrencyTypeSelected);
                }
            }
        }



        /// <summary>
        /// Gets the save command.
        /// </summary>
        /// <value>
        /// The save command.
        /// </value>
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first read, so RaiseCommandChanges has nothing to refresh until the
                // view has bound to this property.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AddInvoiceRateScheduleDetailDialogViewModel"/> class.
        /// </summary>
        public AddInvoiceRateScheduleDetailDialogViewModel():
            base(null,null,null)
        {
            // Sample values only feed the designer; at run time the base receives nulls and all
            // real state comes from Refresh.
            int invoiceAmount = 50;
            if (IsInDesignMode)
            {
                RateDetails = new AddRateForInvoiceIssueDetailViewModel(NavigationContext, new InvoiceScheduleRateDetailsMain(), new List<EvraTo.DataServices.Shared.Contracts.Common.TableAttribute>(), false);
                RateDetails.Rate= invoiceAmount;
                RateDetails.ArAccId = "786456";
                RateDetails.CurId = "USD";
            }

        }

        #endregion

        #region Methods

        /// <summary>
        /// Refreshes the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override async void Refresh(object parameter)
        {

            // Awaited before anything else so that SetUOM, reached through SetRateScheduleDetails,
            // can find a unit matching the detail.
            await GetUnitOfMeasureListList();

            Dictionary<string, object> inputParameter = parameter as Dictionary<string, object>;

            InvoiceScheduleRateDetailsMain rateScheduleDetail = null;
            string invScheduleRateId = null;

            // Every key must be present, because the dictionary indexer throws on a missing key
            // and each cast throws on a wrong type. If no dictionary is passed, the fields keep
            // their earlier values.
            if (inputParameter != null)
            {
                rateScheduleDetail = (InvoiceScheduleRateDetailsMain)inputParameter["RateScheduleDetail"];
                _chartHeaderId = (string)inputParameter["ChartHeaderId"];
                _isNew = (bool)inputParameter["IsNew"];
                invScheduleRateId = (string)inputParameter["InvScheduleRateId"];
                _coyId = (string)inputParameter["Coy Id"];
                _attributeDefinitionsForInvSRDetails = (List<TableAttribute>)inputParameter["attributeDefinitionsForInvSRDetails"];
            }

            if(_isNew)
            {
                Title= "Add Rate Detail";
            }
            else
            {
                Title = "Edit Rate Detail";
            }

                // BindLookControls is async void and creates both lookups before its first await,
                // so SetRateScheduleDetails can preset them. CurrencyList arrives only later, once
                // the currency call completes.
                BindLookControls();

            if (rateScheduleDetail != null)
            {
                // This wrapper supplies UOMID, ArAccId and IndRank for the presets and is the
                // object broadcast after a successful save.
                _rateScheduleDetail = new InvoiceSchRateDetailsWrapperViewModel(rateScheduleDetail, NavigationContext, _attributeDefinitionsForInvSRDetails, false);
            }

            RateDetails = new AddRateForInvoiceIssueDetailViewModel(NavigationContext, rateScheduleDetail, _attributeDefinitionsForInvSRDetails, false);

            // A new detail gets two attribute flags added on top of the wrapper's current
            // attribute value, and the combined value is stored back as an int.
            if (_isNew)
            {
                var invoiceScheduleAttribute =
                    new AttributeManager<InvoiceScheduleRateDetailsAttribute>(
                        _rateScheduleDetail.AttributeDefinitionsForInvSRDetails, _rateScheduleDetail.Attribute);

                invoiceScheduleAttribute.AddAttribute(InvoiceScheduleRateDetailsAttribute.IsMardusSpecific);
                invoiceScheduleAttribute.AddAttribute(InvoiceScheduleRateDetailsAttribute.IsPDAIssued);

                RateDetails.Attribute = (int)invoiceScheduleAttribute.CurrentAttributeValue;
            }
            // The schedule rate id from the caller is used only when the detail does not already
            // carry one.
            if (string.IsNullOrEmpty(RateDetails.IsrId))
            {
                RateDetails.IsrId = invScheduleRateId;
            }
            SetRateScheduleDetails();

            // The rank lookup starts locked. Only CheckIfRankAuxExists can unlock it, and only for
            // a new detail after an account is chosen.
            IsRankAuxReadOnly = true;
            // Subscribed after all presets are written, so from here on every edit re-evaluates
            // CanSave through RaiseCommandChanges.
            RateDetails.PropertyChanged += RateDetails_PropertyChanged;
            RateDetails.SetStartMarkDirty();
            base.Refresh(parameter);
        }

        private void RateDetails_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// The argument only has to be non-blank. The match is made on _rateScheduleDetail.UOMID
        /// against UnitOfMeasureId, and the first match is selected, which writes its description
        /// back through the INVUOMSelected setter. A null list or no match leaves the selection
        /// unchanged.
        /// </summary>
        private void SetUOM(string uom)
        {
            if (!string.IsNullOrWhiteSpace(uom))
            {

                if (INVUOMList != null && INVUOMList.Where(x => x.UnitOfMeasureId == _rateScheduleDetail.UOMID).Any())
                {
                    INVUOMSelected = INVUOMList.Where(x => x.UnitOfMeasureId == _rateScheduleDetail.UOMID).First();
                }
            }
        }

        /// <summary>
        /// Cancellation is swallowed, so INVUOMList can stay null; SetUOM then leaves the unit
        /// unselected.
        /// </summary>
        private async Task GetUnitOfMeasureListList()
        {
            // AddIsBusy is paired with RemoveIsBusy in finally, so the busy state that blocks
            // CanClose is always released, even on cancellation.
            var token = CreateCurrentCancelationToken();
            AddIsBusy();

            try
            {
                INVUOMList = await VMService.DataService.AccountsServiceCoreAPI.GetUnitOfMeasureList(token);
            }
            catch (OperationCanceledException)
            {
                // Ignore cancellation.
            }
            finally
            {
                RemoveIsBusy();
            }
        }


        /// <summary>
        /// Set the values of Rate Details if it is edit.
        /// </summary>
        private void SetRateScheduleDetails()
        {
            // When editing, the stored unit is preselected and the receivable account is locked; a
            // new detail leaves the account editable.
            if (!_isNew)
            {
                SetUOM(_ratedDetails.LineItemUom);

                IsReceivableAccountReadOnly = true;

            }
            else
            {
                IsReceivableAccountReadOnly = false;
            }
            if (RateDetails != null)
            {
                if (ReceivableAccountLookup != null)
                {
                    // The preselected account is built from only AccountId and ChartHeaderId,
                    // taken from the wrapper rather than from RateDetails.
                    ReceivableAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse()
                    {
                        AccountId = _rateScheduleDetail.ArAccId,
                        ChartHeaderId = _chartHeaderId
                    }, NavigationContext);
                }
                if (RankLookup != null)
                {
                    // The rank preselection carries only the ShortCode from the wrapper, under the
                    // Status auxiliary.
                    RankLookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse()
                    {
                        ShortCode = _rateScheduleDetail.IndRank,
                    }, Auxiliary.Status);
                }
            }

        }

        /// <summary>
        /// Bind lookups.
        /// </summary>
        public async void BindLookControls()
        {
            //Receivable Account lookup
            ReceivableAccountLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, ReceivableAccountCodeLookupSelectedItemChanged, "Sales Invoicing");
            // Limits the list to active, balance-type debtor accounts in the current chart. Each
            // Restrict flag is true only when its security key exists and its Permission is false,
            // and a missing key gives false. For example, a key with Permission true yields false,
            // so those accounts remain selectable.
            ReceivableAccountLookup.Filter = new ChartAccountDetailRequest()
            {
                ChartHeaderId = _chartHeaderId,
                ChdPosting = AccountType.Balance.GetKeyValue<AccountType>(),
                IsPayingAccount = false,
                FetchOnlyActiveAccounts = true,
                IsDebtorAccountRequired = true,
                IsZPDiscarded = true,
                RestrictControlAccounts = VMService.ModuleService.GetSecurityKey("SalesInvoicing", "1587BA90-38A1-48A4-ABA2-EC607D3BD003") != null ? !VMService.ModuleService.GetSecurityKey("SalesInvoicing", "1587BA90-38A1-48A4-ABA2-EC607D3BD003").Permission : false,
                RestrictRetEarningsAccounts = VMService.ModuleService.GetSecurityKey("SalesInvoicing", "844EF946-B5AF-4E6F-835A-74704F38C778") != null ? !VMService.ModuleService.GetSecurityKey("SalesInvoicing", "844EF946-B5AF-4E6F-835A-74704F38C778").Permission : false
            };

            //Rank auxiliary lookup
            RankLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Status, _coyId, this.RankAuxLookupSelectedItemChanged, false);

            //Currency type
            CurrencyList = await this.GetCurrencies();
        }


        /// <summary>
        /// Returns null on cancellation or when the service returns null. Otherwise each
        /// description is prefixed with its identifier, so identifier "USD" with description
        /// "Dollar" becomes "USD - Dollar".
        /// </summary>
        public async Task<List<Lookup>> GetCurrencies()
        {
            try
            {
                var token = this.CreateCurrentCancelationToken();
                List<Lookup> lookups = await VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);

                if (lookups != null)
                {
                    return lookups.Select(l => new Lookup {Identifier = l.Identifier, Description = l.Identifier + " - " + l.Description }).ToList();
                }

            }
            catch (OperationCanceledException)
            { }
            return null;
        }



        /// <summary>
        /// event triggers when item is selected from receivable account lookup
        /// </summary>
        /// <param name="selectedItem">The selected item.</param>
        private void ReceivableAccountCodeLookupSelectedItemChanged(ChartAccountDetailResponseViewModel selectedItem)
        {
            // Always copies the account id, or null when the selection is cleared. The rank check
            // runs only for a new detail with a non-blank id, so editing never unlocks the rank
            // lookup.
            if (selectedItem != null)
            {
                RateDetails.ArAccId = selectedItem.AccountId;

                if (!string.IsNullOrWhiteSpace(selectedItem.AccountId) && _isNew)
                {
                    CheckIfRankAuxExists(selectedItem.AccountId);
                }

            }
            else
            {
                RateDetails.ArAccId = null;
            }
        }

        /// <summary>
        /// event triggers when an item is selected in the rank auxiliary lookup
        /// </summary>
        /// <param name="arg1">The arg1.</param>
        /// <param name="arg2">The arg2.</param>
        private void RankAuxLookupSelectedItemChanged(Auxiliary arg1, AuxiliaryListLookupWrapper arg2)
        {

            // Ignores its arguments and reads RankLookup.SelectedItem directly; with no selection,
            // IndRank is cleared.
            if (RateDetails != null && RankLookup != null && RankLookup.SelectedItem != null)
            {
                RateDetails.IndRank = RankLookup.SelectedItem.Entity.ShortCode;
            }
            else
            {
                RateDetails.IndRank = null;
            }
        }

        /// <summary>
        /// to check if the rank aux has to be readonly based on the result from service returns dto.
        /// </summary>
        /// <param name="accountId">the receivable aacount id.</param>
        private async void CheckIfRankAuxExists(string accountId)
        {

            // Each account change drops the current token and creates a new one for this auxiliary
            // request.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            AddIsBusy();
            AuxiliarySearchRequest auxRequest = new AuxiliarySearchRequest();
            auxRequest.AccountId = accountId;
            auxRequest.AccountingCompanyId = _coyId;
            ApplicableAccountAuxiliaries accountAuxFlags = null;
            try
            {
                accountAuxFlags = await VMService.DataService.AccountsServiceCoreAPI.GetAuxiliaryByAccountCode(auxRequest, token);
            }
            catch (OperationCanceledException)
            { }
            finally { RemoveIsBusy(); }
            // When Aux8 is true, the rank lookup is editable; when it is false or missing, the
            // lookup is locked. With no result, for example after cancellation, the current state
            // is kept, and an edited detail is always locked.
            if (accountAuxFlags != null)
            {
                if (accountAuxFlags.Aux8.HasValue)
                {
                    IsRankAuxReadOnly = !accountAuxFlags.Aux8.Value;
                }
                else
                {
                    IsRankAuxReadOnly = true;
                }

                if (!_isNew)
                {
                    IsRankAuxReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Writes the currency identifier, not the combined "id - description" text, into
        /// RateDetails.CurId.
        /// </summary>
        private void OnCurrencyChangedSelection(Lookup currencyTypeSelected)
        {
            if (currencyTypeSelected != null)
            {
                RateDetails.CurId = currencyTypeSelected.Identifier;
            }
        }


        /// <summary>
        /// Determines whether this instance can save.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can save; otherwise, <c>false</c>.
        /// </returns>
        private bool CanSave()
        {
            // Save is enabled only once the navigation context reports unsaved changes.
            return this.NavigationContext != null && this.NavigationContext.IsDirty;
        }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        private async void Save()
        {
            // If validation fails, nothing is sent and no message is shown.
            if (RateDetails.Validate())
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                AddIsBusy();
                List<string> errors = null;
                try
                {
                    // The request carries the edited entity together with the new-or-edit flag, so
                    // the service can tell an insert from an update.
                    errors = await VMService.DataService.AccountsServiceCoreAPI.SaveInvScheduleRateDetails(new SaveInvScheduleRateDetailRequest() { ScheduleRateDetail = RateDetails.Entity, IsNewScheduleRateDetail = _isNew }, token);
                }
                catch (OperationCanceledException)
                { }
                finally { RemoveIsBusy(); }
                // Success means a non-null, empty error list. After cancellation errors stays
                // null, so no alert is shown and the dialog stays open; a non-empty list is shown
                // with one error per line.
                if (errors != null && !errors.Any())
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Info, "Rate schedule detail saved successfully.");

                    // Recipients registered for this token string receive the wrapper built in
                    // Refresh before the dialog closes.
                    Messenger.Default.Send<InvoiceSchRateDetailsWrapperViewModel>(_rateScheduleDetail, "Add Update Rate Schedule Detail Token");
                    this.CloseAfterSave();
                }
                else
                {
                    if (errors != null)
                        this.VMService.DialogService.AlertOnUI(MessageType.Error, string.Join("\n", errors).Trim());
                }
            }
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Skipped while the command has not been created yet, so this call never creates it.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Determines whether this instance can close.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can close; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanClose()
        {
            // Closing is refused while any load, rank check or save still holds the busy state.
            return !IsBusy && base.CanClose();
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Child view models are cleaned up before their fields are nulled, and the base
            // cleanup runs last. The rank lookup is released through CleanupItems rather than
            // Cleanup.
            if (_ratedDetails != null)
            {
                _ratedDetails.Cleanup();
                _ratedDetails = null;
            }
            if (_rateScheduleDetail != null)
            {
                _rateScheduleDetail.Cleanup();
                _rateScheduleDetail = null;
            }
            if (_receivableAccountLookup != null)
            {
                _receivableAccountLookup.Cleanup();
                _receivableAccountLookup = null;
            }
            if (_currencyTypeSelected != null)
            {
                _currencyTypeSelected = null;
            }
            if (_currencyList != null)
            {
                _currencyList.Clear();
                _currencyList = null;
            }
            if (_rankLookup != null)
            {
                _rankLookup.CleanupItems();
                _rankLookup = null;
            }

            _saveCommand = null;
            base.Cleanup();
        }



        #endregion
    }
}
