/*
 * Shows a paged, groupable and sortable side list of entity sales quotes and orders, each row
 * wrapped in a preview view model. On the first Refresh it loads the stage/status map and the
 * purchasing attribute lookups in parallel. It then builds the side list filter from them and
 * hands a fresh start parameter to the base list, which asks GetItems for each page and GetGroups
 * for group summaries. Two messenger subscriptions feed in changes: an entity-changed message
 * stores the changed keys so the next page holding them selects that row, and a bare preview
 * message for the selected row reloads and swaps that row. Cleanup unregisters both handlers and
 * releases the cached lookups and the filter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders
{
    public class EntitySalesOrdersStartItemsViewModel : SideListViewModel<EntitySalesOrdersPreviewViewModel>
    {
        #region Private Fields
        /// <summary>
        /// Null means the map has not been loaded. Refresh loads it while it is null, so after
        /// Cleanup resets it a later Refresh loads it again.
        /// </summary>
        private List<SalesOrderStageStausMapResponse> _orderStageStatusMapDetails;
        /// <summary>
        /// Attribute lookups for the quote and order excluding-reason codes. They are passed to the
        /// side list filter and to every row built in GetItems.
        /// </summary>
        private List<Contracts.Custom.Purchasing.PurchasingAttributeLookupCodeDetail> _purchAttributeLookupDetails;
        /// <summary>
        /// Together with _orderNumber, this is the key of an entity reported through QuoteChanged.
        /// Both are cleared once that entity has been selected on a page or reloaded in
        /// OnEntityUpdated.
        /// </summary>
        private string _accountingCompanyId;
        private string _orderNumber;
        #endregion

        #region Public Properties
        private EntitySalesOrdersSideListFilter _sideListFilter;
        /// <summary>
        /// Created lazily in Refresh with a callback into base.Refresh, so a change made in the
        /// filter reloads the list through the base class.
        /// </summary>
        public EntitySalesOrdersSideListFilter SideListFilter
        {
            get => _sideListFilter;
            set => Set(() => SideListFilter, ref _sideListFilter, value);
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The messenger registrations keep this instance reachable until Cleanup unregisters them.
        /// </summary>
        public EntitySalesOrdersStartItemsViewModel(INavigationContext context) : base(context, "Sales Quotes & Order")
        {
            Messenger.Default.Register<EntityChangedMessage<EntitySalesOrderPreview>>(this, QuoteChanged);

            Messenger.Default.Register<EntitySalesOrderPreview>(this, RefreshOnStatusChanged);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Being async void, callers cannot await it. Because the lookup await comes first,
        /// SideListFilter is only created after both loads have finished or been canceled.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            if (_orderStageStatusMapDetails == null)
            {
                // Any earlier token is released before a fresh one is created for the two parallel
                // lookup loads.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                // Both loads swallow cancellation, so after a cancel either field may still be
                // null, and the next Refresh tries the load again.
                await Task.WhenAll(GetAttributeByLookupCode(token), GetStageStatusMapDetails(token));
            }
            // A new parameter is built on every call. Of the incoming parameter, only the
            // accounting company id and order number are copied across.
            EntitySalesOrdersStartParameter entityOrder = new();
            if (SideListFilter is null)
            {
                // The filter is built once, using the lookup lists as they stand on this first
                // call.
                SideListFilter = new EntitySalesOrdersSideListFilter(entityOrder, p => base.Refresh(p), _orderStageStatusMapDetails, _purchAttributeLookupDetails, NavigationContext);
                SideListFilter.UpdateSortAndGroupDefinitions += RefreshSortAndGroupItems;
            }
            if (parameter != null)
            {
                if (parameter is EntitySalesOrdersStartParameter entityOrderParameter)
                {
                    if (entityOrderParameter.Filter != null)
                    {
                        if (entityOrder != null)
                        {
                            if (entityOrder.Filter != null)
                            {
                                entityOrder.Filter.AccountingCompanyId = entityOrderParameter.Filter.AccountingCompanyId;
                                entityOrder.Filter.OrderNumber = entityOrderParameter.Filter.OrderNumber;
                            }
                        }
                    }
                }
            }
            // The filter view and the base list are refreshed with the same parameter object.
            SideListFilter.Refresh(entityOrder);
            base.Refresh(entityOrder);
        }
        #endregion

        #region Private Helper Methods

        /// <summary>
        /// Builds a single page request. The filter comes from the parameter's CloneFilter, only
        /// the first requested sort is added, and the group field value is added when the page is
        /// loaded inside a group.
        /// </summary>
        protected override async Task<ScrollResult<List<EntitySalesOrdersPreviewViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            IsInitialLoad = false;
            EntitySalesOrdersStartParameter queryParameters = new();
            if (parameter != null)
            {
                queryParameters.Filter = ((EntitySalesOrdersStartParameter)parameter).CloneFilter();
            }
            if (request is not null && request.Sorts is not null && request.Sorts.Any())
            {
                // Only the first sort is sent. For example, sorts [Title, Order Number] query by
                // Title alone. The column name comes from the sort's EnumType.
                EvraTo.DataServices.Shared.Contracts.Common.SortInfo sorts = request.Sorts.First();
                queryParameters.Filter.SortDetail = new PagingSortsFieldCore
                {
                    ColumnName = sorts.EnumType,
                    EntityName = sorts.EntityName,
                    SortDirection = sorts.SortDirection
                };
            }
            if (request is not null && request.FieldValueFilter is not null && request.FieldValueFilter.GroupInfo is not null)
            {
                // When paging inside a group, FieldValue limits the page to that group's value,
                // for example a single status description.
                queryParameters.Filter.GroupDetail = new PagingGroupsFieldCore
                {
                    ColumnName = request.FieldValueFilter.GroupInfo.EnumType,
                    EntityName = request.FieldValueFilter.GroupInfo.EntityName,
                    QueryAlias = request.FieldValueFilter.GroupInfo.QueryAlias,
                    FieldValue = request.FieldValueFilter.FieldValue
                };
            }
            EntitySalesOrderPreviewRequest entityOrderRequest = new()
            {
                EntitySalesOrderFilter = queryParameters.Filter,
                PageRequest = request
            };
            // The response stays null when the call is canceled, which leads to EmptyResult below.
            PagedResponse<List<EntitySalesOrderPreview>> response = null;
            // RemoveIsBusy sits in the finally block, so the busy count stays balanced even when
            // the call throws.
            AddIsBusy();
            try
            {
                response = await VMService.DataService.SalesOrderServiceCoreAPI.GetEntitySalesOrderPreviewsPaged(entityOrderRequest, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (response?.Result != null)
            {
                List<EntitySalesOrdersPreviewViewModel> orderItems = response.Result.Select(x => new EntitySalesOrdersPreviewViewModel(x, NavigationContext, _purchAttributeLookupDetails)).ToList();
                // Selection priority: first the entity named by the last change message, then the
                // previously selected row if it is on this page, then the first row of page 1 when
                // nothing was selected before. Otherwise the selection is left alone.
                if (!string.IsNullOrWhiteSpace(_accountingCompanyId) && !string.IsNullOrWhiteSpace(_orderNumber) && orderItems.FirstOrDefault(x => Equals(x.AccountingCompanyId, _accountingCompanyId) && Equals(x.OrderNumber, _orderNumber)) is EntitySalesOrdersPreviewViewModel changedItem)
                {
                    // The changed entity is selected once it is found on a page, and the stored
                    // keys are then cleared.
                    SelectedItem = changedItem;
                    _accountingCompanyId = null;
                    _orderNumber = null;
                }
                else if (PreviousSelectedItem is not null && orderItems.Any(x => Equals(x.AccountingCompanyId, PreviousSelectedItem.AccountingCompanyId) && Equals(x.OrderNumber, PreviousSelectedItem.OrderNumber)))
                {
                    SelectedItem = orderItems.FirstOrDefault(x => Equals(x.AccountingCompanyId, PreviousSelectedItem.AccountingCompanyId) && Equals(x.OrderNumber, PreviousSelectedItem.OrderNumber));
                }
                else if (response.PageNumber == 1 && PreviousSelectedItem is null)
                {
                    // This only applies on page 1, so loading later pages by scrolling does not
                    // move the selection.
                    SelectedItem = orderItems.FirstOrDefault();
                }
                return new ScrollResult<List<EntitySalesOrdersPreviewViewModel>>(orderItems, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
            }
            // Returned when the call was canceled or the response or its result is null.
            return ScrollResult<List<EntitySalesOrdersPreviewViewModel>>.EmptyResult();
        }

        /// <summary>
        /// The Add drop-down holds only Quotation, and only when the module security key grants
        /// permission. Without that permission the returned menu has no items.
        /// </summary>
        protected override MenuItem CreateActions()
        {
            MenuItem actions = new();
            List<MenuItem> addActions = new();

            if (VMService.ModuleService.GetSecurityKey("SalesInvoicing", "724BA8DD-8E58-457A-9114-316DB4CC7652").Permission)
            {
                // CanCreateQuotation is the can-execute check, so the entry is disabled while the
                // navigation context is missing or dirty.
                addActions.Add(new MenuItem("Quotation", "Quotation", "RequisitionGeometry", new RelayCommand(CreateQuotation, CanCreateQuotation)));
            }

            if (addActions.Any())
            {
                actions.Items.Add(new MenuItemDropDownButton("Add", "PlusGeometry", addActions.ToArray()) { DisplaySize = DisplaySize.Small });
            }

            return actions;
        }

        protected override GroupDefinitionCollection CreateGroups()
        {
            // Each definition pairs a display name with the column and entity names the service
            // groups by.
            return new GroupDefinitionCollection(new GroupDefinition("Entity Name", "CoyCmpName", "Acccompany"), new GroupDefinition("Status", "PatDescription", "PURCHAttributeLookup"));
        }

        protected override SortDefinitionCollection CreateSorts()
        {
            // Only Order Number is given an initial direction, Ascending. RefreshSortAndGroupItems
            // later gives Ascending to any selected sort that has no direction.
            return new SortDefinitionCollection(new SortDefinition("Order Number", "SloOrderNo", "SalesOrder", ListSortDirection.Ascending), new SortDefinition("Title", "SloName", "SalesOrder"), new SortDefinition("Entity Name", "CoyCmpName", "Acccompany"));
        }

        /// <summary>
        /// Group summaries are requested with the parameter's filter and the group item, without
        /// paging.
        /// </summary>
        protected override async Task<List<GroupedItemSummary>> GetGroups(GroupInfo item, object parameter, CancellationToken token)
        {
            EntitySalesOrdersStartParameter groupQueryParameters = (EntitySalesOrdersStartParameter)parameter;
            List<GroupedItemSummary> data = await VMService.DataService.SalesOrderServiceCoreAPI.GetEntitySalesOrderPreviewsGroupInfo(new GetEntitySalesOrderPreviewsGroupInfoRequest { Filter = groupQueryParameters.Filter, Item = item }, token);
            // Restores the previously selected row after the group summaries are loaded, and keeps
            // the current selection when there was none before.
            SelectedItem = PreviousSelectedItem != null ? PreviousSelectedItem : SelectedItem;
            return data;
        }
        private bool CanCreateQuotation()
        {
            return NavigationContext != null && !NavigationContext.IsDirty;
        }
        private void CreateQuotation()
        {
            // The check is repeated because the method can run without going through the command's
            // can-execute test.
            if (CanCreateQuotation())
            {
                // RefreshList is handed over as the callback of the create-quotation screen.
                VMService.ModuleNavigationService.SalesInvoicing.OpenCreateEntityQuotation(null, RefreshList);
            }
        }
        private void RefreshList()
        {
            Refresh();
        }
        private async Task GetStageStatusMapDetails(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                _orderStageStatusMapDetails = await VMService.DataService.SalesOrderServiceCoreAPI.GetSalesOrderStageStausMapDetails(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Requests lookups for both excluding-reason codes in one call. A cancellation leaves the
        /// field as it was.
        /// </summary>
        public async Task GetAttributeByLookupCode(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                _purchAttributeLookupDetails = await VMService.DataService.PurchasingDataserviceAPI.GetPurchAttributeByLookupCode(new GetPurchAttributeByLookupCodeRequest
                {
                    LookupCodeList = new List<PurchAttributeLookupCode>
                        {PurchAttributeLookupCode.EntityQuoteExcludingReason, PurchAttributeLookupCode.EntityOrderExcludingReason}
                }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// A null message or entity still refreshes the list, just without a row to reselect.
        /// </summary>
        private void QuoteChanged(EntityChangedMessage<EntitySalesOrderPreview> quote)
        {
            if (quote != null && quote.Entity != null)
            {
                _accountingCompanyId = quote.Entity.AccountingCompanyId;
                _orderNumber = quote.Entity.OrderNumber;
            }

            // GetItems uses the stored keys to select the changed entity once it appears on a
            // loaded page.
            Refresh(Parameter);
        }

        /// <summary>
        /// Reacts only to a message whose company id and order number match the selected row. All
        /// other messages are ignored.
        /// </summary>
        private async void RefreshOnStatusChanged(EntitySalesOrderPreview quote)
        {
            if (quote is not null && SelectedItem is not null && quote.AccountingCompanyId == SelectedItem.AccountingCompanyId && quote.OrderNumber == SelectedItem.OrderNumber)
            {
                // The row is reloaded and swapped before the full Refresh runs.
                await OnEntityUpdated(quote);

                Refresh();
            }
        }

        private async Task OnEntityUpdated(EntitySalesOrderPreview quote)
        {
            // A row without an entity is compared by an empty-string key, so it only matches a
            // message carrying empty keys.
            var wrapper = this.FirstOrDefault(x => Equals(x.Entity == null ? "" : x.Entity.AccountingCompanyId, quote.AccountingCompanyId) && Equals(x.Entity == null ? "" : x.Entity.OrderNumber, quote.OrderNumber));

            if (wrapper != null)
            {
                try
                {
                    // Uses the existing current token rather than creating a new one, so this
                    // reload shares cancellation with the other loads.
                    var token = GetCurrentCancellationToken();
                    AddIsBusy();
                    EntitySalesOrderPreview updateValue = await VMService.DataService.SalesOrderServiceCoreAPI.GetEntitySalesOrderByAccountingIdAndOrderNumber(quote.AccountingCompanyId, quote.OrderNumber, token);
                    if (updateValue != null)
                    {
                        // The new wrapper gets null lookup details, unlike the rows built in
                        // GetItems.
                        EntitySalesOrdersPreviewViewModel updatedWrapper = new(updateValue, NavigationContext, null);
                        EntitySalesOrdersPreviewViewModel currentItem = this.FirstOrDefault(order => order.AccountingCompanyId == updateValue.AccountingCompanyId && order.OrderNumber == updateValue.OrderNumber);
                        if (currentItem != null)
                        {
                            currentItem.Entity = updateValue;
                            // The wrapper is replaced at the same index so the row keeps its
                            // position, and the selection then points at the new wrapper.
                            this[this.IndexOf(currentItem)] = updatedWrapper;
                            SelectedItem = updatedWrapper;
                        }
                        // The stored keys are cleared whenever a value comes back, even if the row
                        // was no longer in the list.
                        _accountingCompanyId = null;
                        _orderNumber = null;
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
        }

        /// <summary>
        /// Rebuilds the two group definitions and makes sure the three sorts exist. It keeps the
        /// selected sort by display name, falling back to Order Number when none was selected, and
        /// defaults a missing direction to Ascending. It does nothing unless the filter chain and
        /// both definition collections exist.
        /// </summary>
        private void RefreshSortAndGroupItems()
        {
            if (SideListFilter is not null && SideListFilter.Filter is not null && SideListFilter.Filter.Filter is not null && GroupDefinitions is not null && SortDefinitions is not null)
            {
                // Cleanup runs on the existing group definitions before the collection is emptied
                // and refilled.
                GroupDefinitions.Cleanup();
                GroupDefinitions.Clear();

                GroupDefinitions.Add(new GroupDefinition("Entity Name", "CoyCmpName", "Acccompany"));
                GroupDefinitions.Add(new GroupDefinition("Status", "PatDescription", "PURCHAttributeLookup"));

                SortDefinition previousSort = SortDefinitions.SelectedSort;
                // Existence is checked by display name, so repeated calls never add duplicate
                // sorts.
                if (SortDefinitions.FirstOrDefault(sort => sort.DisplayName == "Order Number") == null)
                {
                    SortDefinitions.Add(new SortDefinition("Order Number", "SloOrderNo", "SalesOrder"));
                }

                if (SortDefinitions.FirstOrDefault(sort => sort.DisplayName == "Title") == null)
                {
                    SortDefinitions.Add(new SortDefinition("Title", "SloName", "SalesOrder"));
                }

                if (SortDefinitions.FirstOrDefault(sort => sort.DisplayName == "Entity Name") == null)
                {
                    SortDefinitions.Add(new SortDefinition("Entity Name", "CoyCmpName", "Acccompany"));
                }

                if (previousSort == null)
                {
                    SortDefinitions.SelectedSort = SortDefinitions.Where(sort => sort.DisplayName == "Order Number").FirstOrDefault();
                }
                else
                {
                    // The selected sort is looked up by name so it points at an entry that is in
                    // the collection.
                    SortDefinitions.SelectedSort = SortDefinitions.Where(sort => sort.DisplayName == previousSort.DisplayName).FirstOrDefault();
                }
                if (SortDefinitions.SelectedSort != null && SortDefinitions.SelectedSort.ListSortDirection == null)
                {
                    SortDefinitions.SelectedSort.ListSortDirection = ListSortDirection.Ascending;
                }
                // Raised for SortDefinitions.SelectedSort so bindings pick up the newly chosen
                // sort.
                RaisePropertyChanged(() => SortDefinitions.SelectedSort);
            }
        }
        #endregion

        /// <summary>
        /// The handlers are unregistered first, so no message can trigger Refresh while the fields
        /// are being released.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<EntityChangedMessage<EntitySalesOrderPreview>>(this, QuoteChanged);
            Messenger.Default.Unregister<EntitySalesOrderPreview>(this, RefreshOnStatusChanged);

            if (_orderStageStatusMapDetails != null)
            {
                // Both lookup lists are cleared and then set to null, so a later Refresh loads
                // them again.
                _orderStageStatusMapDetails.Clear();
                _orderStageStatusMapDetails = null;
            }

            if (_sideListFilter is not null)
            {
                _sideListFilter.Cleanup();
                _sideListFilter = null;
            }

            if (_purchAttributeLookupDetails != null)
            {
                _purchAttributeLookupDetails.Clear();
                _purchAttributeLookupDetails = null;
            }

            // The base cleanup runs last, after this view model's own state is released.
            base.Cleanup();
        }
    }
}
