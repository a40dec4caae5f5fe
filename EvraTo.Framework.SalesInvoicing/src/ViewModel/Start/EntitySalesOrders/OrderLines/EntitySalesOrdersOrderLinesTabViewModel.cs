/*
 * Drives the order-lines tab of a sales order preview. It loads the selected order's lines into an
 * editable collection, fetches supporting lookups in the background (chart header id, company
 * currency and line status codes) and saves edited lines through the sales order service. Refresh
 * runs for each selection: it creates the collection once, passes the order keys to it and decides
 * whether editing is allowed. Lookups that finish after the collection exists are copied onto it.
 * Save and Cancel are enabled only while some line is dirty, and any change to a line property
 * re-checks both commands.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Contracts.Custom.Purchasing;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.OrderLines
{
    public class EntitySalesOrdersOrderLinesTabViewModel : TabItemViewModel<EntitySalesOrdersPreviewViewModel>
    {
        /// <summary>
        /// Chart header id of the order's company, cached so that Refresh can hand it to a
        /// collection created after the lookup has returned.
        /// </summary>
        private string _chhId;

        /// <summary>
        /// Purchasing line-status lookup values, kept in a field so that Cleanup can clear them.
        /// </summary>
        private List<PurchasingAttributeLookupCodeDetail> _orderLineStatus = null;
        private EntSalesOrderLineEditableCollectionViewModel _orderLineCollection = null;

        private bool _isEditVisible;
        private bool _isOrderStatusDeliveryDateVisible;

        private RelayCommand _saveCommand = null;
        private RelayCommand _cancelCommand = null;

        public EntSalesOrderLineEditableCollectionViewModel OrderLineCollection { get => _orderLineCollection; set => Set(() => OrderLineCollection, ref _orderLineCollection, value); }

        public bool IsEditVisible
        {
            get => _isEditVisible;
            set => Set(() => IsEditVisible, ref _isEditVisible, value);
        }

        public bool IsOrderStatusDeliveryDateVisible
        {
            get => _isOrderStatusDeliveryDateVisible;
            set => Set(() => IsOrderStatusDeliveryDateVisible, ref _isOrderStatusDeliveryDateVisible, value);
        }

        public RelayCommand SaveCommand
        {
            get
            {
                // Created lazily on first access. RaiseCommandChanges only notifies commands that
                // already exist, and Cleanup nulls them so that a later access builds new ones.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel));
            }
        }

        public EntitySalesOrdersOrderLinesTabViewModel(INavigationContext context)
            : base(context, "ORDER LINES", false)
        {

        }

        public override void Initialise()
        {
            // Not awaited, so Initialise returns at once and the chart header id reaches the
            // collection whenever the call completes.
            _ = GetCoyChhIdAsync();
        }

        public override void Refresh(EntitySalesOrdersPreviewViewModel parameter)
        {
            // Editing starts hidden and is turned back on below only when the order status and
            // permission allow it, so a null parameter leaves the tab read-only.
            IsEditVisible = false;

            //---Order Line Collection
            if (OrderLineCollection == null)
            {
                OrderLineCollection = new EntSalesOrderLineEditableCollectionViewModel(NavigationContext, RefreshOnAddOrderLine);
                // Subscribed once, when the collection is created, so that every completed refresh
                // attaches change handlers to the loaded lines; Cleanup unsubscribes it.
                OrderLineCollection.OnRefreshComplete += AttachPropertyChangeEvents;
                // The chart header lookup may already have finished before this collection
                // existed; if it has not, GetCoyChhIdAsync sets the id itself when it returns.
                if (_chhId != null)
                {
                    OrderLineCollection.ChhId = _chhId;
                }
            }

            // Both lookups start together and are not awaited, so their results are applied to the
            // collection after this method has returned.
            _ = Task.WhenAll(GetCoyCurrency(), GetAttributeByLookupCode());
            if (parameter != null)
            {
                OrderLineCollection.SetData(parameter.AccountingCompanyId, parameter.OrderNumber, parameter.AccountingCompanyName, parameter.CurrencyId);

                // Editing needs both an order status of Created or Reopened and the module
                // security key's permission; for example, a Created order viewed without that
                // permission stays read-only.
                IsEditVisible = (parameter.StatusId == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Created) || parameter.StatusId == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Reopened))
                        && VMService.ModuleService.GetSecurityKey("SalesInvoicing", "724BA8DD-8E58-457A-9114-316DB4CC7652").Permission;

                //OR STATUS DELIVERY DATE
                IsOrderStatusDeliveryDateVisible = parameter.StageId == EnumsHelper.GetKeyValue(EntitySalesOrderStage.InReview);
            }
            else
            {
                // With null order keys the collection has no order to load lines for.
                OrderLineCollection.SetData(null, null, null, null);
            }

            //---Refresh OrderLines
            OrderLineCollection?.Refresh();

            base.Refresh(parameter);
        }

        public override bool Validate()
        {
            bool allValid = true;

            // Once one line fails, the && short-circuits, so Validate is not called on the lines
            // after it.
            foreach (SalesOrderLineDetailsViewModel em in OrderLineCollection)
            {
                allValid = allValid && em.Validate();
            }

            return allValid && base.Validate();
        }

        /// <summary>
        /// Given to the collection as its callback after a line is added, and reused after a save,
        /// to reload the lines.
        /// </summary>
        private void RefreshOnAddOrderLine()
        {
            OrderLineCollection?.Refresh();
        }

        /// <summary>
        /// Save and Cancel share one rule: enabled when at least one line has unsaved edits. A
        /// missing or empty collection disables both.
        /// </summary>
        public bool CanSave()
        {
            return OrderLineCollection != null && OrderLineCollection.Any(x => x.IsDirty);
        }

        public bool CanCancel()
        {
            return OrderLineCollection != null && OrderLineCollection.Any(x => x.IsDirty);
        }

        public void Save()
        {
            _ = SaveAsync();
        }

        private async Task SaveAsync()
        {
            // Checked again because Save can be called directly. If nothing is dirty, a line is
            // invalid or no order is selected, nothing is sent and no alert appears.
            if (CanSave() && Validate() && Parameter != null)
            {
                // Stays null if the call is cancelled, which sends the flow to the error alert
                // below.
                EvraTo.DataServices.Shared.Contracts.UpdateResponse<AddSalesOrderLinesRequest> response = null;

                // Every line in the collection is sent, not only the dirty ones, under the order's
                // company id and order number.
                AddSalesOrderLinesRequest request = new AddSalesOrderLinesRequest
                {
                    CoyId = Parameter.AccountingCompanyId,
                    SloOrderNo = Parameter.OrderNumber,

                    AddSalesOrderLineDetails = OrderLineCollection.Select(x => new AddSalesOrderLineDetail
                    {
                        SorId = x.SorId,
                        EpiId = x.EpiId,
                        EppId = x.EppId,
                        Quantity = x.SorQuantity,
                        UnitPrice = x.SorUnitPrice,
                        DiscountPercent = x.SorDiscount,
                        AccId = x.AccId,
                        SorText = string.IsNullOrEmpty(x.SorText) || x.SorText.Length <= 500 ? x.SorText : x.SorText.Substring(0, 500)//truncate to fit UI restriction
                    }).ToList()
                };

                // Replaces the current cancellation token with a fresh one for this save.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();

                // The busy count goes up here and is brought back down in the finally block,
                // including after a cancellation.
                AddIsBusy();
                try
                {
                    // RefetchAfterSave is set on the request so the service refetches the lines
                    // after saving.
                    SaveSalesOrderLinesRequest req = new SaveSalesOrderLinesRequest
                    {
                        AddSalesOrderLinesRequest = request,
                        RefetchAfterSave = true
                    };
                    response = await VMService.DataService.SalesOrderServiceCoreAPI.SaveSalesOrderLines(req, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                //save success
                if (response != null)
                {
                    // Dirty flags are cleared on the tab, the collection and each line so that
                    // CanSave and CanCancel become false.
                    ClearIsDirty();
                    if (OrderLineCollection != null)
                    {
                        OrderLineCollection.ClearIsDirty();

                        if (OrderLineCollection.Any())
                        {
                            OrderLineCollection.ToList().ForEach(x => x.ClearIsDirty());
                        }
                    }
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Order lines updated successfully.");

                    // Reloads the lines and sends a message under the RefreshLogsTab token so the
                    // logs tab refreshes.
                    RefreshOnAddOrderLine();
                    Messenger.Default.Send(true, "RefreshLogsTab");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, $"Could not save order lines.");
                }
            }
        }

        public void Cancel()
        {
            // Edits are discarded by clearing the dirty flags and renavigating to the current
            // order, which reloads it, rather than by reverting each line.
            ClearIsDirty();

            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            if (Parameter != null)
            {
                NavigateRefresh(Parameter);
            }
        }

        private async Task GetCoyChhIdAsync()
        {
            AddIsBusy();

            try
            {
                // The returned lookup's Identifier is used as the chart header id for the order's
                // company.
                EvraTo.DataServices.Shared.Contracts.Common.Lookup details = await VMService.DataService.AccountsServiceCoreAPI.GetChartHeaderForAccCompany(new GetChartHeaderForAccCompanyRequest
                {
                    AccountingCompanyId = Parameter.AccountingCompanyId
                },
                GetCurrentCancellationToken());

                if (details != null)
                {
                    _chhId = details.Identifier;

                    //---Set Chheader in OrderLineComboContainer
                    if (OrderLineCollection != null)
                    {
                        OrderLineCollection.ChhId = _chhId;
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void AttachPropertyChangeEvents()
        {
            if (OrderLineCollection != null && OrderLineCollection.Any())
            {
                // Runs after each collection refresh so that the lines present then re-check the
                // commands when edited.
                OrderLineCollection.ToList().ForEach(x => x.PropertyChanged += OrderLine_PropertyChanged);
            }
        }

        private void OrderLine_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            // Any property change on a line re-evaluates whether Save and Cancel can run.
            RaiseCommandChanges();
        }

        public void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            if (_cancelCommand != null)
            {
                _cancelCommand.RaiseCanExecuteChanged();
            }
        }

        private async Task GetCoyCurrency()
        {
            // Skipped when no order is selected or the company id is blank, which leaves the
            // collection's currency unchanged.
            if (Parameter != null && !string.IsNullOrWhiteSpace(Parameter.AccountingCompanyId))
            {
                AccCompanyDetail Acccompany = null;
                AddIsBusy();
                try
                {
                    // A cancelled call leaves the company null, so the currency is not set.
                    Acccompany = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(Parameter.AccountingCompanyId, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (Acccompany != null)
                {
                    if (OrderLineCollection != null)
                    {
                        OrderLineCollection.CoyCurrId = Acccompany.CoyCurr; // Currency id of acc comapy
                    }
                }
            }
        }

        public async Task GetAttributeByLookupCode()
        {
            AddIsBusy();  
            try
            {
                IPurchasingServiceCoreAPI _purchaseCoreApi = VMService.DataService.PurchasingDataserviceAPI;
                
                GetPurchAttributeByLookupCodeRequest orderLineStatusLookupCode = new GetPurchAttributeByLookupCodeRequest()
                {
                    LookupCodeList = new List<EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchAttributeLookupCode>() { EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchAttributeLookupCode.PorderLnStatus },
                };
                // Requests a single lookup code, the order-line status list.
                _orderLineStatus = await _purchaseCoreApi.GetPurchAttributeByLookupCode(orderLineStatusLookupCode, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            //---Set orderstatus in orderline gridview
            if (_orderLineStatus != null && OrderLineCollection != null)
            {
                OrderLineCollection.OrderLineStatus = _orderLineStatus;
            }
        }

        /// <summary>
        /// Unsubscribes from the collection's refresh event before dropping it, so the collection
        /// no longer calls back into this tab. It then clears the status list and the commands
        /// before base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_orderLineCollection != null)
            {
                _orderLineCollection.Cleanup();
                _orderLineCollection.OnRefreshComplete -= AttachPropertyChangeEvents;
                _orderLineCollection = null;
            }

            if (_orderLineStatus != null)
            {
                _orderLineStatus.Clear();
                _orderLineStatus = null;
            }

            _saveCommand = null;
            _cancelCommand = null;

            base.Cleanup();
        }

    }
}
