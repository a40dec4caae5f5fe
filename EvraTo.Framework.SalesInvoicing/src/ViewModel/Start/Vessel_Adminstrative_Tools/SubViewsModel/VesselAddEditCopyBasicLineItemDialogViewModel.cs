/*
 * Runs a dialog that adds, edits or copies one vessel basic service line item for an accounting
 * company. Refresh reads its parameter dictionary and picks the mode from the title text. It then
 * builds or loads the item, subscribes to its changes, and starts the account, currency and
 * unit-of-measure loads without waiting for them. Each service call is wrapped in
 * AddIsBusy/RemoveIsBusy and ignores cancellation, so a cancelled load leaves its value null. Save
 * is enabled only while the navigation context is dirty, and any item property change re-checks
 * that. A successful save notifies the parent context by messenger and closes the dialog.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.Vessel_Adminstrative_Tools.SubViewsModel
{
    public class VesselAddEditCopyBasicLineItemDialogViewModel : BaseNavigationViewModel
    {
        #region Properties

        private VesselBasicServiceItemDetailViewModel _selectedBasicLineItem;
        private ChartDetailAccountLookupControlViewModel _accountLookup;
        private List<Lookup> _currencyList = null;
        private List<UnitOfMeasureMain> _unitOfMeasureList = null;
        /// <summary>
        /// Accounting company id from the Refresh parameter; it is stamped on new items and
        /// appended to the title.
        /// </summary>
        private string _coyId;
        private string _chartHeaderId;
        /// <summary>
        /// Holds "Add ", "Edit " or "Copy " with the trailing space. Refresh and BindUnitOfMeasure
        /// compare against these exact strings, so text without the space matches no mode.
        /// </summary>
        private string _actionTitle;
        /// <summary>
        /// Fallback currency used when the chosen account is not multicurrency and has no currency
        /// of its own.
        /// </summary>
        private string _baseCurrency;

        public VesselBasicServiceItemDetailViewModel SelectedBasicLineItem 
        {
            get { return _selectedBasicLineItem; }
            set { Set(() => SelectedBasicLineItem, ref _selectedBasicLineItem, value); }
        }

        public ChartDetailAccountLookupControlViewModel AccountLookup
        {
            get { return _accountLookup; }
            set { Set(() => AccountLookup, ref _accountLookup, value); }
        }

        public List<Lookup> CurrencyList
        {
            get { return _currencyList; }
            set { Set(() => CurrencyList, ref _currencyList, value); }
        }

        public List<UnitOfMeasureMain> UnitOfMeasureList
        {
            get { return _unitOfMeasureList; }
            set { Set(() => UnitOfMeasureList, ref _unitOfMeasureList, value); }
        }

        #endregion

        #region Command

        private RelayCommand _saveCommand;

        public RelayCommand SaveCommand
        {
            // Created on first access. RaiseCommandChanges checks the backing field, so it never
            // creates the command just to raise a change.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Only the design-time sample is filled here; at run time the item stays null until
        /// Refresh builds it.
        /// </summary>
        public VesselAddEditCopyBasicLineItemDialogViewModel() : base("Basic Line Item", "Add/Edit/Copy Basic Line Item")
        {
            if (IsInDesignMode)
            {
                SelectedBasicLineItem = new VesselBasicServiceItemDetailViewModel()
                {
                    CurrencyId = "USD",
                    AccountId = "748006",
                    ItemDescription = "Filipinos",
                    ItemReference = "NFI Manning Fees Deck",
                    ItemQuantity = 1,
                    Rate = 75M,
                    UnitOfMeasure = "each",
                    IsFavourite = true
                };
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Expects a Dictionary&lt;string, object&gt; with the keys SelectedBasicLineItemId,
        /// AccountingCompanyId, ChartHeaderId, Title and BaseCurrency. A parameter of another type
        /// becomes null through the as cast and fails on the first index. A missing key throws
        /// KeyNotFoundException.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            if (parameter != null)
            {
                Dictionary<string, object> inputParameter = parameter as Dictionary<string, object>;
                string vbsId = (string)inputParameter["SelectedBasicLineItemId"];
                _coyId = (string)inputParameter["AccountingCompanyId"];
                _chartHeaderId = (string)inputParameter["ChartHeaderId"];
                _actionTitle = (string)inputParameter["Title"];
                _baseCurrency = (string)inputParameter["BaseCurrency"];

                // The mode text carries its own trailing space, so for company id C01 the result
                // reads "Edit " + Title + " - C01".
                Title = _actionTitle + Title + " - " + _coyId;

                     if (_actionTitle == "Add ")
                {
                    // Add mode needs no service call: a blank entity is wrapped and given the
                    // company id before dirty tracking starts.
                    SelectedBasicLineItem = new VesselBasicServiceItemDetailViewModel(NavigationContext, new VesselBasicServiceItemDetail(), false);
                    SelectedBasicLineItem.CoyId = _coyId;
                    SelectedBasicLineItem.SetStartMarkDirty();
                }
                else
                {
                    // Edit and Copy load the stored item by id. If the call is cancelled or
                    // returns null, no item is built and SelectedBasicLineItem keeps its earlier
                    // value.
                    VesselBasicServiceItemDetail itemDetail = null;
                    try
                    {
                        AddIsBusy();
                        CancellationToken token = CreateCurrentCancelationToken();
                        itemDetail = await this.VMService.DataService.AccountsServiceCoreAPI.GetVesselBasicServiceItem(vbsId, token);
                    }
                    catch (OperationCanceledException) { }
                    finally { RemoveIsBusy(); }

                    if (itemDetail != null)
                    {
                        SelectedBasicLineItem = new VesselBasicServiceItemDetailViewModel(NavigationContext, itemDetail, false);
                             if (_actionTitle == "Edit ")
                             {
                                 SelectedBasicLineItem.SetStartMarkDirty();
                             }
                        else if(_actionTitle == "Copy ")
                             {
                                 // The copy drops the source item's id, so the entity sent by Save
                                 // has no id. All other loaded values are kept.
                                 SelectedBasicLineItem.VbsId = null;
                                 SelectedBasicLineItem.SetStartMarkDirty();
                             }
                    }
                }

                if (SelectedBasicLineItem != null)
                {
                    // Every property change on the item re-checks SaveCommand; Cleanup removes
                    // this handler.
                    SelectedBasicLineItem.PropertyChanged += OnPropertyChnaged;
                }
            }
            // These three loads are async void. They run side by side, Refresh does not wait for
            // them, and they run even when the parameter was null.
            BindLookControls();
            BindCurrency();
            BindUnitOfMeasure();
            RaiseCommandChanges();
        }

        private void OnPropertyChnaged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// After the list loads, Edit and Copy modes match the item's stored unit text to a list
        /// entry. Both sides are trimmed and compared case-insensitively, so " Each" matches
        /// "each". Find yields null when nothing matches.
        /// </summary>
        private async void BindUnitOfMeasure()
        {
            try
            {
                AddIsBusy();
                CancellationToken token = CreateCurrentCancelationToken();
                UnitOfMeasureList = await this.VMService.DataService.AccountsServiceCoreAPI.GetUnitOfMeasureList(token);
            }
            catch (OperationCanceledException)
            { }
            finally { RemoveIsBusy(); }

             if(UnitOfMeasureList != null && 
                (_actionTitle == "Edit " || _actionTitle == "Copy ") &&
                SelectedBasicLineItem != null && SelectedBasicLineItem.UnitOfMeasure != null)
            {
                SelectedBasicLineItem.SelectedUnitOfMeasure = UnitOfMeasureList.Find(x => string.Equals(x.UnitOfMeasureDesciption.Trim(), this.SelectedBasicLineItem.UnitOfMeasure.Trim(), StringComparison.InvariantCultureIgnoreCase));
            }
        }

        /// <summary>
        /// Needs no try block of its own because GetCurrencies already absorbs cancellation and
        /// returns null, which leaves CurrencyList null.
        /// </summary>
        private async void BindCurrency()
        {
            AddIsBusy();
            CurrencyList = await GetCurrencies();
            RemoveIsBusy();
        }

        /// <summary>
        /// Maps each lookup so its Description shows the code first. For example, identifier EUR
        /// with description Euro gives "EUR - Euro". Returns null on cancellation or when the
        /// service gives null.
        /// </summary>
        public async Task<List<Lookup>> GetCurrencies()
        {
            try
            {
                CancellationToken token = CreateCurrentCancelationToken();
                var lookups = await this.VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);

                if (lookups != null)
                {
                    return lookups.Select(l => new Lookup()
                    {
                        Identifier = l.Identifier,
                        Description = l.Identifier + " - " + l.Description
                    }).ToList();
                }
            }
            catch (OperationCanceledException) { }
            return null;
        }

        /// <summary>
        /// Builds a new lookup on each refresh. Its filter limits results to active posting
        /// accounts of the dialog's chart header, with the ZP discard and debtor-account options
        /// set. AccountLookupSelectedItemChanged is passed in as the selection callback.
        /// </summary>
        private async void BindLookControls()
        {
            AccountLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, AccountLookupSelectedItemChanged, "Sales Invoicing");
            AccountLookup.Filter = new ChartAccountDetailRequest
            {
                ChartHeaderId = _chartHeaderId,
                FetchOnlyActiveAccounts = true,
                ChdPosting = AccountType.PostingAccount.GetKeyValue(),
                IsZPDiscarded = true,
                IsDebtorAccountRequired = true
            };

            // An existing account id is resolved through the service so the lookup can show it as
            // selected.
            if (SelectedBasicLineItem != null && SelectedBasicLineItem.AccountId != null)
            {
                AccountLookup.SelectedItem = await GetAccountLookupItem(SelectedBasicLineItem.AccountId);
                //if do not find the account from item detail, set account id to empty
                if (AccountLookup.SelectedItem == null) SelectedBasicLineItem.AccountId = null;
            }
        }

        private bool CanSave()
        {
            return this.NavigationContext != null && this.NavigationContext.IsDirty;
        }

        /// <summary>
        /// Nothing happens when Validate fails. The token is a plain new CancellationToken, not the
        /// one from CreateCurrentCancelationToken.
        /// </summary>
        private async void Save()
        {
            if (_selectedBasicLineItem.Validate())
            {
                CancellationToken token = new CancellationToken();

                AddIsBusy();
                UpdateResponse<string> result = null;
                try
                {
                    result = await this.VMService.DataService.AccountsServiceCoreAPI.SaveVesselBasicServiceItem(_selectedBasicLineItem.Entity, token);
                }
                catch (OperationCanceledException) {}
                finally
                {
                    // Placed in finally, so ClearIsDirty runs after success, after a failed
                    // response and after cancellation alike.
                    this.SelectedBasicLineItem.ClearIsDirty();
                    RemoveIsBusy();
                }

                // Success means at least one record affected. Otherwise a Result text from the
                // service is shown as the error, and without one a generic message is shown.
                if (result != null && result.RecordsAffected > 0)
                {
                    // Sends a null payload keyed by the parent context's ID, so only recipients
                    // registered with that token receive it.
                    Messenger.Default.Send<VesselBasicServiceItemDetailViewModel>(null, this.NavigationContext.ParentNavigationContext.ID);
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Basic service line item saved successfully.");
                    CloseAfterSave();
                }
                else if (result != null && result.Result != null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, result.Result);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save basic service line item.");
                }
            }
        }

        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Closing is refused while any busy operation is still counted on the navigation context.
        /// </summary>
        public override bool CanClose()
        {
            return this.NavigationContext != null && !this.NavigationContext.IsBusy;
        }

        /// <summary>
        /// Writes the account code into the shared lookup filter, so SearchParameter stays set on
        /// AccountLookup.Filter afterwards. It then asks for page 1 with page size 1 and wraps the
        /// first result, or returns null when the call was cancelled or found nothing.
        /// </summary>
        private async Task<ChartAccountDetailResponseViewModel> GetAccountLookupItem(string accountCode)
        {
            AccountLookup.Filter.SearchParameter = accountCode;
            PagedResponse<List<ChartAccountDetailResponse>> accounts = null;
            try
            {
                AddIsBusy();
                CancellationToken token = CreateCurrentCancelationToken();
                accounts = await VMService.DataService.AccountsServiceCoreAPI.GetChartAccountDetailListPaged(new CorePagedRequest<ChartAccountDetailRequest>(new PagedRequest
                {
                    PageSize = 1,
                    PageNumber = 1
                }, AccountLookup.Filter), token);
            }
            catch (OperationCanceledException) {}
            finally { RemoveIsBusy(); }

            if (accounts != null && accounts.Result != null && accounts.Result.Any())
            {
                return accounts.Result.Select(x => new ChartAccountDetailResponseViewModel(x, NavigationContext)).FirstOrDefault();
            }

            return null;
        }

        /// <summary>
        /// A multicurrency account sets only AccountId and leaves IsAccountTypeSingleCurrency false
        /// and CurrencyId unchanged. Any other currency type sets the flag true. A SingleCurrency
        /// account with ChartCurrencyId EUR sets CurrencyId to EUR; otherwise _baseCurrency is
        /// used. A null selection or blank AccountId clears the account and the flag.
        /// </summary>
        private void AccountLookupSelectedItemChanged(ChartAccountDetailResponseViewModel selectedItem)
        {
            if (SelectedBasicLineItem != null)
            {
                if(selectedItem != null && string.IsNullOrWhiteSpace(selectedItem.AccountId) == false)
                {
                    SelectedBasicLineItem.IsAccountTypeSingleCurrency = false;
                    SelectedBasicLineItem.AccountId = selectedItem.AccountId;
                    if (selectedItem.ChartCurrencyType != ChartDetailCurrencyType.Multicurrency)
                    {
                        SelectedBasicLineItem.IsAccountTypeSingleCurrency = true;
                        if (selectedItem.ChartCurrencyType == ChartDetailCurrencyType.SingleCurrency && string.IsNullOrWhiteSpace(selectedItem.ChartCurrencyId) == false)
                        {
                            SelectedBasicLineItem.CurrencyId = selectedItem.ChartCurrencyId;
                        }
                        else
                        {
                            SelectedBasicLineItem.CurrencyId = _baseCurrency;
                        }
                    }
                }
                else
                {
                    SelectedBasicLineItem.AccountId = null;
                    SelectedBasicLineItem.IsAccountTypeSingleCurrency = false;
                }
            }
        }

        /// <summary>
        /// The handler is removed before the item is cleaned up and released, and base cleanup runs
        /// last.
        /// </summary>
        public override void Cleanup()
        {
            if (_selectedBasicLineItem != null)
            {
                _selectedBasicLineItem.PropertyChanged -= OnPropertyChnaged;
                _selectedBasicLineItem.Cleanup();
                _selectedBasicLineItem = null;
            }

            if (_accountLookup != null)
            {
                _accountLookup.Cleanup();
                _accountLookup = null;
            }

            if(_currencyList != null)
            {
                _currencyList.Clear();
                _currencyList = null;
            }

            if(_unitOfMeasureList != null)
            {
                _unitOfMeasureList.Clear();
                _unitOfMeasureList = null;
            }

            _saveCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
