/*
 * Drives a screen that searches entity purchase orders and links a chosen one to a sales order.
 * RefreshAsync reads optional navigation parameters into the SearchRequest made by Initialise,
 * then loads stages, order types and statuses at the same time. Search hands OrderList either a
 * two-field request (coy id and order number) or, in advanced mode, the whole request entity, and
 * then refreshes it. Choosing a stage filters the status list from a cached full list of statuses.
 * Save builds a link request from the coy id, the passed-in order number and the selected result,
 * then broadcasts refresh messages and closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityOrderSearch
{
    /// <summary>
    /// Represents navigation view models for Entity Open Purchase Order.
    /// </summary>
    public partial class EntityOrderSearchNavigationViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Full status list as returned by the service. OnOrderStageChanged filters this copy
        /// instead of calling the service again whenever the stage changes.
        /// </summary>
        private List<EntityPurchaseOrderStatusDetail> _entityPurchaseOrderStatuses;
        /// <summary>
        /// Navigation parameter from RefreshAsync. It is null when the parameter was not a
        /// string-keyed dictionary.
        /// </summary>
        private Dictionary<string, object> _param;
        /// <summary>
        /// Backs IsAdvanceSearch. It decides which request shape Search sends, widens what
        /// CanSearch accepts, and decides which fields Clear resets.
        /// </summary>
        private bool _isAdvancedSearch;
        private EntityOrderSearchRequestViewModel _searchRequest;
        private Data.EntityOrderSearchCollectionViewModel _orderList;
        private Lookups.CompanyLookupControlViewModel _companyLookupControl;
        private SpecialisedObservableCollection<EntityPurchaseOrderStageDetail> _orderStageList;
        private SpecialisedObservableCollection<EntityPurchaseOrderStatusDetail> _orderStatusList;
        private List<PurchasingAttributeLookupCodeDetail> _orderTypeList;
        /// <summary>
        /// When true, Clear keeps the coy id that RefreshAsync took from the navigation parameters.
        /// </summary>
        private bool _isLinkedPO;
        /// <summary>
        /// Sales order number from the navigation parameters. SaveAsync sends it as OrderNoSo.
        /// </summary>
        private string _orderNumber;
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;
        private RelayCommand<BaseScrollItem<EntityOrderSearchResponseViewModel>> _navigateOrderCommand;
        private RelayCommand _saveCommand;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is advance search.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is advance search; otherwise, <c>false</c>.
        /// </value>
        public bool IsAdvanceSearch
        {
            get
            {
                return this._isAdvancedSearch;
            }

            set
            {
                // MvvmLight Set raises PropertyChanged only when the value actually changes.
                Set(() => this.IsAdvanceSearch, ref this._isAdvancedSearch, value);
            }
        }

        /// <summary>
        /// Gets or sets the search request.
        /// </summary>
        /// <value>
        /// The search request.
        /// </value>
        public EntityOrderSearchRequestViewModel SearchRequest
        {
            get
            {
                return this._searchRequest;
            }

            set
            {
                Set(() => this.SearchRequest, ref this._searchRequest, value);
            }
        }

        /// <summary>
        /// Gets or sets Order List.
        /// </summary>
        public Data.EntityOrderSearchCollectionViewModel OrderList
        {
            get { return this._orderList; }
            set { Set(() => this.OrderList, ref this._orderList, value); }
        }

        /// <summary>
        /// Gets or sets CompanyLookupControl.
        /// </summary>
        public Lookups.CompanyLookupControlViewModel CompanyLookupControl
        {
            get { return this._companyLookupControl; }
            set { Set(() => this.CompanyLookupControl, ref this._companyLookupControl, value); }
        }

        /// <summary>
        /// Gets or sets Order Stages List.
        /// </summary>
        public SpecialisedObservableCollection<EntityPurchaseOrderStageDetail> OrderStageList
        {
            get { return this._orderStageList; }
            set { Set(() => this.OrderStageList, ref this._orderStageList, value); }
        }

        /// <summary>
        /// Gets or sets Order Statuses List.
        /// </summary>
        public SpecialisedObservableCollection<EntityPurchaseOrderStatusDetail> OrderStatusList
        {
            get { return this._orderStatusList; }
            set { Set(() => this.OrderStatusList, ref this._orderStatusList, value); }
        }

        /// <summary>
        /// Gets or sets Order Type List Source.
        /// </summary>
        public List<PurchasingAttributeLookupCodeDetail> OrderTypeList
        {
            get { return this._orderTypeList; }
            set { Set(() => this.OrderTypeList, ref this._orderTypeList, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is linked po.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is linked po; otherwise, <c>false</c>.
        /// </value>
        public bool IsLinkedPO
        {
            get { return this._isLinkedPO; }
            set { Set(() => this.IsLinkedPO, ref this._isLinkedPO, value); }
        }

        /// <summary>
        /// Gets or sets the order number.
        /// </summary>
        /// <value>
        /// The order number.
        /// </value>
        public string OrderNumber
        {
            get { return this._orderNumber; }
            set { Set(() => this.OrderNumber, ref this._orderNumber, value); }
        }

        /// <summary>
        /// Gets the Search Command.
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                // Created on first read. Cleanup nulls the field, so a later read builds a new
                // command. CanSearch needs a request entity. If coy id or order number is filled,
                // search is enabled. If both are blank, it needs advanced mode plus at least one
                // of: title, a selected stage, status, type, supplier, account code or either
                // date. For example, only a title in basic mode leaves it disabled; the same title
                // in advanced mode enables it.
                return this._searchCommand ?? (this._searchCommand = new RelayCommand(this.Search, this.CanSearch));
            }
        }

        /// <summary>
        /// Gets the Clear Command.
        /// </summary>
        public RelayCommand ClearCommand
        {
            get
            {
                return this._clearCommand ?? (this._clearCommand = new RelayCommand(this.Clear));
            }
        }

        /// <summary>
        /// Gets the Navigate to order command.
        /// </summary>
        public RelayCommand<BaseScrollItem<EntityOrderSearchResponseViewModel>> NavigateOrderCommand
        {
            get
            {
                return this._navigateOrderCommand ?? (this._navigateOrderCommand = new RelayCommand<BaseScrollItem<EntityOrderSearchResponseViewModel>>(this.NavigateOrder));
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
                return this._saveCommand ?? (this._saveCommand = new RelayCommand(this.Save, this.CanSave));
            }
        }

        /// <summary>
        /// Check If Can Search.
        /// </summary>
        /// <returns>True or False.</returns>
        private bool CanSearch() => this.SearchRequest != null && this.SearchRequest.Entity != null && (string.IsNullOrWhiteSpace(this.SearchRequest.CoyId) && string.IsNullOrWhiteSpace(this.SearchRequest.OrderNumber) ? this.IsAdvanceSearch && (!string.IsNullOrWhiteSpace(this.SearchRequest.OrderTitle) || this.OrderStageList.SelectedItem != null || !string.IsNullOrWhiteSpace(this.SearchRequest.StatusId) || !string.IsNullOrWhiteSpace(this.SearchRequest.TypeId) || !string.IsNullOrWhiteSpace(this.SearchRequest.SupplierId) || !string.IsNullOrWhiteSpace(this.SearchRequest.AccountCode) || this.SearchRequest.FromOrderDate.HasValue || this.SearchRequest.ToOrderDate.HasValue) : true);

        /// <summary>
        /// Builds the request, the result list and the supplier lookup that the other methods read
        /// and write, so it must run before RefreshAsync, Search or Clear use them.
        /// </summary>
        protected override void Initialise()
        {
            this.SearchRequest = new EntityOrderSearchRequestViewModel();

            this.OrderList = new Data.EntityOrderSearchCollectionViewModel();
            // A selection change in the result list re-evaluates the commands, which keeps Save's
            // availability in step with CanSave.
            this.OrderList.OnSelectionRaiseCommandChanged = this.RaiseCommandChanges;

            // The lookup is limited to supplier companies. Its selection reaches
            // SearchRequest.SupplierId through CompanyLookupOnSelectedItemChanged.
            this.CompanyLookupControl = new Lookups.CompanyLookupControlViewModel(this.NavigationContext, new Lookups.Data.CompanyLookupParameters
            {
                CompanyType = null,
                SelectedItem = null,
                CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.Supplier },
                ShowCurrency = true,
                ShowCredit = false
            }, this.CompanyLookupOnSelectedItemChanged, false);
        }

        /// <summary>
        /// Refreshes this instance.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // The as-cast yields null for any other parameter type, and then every parameter read
            // is skipped.
            this._param = parameter as Dictionary<string, object>;

            if (this._param != null)
            {
                if (this._param.ContainsKey("AccountingCompanyId"))
                {
                    this.SearchRequest.CoyId = Convert.ToString(this._param["AccountingCompanyId"]);
                }

                if(this._param.ContainsKey("IsLinkedPurchaseOrder"))
                {
                    // Convert.ToBoolean accepts a bool or a "True"/"False" string; any other
                    // string throws FormatException.
                    this.IsLinkedPO = Convert.ToBoolean(this._param["IsLinkedPurchaseOrder"]);
                }

                if (this._param.ContainsKey("OrderNumber"))
                {
                    this.OrderNumber = Convert.ToString(this._param["OrderNumber"]);
                }
            }

            // All three loads share one token. Each load adds and removes its own busy count.
            var token = this.GetCurrentCancellationToken();
            // Each loader catches its own cancellation, so WhenAll completes normally when the
            // token is cancelled, and lists whose load was cancelled keep their earlier values.
            await Task.WhenAll(this.GetPurchaseOrderStagesAsync(token), this.GetOrderTypesAsync(token), this.GetPurchaseOrderStatusesAsync(token));
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // The commands are built lazily when first bound, so a command that does not exist yet
            // has nothing to raise.
            if (this._searchCommand != null)
            {
                this._searchCommand.RaiseCanExecuteChanged();
            }

            if (this._saveCommand != null)
            {
                this._saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Search.
        /// </summary>
        private void Search()
        {
            // OrderList is reset before the checks below, so a search that gets rejected still
            // clears the old results.
            if (this.OrderList != null && this.SearchRequest.Validate())
            {
                this.OrderList.Reset();
                // CanSearch lets an order number alone enable the button, so this case is caught
                // here with an alert instead.
                if (!string.IsNullOrWhiteSpace(this.SearchRequest.OrderNumber) && string.IsNullOrWhiteSpace(this.SearchRequest.CoyId))
                {
                    this.VMService.DialogService.Alert("Please add coy id to search with order number.");
                    return;
                }

                if (this.IsAdvanceSearch)
                {
                    // An open-ended range is closed at the current time. The value is written back
                    // into the request, so it stays after the search; for example, a From date
                    // with no To date gets To set to now.
                    if (this.SearchRequest.FromOrderDate.HasValue && (!this.SearchRequest.ToOrderDate.HasValue))
                    {
                        this.SearchRequest.ToOrderDate = DateTime.Now;
                    }

                    bool isValid = true;
                    // The date rules apply only when the account code is the sole key filter, that
                    // is, with coy id, order number, supplier and title all blank.
                    if (!string.IsNullOrWhiteSpace(this.SearchRequest.AccountCode) &&
                        string.IsNullOrWhiteSpace(this.SearchRequest.CoyId) &&
                        string.IsNullOrWhiteSpace(this.SearchRequest.OrderNumber) &&
                        string.IsNullOrWhiteSpace(this.SearchRequest.SupplierId) &&
                        string.IsNullOrWhiteSpace(this.SearchRequest.OrderTitle))
                    {
                        // By this point To has already been filled whenever From was set, so
                        // AccountCodeValidation sees either both dates, neither, or only To.
                        isValid = this.AccountCodeValidation();
                    }

                    if (isValid)
                    {
                        // Advanced mode sends the whole entity, including stage, status, type,
                        // account code and dates.
                        this.OrderList.Input = this.SearchRequest.Entity;
                        this.OrderList.Refresh();
                    }
                }
                else
                {
                    // Basic mode sends a fresh request with only these two fields, so advanced
                    // values left in SearchRequest have no effect.
                    this.OrderList.Input = new EntityOrderSearchRequest()
                    {
                        CoyId = this.SearchRequest.CoyId,
                        OrderNumber = this.SearchRequest.OrderNumber,
                    };
                    this.OrderList.Refresh();
                }

                // Dates and the result list may have changed, so both commands are re-evaluated.
                this.RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Gets Entity Purchase Order Stages.
        /// </summary>
        /// <param name="token">Cancellation Token.</param>
        private async Task GetPurchaseOrderStagesAsync(CancellationToken token)
        {
            // Stays null if the call is cancelled, which leaves the existing OrderStageList in
            // place.
            List<EntityPurchaseOrderStageDetail> result = null;
            this.AddIsBusy();
            try
            {
                result = await this.VMService.DataService.PurchasingDataserviceAPI.GetEntityPurchaseOrderStages(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // An empty or missing result leaves the stage list unchanged and attaches no stage
            // handler.
            if (result != null && result.Any())
            {
                this.OrderStageList = new SpecialisedObservableCollection<EntityPurchaseOrderStageDetail>(result);
                // The handler must be attached to each new collection, because the previous
                // instance's handler does not carry over.
                this.OrderStageList.OnSelectedItemChanged = this.OnOrderStageChanged;
            }
        }

        /// <summary>
        /// Gets Entity Purchase Order Statuses.
        /// </summary>
        /// <param name="token">Cancellation Token.</param>
        private async Task GetPurchaseOrderStatusesAsync(CancellationToken token)
        {
            this.AddIsBusy();
            try
            {
                // On cancellation the field keeps its previous value, and any earlier list is
                // rebuilt from it below.
                this._entityPurchaseOrderStatuses = await this.VMService.DataService.PurchasingDataserviceAPI.GetEntityPurchaseOrderStatuses(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if(this._entityPurchaseOrderStatuses != null)
            {
                // This unfiltered list is also what OnOrderStageChanged restores when the stage is
                // cleared.
                this.OrderStatusList = new SpecialisedObservableCollection<EntityPurchaseOrderStatusDetail>(this._entityPurchaseOrderStatuses);
            }
        }

        /// <summary>
        /// Gets the order type.
        /// </summary>
        /// <param name="token">The token.</param>
        private async Task GetOrderTypesAsync(CancellationToken token)
        {
            this.AddIsBusy();
            try
            {
                IPurchasingServiceCoreAPI purchasingServiceCoreAPI = this.VMService.DataService.PurchasingDataserviceAPI;
                GetPurchAttributeByLookupCodeRequest getPurchAttributeByLookupCodeRequest = new GetPurchAttributeByLookupCodeRequest();
                // Only the EosType lookup code is requested. Its results fill the order type
                // choices.
                getPurchAttributeByLookupCodeRequest.LookupCodeList = new List<PurchAttributeLookupCode>() { PurchAttributeLookupCode.EosType };
                // If cancelled, the assignment never runs and OrderTypeList keeps its earlier
                // value.
                this.OrderTypeList = await purchasingServiceCoreAPI.GetPurchAttributeByLookupCode(getPurchAttributeByLookupCodeRequest, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// On Order Stage Changed.
        /// </summary>
        private void OnOrderStageChanged(EntityPurchaseOrderStageDetail selectedItem)
        {
            if(this.SearchRequest != null)
            {
                // Clearing the stage (a null selection) also clears StageId.
                this.SearchRequest.StageId = selectedItem?.EosId;
            }

            if(this.OrderStatusList != null)
            {
                // The old status collection is reset before a new one replaces it.
                this.OrderStatusList.Reset();
            }

            if(selectedItem != null && this._entityPurchaseOrderStatuses != null)
            {
                // Keeps only the statuses of the chosen stage; for example, a stage whose EosId is
                // "A" leaves just the statuses whose EosId is "A".
                this.OrderStatusList = new SpecialisedObservableCollection<EntityPurchaseOrderStatusDetail>
                    (this._entityPurchaseOrderStatuses.Where(x => x.EosId == selectedItem.EosId).ToList());
            }
            else if (selectedItem == null && this._entityPurchaseOrderStatuses != null)
            {
                this.OrderStatusList = new SpecialisedObservableCollection<EntityPurchaseOrderStatusDetail>
                    (this._entityPurchaseOrderStatuses);
            }

            // Each branch above builds a new collection, so the status handler is attached again
            // here to whichever instance is current.
            this.OrderStatusList.OnSelectedItemChanged = this.OnOrderStatusChanged;
        }

        /// <summary>
        /// On Order Status Changed.
        /// </summary>
        private void OnOrderStatusChanged(EntityPurchaseOrderStatusDetail selectedItem)
        {
            if(this.SearchRequest != null)
            {
                // The status is keyed by PsoId, whereas the stage is keyed by EosId.
                this.SearchRequest.StatusId = selectedItem?.PsoId;
            }
        }

        /// <summary>
        /// Clear Selected Status And Stage.
        /// </summary>
        private void ClearSelectedStatusAndStage()
        {
            if(this.OrderStatusList != null)
            {
                // The status is cleared before the stage, because a stage change rebuilds the
                // status list.
                this.OrderStatusList.SelectedItem = null;
            }

            if(this.OrderStageList != null)
            {
                this.OrderStageList.SelectedItem = null;
            }
        }

        /// <summary>
        /// AccountCodeValidation.
        /// </summary>
        /// <returns>true/false.</returns>
        private bool AccountCodeValidation()
        {
            // Three cases are rejected, each with its own alert: no dates at all, a To date
            // without a From date, and a range longer than two years. Because AddYears compares
            // calendar dates, a range of exactly two years passes and a range one day longer
            // fails.
            if (!this.SearchRequest.FromOrderDate.HasValue && !this.SearchRequest.ToOrderDate.HasValue)
            {
                this.VMService.DialogService.Alert("Please select From and To date to search with account code");
                return false;
            }
            else if (!this.SearchRequest.FromOrderDate.HasValue && this.SearchRequest.ToOrderDate.HasValue)
            {
                this.VMService.DialogService.Alert("Please select From date to search with account code");
                return false;
            }
            else if (this.SearchRequest.FromOrderDate.HasValue && this.SearchRequest.ToOrderDate.HasValue &&
                this.SearchRequest.FromOrderDate.Value.AddYears(2) < this.SearchRequest.ToOrderDate.Value)
            {
                this.VMService.DialogService.Alert("Date range must be less than OR equal to 2 years to search with account code");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Clear.
        /// </summary>
        private void Clear()
        {
            if (this.SearchRequest != null)
            {
                // In linked-order mode the coy id came in as a navigation parameter and is kept;
                // otherwise it is blanked.
                this.SearchRequest.CoyId = this.IsLinkedPO ? this.SearchRequest.CoyId : string.Empty;
                this.SearchRequest.OrderNumber = string.Empty;
                // Advanced fields are reset only in advanced mode. In basic mode they stay in the
                // request, but basic Search does not send them.
                if (this.IsAdvanceSearch)
                {
                    this.SearchRequest.OrderTitle = string.Empty;
                    this.SearchRequest.FromOrderDate = null;
                    this.SearchRequest.ToOrderDate = null;
                    this.SearchRequest.TypeId = null;
                    this.SearchRequest.AccountCode = string.Empty;
                    this.SearchRequest.StatusId = null;
                    this.SearchRequest.StageId = null;
                }

                // Stage and status selections are cleared in both modes.
                this.ClearSelectedStatusAndStage();
            }

            if (this.IsAdvanceSearch)
            {
                // The supplier lookup is cleared only in advanced mode. SupplierId itself is
                // cleared only through the lookup's selection callback.
                if (this.CompanyLookupControl != null)
                {
                    this.CompanyLookupControl.Clear();
                    this.CompanyLookupControl.SelectedItem = null;
                }
            }

            // The results are emptied in every mode, which leaves Save with nothing selected.
            this.OrderList.Reset();
        }

        /// <summary>
        /// Companies the lookup on selected item.
        /// </summary>
        /// <param name="selectedItem">The selected item.</param>
        private void CompanyLookupOnSelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if(this.SearchRequest != null)
            {
                // Null when there is no selection or the selection has no entity; otherwise the
                // selected company's id.
                this.SearchRequest.SupplierId = selectedItem == null || (selectedItem != null && selectedItem.Entity == null)
                    ? null : selectedItem.Entity.CompanyId;
                // The supplier is one of CanSearch's advanced criteria, so the commands are
                // re-evaluated after it changes.
                this.RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Navigates the order.
        /// </summary>
        /// <param name="purchaseOrder">The selected item.</param>
        private void NavigateOrder(BaseScrollItem<EntityOrderSearchResponseViewModel> purchaseOrder)
        {
            // Navigation needs both the order number and the coy id of the clicked row; otherwise
            // nothing happens.
            if (purchaseOrder != null && purchaseOrder.Entity != null && purchaseOrder.Entity.OrderNumber != null && purchaseOrder.Entity.CoyId != null)
            {
                this.VMService.ModuleNavigationService.Purchasing.NavigateEntityProcurementItemView(purchaseOrder.Entity.OrderNumber, purchaseOrder.Entity.CoyId);
            }
        }

        /// <summary>
        /// Can Save.
        /// </summary>
        /// <returns>True/false.</returns>
        private bool CanSave()
        {
            // Save requires a non-empty result list with a selected row. This is re-checked
            // through OnSelectionRaiseCommandChanged and RaiseCommandChanges.
            return this.OrderList != null && this.OrderList.Any() && this.OrderList.SelectedItem != null;
        }

        /// <summary>
        /// Links the selected purchase order; the command does not wait for the link.
        /// </summary>
        private void Save()
        {
            // The task is discarded, so the command returns at once and SaveAsync reports the
            // outcome through its own dialogs.
            _ = this.SaveAsync();
        }

        /// <summary>
        /// Save.
        /// </summary>
        private async Task SaveAsync()
        {
            // Created up front so that response is not null after a cancellation. The branches
            // below then decide from its fields.
            var response = new UpdateResponse<string>();
            // The sales order side comes from the search coy id and the OrderNumber parameter. The
            // purchase order side comes from the selected result. All of it is read before the
            // busy count is raised.
            var request = new LinkedUnlinkedSalesPORequest()
            {
                CoyIdSo = this.SearchRequest.CoyId,
                CoyIdPo = this.OrderList.SelectedItem.Entity.CoyId,
                OrderNoSo = this.OrderNumber,
                OrderNoPo = this.OrderList.SelectedItem.Entity.OrderNumber,
            };

            this.AddIsBusy();
            try
            {
                response = await this.VMService.DataService.SalesOrderServiceCoreAPI.LinkedUnlinkedSalesPO(request, this.GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // Success needs both OperationSuccess and an empty Result. A non-empty Result is shown
            // as an alert even when OperationSuccess is true.
            if (response != null && response.OperationSuccess && string.IsNullOrWhiteSpace(response.Result))
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Success, "Purchase order linked successfully");
                // Sends true under two message tokens, so any recipients registered for those
                // tokens can reload before this view closes.
                Messenger.Default.Send<bool>(true, "Refresh Delivery");
                Messenger.Default.Send<bool>(true, "RefreshList");
                this.CloseAfterSave();
            }
            else if (response != null && !string.IsNullOrWhiteSpace(response.Result))
            {
                this.VMService.DialogService.Alert(response.Result);
            }
            else
            {
                // Reached when the response is null, or when it failed without a message.
                this.VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to link purchase order");
            }
        }

        /// <summary>
        /// Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // Each child is cleaned up before its reference is dropped. The property setters run
            // Set, so bindings see the nulls.
            if (this.SearchRequest != null)
            {
                this.SearchRequest.Cleanup();
                this.SearchRequest = null;
            }

            if(this.OrderList != null)
            {
                this.OrderList.Cleanup();
                this.OrderList = null;
            }

            if(this.CompanyLookupControl != null)
            {
                this.CompanyLookupControl.Cleanup();
                this.CompanyLookupControl = null;
            }

            if (this.OrderTypeList != null)
            {
                this.OrderTypeList.Clear();
                this.OrderTypeList = null;
            }

            if (this.OrderStatusList != null)
            {
                this.OrderStatusList.Cleanup();
                this.OrderStatusList = null;
            }

            if (this.OrderStageList != null)
            {
                this.OrderStageList.Cleanup();
                this.OrderStageList = null;
            }

            // Nulling the command fields lets the lazy getters build new commands if the view
            // model is read again. RaiseCommandChanges then skips them until that happens.
            this._searchCommand = null;
            this._clearCommand = null;
            this._navigateOrderCommand = null;
            this._saveCommand = null;
            base.Cleanup();
        }
    }
}
