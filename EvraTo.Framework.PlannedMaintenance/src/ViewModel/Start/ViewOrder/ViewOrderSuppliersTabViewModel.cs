/*
 * Supplier tab of a view-order screen, listing supplier order details for one purchase order.
 * Refresh replaces SupplierOrders with a new empty collection. When the parameter carries both an
 * accounting company id and an order number, it fetches the supplier details from the purchasing
 * data service and adds them as view models, with SPLIT-status entries first. The parameterless
 * constructor fills two sample suppliers only in design mode. Cleanup releases the collection
 * before the base cleanup.
 */
using System;
using System.Threading;

using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;


namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ViewOrder
{
    public class ViewOrderSuppliersTabViewModel : TabItemViewModel<ViewOrderParamters>
    {
        private SpecialisedObservableCollection<SupplierOrderDetailViewModel> _supplierOrders;

        /// <summary>
        /// Returns a constant SupplierContractType value; this property and the next two never
        /// change and raise no change notification.
        /// </summary>
        public SupplierContractType Belvito
        {
            get { return SupplierContractType.Belvito; }
        }

        public SupplierContractType Preferred
        {
            get { return SupplierContractType.Preferred; }

        }

        public SupplierContractType Contract
        {
            get { return SupplierContractType.Contract; }

        }

        /// <summary>
        /// Replaced with a new instance by every Refresh whose parameter is not null; stays null
        /// until then outside design mode.
        /// </summary>
        public SpecialisedObservableCollection<SupplierOrderDetailViewModel> SupplierOrders
        {
            get
            {
                return _supplierOrders;
            }

            set
            {
                Set(() => SupplierOrders, ref _supplierOrders, value);
            }
        }

        /// <summary>
        /// Runtime constructor: the tab caption is "SUPPLIERS", and canChangeTabOnDirty is passed
        /// through to the base tab.
        /// </summary>
        public ViewOrderSuppliersTabViewModel(INavigationContext navigtionContext, bool canChangeTabOnDirty) : base(navigtionContext, "SUPPLIERS", canChangeTabOnDirty)
        {

        }

        /// <summary>
        /// Design-time constructor built on NavigationContext.DesignContext() and the base
        /// constructor without the dirty-tab flag.
        /// </summary>
        public ViewOrderSuppliersTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "SUPPLIERS")
        {
            // The first sample uses 50 as both BaseTotalCost and TotalCost, and the second uses
            // 100 for both.
            int baseTotalValue = 50;
            int totalValue = 100;
            // Outside design mode nothing is created here, and SupplierOrders is left for Refresh
            // to fill.
            if (IsInDesignMode)
            {
                SupplierOrders = new SpecialisedObservableCollection<SupplierOrderDetailViewModel>();
                var supplierOrderOne = new SupplierOrderDetailViewModel(new SupplierOrderDetail()
                {
                    SupplierNotes = "Test",
                    OrderStatus = PurchaseOrderStatus.ReadyForDispatch,
                    SupplierOrderStatus = PurchaseOrderStatus.ReadyForDispatch,
                    SupplierCountry = "US",
                    SupplierCompanyName = "Sample Marine Supply",
                    IsBelvito = true,
                    IsCompleteQuote = true,
                    ExWorkDays = 2,
                    ExWorkCountry = "India",
                    BaseTotalCost = baseTotalValue,
                    TotalCost = baseTotalValue,
                    SupplierOrderCurrency = "USD",
                    PortName = "Aberdaron",
                    RFQIssueDate = DateTime.Now,
                    QuoteReceivedDate = DateTime.Now.AddDays(8),
                    SupplierOrderValidTillDate = DateTime.Now.AddMonths(4),
                    SparePartTypeCode = "OEM",
                    IsHazardous = true,
                    SupplierRating = 4
                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                // Sample breakdown counts add up as 4 + 3 + 2 + 1 = 10, matching TotalOrders.
                supplierOrderOne.AverageRating = 4.0;
                supplierOrderOne.RatingsBreakdown = new EvraTo.Contracts.Custom.Common.SupplierRatingBreakdown()
                {
                    FourStar = 4,
                    OneStar = 3,
                    ThreeStar = 2,
                    TotalOrders = 10,
                    TwoStar = 1
                };
                var supplierOrderTwo = new SupplierOrderDetailViewModel(new SupplierOrderDetail()
                {
                    SupplierNotes = "Order delivered",
                    OrderStatus = PurchaseOrderStatus.NotStarted,
                    SupplierOrderStatus = PurchaseOrderStatus.NotStarted,
                    SupplierCountry = "IND",
                    SupplierCompanyName = "R SAMPLE",
                    IsPreferred = true,
                    IsCompleteQuote = false,
                    ExWorkDays = 4,
                    ExWorkCountry = "Brazil",
                    BaseTotalCost = totalValue,
                    TotalCost = totalValue,
                    SupplierOrderCurrency = "USD",
                    PortName = "Rio",
                    RFQIssueDate = DateTime.Now,
                    QuoteReceivedDate = DateTime.Now.AddDays(3),
                    SupplierOrderValidTillDate = DateTime.Now.AddMonths(6),
                    SparePartTypeCode = "OEM",
                    IsHazardous = false,
                    SupplierRating = 5
                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                supplierOrderTwo.AverageRating = 4.0;
                supplierOrderTwo.RatingsBreakdown = new EvraTo.Contracts.Custom.Common.SupplierRatingBreakdown()
                {
                    FourStar = 4,
                    OneStar = 3,
                    ThreeStar = 2,
                    TotalOrders = 10,
                    TwoStar = 1
                };
                SupplierOrders.Add(supplierOrderOne);
                SupplierOrders.Add(supplierOrderTwo);
            }
        }

        /// <summary>
        /// As an async void override it cannot be awaited: control returns to the caller at the
        /// first await while the fetch goes on.
        /// </summary>
        public async override void Refresh(ViewOrderParamters parameter)
        {
            var _orderStage = PurchaseOrderStage.SUPPLIER_COMPARISON;
            if (parameter != null)
            {
                
                // Replaced before the id check, so a parameter missing either id leaves an empty
                // list; a null parameter keeps the previous list.
                SupplierOrders = new SpecialisedObservableCollection<SupplierOrderDetailViewModel>();
                // The token comes from the base tab, and a cancelled fetch is caught below.
                CancellationToken token = GetCurrentCancellationToken();
                if (!string.IsNullOrWhiteSpace(parameter.AccountingCompanyId) && !string.IsNullOrWhiteSpace(parameter.OrderNumber))
                {
                    List<SupplierOrderDetail> supplierList = null;
                    // The busy count is lowered in the finally block, so it drops whether the
                    // fetch succeeds, is cancelled or throws.
                    AddIsBusy();
                    try
                    {
                        supplierList = await VMService.DataService.PurchasingDataserviceAPI.GetSupplierListByPurchaseOrder(new SupplierPurchaseOrderRequest()
                        {
                            OrderNumber = parameter.OrderNumber,
                            AccountingCompanyId = parameter.AccountingCompanyId
                        }, token);
                    }
                    catch (OperationCanceledException)
                    {

                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    // After a cancellation supplierList is still null, so the fresh collection
                    // stays empty; other exceptions are not caught here and skip this step.
                    if (supplierList != null)
                    {
                        if (_orderStage == PurchaseOrderStage.SUPPLIER_COMPARISON)
                        {
                            // Example: statuses [A, SPLIT, B, SPLIT] are added as [SPLIT 2nd,
                            // SPLIT 4th, A, B]: split entries come first, and each group keeps the
                            // service's order. ToList builds the whole list before AddRange.
                            SupplierOrders.AddRange(supplierList.Where(x => x.SupplierOrderStatus == PurchaseOrderStatus.SPLIT).Concat(supplierList.Where(x => x.SupplierOrderStatus != PurchaseOrderStatus.SPLIT)).Select(x => new SupplierOrderDetailViewModel(x, NavigationContext)).ToList());

                        }
                        else
                        {
                            SupplierOrders.AddRange(supplierList.Select(x => new SupplierOrderDetailViewModel(x, NavigationContext)).ToList());

                        }

                    }
                }


            }
        }

        /// <summary>
        /// Works on the field and nulls it, so a repeated Cleanup skips the collection and raises
        /// no change notification.
        /// </summary>
        public override void Cleanup()
        {
            if (_supplierOrders != null)
            {
                _supplierOrders.Cleanup();
                _supplierOrders = null;
            }

            base.Cleanup();
        }
    }
}
