/*
 * Holds the editable invoice order lines of one invoice, whose id is fixed at construction, and
 * loads them from the purchasing data service. It lets the user add tax and delivery lines through
 * a dialog, remove lines and open a recharge or recovery dialog for a line. SetCoyDetails should
 * run before loading or adding lines, because the company, chart and currency values are copied
 * into each line view model and into the dialog parameters. Loading sets the order-type flags,
 * adds lines in descending IedId order, attaches tax code lookups to tax lines, then recomputes
 * the count and footer totals. Saved lines are removed by flagging them deleted, so most
 * calculations skip lines with IsDeleted set.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EntityPurchasing;

namespace EvraTo.Framework.Invoicing.ViewModel.Data
{
    /// <summary>
    /// Items stay in the collection after a soft delete, which is why TaxLines, the footer totals,
    /// TotalCount and CanAddDelivery all filter on IsDeleted themselves.
    /// </summary>
    public class EditEntityPOInvoiceOrderLineDetailCollection : BaseEditableCollection<EntityPOInvoiceOrderLineDetailViewModel>
    {
        private string _eicId;
        private string _coyId;
        private string _chhId;
        /// <summary>
        /// Callback supplied by the owner; it is invoked whenever lines change or all-items
        /// matching toggles, so the owner can refresh its own commands. Cleanup sets it to null.
        /// </summary>
        private Action RaiseParentCommandChanges;
        private bool _isMatchAllItems;
        private bool _isOrderTypeService;
        private bool _isOrderTypeConsumables;
        private decimal? _totalAmountInvoiced;
        private decimal? _netReceivedAmount;
        private int _totalCount;
        private string _invoiceCurrency;
        private string _coyCurrency;
        private string _customerCmpId;
        private bool _isOrderTypeStock;
        private RelayCommand _addTaxCommand;
        private RelayCommand _addDeliveryCommand;
        private RelayCommand<int> _removeCommand;

        /// <summary>
        /// MatchAllItems runs only when Set reports a real change, so assigning the value the
        /// property already holds does not refill the lines.
        /// </summary>
        public bool IsMatchAllItems { get => _isMatchAllItems; set { if (Set(() => IsMatchAllItems, ref _isMatchAllItems, value)) { MatchAllItems(); } } }

        public bool IsOrderTypeService { get => _isOrderTypeService; set => Set(() => IsOrderTypeService, ref _isOrderTypeService, value); }

        public bool IsOrderTypeConsumables { get => _isOrderTypeConsumables; set => Set(() => IsOrderTypeConsumables, ref _isOrderTypeConsumables, value); }

        public decimal? TotalAmountInvoiced { get => _totalAmountInvoiced; set => Set(() => TotalAmountInvoiced, ref _totalAmountInvoiced, value); }

        public decimal? NetReceivedAmount { get => _netReceivedAmount; set => Set(() => NetReceivedAmount, ref _netReceivedAmount, value); }

        public int TotalCount { get => _totalCount; set => Set(() => TotalCount, ref _totalCount, value); }

        /// <summary>
        /// Rebuilt on every read from the non-deleted tax lines. Because it is computed, change
        /// notification is raised by hand in OnCollectionChanged and Remove.
        /// </summary>
        public List<EntityPOInvoiceOrderLineDetailViewModel> TaxLines => Items?.Where(x => x.IsDeleted == false &&
                                                x.POAccType == EnumsHelper.GetKeyValue(InvoicePOAccountType.Tax)).ToList();
        public bool IsOrderTypeStock { get => _isOrderTypeStock; set => Set(() => IsOrderTypeStock, ref _isOrderTypeStock, value); }

        public RelayCommand AddTaxCommand
        {
            get
            {
                return _addTaxCommand ?? (_addTaxCommand = new RelayCommand(AddTax));
            }
        }

        public RelayCommand AddDeliveryCommand
        {
            get
            {
                // The can-execute check allows at most one non-deleted delivery line.
                return _addDeliveryCommand ?? (_addDeliveryCommand = new RelayCommand(AddDelivery, CanAddDelivery));
            }
        }
        public RelayCommand<int> RemoveCommand
        {
            get
            {
                // The integer argument is a LineNumber, not a position in the collection.
                return _removeCommand ?? (_removeCommand = new RelayCommand<int>(Remove));
            }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <param name="raiseParentCommandChanges"></param>
        public EditEntityPOInvoiceOrderLineDetailCollection(INavigationContext navigationContext, string eicId, Action raiseParentCommandChanges) : base(navigationContext)
        {
            // The invoice id is set once here and used by every refresh to fetch the lines.
            _eicId = eicId;
            RaiseParentCommandChanges = raiseParentCommandChanges;
        }

        /// <summary>
        /// To Get All grid data.
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public override async Task RefreshItems(CancellationToken token)
        {
            await GetInvoiceOrderLineDetalisAsync(token);
        }
        /// <summary>
        /// Raise Save Button
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            // The owner is notified first, then the delivery command re-evaluates CanAddDelivery,
            // so removing the only delivery line enables adding one again.
            RaiseParentCommandChanges?.Invoke();
            AddDeliveryCommand?.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }
        /// <summary>
        /// On Collection changed ,Raise save button
        /// </summary>
        /// <param name="e"></param>
        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // TaxLines has no backing field, so the binding is told to re-read it whenever the
            // collection changes.
            RaisePropertyChanged(() => TaxLines);
            RaiseCommandChanges();
            base.OnCollectionChanged(e);
        }
        /// <summary>
        /// if all items are selected,change selection status of fields in collection items
        /// </summary>
        private void MatchAllItems()
        {
            // Every item gets the flag, soft-deleted lines included.
            foreach (var item in Items)
            {
                item.FillAmountAndQuantity(IsMatchAllItems);
            }

            RaiseParentCommandChanges?.Invoke();
        }

        /// <summary>
        /// to calculate Total Invoice and Net received Amounts
        /// </summary>
        public void CalculateFooterAmounts()
        {
            // With no items the totals are left as they were; they are not reset to zero.
            if (Items != null && Items.Any())
            {
                // Deleted lines are excluded: live lines of 100 and 50 plus a deleted line of 30
                // give a total of 150.
                TotalAmountInvoiced = Items.Where(x => x.IsDeleted == false)?.Sum(x => x.TotalAmountInoviced);
                NetReceivedAmount = Items.Where(x => x.IsDeleted == false)?.Sum(x => x.TotalReceivedAmount);

            }
        }




        /// <summary>
        /// To Get All Grid Data
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetInvoiceOrderLineDetalisAsync(CancellationToken token)
        {


            // Starts as an empty list so that a cancelled fetch falls through to the recount with
            // nothing to add.
            List<EntityPOInvoiceOrderLineDetail> orderLineDetails = new List<EntityPOInvoiceOrderLineDetail>();
            // The busy counter is released in finally, so it is cleared on cancellation and on any
            // other exception; other exceptions still propagate after that.
            AddIsBusy();
            try
            {
                orderLineDetails = await VMService.DataService.PurchasingDataserviceAPI.GetInvoiceDetailsByEicId(_eicId, token);
            }
            catch (OperationCanceledException)
            {
                (orderLineDetails) = (new List<EntityPOInvoiceOrderLineDetail>());
            }
            finally
            {
                RemoveIsBusy();
            }
            if (orderLineDetails != null && orderLineDetails.Any())
            {
                // Pairs of IedId and InvoiceText taken from the fetched data, which are reassigned
                // onto the view models after they are built and the tax lookups are set.
                List<EntityPOInvoiceOrderLineDetail> lstorderLineDetails = new List<EntityPOInvoiceOrderLineDetail>();
                orderLineDetails.ForEach(item => { lstorderLineDetails.Add(new EntityPOInvoiceOrderLineDetail { InvoiceText = item.InvoiceText, IedId = item.IedId }); });
                IsOrderTypeService = orderLineDetails.Any(x => x.OrderTypeId == EnumsHelper.GetKeyValue(EntityPurchaseOrderType.General_Service));
                IsOrderTypeStock = orderLineDetails.Any(x => x.OrderTypeId == EnumsHelper.GetKeyValue(EntityPurchaseOrderType.Stock));
                // A stock order also counts as consumables, so stock data sets both
                // IsOrderTypeStock and IsOrderTypeConsumables.
                IsOrderTypeConsumables = orderLineDetails.Any(x => x.OrderTypeId == EnumsHelper.GetKeyValue(EntityPurchaseOrderType.Consumables)) || orderLineDetails.Any(x => x.OrderTypeId == EnumsHelper.GetKeyValue(EntityPurchaseOrderType.Stock));
                // Lines are added in descending IedId order, compared as strings. Each Add raises
                // OnCollectionChanged, which refreshes TaxLines and the commands.
                orderLineDetails.OrderByDescending(x => x.IedId).ToList().ForEach(x => Add(GetOrderLineVM(x)));
                // The tax code lookup is fetched only when at least one tax line exists, and that
                // one result is shared by every tax line.
                if (orderLineDetails.Any(x => x.POAccType == EnumsHelper.GetKeyValue(InvoicePOAccountType.Tax)))
                {
                    // Uses the company id from SetCoyDetails. If the request is cancelled the
                    // result is null, and that null is handed to the lines.
                    List<Lookup> result = await SetTaxCodeList(token, _coyId);
                    var taxCodeList = result;
                    if (Items != null && Items.Any())
                    {
                        // The value returned by each line's SetTaxCodeList is discarded rather
                        // than awaited.
                        Items.Where(x => x.POAccType == EnumsHelper.GetKeyValue(InvoicePOAccountType.Tax)).Select(x => x).ToList().ForEach(x => { _ = x.SetTaxCodeList(taxCodeList, true); });
                    }
                }

                //To set co-relating Supplier Invoice Text information against Invoice Order Line
                foreach (var item in Items)
                {
                    item.InvoiceText = lstorderLineDetails.FirstOrDefault(x => x.IedId == item.IedId).InvoiceText;
                }

            }

            // The count and totals are recomputed even when nothing was loaded.
            UpdateTotalCount();
            CalculateFooterAmounts();
        }
        /// <summary>
        /// To Get Tax code Lookup
        /// </summary>
        /// <param name="token"></param>
        /// <param name="coyId"></param>
        /// <returns></returns>
        private async Task<List<Lookup>> SetTaxCodeList(CancellationToken token, string coyId)
        {
            // Stays null when the request is cancelled, and the caller receives that null.
            List<Lookup> response = null;
            try
            {
                response = await VMService.DataService.PurchasingDataserviceAPI
                                              .GetTaxCodesByCoyId(new GetTaxCodesByCoyIdRequest { CoyId = coyId }, token);
            }
            catch (OperationCanceledException)
            {
            }
            return response;
        }
        /// <summary>
        /// To Get Invoice ORder Line items
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        private EntityPOInvoiceOrderLineDetailViewModel GetOrderLineVM(EntityPOInvoiceOrderLineDetail entity)
        {
            if (entity.LineNumber == 0)
            {
                entity.LineNumber = (this.Any() ? this.Max(x => x.LineNumber) : 0) + 1;
            }

            var orderLineVm = new EntityPOInvoiceOrderLineDetailViewModel(NavigationContext, entity, true, true, entity.OrderTypeId, true);
            // Company and chart values come from SetCoyDetails and are copied at creation, so a
            // later SetCoyDetails call does not change lines that already exist.
            orderLineVm.AccountingCompanyId = _coyId;
            orderLineVm.InitialiseAccountLookup(_chhId);
            orderLineVm.InitializeAllAuxCodeLookUp();
            // The same handler is attached in TaxOrDeliveryLineAdded, so any property change on a
            // line recomputes the totals and the command state.
            orderLineVm.PropertyChanged += TaxDeliveryLine_PropertyChanged;
            // Extra validation is added for every account type other than Amount, such as tax and
            // delivery lines.
            if (entity.POAccType != EnumsHelper.GetKeyValue(InvoicePOAccountType.Amount))
            {
                orderLineVm.AddValidationForTaxOrDelivery();
            }

            orderLineVm.Currency = _invoiceCurrency;
            orderLineVm.BaseCurrency = _coyCurrency;
            return orderLineVm;
        }
        /// <summary>
        /// To add a new line of type Tax
        /// </summary>
        private void AddTax()
        {
            NavigateTaxDeliveryDialogView(InvoicePOAccountType.Tax);
        }
        /// <summary>
        /// To Add a new line of type Delivery
        /// </summary>
        private void AddDelivery()
        {
            NavigateTaxDeliveryDialogView(InvoicePOAccountType.Delivery);
        }
        /// <summary>
        /// Can add delivery
        /// </summary>
        /// <returns></returns>
        private bool CanAddDelivery()
        {
            // Soft-deleted delivery lines are ignored, so after removing a saved delivery line a
            // new one can be added.
            return !this.Any(x => x.POAccType == EnumsHelper.GetKeyValue(InvoicePOAccountType.Delivery) && !x.IsDeleted);
        }

        /// <summary>
        /// To Navigate Grid Dialog View
        /// </summary>
        /// <param name="accountType"></param>
        private void NavigateTaxDeliveryDialogView(InvoicePOAccountType accountType)
        {
            // The dialog reads these keys. OrderType comes from the first item and is null when
            // the collection is empty. ActionToBePerformed is how the new line is handed back to
            // the collection.
            var parameters = new Dictionary<string, object>
                {
                        { "InvoicedCoyId", _coyId},
                        { "AccountType", accountType },
                        { "CharterId", _chhId},
                        { "ActionToBePerformed", new Action<EntityPOInvoiceOrderLineDetailViewModel>(TaxOrDeliveryLineAdded) },
                        { "OrderType", Items.FirstOrDefault()?.OrderTypeId},
                        {"CurrencyId",_invoiceCurrency},
                        {"BaseCurrency",_coyCurrency}
                };
            // Nothing is added here; the line arrives later through TaxOrDeliveryLineAdded.
            VMService.ModuleNavigationService.Common.NavigateAddInvoiceOrderLineTaxDeliveryDialogView(NavigationContext, parameters);
        }
        /// <summary>
        /// To Add a new line that is Tax or Delivery Account.
        /// </summary>
        /// <param name="taxDeliveryLine"></param>
        private void TaxOrDeliveryLineAdded(EntityPOInvoiceOrderLineDetailViewModel taxDeliveryLine)
        {
            // A null line adds nothing, but the collection is still marked dirty and the count and
            // totals are still recomputed.
            if (taxDeliveryLine != null)
            {
                taxDeliveryLine.LineNumber = (this.Any() ? this.Max(x => x.LineNumber) : 0) + 1;
                taxDeliveryLine.PropertyChanged += TaxDeliveryLine_PropertyChanged;
                taxDeliveryLine.IsFromPopup = false;
                Add(taxDeliveryLine);
            }
            // The guard calls AddIsDirty only when the collection is not already dirty.
            if (!IsDirty)
            {
                AddIsDirty();
            }
            UpdateTotalCount();
            CalculateFooterAmounts();

        }

        /// <summary>
        /// Reacts to every property name without filtering, so each edit on a line recomputes both
        /// footer totals.
        /// </summary>
        private void TaxDeliveryLine_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            CalculateFooterAmounts();
            RaiseCommandChanges();
        }
        /// <summary>
        /// To remove Tax and Delivery Line
        /// </summary>
        /// <param name="lineNumber"></param>
        private void Remove(int lineNumber)
        {
            // An unknown line number changes nothing except the recount and total refresh at the
            // end.
            if (this.Any(x => x.LineNumber == lineNumber))
            {
                var item = this.First(x => x.LineNumber == lineNumber);
                if (item != null)
                {
                    // A line with an IedId is kept in the collection with IsDeleted set, so the
                    // collection does not change and OnCollectionChanged does not fire.
                    if (!string.IsNullOrWhiteSpace(item.IedId))
                    {
                        this.FirstOrDefault(x => x.LineNumber == lineNumber).IsDeleted = true;
                    }
                    else
                    {
                        // A line without an IedId is cleaned up and physically removed;
                        // Remove(item) here is the collection's item overload, not this integer
                        // one.
                        item.Cleanup();
                        Remove(item);
                    }

                    if (!IsDirty)
                    {
                        AddIsDirty();
                    }
                }
            }
            UpdateTotalCount();
            // Raised explicitly because a soft delete does not trigger OnCollectionChanged.
            RaisePropertyChanged(() => TaxLines);
            CalculateFooterAmounts();
        }
        /// <summary>
        /// To set co-object  details
        /// </summary>
        /// <param name="coyId"></param>
        /// <param name="chhId"></param>
        /// <param name="coyCurrency"></param>
        /// <param name="invoiceCurrency"></param>
        /// <param name="customerCmpId"></param>
        public void SetCoyDetails(string coyId, string chhId, string coyCurrency, string invoiceCurrency, string customerCmpId)
        {
            // These values are read when lines are built and dialogs are opened, so this should
            // run before RefreshItems and before any add.
            _coyId = coyId;
            _chhId = chhId;
            _coyCurrency = coyCurrency;
            _invoiceCurrency = invoiceCurrency;
            _customerCmpId = customerCmpId;
        }

        /// <summary>
        /// To recalcualte total count
        /// </summary>
        private void UpdateTotalCount()
        {
            // Soft-deleted lines are not counted: five lines with one deleted give 4.
            TotalCount = this.Where(x => x.IsDeleted == false).Count();
        }
        /// <summary>
        /// get the data to be saved
        /// </summary>
        /// <returns></returns>
        public List<EntityPOInvoiceOrderLineDetail> GetItemsForSave()
        {
            // Returns only the entities of dirty lines, whatever their IsDeleted state.
            return this?.Where(x => x.IsDirty).Select(x => x.Entity).ToList();
        }

        private RelayCommand<EntityPOInvoiceOrderLineDetailViewModel> _openRechargeRecoveryCommand;

        public RelayCommand<EntityPOInvoiceOrderLineDetailViewModel> OpenRechargeRecoveryCommand
        {
            get
            {
                return _openRechargeRecoveryCommand ?? (_openRechargeRecoveryCommand = new RelayCommand<EntityPOInvoiceOrderLineDetailViewModel>(OpenRechargeRecoveryDialog));
            }
        }
        private void OpenRechargeRecoveryDialog(EntityPOInvoiceOrderLineDetailViewModel detailLine)
        {
            if (detailLine != null)
            {
                // Recharge lines open the recharge editor; all other lines open the recovery
                // editor.
                if (detailLine.IsRecharge)
                {
                    var parameters = new Dictionary<string, object>
                {
                    {"ActionToBePerformed", new Action<EntityPOInvoiceOrderLineDetailViewModel>(OnRechargeUpdated)},
                    {"ParamterDetails", detailLine},
                    {"CustomerCompany", _customerCmpId}
                };
                    VMService.ModuleNavigationService.Common.NavigateEntityPOEditRechargeDialogView(NavigationContext, parameters);
                }
                else
                {
                    // The recovery dialog receives the line's current recovery details and its
                    // amount, and later returns the edited lines with the line's IedId through
                    // SaveAction.
                    var parameters = new Dictionary<string, object>
                {
            {"SelectedDetailLineId", detailLine.IedId},
                {"ChartHeaderId", _chhId},
                {"CoyId", _coyId},
                {Constants.RecoveryLines, detailLine.Entity.RecoveryDetails},
                {Constants.InvoiceCurrencyId, _invoiceCurrency},
                {Constants.CoyCurrencyId, _coyCurrency},
                {"Description", detailLine.InvoiceText}, { "Amount", detailLine.TotalAmountInoviced}, {"CustomerCompany", _customerCmpId},

                {"SaveAction", new Action<List<RecoveryEditEntityResponse>, string>(OnRecoveryUpdated)}
                };
                    VMService.ModuleNavigationService.Common.NavigateEntityPOAddEditRecoveryDialogView(NavigationContext, parameters);
                }
            }
        }
        private void OnRechargeUpdated(EntityPOInvoiceOrderLineDetailViewModel updatedLine)
        {
            if (updatedLine != null)
            {
                // Lines are matched by IedId. The three recharge fields are copied onto the
                // collection's own line rather than replacing that line.
                if (Items != null && Items.Any(x => x.IedId == updatedLine.IedId))
                {
                    Items.First(x => x.IedId == updatedLine.IedId).RechargeType = updatedLine.RechargeType;
                    Items.First(x => x.IedId == updatedLine.IedId).RechargeCodeId = updatedLine.RechargeCodeId;
                    Items.First(x => x.IedId == updatedLine.IedId).RechargeCodeDescription = updatedLine.RechargeCodeDescription;
                    Items.First(x => x.IedId == updatedLine.IedId).RaiseCanAddRecoveryProperty();
                }
            }
        }
        private void OnRecoveryUpdated(List<RecoveryEditEntityResponse> recoveryLines, string iedId)
        {
            if (Items != null && Items.Any(x => x.IedId == iedId))
            {
                var item = Items.FirstOrDefault(x => x.IedId == iedId);
                if (item != null)
                {
                    // The recovery details are replaced as a whole. IsRecovery is true only if
                    // some entry is not deleted, so two entries that are both deleted give false.
                    item.Entity.RecoveryDetails = recoveryLines;
                    item.IsRecovery = recoveryLines != null && recoveryLines.Any(x => x.IsDeleted == false);
                    // The line is marked dirty so that GetItemsForSave includes it.
                    if (!item.IsDirty)
                    {
                        item.AddIsDirty();
                    }
                    item.RaiseCanAddRecoveryProperty();
                }
            }
        }
        public override void Cleanup()
        {
            // The cached commands are dropped, so a later read of a command property would build a
            // new one.
            _addDeliveryCommand = null;
            _removeCommand = null;
            _addTaxCommand = null;
            RaiseParentCommandChanges = null;
            _openRechargeRecoveryCommand = null;
            base.Cleanup();

        }
    }
}
