/*
 * Drives a dialog that adds, edits or copies one basic invoice line item for an accounting
 * company. RefreshAsync reads a parameter dictionary, builds the account lookup, then loads
 * currencies, units of measure and, when a row identifier is given, the stored item, all at the
 * same time. PrepareBasicLineItem then builds the editable item for the chosen mode, and the
 * stored account code is resolved into the lookup's selection. Choosing an account copies its code
 * into the item and may fix the item's currency. A successful save closes the dialog, and Cleanup
 * unsubscribes from the item and releases the lookup and lists.
 */
namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.AdministrativeTools.SubViewModels
{
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.Accounts;
    using EvraTo.Contracts.DtoClasses;
    using EvraTo.DataServices.Shared;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Accounts;
    using EvraTo.Framework.Common.Events;
    using EvraTo.Framework.Common.Model.Common;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource;

    public class AddEditCopyBasicLineItemDialogViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// The editable item. PrepareBasicLineItem replaces it on each refresh, and it is
        /// subscribed to for SaveExecuted.
        /// </summary>
        private InvoiceBasicServiceItemMainViewModel _selectedBasicLineItem;
        private ChartDetailAccountLookupControlViewModel _accountLookup;
        private List<Lookup> _currencyList;
        private List<UnitOfMeasureMain> _unitOfMeasureList;
        /// <summary>
        /// Company id, chart header, mode title and base currency all come from the RefreshAsync
        /// parameters. The mode title is expected to be "Edit " or "Copy ", with the trailing
        /// space.
        /// </summary>
        private string _coyId;
        private string _chartHeaderId;
        private string _actionTitle;
        private string _baseCurrency;
        #endregion

        #region Properties

        public InvoiceBasicServiceItemMainViewModel SelectedBasicLineItem
        {
            get
            {
                return this._selectedBasicLineItem;
            }

            set
            {
                this.Set(() => this.SelectedBasicLineItem, ref this._selectedBasicLineItem, value);
            }
        }

        public ChartDetailAccountLookupControlViewModel AccountLookup
        {
            get
            {
                return this._accountLookup;
            }

            set
            {
                this.Set(() => this.AccountLookup, ref this._accountLookup, value);
            }
        }

        public List<Lookup> CurrencyList
        {
            get
            {
                return this._currencyList;
            }

            set
            {
                this.Set(() => this.CurrencyList, ref this._currencyList, value);
            }
        }

        public List<UnitOfMeasureMain> UnitOfMeasureList
        {
            get
            {
                return this._unitOfMeasureList;
            }

            set
            {
                this.Set(() => this.UnitOfMeasureList, ref this._unitOfMeasureList, value);
            }
        }
        #endregion

        #region Base method overrides

        /// <summary>
        /// Initializes a new instance of the <see cref="AddEditCopyBasicLineItemDialogViewModel"/> class.
        /// </summary>
        public AddEditCopyBasicLineItemDialogViewModel()
            : base("Basic Line Item", "Add/Edit/Copy Basic Line Item", null)
        {
            int multiplier = 75;
            // Sample values are filled in only when running in the designer. At runtime the item
            // stays null until RefreshAsync runs.
            if (this.IsInDesignMode)
            {
                this.SelectedBasicLineItem = new InvoiceBasicServiceItemMainViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
                {
                    CurrencyId = "USD",
                    AccountCode = "748006",
                    LineItemDescription = "Filipinos",
                    LineItemReference = "NFI Manning Fees Deck",
                    LineItemQuantity = 1,
                    LineItemRate = multiplier,
                    LineItemUom = "each",
                    UpdatedBy = "jdoe",
                    IsFavourite = true,
                };
                
            }
        }


        /// <summary>
        /// Does nothing but raise command changes unless the parameter is a string-keyed
        /// dictionary. All five keys must be present, because the indexer throws
        /// KeyNotFoundException for any missing key.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            Dictionary<string, object> inputParameter = parameter as Dictionary<string, object>;
            if (inputParameter != null)
            {
                // A null identifier means add mode. The cast of a null entry gives a Guid? with no
                // value.
                var selectedBasicLineRowIdentifier = (Guid?)inputParameter["SelectedBasicLineRowIdentifier"];
                this._coyId = (string)inputParameter["AccountingCompanyId"];
                this._chartHeaderId = (string)inputParameter["ChartHeaderId"];
                this._actionTitle = (string)inputParameter["Title"];
                this._baseCurrency = (string)inputParameter["BaseCurrency"];

                // Prefixes the mode and appends the company, for example "Edit " + Title + " - " +
                // company id.
                this.Title = this._actionTitle + this.Title + " - " + this._coyId;

                // Built before the await so AccountLookup exists when its selection is set after
                // the loads.
                this.BindLookControls();

                // A fresh token is made for this run after the prior one is released. That one
                // token is passed to every fetch below.
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();
                // Assigned inside the WhenAll argument list, so it is not null afterwards. Its
                // Result is read only after WhenAll completes, so reading it does not block.
                Task<InvoiceBasicServiceItemMain> basicLineItemTask = null;
                // Paired with RemoveIsBusy in the finally block, so the busy state clears even on
                // cancellation or an exception.
                this.AddIsBusy();
                try
                {
                    // Refresh lookups
                    await
                        Task.WhenAll(
                            this.BindCurrency(token),
                            this.BindUnitOfMeasure(token),
                            basicLineItemTask = this.GetBasicServiceItemForEdit(selectedBasicLineRowIdentifier, token));

                    // Runs after the unit of measure list has loaded, because preparation checks
                    // the item's unit against that list.
                    this.PrepareBasicLineItem(selectedBasicLineRowIdentifier, basicLineItemTask);

                    // Only a fetched item with a non-blank account code triggers a lookup; add
                    // mode skips it.
                    if (basicLineItemTask != null && basicLineItemTask.Result != null && !string.IsNullOrWhiteSpace(basicLineItemTask.Result.AccountCode))
                    {
                        // Resolves the stored code into a full lookup row so the control can show
                        // the account.
                        this.AccountLookup.SelectedItem = await this.GetAccountLookupItem(basicLineItemTask.Result.AccountCode, token);
                    }
                }
                catch (OperationCanceledException)
                {
                    // Do nothing. Nothing should have changed between the execution was cancelled.
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }

            // Runs on every call, including when the parameter was not a dictionary.
            this.RaiseCommandChanges();
        }
        /// <summary>
        /// The cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (this._selectedBasicLineItem != null)
            {
                // The handler is detached before the item is cleaned up, so the dialog no longer
                // holds a subscription on it.
                this._selectedBasicLineItem.SaveExecuted -= this.BasicLineItem_SaveExecuted;
                this._selectedBasicLineItem.Cleanup();
                this._selectedBasicLineItem = null;
            }

            if (this._accountLookup != null)
            {
                this._accountLookup.Cleanup();
                this._accountLookup = null;
            }

            if (this._currencyList != null)
            {
                this._currencyList.Clear();
                this._currencyList = null;
            }

            if (this._unitOfMeasureList != null)
            {
                this._unitOfMeasureList.Clear();
                this._unitOfMeasureList = null;
            }

            base.Cleanup();
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Prepare basic line item entity for view model
        /// </summary>
        /// <param name="selectedBasicLineRowIdentifier">Selected basic line rowidentifier dialog</param>
        /// <param name="basicLineItemTask">Task References to basic line item</param>
        private void PrepareBasicLineItem(Guid? selectedBasicLineRowIdentifier, Task<InvoiceBasicServiceItemMain> basicLineItemTask)
        {
            // Add mode: a new item tied to the company, marked to begin dirty tracking from its
            // empty state.
            if (!selectedBasicLineRowIdentifier.HasValue)
            {
                this.SelectedBasicLineItem = new InvoiceBasicServiceItemMainViewModel(this.NavigationContext, false);
                this.SelectedBasicLineItem.AccountingCompanyId = this._coyId;

                this.SelectedBasicLineItem.SetStartMarkDirty();
            }
            else
            {
                // If the fetch found nothing, no item is built and SelectedBasicLineItem keeps its
                // previous value.
                if (basicLineItemTask != null && basicLineItemTask.Result != null)
                {
                    // Matching is exact, including the trailing space. Any other title leaves
                    // SelectedBasicLineItem unchanged.
                    if (this._actionTitle == "Edit ")
                    {
                        this.SelectedBasicLineItem = new InvoiceBasicServiceItemMainViewModel(basicLineItemTask.Result, this.NavigationContext, false);
                    }
                    else if (this._actionTitle == "Copy ")//copy action
                    {
                        // Copies only the business fields, leaving out the row identifier and
                        // audit fields, so the copy is treated as a new item.
                        InvoiceBasicServiceItemMain clone = new InvoiceBasicServiceItemMain
                        {
                            AccountingCompanyId = basicLineItemTask.Result.AccountingCompanyId,
                            AccountCode = basicLineItemTask.Result.AccountCode,
                            CurrencyId = basicLineItemTask.Result.CurrencyId,
                            IsFavourite = basicLineItemTask.Result.IsFavourite,
                            LineItemDescription = basicLineItemTask.Result.LineItemDescription,
                            LineItemReference = basicLineItemTask.Result.LineItemReference,
                            LineItemQuantity = basicLineItemTask.Result.LineItemQuantity,
                            LineItemRate = basicLineItemTask.Result.LineItemRate,
                            LineItemUom = basicLineItemTask.Result.LineItemUom

                        };
                        this.SelectedBasicLineItem = new InvoiceBasicServiceItemMainViewModel(clone, this.NavigationContext, false);
                    }

                    if (this.SelectedBasicLineItem != null)
                    {
                     
                        //check for LineItemUom

                        if (this.UnitOfMeasureList != null && !this.UnitOfMeasureList.Any(x => x.UnitOfMeasureDesciption == this.SelectedBasicLineItem.LineItemUom))
                        {
                            // The stored unit is cleared when no loaded unit's description equals
                            // it, for example "each" missing from the list. When the list is null
                            // the unit is kept.
                            this.SelectedBasicLineItem.LineItemUom = null;
                        }
                        // Dirty tracking starts after the unit fix-up, so clearing an unknown unit
                        // is not itself counted as a change.
                        this.SelectedBasicLineItem.SetStartMarkDirty();
                    }
                }
            }
            //add event subscribe for save
            if (this.SelectedBasicLineItem != null)
            {
                // Runs in every mode that produced an item, so a save can close the dialog.
                this.SelectedBasicLineItem.SaveExecuted += this.BasicLineItem_SaveExecuted;
            }
        }

        /// <summary>
        /// Gets the basic service item for edit
        /// </summary>
        /// <param name="selectedBasicLineRowIdentifier">The selected basic line row id</param>
        /// <param name="token">The <see cref="CancellationToken"/></param>
        /// <returns><see cref="Task"/></returns>
        private async Task<InvoiceBasicServiceItemMain> GetBasicServiceItemForEdit(Guid? selectedBasicLineRowIdentifier, CancellationToken token)
        {
            InvoiceBasicServiceItemMain item = null;
            // In add mode there is no identifier, so the result is null and the service is not
            // called.
            if (selectedBasicLineRowIdentifier.HasValue)
            {
                item = await
                        this.VMService.DataService.AccountsServiceCoreAPI
                            .GetInvoiceBasicServiceItemByRowIdentifier(
                                selectedBasicLineRowIdentifier,
                                token);
            }

            return item;
        }

        /// <summary>
        /// Basic line item save event
        /// </summary>
        /// <param name="sender">The <see cref="object"/></param>
        /// <param name="eventArgs">The <see cref="EventArgs"/></param>
        private void BasicLineItem_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            // Closes only when the save reports success through Data being true; a failed or null
            // result keeps the dialog open.
            if (eventArgs != null && eventArgs.Data)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Get Unit Of measure drop down reference
        /// </summary>
        /// <param name="token">The <see cref="CancellationToken"/></param>
        /// <returns><see cref="Task"/></returns>
        private async Task BindUnitOfMeasure(CancellationToken token)
        {
            // Replaces the list with whatever the service returns, which may be null.
            this.UnitOfMeasureList = await this.VMService.DataService.AccountsServiceCoreAPI.GetUnitOfMeasureList(token);
        }

        /// <summary>
        /// Get currency code drop down reference
        /// </summary>
        /// <param name="token">The <see cref="CancellationToken"/></param>
        /// <returns><see cref="Task"/></returns>
        private async Task BindCurrency(CancellationToken token)
        {
            var currencies = await this.VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);
            // A null or empty result gives an empty list, so CurrencyList is never null once this
            // completes.
            if (currencies != null && currencies.Any())
            {
                // Each entry keeps the code as its identifier and shows the code before the name,
                // for example "USD" and "US Dollar" become "USD - US Dollar".
                this.CurrencyList = currencies.Select(
                        l => new Lookup
                            {
                                Identifier = l.Identifier,
                                Description = l.Identifier + " - " + l.Description
                            }).ToList();
            }
            else
            {
                this.CurrencyList = new List<Lookup>();
            }
        }

        /// <summary>
        /// Binds the lookups
        /// </summary>
        private void BindLookControls()
        {
            // The lookup reports selection changes to AccountLookupSelectedItemChanged.
            this.AccountLookup = new ChartDetailAccountLookupControlViewModel(this.NavigationContext, this.AccountLookupSelectedItemChanged, "Sales Invoicing");

            // Limits the lookup to active control-posting accounts in the company's chart that
            // require a debtor, excluding paying accounts.
            this.AccountLookup.Filter = new ChartAccountDetailRequest
            {
                ChartHeaderId = this._chartHeaderId,
                ChdPosting = EnumsHelper.GetKeyValue(AccountType.Control),
                IsPayingAccount = false,
                FetchOnlyActiveAccounts = true,
                IsDebtorAccountRequired = true
            };
            this.AccountLookup.Filter.IsZPDiscarded = true;

            // Each restriction applies only when its security key exists and its Permission is
            // false. A missing key, or a key whose Permission is true, leaves the restriction off.
            this.AccountLookup.Filter.RestrictControlAccounts =
                (this.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "1587BA90-38A1-48A4-ABA2-EC607D3BD003") != null) ?
                 !this.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "1587BA90-38A1-48A4-ABA2-EC607D3BD003").Permission : false;

            this.AccountLookup.Filter.RestrictRetEarningsAccounts =
                (this.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "844EF946-B5AF-4E6F-835A-74704F38C778") != null) ?
                 !this.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "844EF946-B5AF-4E6F-835A-74704F38C778").Permission : false;
        }

        /// <summary>
        /// Gets the account type lookup item for display
        /// </summary>
        /// <param name="accountCode">The entered account code</param>
        /// <param name="token">The <see cref="CancellationToken"/></param>
        /// <returns>The <see cref="Task"/></returns>
        private async Task<ChartAccountDetailResponseViewModel> GetAccountLookupItem(string accountCode, CancellationToken token)
        {
            // A null or empty code skips the request and returns null.
            if (!string.IsNullOrEmpty(accountCode))
            {
                
                var accountFilter = new ChartAccountDetailRequest
                {
                    ChartHeaderId = this._chartHeaderId,
                    ChdPosting = EnumsHelper.GetKeyValue(AccountType.Control),
                    SearchParameter = accountCode,
                };

                // Asks only for page one with a page size of one, so at most the first match for
                // the search text is used.
                var accounts = await
                    this.VMService.DataService.AccountsServiceCoreAPI.GetChartAccountDetailListPaged(
                        new CorePagedRequest<ChartAccountDetailRequest>(new PagedRequest { PageSize = 1, PageNumber = 1 }, accountFilter), token);

                if (accounts != null && accounts.Result != null && accounts.Result.Any())
                {
                    // Wraps the first returned row in a view model bound to this dialog's
                    // navigation context.
                    return accounts.Result.Select(x => new ChartAccountDetailResponseViewModel(x, this.NavigationContext)).FirstOrDefault();
                }
            }

            // Returned when the code is blank, the response or its result is null, or nothing
            // matched.
            return null;
        }

        /// <summary>
        /// Get account code updated from lookup
        /// </summary>
        /// <param name="selectedItem">The selected account item <see cref="ChartAccountDetailResponseViewModel"/></param>
        private void AccountLookupSelectedItemChanged(ChartAccountDetailResponseViewModel selectedItem)
        {
            // Selections made before an item exists are ignored.
            if (this.SelectedBasicLineItem == null)
            {
                return;
            }

            // The flag is reset first, so an account showing all currencies leaves the item
            // unrestricted.
            if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.AccountId))
            {
                this.SelectedBasicLineItem.IsAccountTypeSingleCurrency = false;
                this.SelectedBasicLineItem.AccountCode = selectedItem.AccountId;

                // For any currency type other than ShowAll the item is locked to a single
                // currency. A single-value account with a currency id sets that currency, and any
                // other case falls back to the company's base currency.
                if (selectedItem.ChartCurrencyType != ChartDetailCurrencyType.ShowAll)
                {
                    this.SelectedBasicLineItem.IsAccountTypeSingleCurrency = true;

                    if (selectedItem.ChartCurrencyType == ChartDetailCurrencyType.SingleValue && !string.IsNullOrWhiteSpace(selectedItem.ChartCurrencyId))
                    {
                        this.SelectedBasicLineItem.CurrencyId = selectedItem.ChartCurrencyId;
                    }
                    else
                    {
                        this.SelectedBasicLineItem.CurrencyId = this._baseCurrency;
                    }
                }
            }
            else
            {
                // Clearing the selection, or choosing an account with a blank id, removes the code
                // and the single-currency lock but leaves the currency as it was.
                this.SelectedBasicLineItem.AccountCode = null;
                this.SelectedBasicLineItem.IsAccountTypeSingleCurrency = false;
            }
        }
        #endregion
    }
}
