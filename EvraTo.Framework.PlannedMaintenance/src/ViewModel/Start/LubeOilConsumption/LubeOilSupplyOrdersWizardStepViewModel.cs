/*
 * Runs the order-search step of a lube oil supply wizard. When the step is selected, it loads
 * vessel attributes and the company account in parallel, then the marketplace flag, then the order
 * list, and then marketplace label texts if the marketplace flag is set. Selecting a node in the
 * system area tree refreshes that tree and reapplies the order list filters: vessel, open or
 * submitted status, system area and component. After each order refresh, orders that already have
 * saved line associations in the shared wizard data are ticked again. Moving on writes the ticked
 * orders and company id into the shared data and reconciles the saved associations against them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Diagrams.Core;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Marine;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Orders;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using PurchaseOrderStatus = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus;
using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption
{
    /// <summary>
    /// Wizard step view model for searching and selecting orders for lube oil supply linking
    /// </summary>
    public class LubeOilSupplyOrdersWizardStepViewModel : WizardStepViewModel<LubeOilSupplyOrderLineLinkingData>
    {
        #region Fields

        /// <summary>
        /// Taken from the vessel's HierarchyTemplateId attribute and passed into every system area
        /// tree request; reset to null when the vessel returns no attributes.
        /// </summary>
        private string _hierarchyTemplateId;
        /// <summary>
        /// Taken from the vessel's UseTreeWithComponentHierarchy attribute; unlike the template id,
        /// it keeps its previous value when no attributes come back.
        /// </summary>
        private bool _useTreeWithComponentHierarchy;
        /// <summary>
        /// Company id from the vessel account lookup; it is sent to the marketplace flag query and
        /// copied into the shared data on GoNext.
        /// </summary>
        private string _coyId;
        private string _vesselId;
        private List<MarketPlaceTextResponse> _marketPlaceTexts;
        private VesselOrdersScrollCollectionViewModel _orderList;
        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        /// <summary>
        /// The system area tree panel starts expanded.
        /// </summary>
        private bool _isSystemAreaTreeOpen = true;
        private bool _isBelvitoCatalogueAvailable;
        private string _belvitoCatalogTagText;
        private string _marketPlaceActivatedText;
        private List<PurchaseOrderType> _orderTypeList;

        #endregion

        #region Properties

        public VesselOrdersScrollCollectionViewModel OrderList
        {
            get { return _orderList; }
            set { Set(() => OrderList, ref _orderList, value); }
        }

        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get { return _categoryComponent; }
            set { Set(() => CategoryComponent, ref _categoryComponent, value); }
        }

        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get { return _selectedCategoryComponent; }
            set
            {
                // Set returns true only when the value actually changes, so reassigning the same
                // node does not reload the tree or the orders.
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    // Started without awaiting, so the setter returns at once while the tree and
                    // order filters update in the background.
                    Task _ = GetChildComponents();
                }
            }
        }

        public bool IsBelvitoCatalogueAvailable
        {
            get { return _isBelvitoCatalogueAvailable; }
            set { Set(() => IsBelvitoCatalogueAvailable, ref _isBelvitoCatalogueAvailable, value); }
        }

        /// <summary>
        /// Read-only; GetMarketPlaceTexts writes the backing field and raises the change
        /// notification itself.
        /// </summary>
        public string BelvitoCatalogTagText => _belvitoCatalogTagText;

        public string MarketPlaceActivatedText => _marketPlaceActivatedText;

        public bool IsSystemAreaTreeOpen
        {
            get { return _isSystemAreaTreeOpen; }
            set { Set(() => IsSystemAreaTreeOpen, ref _isSystemAreaTreeOpen, value); }
        }

        public List<PurchaseOrderType> OrderTypeList
        {
            get { return _orderTypeList; }
            set { Set(() => OrderTypeList, ref _orderTypeList, value); }
        }

        #endregion

        public LubeOilSupplyOrdersWizardStepViewModel(INavigationContext navigationContext, Action raiseCommandChangesAction,
            LubeOilSupplyOrderLineLinkingData sharedData) :
            base(navigationContext,
            "Search Order",
            raiseCommandChangesAction,
            sharedData)
        { }

        /// <summary>
        /// On Selected
        /// </summary>
        protected override void OnSelected()
        {
            // Started without awaiting; the step's commands are refreshed once the load finishes.
            Task _ = GetVesselDetails();
        }

        public override bool CanGoNext()
        {
            // Next is allowed only once the order list exists and at least one order in it is
            // ticked.
            return SharedData != null && OrderList != null && OrderList.Any(x => x.IsSelected);
        }

        public override void GoNext()
        {
            // Builds one order-line request per ticked order, pairing its order number with that
            // order's own company id.
            SharedData.OrderLineRequest = OrderList.Where(x => x.IsSelected).Select(y => new VesselOrderLineDetailRequest { OrderNo = y.OrderNumber, CoyId = y.CoyId }).ToList();
            SharedData.CoyId = _coyId;

            //Fix to remove stale data
            if (SharedData.OrderLineRequest.Any()
                && SharedData.SupplyOrderLinesModuleAssociationRequest != null && SharedData.SupplyOrderLinesModuleAssociationRequest.Any())
            {
                // Stale associations are judged against every order shown in the list, ticked or
                // not, while IsDeleted below is judged against the ticked ones only.
                List<string> orderListNumbers = OrderList.Select(x => x.OrderNumber).ToList();
                // Example: the list shows A, B and C, with A and C ticked, and the saved
                // associations are for A, B and D. D is not listed, so the count is 1 and D's line
                // is removed.
                int countChangedLines = SharedData.SupplyOrderLinesModuleAssociationRequest.Count(x => !orderListNumbers.Contains(x.OrderNo));
                if (countChangedLines > 0)
                {
                    SharedData.SavedUneditedOrderLines = countChangedLines;
                    SharedData.SupplyOrderLinesModuleAssociationRequest.RemoveAll(x => !orderListNumbers.Contains(x.OrderNo));
                }

                // Continuing the example, A stays active and B is flagged IsDeleted because it is
                // listed but not ticked.
                SharedData.SupplyOrderLinesModuleAssociationRequest
                .ForEach(x => x.IsDeleted = !SharedData.OrderLineRequest.Select(y => y.OrderNo).Contains(x.OrderNo));
            }
        }

        /// <summary>
        /// Get vessel details
        /// </summary>
        /// <returns></returns>
        private async Task GetVesselDetails()
        {
            // A null OrderList means the step has not been loaded yet; once the list exists,
            // selecting the step again does not reload anything.
            if (SharedData != null && OrderList == null)
            {
                SetLocalProperties();
                AddIsBusy();
                // A default-constructed token that cannot be cancelled is shared by the three
                // startup service calls.
                CancellationToken cancelToken = new CancellationToken();

                try
                {
                    // This seeds the tree and selects its root, which already starts
                    // GetChildComponents through the SelectedCategoryComponent setter.
                    SetCategoryComponent();
                    SetOrderType();
                    // Attributes and company account are independent; both must finish before the
                    // marketplace flag query, which reads _coyId.
                    await Task.WhenAll
                        (
                            GetVesselSpecificAttributes(cancelToken),
                            GetCompanyAccount(cancelToken)
                        );

                    await GetMarketPlaceFlagForVessel(cancelToken);
                    // The order list needs IsBelvitoCatalogueAvailable already set, since
                    // GetChildComponents passes it to the tree request.
                    await GetOrders();

                    if (IsBelvitoCatalogueAvailable)
                    {
                        // Label texts are fetched only for vessels where the marketplace flag came
                        // back true.
                        await GetMarketPlaceTexts(); ;
                    }
                }
                finally
                {
                    // Keeps the busy indicator balanced even if a load step throws.
                    RemoveIsBusy();
                }

                // Reached only when every load step completes without an exception escaping.
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Set Order Type
        /// </summary>
        private void SetOrderType()
        {
            // Lists every value of PurchaseOrderType, in enum declaration order, as the order type
            // choices.
            OrderTypeList = new List<PurchaseOrderType>();
            foreach (PurchaseOrderType orderType in Enum.GetValues(typeof(PurchaseOrderType)))
            {
                OrderTypeList.Add(orderType);
            }
        }

        /// <summary>
        /// Set local properties
        /// </summary>
        private void SetLocalProperties()
        {
            _vesselId = SharedData.VesselId;
        }

        ///<summary>
        ///Set Category Component
        /// </summary>
        private void SetCategoryComponent()
        {
            // Without vessel header details, no tree root is created, no node is selected and
            // GetChildComponents is not started from here.
            if (SharedData?.VesselHeaderDetail != null && SharedData?.VesselHeaderDetail?.VesselDetail != null)
            {
                // A single root node named after the vessel; its children come from the system
                // area tree refresh in GetChildComponents.
                ComponentCategoryTreeResponseViewModel vessel = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse
                {
                    Name = SharedData?.VesselHeaderDetail?.VesselDetail?.Name
                }, NavigationContext, false)
                {
                    IsRootNode = true,
                };

                if (CategoryComponent == null)
                {
                    CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
                }

                // Cleans up the previous nodes before removing them, so reloading leaves only the
                // new root.
                CategoryComponent.CleanupItems();
                CategoryComponent.Clear();
                CategoryComponent.Add(vessel);
                SelectedCategoryComponent = CategoryComponent.FirstOrDefault();
            }
        }

        /// <summary>
        /// Get orders
        /// </summary>
        /// <returns></returns>
        private async Task GetOrders()
        {
            InitialiseOrders();
            OrderList.OnRefreshComplete = OnRefreshComplete;
            // OnRefreshComplete is hooked up before Refresh so that saved selections are
            // re-applied after this load.
            OrderList.Refresh();
        }

        /// <summary>
        /// On order refresh complete
        /// </summary>
        /// <returns></returns>
        private void OnRefreshComplete()
        {
            // Only orders with saved line associations in the shared data are ticked again; other
            // orders keep the selection state the refresh gave them.
            if (SharedData.SupplyOrderLinesModuleAssociationRequest != null && SharedData.SupplyOrderLinesModuleAssociationRequest.Any())
            {
                List<string> savedOrderList = SharedData.SupplyOrderLinesModuleAssociationRequest.Select(y => y.OrderNo).ToList();
                // Marks every listed order whose number matches a saved association as selected.
                OrderList.Where(x => savedOrderList.Contains(x.OrderNumber)).ForEach(y => y.ChangeSelection(true));
                // Updates the list's select-all state after these items were ticked one by one.
                OrderList.RaiseIsSelectAll();
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Initialise orders.
        /// </summary>
        /// <returns></returns>
        private void InitialiseOrders()
        {
            // GetOrderListing can create the list first, with the same date range; whichever runs
            // first creates it and the other reuses it.
            if (OrderList == null)
            {
                OrderList = new VesselOrdersScrollCollectionViewModel(NavigationContext, false)
                {
                    RequestedFromDate = new DateTime(DateTime.Now.AddMonths(-4).Year, DateTime.Now.AddMonths(-4).Month, 1),
                    RequestedToDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month))
                };
            }
        }

        /// <summary>
        /// Get Vessel Specific Attributes
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetVesselSpecificAttributes(CancellationToken token)
        {
            List<VesselSpecificAttribute> vesselSpecificAttributes = null;
            List<VesselSpecificAttributeType> vesselSpecificAttributeTypes = new List<VesselSpecificAttributeType>() {
                VesselSpecificAttributeType.HierarchyTemplateId,
                VesselSpecificAttributeType.UseTreeWithComponentHierarchy,
            };

            try
            {
                // With no vessel id, no request is made and the attributes are treated as empty.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselSpecificAttributes = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest { VesselId = _vesselId, AttributeType = vesselSpecificAttributeTypes }, token);
                }
            }
            catch (OperationCanceledException)
            {
                // ignore
            }

            // Attributes are matched by their lookup code; an attribute that is missing, or one
            // with no detail or no bit value, leaves its field unchanged.
            if (vesselSpecificAttributes != null && vesselSpecificAttributes.Any())
            {
                VesselSpecificAttribute vesselAttributeHierarchyTemplateDetail = vesselSpecificAttributes.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.HierarchyTemplateId.GetKeyValue());
                if (vesselAttributeHierarchyTemplateDetail != null && vesselAttributeHierarchyTemplateDetail.AttributeDetail != null)
                {
                    _hierarchyTemplateId = vesselAttributeHierarchyTemplateDetail.AttributeDetail.AttributeValue;
                }

                VesselSpecificAttribute specificAttribute = vesselSpecificAttributes.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.UseTreeWithComponentHierarchy.GetKeyValue());
                if (specificAttribute != null && specificAttribute.ValueBit.HasValue)
                {
                    _useTreeWithComponentHierarchy = specificAttribute.ValueBit.Value;
                }
            }
            else
            {
                // Clears the template id from any earlier load so that tree requests do not use it
                // for this vessel.
                _hierarchyTemplateId = null;
            }
        }

        /// <summary>
        /// Get Company Account
        /// </summary>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        private async Task GetCompanyAccount(CancellationToken cancelToken)
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                // Starts as an empty object, so a cancelled call still reaches the COY_ID
                // assignment below; only a null service result leaves _coyId unchanged.
                AccountCompanyInfo response = new AccountCompanyInfo();
                // Adds a second busy marker, nested inside the one held by GetVesselDetails.
                AddIsBusy();

                try
                {
                    response = await VMService.DataService.PurchasingDataserviceAPI.GetVesselAccountCompanyInfo(_vesselId, cancelToken);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null)
                {
                    _coyId = response.COY_ID;
                }
            }
        }
        /// <summary>
        /// Get Market Place Flag For Vessel
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetMarketPlaceFlagForVessel(CancellationToken token)
        {
            bool? result = null;

            AddIsBusy();
            // Both ids are copied before the await, so the query uses the values set by the two
            // earlier lookups.
            string coyId = _coyId;
            string vesselId = _vesselId;

            try
            {
                result = await VMService.DataService.SSMarinePMSOrdersAPI.GetMarketPlaceFlagForVessel(coyId, vesselId, token);
            }
            catch (OperationCanceledException)
            {
                // ignore
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled call or a null result both turn the marketplace catalogue off.
            IsBelvitoCatalogueAvailable = result ?? false;
        }
        /// <summary>
        /// Get market place text
        /// </summary>
        /// <returns></returns>
        private async Task GetMarketPlaceTexts()
        {
            // Unlike the startup calls, this request uses the view model's own current
            // cancellation token.
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                _marketPlaceTexts = await VMService.DataService.SSMarineAPI.GetMarketPlaceText(token);
            }
            catch (OperationCanceledException)
            {
                // Ignore
            }

            if (_marketPlaceTexts != null && _marketPlaceTexts.Any())
            {
                // Each label is matched by its lookup id; a missing entry leaves that text
                // unchanged and raises no notification.
                MarketPlaceTextResponse marketPlaceEnabledTag = _marketPlaceTexts.FirstOrDefault
                    (x => x.VlkId == MarketPlaceTextEnum.MarketPlaceTag.GetKeyValue());
                if (marketPlaceEnabledTag != null)
                {
                    _belvitoCatalogTagText = marketPlaceEnabledTag.VlkDescription;
                    // The property has no setter, so the binding is notified by hand after the
                    // backing field is written.
                    RaisePropertyChanged(() => BelvitoCatalogTagText);
                }

                MarketPlaceTextResponse marketPlaceActivatedText = _marketPlaceTexts.FirstOrDefault
                    (x => x.VlkId == MarketPlaceTextEnum.MarketPlaceActivated.GetKeyValue());
                if (marketPlaceActivatedText != null)
                {
                    _marketPlaceActivatedText = marketPlaceActivatedText.VlkDescription;
                    RaisePropertyChanged(() => MarketPlaceActivatedText);
                }
            }
        }

        /// <summary>
        ///  Get System Area Tree for item
        /// </summary>
        /// <returns></returns>
        private async Task GetChildComponents()
        {
            if (SelectedCategoryComponent != null)
            {
                // Taken before the vessel id check; it is used only for the tree refresh.
                CancellationToken token = GetCurrentCancellationToken();

                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // Passes the marketplace flag, so a node selected before
                    // GetMarketPlaceFlagForVessel finishes sends whatever value the flag had at
                    // that moment.
                    SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest
                    {
                        VesselId = _vesselId,
                        ShowMasterTree = false,
                        RefreshTree = false,
                        HierarchyTemplateId = _hierarchyTemplateId,
                        UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy,
                        GetBelvitoCategory = IsBelvitoCatalogueAvailable,
                    };

                    // The node's tree is refreshed before the order filters are applied, so they
                    // read its updated ids.
                    await Task.WhenAll(SelectedCategoryComponent.RefreshInventoryComponentSystemAreaTree(searchRequest, token));
                }

                // Runs even when there is no vessel id, so the order filters still follow the
                // selected node.
                GetOrderListing();

                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Get Order Listing
        /// </summary>
        private void GetOrderListing()
        {
            if (OrderList == null)
            {
                OrderList = new VesselOrdersScrollCollectionViewModel(NavigationContext, false)
                {
                    RequestedFromDate = new DateTime(DateTime.Now.AddMonths(-4).Year, DateTime.Now.AddMonths(-4).Month, 1),
                    RequestedToDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month))
                };
            }

            // The handler is attached only when none is set, so selecting different tree nodes
            // does not stack extra command refresh calls.
            if (OrderList.OrderListSelectedItemChanged == null)
            {
                OrderList.OrderListSelectedItemChanged += RaiseCommandChanges;
            }

            if (SharedData != null && SharedData.VesselHeaderDetail != null)
            {
                OrderList.VesselHeaderDetail = SharedData.VesselHeaderDetail;
            }

            // Only open and submitted purchase orders are offered for linking.
            OrderList.PurchaseOrderStatus = new List<PurchaseOrderStatus>() {
                                PurchaseOrderStatus.Open, PurchaseOrderStatus.Submitted
            };

            OrderList.VesselId = _vesselId;
            OrderList.ComponentNameLookup.VesselId = _vesselId;
            OrderList.AccountLookupControl.VesselId = _vesselId;

            if (SelectedCategoryComponent != null)
            {
                // A node with no SyaId filters by its CategoryId as the system area. A node with a
                // SyaId filters by that id as the top system area and clears SystemAreaId.
                OrderList.SystemAreaId = string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId) ? SelectedCategoryComponent.CategoryId : null;
                OrderList.ComponentId = SelectedCategoryComponent.ComponentId;
                OrderList.TopSystemAreaId = SelectedCategoryComponent.SyaId;
            }

            // Each node selection triggers a new refresh; OnRefreshComplete, if already attached
            // by GetOrders, ticks saved orders again afterwards.
            OrderList.Refresh();
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // The backing fields are cleared directly, so the cleanup raises no property change
            // notifications.
            if (_orderList != null)
            {
                _orderList.Cleanup();
                _orderList = null;
            }

            if (_categoryComponent != null)
            {
                _categoryComponent.Cleanup();
                _categoryComponent = null;
            }

            // The selected node is cleaned up on its own, after the collection that contains it
            // has been cleaned up.
            if (_selectedCategoryComponent != null)
            {
                _selectedCategoryComponent.Cleanup();
                _selectedCategoryComponent = null;
            }

            if (_orderTypeList != null)
            {
                _orderTypeList = null;
            }

            _marketPlaceTexts = null;

            base.Cleanup();
        }
    }
}
