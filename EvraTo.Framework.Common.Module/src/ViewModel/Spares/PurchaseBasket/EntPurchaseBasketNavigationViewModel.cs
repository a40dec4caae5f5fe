/*
 * Drives a purchase basket screen for one company. Refresh reads a company id, a completion
 * callback and a company name from its parameter dictionary, then starts loading the main product
 * categories, the extra column choices and the module list together. Loading categories chains
 * several lookups: basket products, then their category details, then model and maker names. The
 * results are wrapped in MainProductList, and selecting the first category builds a fresh part
 * list for it. Deleting a whole category or selected parts goes to the items API; on success it
 * reloads either everything or just the part list and calls the stored count callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Contracts.Custom.MakerMaintainer;
namespace EvraTo.Framework.Common.Module.ViewModel.Spares.PurchaseBasket
{
    public partial class EntPurchaseBasketNavigationViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Callback supplied under the OnRefreshComplete key and invoked after successful deletes
        /// and on the count message. It is null when the parameter lacks that key, hence the
        /// ?.Invoke calls.
        /// </summary>
        private Action _refreshCount;
        /// <summary>
        /// True until GetAdditonalColumnList first builds AdditionalColumns, so later refreshes
        /// keep the existing column list and its checked states instead of rebuilding it.
        /// </summary>
        private bool _isInitialPopupLoad;
        /// <summary>
        /// Kept from the last Refresh so the delete paths can call Refresh(_parameter) again with
        /// the same company, callback and name.
        /// </summary>
        private Dictionary<string, object> _parameter;
        /// <summary>
        /// Company id from the CoyId key. It is passed to each new part list and to the merge
        /// screen, and a blank value skips the basket product query in GetComponents.
        /// </summary>
        string _coyId;
        /// <summary>
        /// Set from the selected main product just before navigating to the merge screen and sent
        /// there as ComponentId.
        /// </summary>
        public string ProductId;

        #region Public Properties

        /// <summary>
        /// Part list for the currently selected main category. GetPurchaseBasketComponent replaces
        /// it with a new instance on each selection and subscribes DeleteSpares on each new one.
        /// </summary>
        private EntPurchaseBasketProductCollectionViewModel _productList;
        public EntPurchaseBasketProductCollectionViewModel ProductList
        {
            get { return _productList; }
            set { Set( () => ProductList, ref _productList, value); }
        }

        private string _currencyName;
        public string CurrencyName
        {
            get { return _currencyName; }
            set { Set( () => CurrencyName, ref _currencyName, value); }
        }

        private bool _isSpecificsVisible;
        public bool IsSpecificsVisible
        {
            get { return _isSpecificsVisible; }
            set { Set( () => IsSpecificsVisible, ref _isSpecificsVisible, value); }
        }

        private bool _isMinReorderLevelVisible;
        public bool IsMinReorderLevelVisible
        {
            get { return _isMinReorderLevelVisible; }
            set { Set( () => IsMinReorderLevelVisible, ref _isMinReorderLevelVisible, value); }
        }   

        private bool _isLastPurchaseCostVisible;
        public bool IsLastPurchaseCostVisible
        {
            get { return _isLastPurchaseCostVisible; }
            set { Set( () => IsLastPurchaseCostVisible, ref _isLastPurchaseCostVisible, value); }
        }

        private bool _isEstimatedCostVisible;
        public bool IsEstimatedCostVisible
        {
            get { return _isEstimatedCostVisible; }
            set { Set( () => IsEstimatedCostVisible, ref _isEstimatedCostVisible, value); }
        }

        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> _additionalColumns;
        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> AdditionalColumns
        {
            get { return _additionalColumns; }
            set { Set( () => AdditionalColumns, ref _additionalColumns, value); }
        }

        private int _partListCount;
        public int PartListCount
        {
            get { return _partListCount; }
            set { Set( () => PartListCount, ref _partListCount, value); }
        }

        private bool _isComponentListingOpen;
        public bool IsComponentListingOpen
        {
            get { return _isComponentListingOpen; }
            set { Set( () => IsComponentListingOpen, ref _isComponentListingOpen, value); }
        }

        private SpecialisedObservableCollection<EntPurchaseBasketMainProductResponseViewModel> _mainProductList;
        public SpecialisedObservableCollection<EntPurchaseBasketMainProductResponseViewModel> MainProductList
        {
            get { return _mainProductList; }
            set { Set( () => MainProductList, ref _mainProductList, value); }
        }

        private List<EntPurchaseBasketMainProductResponse> _entPurchaseBasketProductList;
        public List<EntPurchaseBasketMainProductResponse> EntPurchaseBasketProductList
        {
            get { return _entPurchaseBasketProductList; }
            set { Set( () => EntPurchaseBasketProductList, ref _entPurchaseBasketProductList, value); }
        }

        private EntPurchaseBasketMainProductResponseViewModel _selectedMainProduct;
        public EntPurchaseBasketMainProductResponseViewModel SelectedMainProduct
        {
            get { return _selectedMainProduct; }
            set
            {
                // Set returns true only when the value actually changes, so reselecting the same
                // category does not reload its parts. A change re-evaluates the merge command and
                // rebuilds the part list.
                if (Set( () => SelectedMainProduct, ref _selectedMainProduct, value))
                {
                    RaiseCommandChanges();
                    GetPurchaseBasketComponent();
                }
            }
        }

        /// <summary>
        /// Set true on every Refresh and combined there with a security key permission to decide
        /// whether categories can be deleted.
        /// </summary>
        bool _isEnableProduct = false;

        private bool _isVisibleDeleteComponent;
        public bool IsVisibleDeleteComponent
        {
            get { return _isVisibleDeleteComponent; }
            set { Set( () => IsVisibleDeleteComponent, ref _isVisibleDeleteComponent, value); }
        }

        /// <summary>
        /// Company name from the EntityCompanyName key, forwarded unchanged to the merge screen.
        /// </summary>
        string _coyName = null;

        /// <summary>
        /// GetModuleRights writes the backing field directly, so no property change notification is
        /// raised when the rights are loaded.
        /// </summary>
        bool _hasPurchasingRights = false;
        public bool HasPurchasingRights
        {
            get { return _hasPurchasingRights; }
            set { Set( () => HasPurchasingRights, ref _hasPurchasingRights, value); }
        }

        /// <summary>
        /// Recomputed at the end of each Refresh from the purchasing flag and a second security key
        /// permission.
        /// </summary>
        private bool _createRequisitionVisibility;
        public bool CreateRequisitionVisibility
        {
            get { return _createRequisitionVisibility; }
            set { Set( () => CreateRequisitionVisibility, ref _createRequisitionVisibility, value); }
        }

        #endregion

        #region Public Commands

        private RelayCommand<string> _deleteComponentCommand;

        public RelayCommand<string> DeleteComponentCommand
        {
            // Created on first access. It can execute only while IsVisibleDeleteComponent is true,
            // whatever id is passed.
            get { return _deleteComponentCommand ?? (_deleteComponentCommand = new RelayCommand<string>(DeleteComponent, CanDeleteComponent)); }
        }

        private RelayCommand _additionalColumnCheckUnchecked;
        public RelayCommand AdditionalColumnCheckUnchecked
        {
            // Bound to checking or unchecking an additional column; it updates the selected count
            // and the matching visibility flag.
            get { return _additionalColumnCheckUnchecked ?? (_additionalColumnCheckUnchecked = new RelayCommand(SetSelectedColumnsNumber)); }
        }

        private RelayCommand _mergePotentialMatchedItemsCommand;
        public RelayCommand MergePotentialMatchedItemsCommand
        {
            // Can execute only with the merge permission and a selected category.
            // RaiseCommandChanges re-queries it when the selection changes.
            get { return _mergePotentialMatchedItemsCommand ?? (_mergePotentialMatchedItemsCommand = new RelayCommand(MergePotentialMatchedItems, CanMergePotentialMatchedItems)); }
        }

        #endregion

        #region ::  Constructors and Initializers  ::

        /// <summary>
        /// EntPurchaseBasketNavigationViewModel
        /// </summary>
        public EntPurchaseBasketNavigationViewModel()
            :base("Purchase Basket", "Purchase Basket", null)
        {
            // Set before anything else so the first Refresh builds the additional column list.
            _isInitialPopupLoad = true;
            // The design-time branch gives the designer an empty category list, one Specifics
            // column and an empty part list to bind to. FirstOrDefault on the empty list leaves
            // the selection null, so no parts are loaded.
            if (IsInDesignMode)
            {
                IsEstimatedCostVisible = true;
                IsComponentListingOpen = true;
                MainProductList=new SpecialisedObservableCollection<EntPurchaseBasketMainProductResponseViewModel>();
                SelectedMainProduct = MainProductList.FirstOrDefault();
                
               
                var additonalColumnList = new List<Lookup>() 
                { 
                    new Lookup(){Description="Specifics",Identifier="Specifics"},                  
                };
                AdditionalColumns = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>(
               additonalColumnList.Select(x => new MultiSelectDropdownItemViewModel<Lookup>() { Entity = x }).ToList()); 

                ProductList=new EntPurchaseBasketProductCollectionViewModel();
            }

            IsComponentListingOpen = true;

            // Guarantees GetComponents and the bindings always have a collection to add to; in
            // design mode it already exists.
            if (MainProductList == null)
            {
                MainProductList = new SpecialisedObservableCollection<EntPurchaseBasketMainProductResponseViewModel>();
            }
         
            // For refreshing purchase basket count on button
            Messenger.Default.Register<bool>(this, "RefreshEntPurchaseBasketCountToken", RefreshCount);
            //For refreshing purchase basket Datagrid
            Messenger.Default.Register<bool>(this, "RefreshEntPurchaseBasket", RefreshPurchaseBasketComponent);
        }

        /// <summary>
        /// Called with the navigation parameter, and again with the stored _parameter after a
        /// successful delete. A null parameter only recomputes the delete and requisition flags.
        /// Otherwise the keys are read and the three loads start on one cancellation token; Refresh
        /// does not wait for them, so it returns before the data arrives.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            _isEnableProduct = true;
            // Deleting is offered only when the permission for this security key is granted.
            IsVisibleDeleteComponent = _isEnableProduct && VMService.ModuleService.GetSecurityKey(null, "37193B4D-16F5-4F9B-B3C0-DCF703F03FED").Permission;
            if (parameter != null)
            {
                // A parameter that is not a dictionary leaves _parameter null. The company fields
                // then keep their previous values, and the loads below still run with them.
                _parameter = parameter as Dictionary<string, object>;
                if (_parameter != null)
                {
                    _coyId = _parameter.ContainsKey("CoyId") ? Convert.ToString(_parameter["CoyId"]) : null;
                    // The cast throws InvalidCastException if a non-null value under
                    // OnRefreshComplete is not an Action.
                    _refreshCount = _parameter.ContainsKey("OnRefreshComplete") ? (Action)_parameter["OnRefreshComplete"] : null;
                    _coyName = _parameter.ContainsKey("EntityCompanyName") ? Convert.ToString(_parameter["EntityCompanyName"]) : null;
                    
                }
                var token = GetCurrentCancellationToken();
                // Each of the three loads manages its own busy indicator and catches its own
                // cancellation.
                var tasks = Task.WhenAll(GetComponents(_coyId, token), GetAdditonalColumnList(token), GetModuleRights());

                // Only the first Refresh creates this list and hooks DeleteSpares.
                // GetPurchaseBasketComponent does nothing while ProductList is null, so this
                // instance is what lets a category selection build a real part list.
                if (ProductList == null)
                {
                    ProductList = new EntPurchaseBasketProductCollectionViewModel();
                    ProductList.DeleteSpares += DeleteSelectedSpares;

                }

            }
            // Requisition creation needs both the Purchasing module flag, as it stands at this
            // point, and this security key's permission.
            CreateRequisitionVisibility = _hasPurchasingRights && VMService.ModuleService.GetSecurityKey(null, "83047248-F3E0-46A0-B0D2-AEB1070B904B").Permission;
        }

        /// <summary>
        /// Although declared async, it builds the column list synchronously and only once, offering
        /// a single Specifics entry; the token is not consulted.
        /// </summary>
        async Task GetAdditonalColumnList(CancellationToken token)
        {
            if (_isInitialPopupLoad)
            {
                List<Lookup> additionColumnList = new List<Lookup>() 
            { 
                new Lookup(){Description="Specifics",Identifier="Specifics"},                
            };
                AdditionalColumns = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>(
                                additionColumnList.Select(x => new MultiSelectDropdownItemViewModel<Lookup>() { Entity = x }).ToList());
                _isInitialPopupLoad = false;
            }
        }

        /// <summary>
        /// Recounts the checked columns for the dropdown and copies each checked state onto its
        /// visibility flag. Only Specifics has a flag; other identifiers are ignored.
        /// </summary>
        private void SetSelectedColumnsNumber()
        {
            if(AdditionalColumns!=null)
            {
                AdditionalColumns.SelectedItemCount = AdditionalColumns.Where(x => x.IsSelected == true).Count();
                foreach (var item in AdditionalColumns.ToList())
                {
                    switch (item.Entity.Identifier)
                    {
                        case "Specifics":                           
                            IsSpecificsVisible = item.IsSelected;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// GetComponents
        /// </summary>
        async Task GetComponents(string vesselId, CancellationToken token)
        {
            // Results are collected in this local list rather than in the
            // EntPurchaseBasketProductList property. The company id is read from _coyId rather
            // than from the vesselId argument.
            var EntPurchaseBasketProductList = new List<EntPurchaseBasketMainProductResponse>();
            if (MainProductList != null)
            {
                // Existing categories are cleared before the busy indicator starts, so the grid
                // empties as soon as a reload begins.
                MainProductList.Cleanup();
            }
            // The matching RemoveIsBusy sits in finally, so the indicator is released even when a
            // call is cancelled or throws.
            AddIsBusy();

            try
            {

                List<EntityProductDetail> entityProductDetail = new List<EntityProductDetail>();
                List<EntProductCategoryDetail> entProductCategoryDetail = new List<EntProductCategoryDetail>();
                List<ModelDetailResponse> modelDetailResponse = new List<ModelDetailResponse>();
                List<MakerDetailResponse> makerDetailResponse = new List<MakerDetailResponse>();

                // Without a company id no basket query is made. The empty list that remains still
                // leads to a category query with an empty id list.
                if (!string.IsNullOrWhiteSpace(_coyId))
                {
                    entityProductDetail = await VMService.DataService.ItemsAPI.getEntPurchBasketProductCategory(_coyId, token);
                }
                // A null basket result skips the category query and leaves the category list
                // empty.
                if (entityProductDetail != null)
                {
                    // Several basket products can share a main product, so ids are deduplicated.
                    // For example, main ids A, A and B request details only for A and B.
                    List<string> ProductId = entityProductDetail.Select(x => x.mainProductId).Distinct().ToList();
                    entProductCategoryDetail = await VMService.DataService.ItemsAPI.entProductCategoryDetail(ProductId, token);
                }

                if (entProductCategoryDetail != null&& entProductCategoryDetail.Any())
                {
                    List<string> modelId = entProductCategoryDetail.Select(x => x.ModelId).Distinct().ToList();
                    List<string> makerId = entProductCategoryDetail.Select(x => x.MakerId).Distinct().ToList();
                    // Each name lookup is skipped when the category details yield no ids.
                    if(modelId!=null&& modelId.Any())
                    {
                        modelDetailResponse = await VMService.DataService.ItemsAPI.getModelDetail(modelId, token);
                    }
                    if(makerId!=null && makerId.Any()) 
                    {
                        makerDetailResponse = await VMService.DataService.ItemsAPI.getMakerDetail(makerId, token);
                    }

                    // One response is built per category detail. A model or maker name stays unset
                    // when its lookup returned null or has no entry with the matching id.
                    foreach (var item in entProductCategoryDetail)
                    {
                        var response = new EntPurchaseBasketMainProductResponse();
                        response.ProductName = item.EppName;
                        response.ProductId = item.EppId;
                        response.ProductClassCode = item.EppClassCode;
                        response.ProductPosition = item.EppPosition;


                        if (modelDetailResponse != null && modelDetailResponse.Where(x=>x.ModelId== item.ModelId).Any())
                        {
                            // If the lookup holds several entries for one id, the first one's name
                            // is used.
                            response.Model = modelDetailResponse.Where(y=>y.ModelId== item.ModelId).Select(x => x.ModelName).FirstOrDefault();
                        }
                        if (makerDetailResponse!= null && makerDetailResponse.Where(x => x.MakerId == item.MakerId).Any())
                        {
                            response.MakerName = makerDetailResponse.Where(y => y.MakerId == item.MakerId).Select(x => x.MakerName).FirstOrDefault();
                        }                       
                       
                        EntPurchaseBasketProductList.Add(response);
                    }
                }
            }
            catch (OperationCanceledException)
            {
                //ignored since operation got canceled
            }
            finally
            {
                RemoveIsBusy();
            }

            // This runs after the busy indicator is released. On cancellation or an empty result
            // nothing is added and the selection is not changed here. Otherwise, setting the first
            // category fires the SelectedMainProduct setter, which loads that category's parts.
            if (EntPurchaseBasketProductList != null && EntPurchaseBasketProductList.Any())
            {
                // Each response is wrapped with the current NavigationContext.
                MainProductList.AddRange(EntPurchaseBasketProductList.Select(x => new EntPurchaseBasketMainProductResponseViewModel(x, NavigationContext)));
                SelectedMainProduct = MainProductList.FirstOrDefault();
            }
        }
        /// <summary>
        /// Replaces the part list for the selected category. The old list is cleaned up first, and
        /// the new one is bound to the company and given the DeleteSpares handler before it loads
        /// parts with an empty second list. Nothing happens before the first Refresh creates
        /// ProductList or while no category is selected.
        /// </summary>
        private void GetPurchaseBasketComponent()
        {
            if (ProductList != null && SelectedMainProduct != null)
            {
                ProductList.Cleanup();
                ProductList = null;
                ProductList = new EntPurchaseBasketProductCollectionViewModel(NavigationContext,_coyId);
                ProductList.DeleteSpares += DeleteSelectedSpares;
                ProductList.GetPurchaseBasketSpareParts(SelectedMainProduct.Entity, new List<string>());
            }
        }

        /// <summary>
        /// Asks for confirmation first. Only a Yes answer with a non-blank id starts
        /// InvokeDeleteComponent, and it is not awaited, so the dialog callback returns at once.
        /// </summary>
        private void DeleteComponent(string productId)
        {
            var parameter = new DialogParameters
            {
                Content = "Are you sure you want to delete the main category?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = value =>
                {
                    // Equals treats a null or non-bool dialog result the same as No.
                    if (Equals(value, true))
                    {
                        if (!string.IsNullOrWhiteSpace(productId))
                        {
                            var task = InvokeDeleteComponent(productId); 

                        }
                    }
                }
            };
            VMService.DialogService.Confirm(parameter);

        }

        /// <summary>
        /// The argument is ignored; the command's state follows only the delete permission flag set
        /// in Refresh.
        /// </summary>
        private bool CanDeleteComponent(string arg)
        {
            return IsVisibleDeleteComponent;
        }

        /// <summary>
        /// The part list has already asked the user; the delete starts without being awaited.
        /// </summary>
        private void DeleteSelectedSpares(List<string> purchaseBasketIds)
        {
            // A null or empty id list does nothing.
            if (purchaseBasketIds != null && purchaseBasketIds.Any())
            {
                var task = InvokeDeleteSelectedSpares(purchaseBasketIds);
            }
        }

        private async Task InvokeDeleteSelectedSpares(List<string> purchaseBasketIds)
        {
            // Captured before the request is sent. If the count of selected parts equals the count
            // of ids, the whole screen is refreshed afterwards; otherwise only the part list
            // reloads. For example, 3 selected and 3 ids gives a full Refresh, while 3 selected
            // and 2 ids gives only ProductList.Refresh.
            bool isAllPartsSelectedForDelete = ProductList != null
                && ProductList.Count(x => x.IsSelected) == purchaseBasketIds.Count;
            var token = GetCurrentCancellationToken();
            bool result = false;
            var request = new DeleteEntPurchaseBasketPartsRequest()
            {
                EpbId = purchaseBasketIds
            };
            AddIsBusy();
            try
            {
                result = await VMService.DataService.ItemsAPI.deleteEntPurchaseBasketParts(request,token);
            }
            catch (OperationCanceledException)
            {
                //ignored since operation got canceled
            }
            finally
            {
                RemoveIsBusy();
            }
            // result stays false on cancellation, so no message, callback or refresh follows.
            if (result)
            {
                VMService.DialogService.AlertOnUI(MessageType.OK, "Product(s) deleted sucessfully.");
                _refreshCount?.Invoke();

                if (isAllPartsSelectedForDelete)
                {
                    Refresh(_parameter);
                }
                else
                {
                    ProductList.Refresh();
                }
            }
        }

        /// <summary>
        /// Sends the category delete. On success it reports the deletion, reruns Refresh with the
        /// stored parameter to reload the categories, and then calls the caller's count callback.
        /// </summary>
        private async Task InvokeDeleteComponent(string productId)
        {
            if (!string.IsNullOrWhiteSpace(productId))
            {
                DeletePurchaseBasketCategoryRequest request = new DeletePurchaseBasketCategoryRequest();
                request.ProductId = productId;
                var token = GetCurrentCancellationToken();
                bool result = false;
                AddIsBusy();
                try
                {
                    result = await VMService.DataService.ItemsAPI.deletePurchaseBasketByProductId(request, token);
                }
                catch (OperationCanceledException)
                {
                    //ignored since operation got canceled
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.OK, "Main Category deleted sucessfully.");
                    Refresh(_parameter);
                    _refreshCount?.Invoke();
                }
            }
        }

        private bool CanMergePotentialMatchedItems()
        {
            // Evaluated again whenever RaiseCommandChanges runs, for instance after
            // SelectedMainProduct changes.
            return VMService.ModuleService.GetSecurityKey(null, "E0777D59-3BAE-45A4-9F00-627965335265").Permission && SelectedMainProduct != null;
        }

        private void MergePotentialMatchedItems()
        {
            // AccountingCompanyId is added only when a company id is known. ComponentId and
            // EntityCompanyName are always added, even when null. The callback is
            // RefreshComponentsList, which reloads the categories when invoked.
            Dictionary<string, object> parameter = new Dictionary<string, object>();
            if (!string.IsNullOrWhiteSpace(_coyId))
            {
                parameter.Add("AccountingCompanyId", _coyId);
            }
            ProductId=SelectedMainProduct != null ? SelectedMainProduct.ProductId : null;
            parameter.Add("ComponentId", ProductId);
            parameter.Add("OnRefreshComplete", new Action(RefreshComponentsList));
            parameter.Add("EntityCompanyName", _coyName);

            VMService.ModuleNavigationService.Purchasing.NavigateEntMergePurchaseBasketItemView(NavigationContext, parameter);
        }
        /// <summary>
        /// Starts GetComponents without awaiting it. Unlike the delete paths, it does not call the
        /// count callback.
        /// </summary>
        private void RefreshComponentsList()
        {
            var token = GetCurrentCancellationToken();
            var tasks = GetComponents(_coyId, token);
        }

        /// <summary>
        /// RaiseCommandChanges
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Checking the field avoids creating the command just to raise its event.
            if (_mergePotentialMatchedItemsCommand != null)
            {
                MergePotentialMatchedItemsCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Handler for the count message; only a true payload forwards to the caller's count
        /// callback.
        /// </summary>
        private void RefreshCount(bool isTrue)
        {
            if (isTrue)
            {
                _refreshCount?.Invoke();
            }
        }
        /// <summary>
        /// Handler for the grid message. A true payload rebuilds the part list for the current
        /// selection, which still requires ProductList and SelectedMainProduct to be set.
        /// </summary>
        private void RefreshPurchaseBasketComponent(bool isTrue)
        {
            if (isTrue)
            {
                GetPurchaseBasketComponent();
            }
        }

        /// <summary>
        /// A null module list counts as no purchasing rights. Only cancellation is caught here.
        /// </summary>
        async Task GetModuleRights()
        {
            AddIsBusy();

            try
            {
                List<EvraTo.DataServices.Shared.Contracts.Common.Module> moduleList = await VMService.ModuleService.GetModules();
                _hasPurchasingRights = moduleList!=null && moduleList.Any(x=>x.ModuleName== "Purchasing");
            }
            catch (OperationCanceledException)
            {
                //ignored since operation got canceled
            }
            finally
            {
                RemoveIsBusy();
            }

        }
        #endregion
        /// <summary>
        /// Unregisters both messenger handlers first, then releases children and calls base.Cleanup
        /// last. The _parameter dictionary is cleared in place; because Refresh stored the caller's
        /// own instance, the caller's dictionary is emptied too.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, "RefreshEntPurchaseBasketCountToken", RefreshCount);
            Messenger.Default.Unregister<bool>(this, "RefreshEntPurchaseBasket", RefreshPurchaseBasketComponent);
            if (_parameter != null)
            {
                _parameter.Clear();
                _parameter = null;
            }
            if (_additionalColumnCheckUnchecked != null)
            {
                _additionalColumnCheckUnchecked = null;
            }
            if (_additionalColumns != null)
            {
                _additionalColumns.Cleanup();
                _additionalColumns = null;
            }
            if (_productList != null)
            {
                // Detaching the handler removes the part list's reference back to this view model
                // before that list is cleaned up.
                _productList.DeleteSpares -= DeleteSelectedSpares;
                _productList.Cleanup();
                _productList = null;
            }
            if (_selectedMainProduct != null)
            {
                _selectedMainProduct.Cleanup();
                _selectedMainProduct = null;
            }
            if (_mainProductList != null)
            {
                _mainProductList.Cleanup();
                _mainProductList = null;
            }
            if (_entPurchaseBasketProductList != null)
            {
                _entPurchaseBasketProductList.Clear();
                _entPurchaseBasketProductList = null;
            }
            _deleteComponentCommand = null;
            _mergePotentialMatchedItemsCommand = null;
            _refreshCount = null;

            base.Cleanup();
        }
    }
}
