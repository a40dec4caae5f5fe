/*
 * Loads the spare parts in a company's purchase basket for chosen components, lets the user select
 * rows, and passes the selection on to requisition creation or to a delete callback. A caller sets
 * the company through a constructor, then calls GetPurchaseBasketSpareParts with a main product or
 * component ids. That call stores the ids and asks the base collection to refresh. The Refresh
 * override fetches basket entries and joins them with product details, pending order counts,
 * category, model and user names into rows that become the collection's items. Both commands
 * depend on the IsSelected flags of those items, and RaiseCommandChanges re-evaluates them after
 * each load.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.Security;
using EvraTo.Framework.Common.ModelBase.Item;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.EntityPurchasing;

using EvraTo.Contracts.Custom.MakerMaintainer;
namespace EvraTo.Framework.Common.Module.ViewModel.Spares.PurchaseBasket
{
    public class EntPurchaseBasketProductCollectionViewModel : BaseEntityCollection<EntPurchaseBasketProductResponseViewModel>
    {
        /// <summary>
        /// Called with the EntityInventoryId of every selected row once the user confirms deletion.
        /// The collection performs no delete itself, so nothing is removed unless an owner assigns
        /// this callback.
        /// </summary>
        public Action<List<string>> DeleteSpares;

        private bool _isVisibleDeleteSpare;
        private bool _isVisibleMergeProductCategory;
        private bool _isVisibleToolBar;

        /// <summary>
        /// Company id sent in every service request. When it is null or blank, Refresh loads
        /// nothing.
        /// </summary>
        string _coyId;
        /// <summary>
        /// Ids sent as ComponentIds in the basket request. GetPurchaseBasketSpareParts sets them,
        /// and Refresh runs only when the list is non-empty.
        /// </summary>
        List<string> _componentIds;
        List<EntPurchaseBasketProductResponse> _entPurchaseBasketProductList;
        /// <summary>
        /// Main product chosen last. It is forwarded as "SelectedCategory" when a requisition is
        /// created.
        /// </summary>
        EntPurchaseBasketMainProductResponse _selectedMainProduct;
        /// <summary>
        /// Main products supplied at construction. Their ProductName and Model are copied onto rows
        /// whose basket entry's EppIdMain matches their ProductId.
        /// </summary>
        List<EntPurchaseBasketMainProductResponseViewModel> _selectedProductList;

        #region Prop
        public bool IsVisibleDeleteSpare { get { return _isVisibleDeleteSpare; } private set { _isVisibleDeleteSpare = value; } }
        public bool IsVisibleMergeProductCategory { get { return _isVisibleMergeProductCategory; } private set { _isVisibleMergeProductCategory = value; } }
        public bool IsVisibleToolBar { get { return _isVisibleToolBar; } private set { _isVisibleToolBar = value; } }
        public List<EntPurchaseBasketProductResponse> EntPurchaseBasketProductList { get { return _entPurchaseBasketProductList; } private set { _entPurchaseBasketProductList = value; } }
        public List<EntPurchaseBasketMainProductResponseViewModel> SelectedProductList { get { return _selectedProductList; } private set { _selectedProductList = value; } }
        #endregion

        #region Cons
        /// <summary>
        /// An empty placeholder list until a category is chosen.
        /// </summary>
        public EntPurchaseBasketProductCollectionViewModel()
            : this(Services.Default.NavigationContext.DesignContext(), null)
        {
        }

        public EntPurchaseBasketProductCollectionViewModel(INavigationContext context, string coyid) : base(context)
        {
            _coyId = coyid;
            // Both permissions are read once, at construction. The first one also gates
            // CanDeleteSelectedSpares, so without it the delete command stays disabled even when
            // the toolbar is visible.
            IsVisibleDeleteSpare = VMService.ModuleService.GetSecurityKey(null, "5AD0B0D3-D498-48C3-AE00-18D87A364886").Permission;
            IsVisibleMergeProductCategory = VMService.ModuleService.GetSecurityKey(null, "E0777D59-3BAE-45A4-9F00-627965335265").Permission;
            // The toolbar is shown when at least one of the two permissions is granted.
            IsVisibleToolBar = (IsVisibleDeleteSpare || IsVisibleMergeProductCategory);
        }
        /// <summary>
        /// Copies pratList into SelectedProductList. A null or empty pratList leaves
        /// SelectedProductList null, and the row join then skips the selected-product lookup.
        /// </summary>
        public EntPurchaseBasketProductCollectionViewModel(INavigationContext context, string coyid, List<EntPurchaseBasketMainProductResponseViewModel> pratList) : base(context)
        {
            if (pratList != null && pratList.Any())
            {
                if (SelectedProductList == null)
                {
                    SelectedProductList = new List<EntPurchaseBasketMainProductResponseViewModel>();
                }
                SelectedProductList.AddRange(pratList);
            }
            _coyId = coyid;
        }
        #endregion

        #region Refresh
        protected override async Task Refresh(CancellationToken token)
        {
            // Without a company id and at least one component id this does nothing. A refresh
            // before GetPurchaseBasketSpareParts therefore leaves the collection untouched.
            if (!string.IsNullOrWhiteSpace(_coyId) && _componentIds != null && _componentIds.Any())
            {
                var request = new EntPurchaseBasketRequest
                {
                    CoyId = _coyId,
                    ComponentIds = _componentIds
                };

                if (request != null)
                {
                    // Fills EntPurchaseBasketProductList as a side effect. The list is reassigned
                    // only when both basket entries and product details come back.
                    await GetEntPurchaseBasketDetail(request, token);
                }

                if (EntPurchaseBasketProductList != null)
                {
                    AddRange(EntPurchaseBasketProductList.Select(x => new EntPurchaseBasketProductResponseViewModel(x, NavigationContext, true)));
                }
                else
                {
                    // A null result is replaced with an empty list, so later readers of
                    // EntPurchaseBasketProductList get an empty list rather than null.
                    EntPurchaseBasketProductList = new List<EntPurchaseBasketProductResponse>();
                    AddRange(EntPurchaseBasketProductList.Select(x => new EntPurchaseBasketProductResponseViewModel(x, NavigationContext, true)));
                }
                // Rows have changed, so both commands re-query whether they can run.
                RaiseCommandChanges();
            }
        }
        #endregion

        #region CommandChanges
        /// <summary>
        /// Notifies each command that exists so that bound buttons re-query CanExecute, then lets
        /// the base class raise its own changes.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (_deletePurchaseBasketSparesCommand != null)
            {
                _deletePurchaseBasketSparesCommand.RaiseCanExecuteChanged();
            }

            if (CreateRequisitionCommand != null)
            {
                _createRequisitionCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #endregion

        #region Private Method
        /// <summary>
        /// Chains service calls, each feeding ids into the next. Basket entries yield EpiIds and
        /// EppIds. EpiIds fetch product details and pending order counts. EppIds fetch category
        /// details, whose ModelIds fetch model names. Creator ids fetch user names. The result is
        /// stored in EntPurchaseBasketProductList.
        /// </summary>
        private async Task GetEntPurchaseBasketDetail(EntPurchaseBasketRequest request, CancellationToken token)
        {
            var purchaseBasketDetail = new List<EntPurchaseBasketResponse>();
            var purchaseBasketProduct = new List<EntProductDetailsResponse>();
            var purchPendingCount = new List<EntPendingOrdCountResponse>();
            var entProductCategoryDetail = new List<EntProductCategoryDetail>();
            var modelDetailResponse = new List<ModelDetailResponse>();
			List<string> EpiIds = null;
			List<string> productEppId = null;
            // Paired with RemoveIsBusy in the finally block, so the busy count is released on
            // success, on cancellation and on any other exception.
            base.AddIsBusy();
			try
            {
                purchaseBasketDetail = await VMService.DataService.ItemsAPI.getEntityPurchaseBasketDetail(request, token);

                if (purchaseBasketDetail != null && purchaseBasketDetail.Any())
                {
                    // Distinct means each id is requested once even when several basket entries
                    // share it. Entries with a null EppId are left out of productEppId.
                    EpiIds = purchaseBasketDetail.Select(x => x.EpiId).Distinct().ToList();
					productEppId = purchaseBasketDetail.Where(x => x.EppId != null).Select(x => x.EppId).Distinct().ToList();
				}

                // Product details and pending counts are requested only when the basket returned
                // at least one entry.
                if (EpiIds != null && EpiIds.Any())
                {
                    var ProductRequest = new EntProductDetailsRequest
                    {
                        CoyId = _coyId,
                        EpiIds = EpiIds,
                    };
                    purchaseBasketProduct = await VMService.DataService.ItemsAPI.GetEntityProductDetails(ProductRequest, token);

                    var PendingCountRequest = new EntPendingOrdCountRequest
                    {
                        CoyId = _coyId,
                        EpiIds = EpiIds,
                    };
                    purchPendingCount = await VMService.DataService.PurchaseOrderAPI.getEntPendingOrdCount(PendingCountRequest, token);
                }

                // Rows are built only when both basket entries and product details exist. Category
                // and model lookups are optional extras inside this branch.
                if (purchaseBasketDetail != null && purchaseBasketDetail.Any() && purchaseBasketProduct != null && purchaseBasketProduct.Any())
                {
					if (productEppId != null && productEppId.Any())
					{
						entProductCategoryDetail = await VMService.DataService.ItemsAPI.entProductCategoryDetail(productEppId, token);

						if (entProductCategoryDetail != null && entProductCategoryDetail.Any())
						{
							// Null ModelIds are dropped, so getModelDetail is called only with
							// real ids and is skipped when none remain.
							var productModel = entProductCategoryDetail.Where(x => x.ModelId != null).Select(x => x.ModelId).Distinct().ToList();

							if (productModel != null && productModel.Any())
							{
								modelDetailResponse = await VMService.DataService.ItemsAPI.getModelDetail(productModel, token);
							}
						}
					}

					// One user lookup covers all creators, so requester names cost a single call
					// however many rows there are.
					var distinctUserIds = purchaseBasketDetail.Select(x => x.EpbCreatedBy).Distinct().ToList();

					var userRequest = new UserDetailRequest
					{
						userIds = distinctUserIds
					};

					var userResponse = await VMService.DataService.SSSharedAPI.GetUserDetails(userRequest, token);

					// The list is rebuilt on every successful load, so rows from an earlier load
					// are not carried over.
					EntPurchaseBasketProductList = new List<EntPurchaseBasketProductResponse>();

                    foreach (var purchBasketDetail in purchaseBasketDetail)
                    {
                        // Nested loop join on EpiId. Example: basket entries with EpiIds A, A, B
                        // and product details for A only give two rows; the B entry is dropped
                        // because no product matches.
                        foreach (var purchBasketProduct in purchaseBasketProduct)
                        {
                            if (purchBasketDetail.EpiId == purchBasketProduct.EpiId)
                            {
                                var response = new EntPurchaseBasketProductResponse
                                {
                                    PartName = purchBasketProduct.EppName,
                                    MakerReferenceNumber = purchBasketProduct.EpiMakersRef,
                                    DrawingPosition = purchBasketProduct.EpiDrawingPos,
                                    PlateSheetNumber = purchBasketProduct.EpiPlateSheetNumber,
                                    IsDangerousGoods = purchBasketProduct.EpiDangerousGoods,
                                    MeasurementUnit = purchBasketProduct.Mun_Id,
                                    ROB = purchBasketProduct.EppRob,
                                    RequestedQuantity = purchBasketDetail.EpbRequestedQuantity,
                                    Remark = purchBasketDetail.EpbRemark,
                                    MinimumStock = purchBasketProduct.EppEpiMinStock,
                                    OperationalMinStock = purchBasketProduct.EpiOperationalMinStock,
                                    EntityInventoryId = purchBasketDetail.EpbId,
                                    ProductId = purchBasketDetail.EppId,
                                    EpiId = purchBasketDetail.EpiId,
                                    CoyId = _coyId,
                                    Epb_Id = purchBasketDetail.EpbId
                                };

                                // Only the date part is kept, so a creation time of 14:30 becomes
                                // midnight of the same day.
                                if (purchBasketDetail.EpbCreatedOn.HasValue)
                                {
                                    response.RequestedDate = purchBasketDetail.EpbCreatedOn.Value.Date;
                                }

                                // The first pending count for the same EpiId is used. Without a
                                // match, PendingOrders keeps its default.
                                if (purchPendingCount != null && purchPendingCount.Any(x => x.EpiId == purchBasketDetail.EpiId))
                                {
                                    response.PendingOrders = purchPendingCount.Where(x => x.EpiId == purchBasketDetail.EpiId).Select(x => x.PendingOrderCount).FirstOrDefault();
                                }

                                if (userResponse != null && userResponse.Any(x => x.userId == purchBasketDetail.EpbCreatedBy))
                                {
                                    response.RequestedBy = userResponse.Where(x => x.userId == purchBasketDetail.EpbCreatedBy).Select(x => x.userName).FirstOrDefault();
                                }
                                else
                                {
                                    // Requesters missing from the user response get a null name
                                    // instead of an id.
                                    response.RequestedBy = null;
                                }

                                // A matching selected product sets ProductName and Model. If
                                // several products match, the last one wins.
                                if (SelectedProductList != null && SelectedProductList.Any())
                                {
                                    foreach (var product in SelectedProductList)
                                    {
                                        if (product.ProductId == purchBasketDetail.EppIdMain && purchBasketDetail.EpiId == response.EpiId)
                                        {
                                            response.ProductName = product.ProductName;
                                            response.Model = product.Model;
                                        }
                                    }
                                }

                                // Category details take precedence over the selected-product
                                // values: ProductName is replaced whenever the EppId matches.
                                // Model is replaced only if a model detail exists for that
                                // category's ModelId.
                                if (entProductCategoryDetail != null && entProductCategoryDetail.Any(x => x.EppId == purchBasketDetail.EppId))
                                {
                                    response.ProductName = entProductCategoryDetail.Where(x => x.EppId == purchBasketDetail.EppId).Select(x => x.EppName).FirstOrDefault();
                                    var modelId = entProductCategoryDetail.Where(x => x.EppId == purchBasketDetail.EppId).Select(x => x.ModelId).FirstOrDefault();

                                    if (modelDetailResponse != null && modelDetailResponse.Any(x => x.ModelId == modelId))
                                    {
                                        response.Model = modelDetailResponse.Where(x => x.ModelId == modelId).Select(x => x.ModelName).FirstOrDefault();
                                    }
                                }

                                EntPurchaseBasketProductList.Add(response);
                                // Stops at the first matching product, so each basket entry yields
                                // at most one row even if product details repeat an EpiId.
                                break;
                            }
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                base.RemoveIsBusy();
            }
        }
        #endregion

        /// <summary>
        /// A main product takes precedence over componentIds and narrows the request to its single
        /// ProductId. Example: main product P plus ids [X, Y] loads only P. When both arguments are
        /// null or empty, the previously stored ids are reused.
        /// </summary>
        public void GetPurchaseBasketSpareParts(EntPurchaseBasketMainProductResponse selectedMainProduct, List<string> componentIds)
        {
            if (selectedMainProduct != null)
            {
                _selectedMainProduct = selectedMainProduct;
                _componentIds = new List<string>();
                _componentIds.Add(selectedMainProduct.ProductId);
            }
            else if (componentIds != null && componentIds.Any())
            {
                _componentIds = componentIds;
            }

            if (Items != null && Items.Any())
            {
                // Clears selection on the current rows before reloading, so the commands cannot
                // act on a stale selection. ToList takes a snapshot before iterating.
                Items.ToList().ForEach(x => x.IsSelected = false);
            }

            // Starts the reload, which ends in the Refresh override above.
            base.Refresh();
        }

        #region Command
        private RelayCommand _deletePurchaseBasketSparesCommand;
        public RelayCommand DeletePurchaseBasketSparesCommand
        {
            get
            {
                // Created lazily on first access and then reused. CanDeleteSelectedSpares decides
                // whether it can run.
                return _deletePurchaseBasketSparesCommand ?? (_deletePurchaseBasketSparesCommand = new RelayCommand(DeleteSelectedSpares, CanDeleteSelectedSpares));
            }
        }

        private RelayCommand _createRequisitionCommand;
        public RelayCommand CreateRequisitionCommand
        {
            get
            {
                // Created lazily and reused, like the delete command. CanCreateRequisition gates
                // it.
                return _createRequisitionCommand ?? (_createRequisitionCommand = new RelayCommand(CreateRequisition, CanCreateRequisition));
            }
        }
        #endregion

        #region CanCommand
        private bool CanCreateRequisition()
        {
            // Enabled as soon as at least one loaded row is selected. No permission is checked
            // here.
            return Items != null && Items.Any(x => x.IsSelected);
        }

        private bool CanDeleteSelectedSpares()
        {
            // Needs both the delete permission and at least one selected row.
            return IsVisibleDeleteSpare && Items != null && Items.Any(x => x.IsSelected);
        }
        #endregion

        #region ExecuteCommand
        private void CreateRequisition()
        {
            // Checks the guard again because the method runs whenever the command executes,
            // whatever the bound control last observed.
            if (CanCreateRequisition())
            {
                var parameters = new Dictionary<string, object>();
                if (!string.IsNullOrWhiteSpace(_coyId))
                {
                    // The company id is added only when present. ParentId and the selected rows
                    // are always sent.
                    parameters.Add("AccountingCompanyId", _coyId);
                }
                // This collection's own ID is passed as the parent of the requisition screen.
                parameters.Add("ParentId", ID);
                if (_selectedMainProduct != null)
                {
                    parameters.Add("SelectedCategory", _selectedMainProduct);
                }
                // A snapshot of the selected rows is taken now, so later selection changes do not
                // alter what the requisition screen receives.
                var _selectedProducts = Items.Where(x => x.IsSelected).ToList();
                parameters.Add("SelectedProducts", _selectedProducts);
                // Marks the navigation as coming from the purchase basket for the receiving
                // screen.
                parameters.Add("IsFromPurchaseBasket", true);

                VMService.ModuleNavigationService.Purchasing.NavigateCreateEntityRequisition(NavigationContext, parameters);
            }
        }

        private void DeleteSelectedSpares()
        {
            // Asks for confirmation first. Deletion happens only inside the Closed callback.
            var settings = new EvraTo.Framework.Common.Model.DialogParameters
            {
                Content = "Are you sure you want to delete the selected Product(s)?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = (value) =>
                {
                    // Only a result equal to true (the Yes button) continues. No, or closing the
                    // dialog, does nothing.
                    if (Equals(value, true))
                    {
                        // Selection is checked again when the dialog closes, because rows may have
                        // changed while it was open.
                        if (DeleteSpares != null && Items != null && Items.Any(x => x.IsSelected))
                        {
                            // EntityInventoryId holds the basket entry's EpbId, so the callback
                            // receives basket ids, not product ids.
                            DeleteSpares(Items.Where(x => x.IsSelected).Select(y => y.EntityInventoryId).ToList());
                        }
                    }
                }
            };
            VMService.DialogService.Confirm(settings);
        }
        #endregion

        /// <summary>
        /// Releases the lists, the callback and the commands so the view model holds no references
        /// after it is closed.
        /// </summary>
        public override void Cleanup()
        {
            if (_componentIds != null)
            {
                _componentIds.Clear();
                _componentIds = null;
            }
            if (_entPurchaseBasketProductList != null)
            {
                _entPurchaseBasketProductList.Clear();
                _entPurchaseBasketProductList = null;
            }
            if (DeleteSpares != null)
            {
                DeleteSpares = null;
            }
            if (_selectedProductList != null)
            {
                // The selected product view models are cleaned up here as well, so they must not
                // be used elsewhere after this call.
                _selectedProductList.ForEach(x => x.Cleanup());
                _selectedProductList.Clear();
                _selectedProductList = null;
            }
            // The commands are dropped. Accessing a command property afterwards would create a
            // fresh, unbound instance.
            _deletePurchaseBasketSparesCommand = null;
            _createRequisitionCommand = null;
            if (_selectedMainProduct != null)
            {
                _selectedMainProduct = null;
            }
            base.Cleanup();
        }
    }
}
