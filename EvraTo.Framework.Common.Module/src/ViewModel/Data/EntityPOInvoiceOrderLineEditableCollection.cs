/*
 * Holds the editable invoice lines for one purchase order of one accounting company. RefreshItems
 * loads the lines from the purchasing service and wraps each one in a detail view model. It wires
 * selection and property events on each line, recalculates the footer totals and then invokes the
 * refresh-complete callback. Line edits and selection changes keep the totals, IsAllSelected and
 * IsMatchAllItems current and notify the owner through RaiseParentCommandChanges. Recharge and
 * recovery dialogs are opened through navigation with a callback, and the callback writes the
 * dialog result back onto the line they were opened for.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class EntityPOInvoiceOrderLineEditableCollection : BaseEditableCollection<EntityPOInvoiceOrderLineDetailViewModel>
    {
        private string _accountingCompanyId;
        private string _orderNumber;
        private string _chhId;
        /// <summary>
        /// Callback supplied by the owner. It runs on selection changes, on any line property
        /// change and after match-all, so the owner can re-evaluate its commands. Cleanup sets it
        /// to null.
        /// </summary>
        private Action RaiseParentCommandChanges;
        private string _psoId;
        private string _psoName;
        /// <summary>
        /// Has no public setter. Only the selection handlers below change it, and MatchAllItems
        /// reads it.
        /// </summary>
        private bool _isMatchAllItems = false;
        private decimal? _netReceivedAmount;
        public bool IsMatchAllItems
        {
            get
            {
                return _isMatchAllItems;
            }
        }

        public decimal? NetReceivedAmount
        {
            get
            {
                return _netReceivedAmount;
            }
        }
        private decimal? _totalInvoiceAmount;

        public decimal? TotalInvoiceAmount
        {
            get
            {
                return _totalInvoiceAmount;
            }
        }

        private decimal? _totalAmountInvoiced;

        public decimal? TotalAmountInvoiced
        {
            get
            {
                return _totalAmountInvoiced;
            }
        }
        /// <summary>
        /// Derived in UpdateIsAllSelectedInternally from the eligible lines, which are those with
        /// POAccType None that are not fully invoiced.
        /// </summary>
        private bool _isAllSelected;

        public bool IsAllSelected
        {
            get
            {
                return _isAllSelected;
            }
        }
        private string _orderTypeId;
        /// <summary>
        /// Invoked at the end of every load, after the footer totals are recalculated.
        /// </summary>
        public Action _onRefreshComplete;
        /// <summary>
        /// The line a recharge or recovery dialog was opened for. The dialog callbacks find it
        /// again by ID and clear it once they have updated it.
        /// </summary>
        private EntityPOInvoiceOrderLineDetailViewModel _rechargeRecoverySelectedItem;
        /// <summary>
        /// Rebuilt on every access by filtering Items for tax account lines. It is null while Items
        /// is null.
        /// </summary>
        public List<EntityPOInvoiceOrderLineDetailViewModel> TaxLines => Items != null ? Items.Where(x => x.POAccType == EnumsHelper.GetKeyValue<InvoicePOAccountType>(InvoicePOAccountType.Tax)).ToList() : null;
        private string _invoiceCurrency;
        private string _coyCurrency;
        private string _customerCmpId;
        public EntityPOInvoiceOrderLineEditableCollection(INavigationContext navigationContext, string accountingCompanyId, String orderNumber, String chhId, Action raiseParentCommandChanes, string orderTypeId, Action onRefreshComplete, String coyCurrency, String invoiceCurrency,string customerCmpId) : base(navigationContext)
        {
            this._accountingCompanyId = accountingCompanyId;
            this._orderNumber = orderNumber;
            this._chhId = chhId;
            this.RaiseParentCommandChanges = raiseParentCommandChanes;
            this._orderTypeId = orderTypeId;
            this._onRefreshComplete = onRefreshComplete;
            this._coyCurrency = coyCurrency;
            this._invoiceCurrency = invoiceCurrency;
            this._customerCmpId = customerCmpId;
        }

        private RelayCommand<EntityPOInvoiceOrderLineDetailViewModel> _openRechargeRecoveryCommand;
        /// <summary>
        /// Created on first access and reused afterwards. Cleanup sets it back to null.
        /// </summary>
        public RelayCommand<EntityPOInvoiceOrderLineDetailViewModel> OpenRechargeRecoveryCommand => _openRechargeRecoveryCommand ?? (_openRechargeRecoveryCommand = new RelayCommand<EntityPOInvoiceOrderLineDetailViewModel>(OpenRechargeRecoveryDialog));

        public override async Task RefreshItems(System.Threading.CancellationToken token)
        {
            await GetOrderLineDetailsAsync(token);
        }

        public override void SelectedItemsChanged(System.Collections.ObjectModel.ObservableCollection<EntityPOInvoiceOrderLineDetailViewModel> selectedItems)
        {
            // The owner is notified before the base class handles the new selection.
            RaiseParentCommandChanges?.Invoke();
            base.SelectedItemsChanged(selectedItems);
        }

        private void OpenRechargeRecoveryDialog(EntityPOInvoiceOrderLineDetailViewModel detailLine)
        {
            // Stored even when the argument is null, which overwrites any earlier pending line.
            _rechargeRecoverySelectedItem = detailLine;

            if (detailLine != null)
            {
                if (detailLine.IsRecharge)
                {
                    // Recharge lines get a dialog that receives the line itself and the customer
                    // company. OnRechargeUpdated receives the edited copy.
                    var parameters = new Dictionary<string, object> { { "ActionToBePerformed", new Action<EntityPOInvoiceOrderLineDetailViewModel>(OnRechargeUpdated) }, { "ParamterDetails", detailLine }, { "CustomerCompany", _customerCmpId } };

                    VMService.ModuleNavigationService.Common.NavigateEntityPOEditRechargeDialogView(NavigationContext, parameters);
                }
                else
                {
                    // Other lines get the recovery dialog. It receives the line's existing
                    // recovery details, both currencies, the invoice text, the amount and
                    // OnRecoveryUpdated as the callback.
                    var parameters = new Dictionary<string, object> { { "SelectedDetailLineId", _rechargeRecoverySelectedItem.IedId }, { "ChartHeaderId", _chhId }, { "CoyId", _accountingCompanyId }, { Constants.RecoveryLines, _rechargeRecoverySelectedItem.Entity.RecoveryDetails }, { Constants.InvoiceCurrencyId, _invoiceCurrency }, { Constants.CoyCurrencyId, _coyCurrency }, { "Description", _rechargeRecoverySelectedItem.InvoiceText }, { "Amount", _rechargeRecoverySelectedItem.TotalAmountInoviced }, { "CustomerCompany", _customerCmpId }, { "Action", new Action<List<RecoveryEditEntityResponse>>(OnRecoveryUpdated) } };

                    VMService.ModuleNavigationService.Common.NavigateEntityPOAddEditRecoveryDialogView(NavigationContext, parameters);
                }
            }
        }

        private void OnRechargeUpdated(EntityPOInvoiceOrderLineDetailViewModel updatedLine)
        {
            if (_rechargeRecoverySelectedItem != null && this.Items != null)
            {
                // The Any check guards the First calls, which would throw if the line had been
                // removed while the dialog was open. If the line is not found, the pending line is
                // not cleared.
                if (this.Items.Any(x => x.ID == _rechargeRecoverySelectedItem.ID))
                {
                    this.Items.First(x => x.ID == _rechargeRecoverySelectedItem.ID).RechargeType = updatedLine.RechargeType;
                    this.Items.First(x => x.ID == _rechargeRecoverySelectedItem.ID).RechargeCodeId = updatedLine.RechargeCodeId;
                    this.Items.First(x => x.ID == _rechargeRecoverySelectedItem.ID).RechargeCodeDescription = updatedLine.RechargeCodeDescription;
                    
                    _rechargeRecoverySelectedItem = null;
                }
            }
        }

        private void OnRecoveryUpdated(List<RecoveryEditEntityResponse> recoveryLines)
        {
            if (_rechargeRecoverySelectedItem != null && this.Items != null)
            {
                if (this.Items.Any(x => x.ID == _rechargeRecoverySelectedItem.ID))
                {
                    this.Items.First(x => x.ID == _rechargeRecoverySelectedItem.ID).Entity.RecoveryDetails = recoveryLines;
                    // IsRecovery is true only when the dialog returned a non-null, non-empty list.
                    this.Items.First(x => x.ID == _rechargeRecoverySelectedItem.ID).IsRecovery = recoveryLines != null && recoveryLines.Any();
                    this.Items.First(x => x.ID == _rechargeRecoverySelectedItem.ID).RaiseCanAddRecoveryProperty();

                    _rechargeRecoverySelectedItem = null;
                }
            }
        }

        private async Task GetOrderLineDetailsAsync(System.Threading.CancellationToken token)
        {
            // Starts as an empty list, so a cancelled call adds nothing.
            List<Contracts.Custom.EntityPurchasing.EntityPOInvoiceOrderLineDetail> invoiceOrderLineDetails = new List<Contracts.Custom.EntityPurchasing.EntityPOInvoiceOrderLineDetail>();
            AddIsBusy();
            try
            {
                // The caller's token is used. Cancellation is swallowed, while any other exception
                // propagates after RemoveIsBusy.
                invoiceOrderLineDetails = await VMService.DataService.PurchasingDataserviceAPI.GetOrderLineDetailsForPOInvoice(new GetOrderLineDetailsForPOInvoiceRequest() { AccountingCompanyId = _accountingCompanyId, OrderNumber = _orderNumber }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (invoiceOrderLineDetails != null && invoiceOrderLineDetails.Any())
            {
                foreach (var item in invoiceOrderLineDetails)
                {
                    // Lines are appended. This method does not clear existing items.
                    Add(GetOrderLineDetailVM(item));
                }
            }

            // Totals are recalculated and the callback fires even when no lines came back.
            CalculateFooterAmounts();

            _onRefreshComplete?.Invoke();
        }

        private EntityPOInvoiceOrderLineDetailViewModel GetOrderLineDetailVM(Contracts.Custom.EntityPurchasing.EntityPOInvoiceOrderLineDetail orderLine)
        {
            // Lines without an order status take the defaults from SetOrderStatus. The incoming
            // contract object itself is changed, so SetOrderStatus must run before the load.
            if (string.IsNullOrWhiteSpace(orderLine.PsoId))
            {
                orderLine.PsoId = _psoId;
                orderLine.PsoDescription = _psoName;
            }

            // Each loaded line starts with POAccType None and a zero total invoiced, so it only
            // counts in TotalAmountInvoiced once it is selected.
            EntityPOInvoiceOrderLineDetailViewModel orderLineVm = new EntityPOInvoiceOrderLineDetailViewModel(NavigationContext, orderLine, true, true, _orderTypeId, false) { POAccType = EnumsHelper.GetKeyValue<InvoicePOAccountType>(InvoicePOAccountType.None), TotalAmountInoviced = default(decimal) };

            orderLineVm.AccountingCompanyId = _accountingCompanyId;
            orderLineVm.InitializeAllAuxCodeLookUp();

            // These handlers keep the select-all state and the footer totals in step with each
            // line.
            orderLineVm.IsSelectedChanged += UpdateIsAllSelectedInternally;
            orderLineVm.PropertyChanged += Orderline_PropertyChanged;

            // Called last, after the company, lookups and handlers are set up.
            orderLineVm.SetStartMarkDirty();
            return orderLineVm;
        }

        private void Orderline_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A change to any property of any line recalculates all three totals and notifies the
            // owner.
            CalculateFooterAmounts();
            RaiseParentCommandChanges?.Invoke();
        }

        /// <summary>
        /// Applies the current IsMatchAllItems value to every line's amount and quantity, then
        /// notifies the owner.
        /// </summary>
        private void MatchAllItems()
        {
            foreach (var item in Items)
            {
                item.FillAmountAndQuantity(IsMatchAllItems);
            }

            RaiseParentCommandChanges?.Invoke();
        }

        /// <summary>
        /// Sets the order status the lines are given when they are loaded.
        /// </summary>
        public void SetOrderStatus(string psoId, string psoName)
        {
            _psoId = psoId;
            _psoName = psoName;
        }

        /// <summary>
        /// Only selected lines count toward TotalInvoiceAmount and NetReceivedAmount.
        /// TotalAmountInvoiced also includes unselected lines whose POAccType is not None. For
        /// example, two selected lines with InvoiceAmount 100 and 50, plus an unselected tax line
        /// with a total invoiced of 20, give a TotalInvoiceAmount of 150 and a TotalAmountInvoiced
        /// of the selected totals plus 20. With no items, the previous totals are kept. No change
        /// notification for the totals is raised here.
        /// </summary>
        public void CalculateFooterAmounts()
        {
            if (Items != null && Items.Any())
            {
                _totalInvoiceAmount = Items.Where(x => x.IsSelected).Sum(x => x.InvoiceAmount);
                _totalAmountInvoiced = Items.Where(x => x.IsSelected || x.POAccType != EnumsHelper.GetKeyValue<InvoicePOAccountType>(InvoicePOAccountType.None)).Sum(x => x.TotalAmountInoviced);
                _netReceivedAmount = Items.Where(x => x.IsSelected).Sum(x => x.TotalReceivedAmount);
            }
        }

        /// <summary>
        /// Pushes IsAllSelected onto every eligible line, which is one with POAccType None that is
        /// not fully invoiced. Deselecting all also turns match-all off.
        /// </summary>
        private void OnIsAllSelectedChanged()
        {
            Items.Where(x => x.POAccType == EnumsHelper.GetKeyValue<InvoicePOAccountType>(InvoicePOAccountType.None) && !x.IsFullyInvoiced).ToList().ForEach(item => item.UpdateIsSelectedInternally(IsAllSelected));
            if (IsMatchAllItems && IsAllSelected == false)
            {
                this._isMatchAllItems = false;
            }
            this.RaisePropertyChanged(() => this.IsMatchAllItems);

            RaiseCommandChanges();
        }

        /// <summary>
        /// The sender is treated as the line's new selection state. IsAllSelected becomes true only
        /// when every eligible line is selected. For example, two of three selected gives false,
        /// and an empty eligible set gives true. When a line is deselected while match-all is on,
        /// match-all is recomputed the same way.
        /// </summary>
        private void UpdateIsAllSelectedInternally(object sender, EventArgs e)
        {
            _isAllSelected = Items.Where(item => item.POAccType == EnumsHelper.GetKeyValue<InvoicePOAccountType>(InvoicePOAccountType.None) && !item.IsFullyInvoiced).All(item => item.IsSelected);
            if (IsMatchAllItems && (bool)sender == false)
            {
                this._isMatchAllItems = Items.Where(item => item.POAccType == EnumsHelper.GetKeyValue<InvoicePOAccountType>(InvoicePOAccountType.None) && !item.IsFullyInvoiced).All(item => item.IsSelected);
            }
            RaisePropertyChanged(() => IsAllSelected);
            RaisePropertyChanged(() => IsMatchAllItems);
            RaiseCommandChanges();
        }

        /// <summary>
        /// Cleans up each line, including those listed in TaxLines. It then clears the dirty state
        /// on the shared navigation context and drops the callbacks and the command before the base
        /// cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            foreach (var item in Items)
            {
                item.Cleanup();
            }
            if (TaxLines != null)
                TaxLines.ForEach(x => x.Cleanup());
            this.NavigationContext.ClearIsDirty();
            this.RaiseParentCommandChanges = null;
            this._onRefreshComplete = null;
            _openRechargeRecoveryCommand = null;
            base.Cleanup();
        }

        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            // Setting this raises change notification but does not reload the lines. The next
            // refresh uses the new value.
            set
            {
                _accountingCompanyId = value;
                RaisePropertyChanged(() => AccountingCompanyId);
            }
        }

        public string OrderNumber
        {
            get { return _orderNumber; }
            set
            {
                _orderNumber = value;
                RaisePropertyChanged(() => OrderNumber);
            }
        }
    }
}
