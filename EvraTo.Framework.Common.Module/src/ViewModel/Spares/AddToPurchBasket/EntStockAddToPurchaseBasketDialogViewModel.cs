/*
 * Dialog view model that takes a component and a list of spare parts handed over on navigation,
 * shows each part as a row for a requested quantity and remark, and sends the filled-in rows to
 * the purchase basket service. Refresh reads the navigation dictionary, starts a lookup of parent
 * product ids for the selected parts and refills SparesList. Initialise builds the list and
 * fetches the current user id. Saving turns rows into ProductResponse items, adding a parent
 * product id from EntProductResponse where one matches, and on success shows an alert, broadcasts
 * a basket-count refresh and closes. Busy state and the current cancellation token are shared with
 * the base class across these calls.
 */
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Spares.AddToPurchBasket
{
    public class EntStockAddToPurchaseBasketDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Id of the session user, set asynchronously by Initialise; null until that call finishes,
        /// or when the user has no display name.
        /// </summary>
        private string userId;

        #region Fields
        private EntitySpareEditableCollectionViewModel _sparesList;
        private EntityComponentTreeResponse _selectedComponent;
        private List<SearchEntitySparePartResponse> _selectedSpareList;
        /// <summary>
        /// Parent product details for the selected parts, replaced by GetEntProductParentDetails
        /// and read when building basket entries to fill EppIdMain.
        /// </summary>
        private List<EvraTo.Framework.Common.Model.Finance.EntityProductResponse> _entProductResponse;
        private RelayCommand _addToPurchaseBasketCommand;

        #endregion

        #region Properties

        public EntitySpareEditableCollectionViewModel SparesList
        {
            get
            {
                return _sparesList;
            }
            set
            {
                Set(() => SparesList, ref _sparesList, value);
            }
        }

        public EntityComponentTreeResponse SelectedComponent
        {
            get
            {
                return _selectedComponent;
            }
            set
            {
                Set(() => SelectedComponent, ref _selectedComponent, value);
            }
        }

        public List<SearchEntitySparePartResponse> SelectedSpareList
        {
            get
            {
                return _selectedSpareList;
            }
            set
            {
                Set(() => SelectedSpareList, ref _selectedSpareList, value);
            }
        }

        public List<EvraTo.Framework.Common.Model.Finance.EntityProductResponse> EntProductResponse
        {
            get
            {
                return _entProductResponse;
            }
            set
            {
                Set(() => EntProductResponse, ref _entProductResponse, value);
            }
        }

        public RelayCommand AddToPurchaseBasketCommand
        {
            get
            {
                // Built once on first access; its enabled state comes from CanAddToPurchaseBasket
                // and is re-evaluated whenever RaiseCommandChanges runs.
                return _addToPurchaseBasketCommand
                    ?? (_addToPurchaseBasketCommand = new RelayCommand(AddToPurchaseBasket, CanAddToPurchaseBasket));
            }
        }

        #endregion // Properties

        public EntStockAddToPurchaseBasketDialogViewModel()
            : base("Add To Purchase Basket", "Add To Purchase Basket", null)
        {
            // Only the designer gets the sample list here; at run time the list is built in
            // Initialise with the real navigation context.
            if (IsInDesignMode)
            {
                SparesList = new EntitySpareEditableCollectionViewModel();
            }
        }

        /// <summary>
        /// async void returns at the first await, so userId is still null until GetLoggedInUser
        /// completes.
        /// </summary>
        protected override async void Initialise()
        {
            SparesList = new EntitySpareEditableCollectionViewModel(NavigationContext);
            userId = await GetLoggedInUser();
        }

        protected override void Refresh(object parameter)
        {
            // The dictionary may carry "SelectedComponent" and "SelectedList"; a missing key or a
            // value of another type sets that property to null.
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> dictParams = parameter as Dictionary<string, object>;
                if (dictParams != null)
                {
                    SelectedComponent = dictParams.ContainsKey("SelectedComponent") ? dictParams["SelectedComponent"] as Contracts.Custom.EntityPurchasing.EntityComponentTreeResponse : null;
                    SelectedSpareList = dictParams.ContainsKey("SelectedList") ? dictParams["SelectedList"] as List<SearchEntitySparePartResponse> : null;
                    if (SelectedSpareList != null && SelectedSpareList.Any())
                    {
                        EvraTo.Framework.Common.Model.Finance.EntityProductRequest productRequest = new EvraTo.Framework.Common.Model.Finance.EntityProductRequest();
                        // The company id is taken from the first selected part only, while every
                        // part's EppId goes into one request, e.g. parts A and B give ProductId
                        // [A, B].
                        productRequest.CoyId = SelectedSpareList.Select(x => x.CoyId).FirstOrDefault();
                        productRequest.ProductId = SelectedSpareList.Select(x => x.EppId).ToList();
                        // The lookup is started and not awaited, so the rows below are built
                        // before EntProductResponse is filled; it is filled when the service
                        // answers.
                        var result = GetEntProductParentDetails(productRequest, CreateCurrentCancelationToken());
                    }
                }
            }
            // Also runs when the parameter is not a dictionary, in which case SelectedSpareList
            // keeps its earlier value.
            ExtractParameters(SelectedSpareList);
        }

        public override void RaiseCommandChanges()
        {
            if (AddToPurchaseBasketCommand != null)
            {
                AddToPurchaseBasketCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        private bool CanAddToPurchaseBasket()
        {
            // True once any row has a quantity, including 0, since HasValue is checked; saving
            // then sends only rows above zero.
            return SparesList != null && SparesList.Any(spare => spare.RequestedOrderQty.HasValue);
        }

        /// <summary>
        /// Lists the selected parts for their quantities to be entered; the list is refilled on
        /// every refresh and stays empty when nothing was selected.
        /// </summary>
        private void ExtractParameters(List<SearchEntitySparePartResponse> selectedSpares)
        {
            if (SparesList == null)
            {
                SparesList = new EntitySpareEditableCollectionViewModel(NavigationContext);
            }
            SparesList.Clear();
            if (selectedSpares != null && selectedSpares.Any())
            {
                SparesList.AddRange(selectedSpares.Select(spare => new SearchEntitySparePartResponseViewModel(spare, NavigationContext, false)));
            }
            // The rows have just changed, so the command's enabled state is recomputed.
            RaiseCommandChanges();
        }

        private void AddToPurchaseBasket()
        {
            if (SparesList != null)
            {
                // The task is not awaited: the command returns at once while the save runs.
                var result = AddToPurchaseBasketAsync();
            }
        }

        private async Task AddToPurchaseBasketAsync()
        {
            if (SparesList == null)
            {
                return;
            }
            AddIsBusy();

            // Example: rows with quantities 3, 0 and none give one entry, because both null and 0
            // fail the test.
            List<SearchEntitySparePartResponseViewModel> sparesList = SparesList.Where(spare => spare.RequestedOrderQty > 0).ToList();
            List<EvraTo.Framework.Common.Model.Purchasing.ProductResponse> spareParts = CopySparesListForPurchaseBasket(sparesList, SelectedComponent);
            // The company comes from the selected component and patIdSrc is a fixed value; userId
            // is whatever Initialise fetched.
            SaveEntPurchBasketRequest request = new SaveEntPurchBasketRequest()
            {
                coyId = SelectedComponent.AccountingCompayId,
                userId = userId,
                patIdSrc = "GLAS00000045",
                productsToAdd = spareParts
            };
            bool response = false;
            // Any earlier token is released before a new one is made for this save.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                // A cancelled call leaves response false, so the dialog stays open and no message
                // is shown.
                response = await VMService.DataService.ItemsAPI.SaveEntPurchaseBasket(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (response)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Product(s) added to Purchase Basket successfully.");
                // Listeners on this token refresh the purchase basket count.
                Messenger.Default.Send<bool>(true, "RefreshWMPurchaseBasketCountToken");
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Returns an empty list when there are no rows or no component. EppIdMain is the
        /// ParentProductId of the first EntProductResponse entry whose ProductId equals the row's
        /// EppId, or the default when none matches or the lookup list is empty.
        /// </summary>
        private List<EvraTo.Framework.Common.Model.Purchasing.ProductResponse> CopySparesListForPurchaseBasket(List<SearchEntitySparePartResponseViewModel> sparesList, EntityComponentTreeResponse selectedComponent)
        {
            List<EvraTo.Framework.Common.Model.Purchasing.ProductResponse> result = new List<EvraTo.Framework.Common.Model.Purchasing.ProductResponse>();
            EvraTo.Framework.Common.Model.Purchasing.ProductResponse copySparepart;
            if (sparesList != null && sparesList.Any() && selectedComponent != null)
            {
                foreach (var item in sparesList)
                {
                    copySparepart = new EvraTo.Framework.Common.Model.Purchasing.ProductResponse();
                    copySparepart.EppIdMain = EntProductResponse != null && EntProductResponse.Any() ? EntProductResponse.Where(x => x.ProductId == item.EppId).Select(x => x.ParentProductId).FirstOrDefault() : null;
                    copySparepart.EppId = item.EppId;
                    copySparepart.EpiId = item.EpiId;
                    copySparepart.EpbReqQty = item.RequestedOrderQty.GetValueOrDefault();
                    copySparepart.EpbRemark = item.Remark;
                    result.Add(copySparepart);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the user's id only when the user has a non-blank display name; otherwise, and on
        /// cancellation, returns null.
        /// </summary>
        private async Task<string> GetLoggedInUser()
        {
            EvraTo.DataServices.Shared.Contracts.Common.User reportedBy = null;
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                reportedBy = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            if (reportedBy != null && !string.IsNullOrWhiteSpace(reportedBy.UserDisplayName))
            {
                return reportedBy.UserId;
            }
            return null;
        }

        /// <summary>
        /// Empties the current lookup first so parents from an earlier selection are not reused;
        /// the token is the caller's.
        /// </summary>
        private async Task GetEntProductParentDetails(EvraTo.Framework.Common.Model.Finance.EntityProductRequest request, CancellationToken token)
        {
            if (EntProductResponse == null)
            {
                EntProductResponse = new List<EvraTo.Framework.Common.Model.Finance.EntityProductResponse>();
            }
            else
            {
                EntProductResponse.Clear();
            }

            List<EvraTo.Framework.Common.Model.Finance.EntityProductResponse> result = new List<EvraTo.Framework.Common.Model.Finance.EntityProductResponse>();
            AddIsBusy();
            try
            {
                result = await VMService.DataService.SSEntityPurchasingAPI.GetEntityProductParentDetails(request, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // A null, empty or cancelled result leaves EntProductResponse empty; otherwise the
            // service list replaces it.
            if (result != null && result.Any())
            {
                EntProductResponse = result;
            }
        }

        /// <summary>
        /// Cleans up the child row list and drops every reference; the command is nulled, so a
        /// later access would build a new one.
        /// </summary>
        public override void Cleanup()
        {
            if (_sparesList != null)
            {
                _sparesList.Cleanup();
                _sparesList = null;
            }
            if (_selectedComponent != null)
            {
                _selectedComponent = null;
            }
            if (_selectedSpareList != null)
            {
                _selectedSpareList.Clear();
                _selectedSpareList = null;
            }
            if (_entProductResponse != null)
            {
                _entProductResponse.Clear();
                _entProductResponse = null;
            }

            _addToPurchaseBasketCommand = null;
            base.Cleanup();
        }
    }
}
