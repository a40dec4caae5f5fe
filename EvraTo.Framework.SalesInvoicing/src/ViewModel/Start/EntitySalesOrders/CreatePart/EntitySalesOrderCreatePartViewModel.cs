/*
 * Lets the user attach a product to a component in one of two ways: pick an existing inventory
 * item from a search list and map it, or enter a new item and save it. RefreshAsync reads the
 * company id, component id and a completion callback from a dictionary parameter, builds the
 * search list once and loads measurement units. Choosing a row starts a server check whose result
 * is kept in `_isPartAlreadyExist`, and Save consults that flag before mapping. Either save path
 * reports the resulting inventory id through the callback. Edits, dirty changes and selection
 * changes all re-query the enabled state of both commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.CreatePart
{
    public class EntitySalesOrderCreatePartViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Taken from the "Action" key and called with the inventory id of the mapped or newly
        /// saved item. It stays null when the key is missing, and Cleanup clears it.
        /// </summary>
        Action<string> _onNewPartAdded;

        /// <summary>
        /// Holds the result of the last server check for the selected row. Each selection change
        /// resets it to false, and while it is true Save refuses to map.
        /// </summary>
        private bool _isPartAlreadyExist;

        private EntitySalesOrderSearchSparePartCollectionViewModel _partList;
        public EntitySalesOrderSearchSparePartCollectionViewModel PartList
        {
            get { return _partList; }
            set { Set(() => PartList, ref _partList, value); }
        }

        private List<Lookup> _measurementUnitList;
        public List<Lookup> MeasurementUnitList
        {
            get { return _measurementUnitList; }
            set { Set(() => MeasurementUnitList, ref _measurementUnitList, value); }
        }


        /// <summary>
        /// Copied into the search request, the duplicate checks and the saved part. If the "CoyId"
        /// key is absent it stays null.
        /// </summary>
        private string _coyId { get; set; }
        private string _componentId { get; set; }

        /// <summary>
        /// When false, Save maps the selected existing item. When true, Save validates PartDetail
        /// and creates a new item; only AddNew sets it here.
        /// </summary>
        private bool _isAddNew = false;
        public bool IsAddNew
        {
            get { return _isAddNew; }
            set { Set(() => IsAddNew, ref _isAddNew, value); }
        }

        private EntityInventoryViewModel _partDetail;
        public EntityInventoryViewModel PartDetail
        {
            get { return _partDetail; }
            set { Set(() => PartDetail, ref _partDetail, value); }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        private RelayCommand _addNewCommand;
        public RelayCommand AddNewCommand
        {
            get { return _addNewCommand ?? (_addNewCommand = new RelayCommand(AddNew, CanAddNew)); }
        }

        public EntitySalesOrderCreatePartViewModel() : base("Add New Product", "Add New Product", null)
        {

        }
        /// <summary>
        /// PartDetail is replaced on every call, so any unsaved entry is lost. PartList is created
        /// only on the first call and then reused. Missing dictionary keys leave the matching field
        /// null.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            PartDetail = new EntityInventoryViewModel(NavigationContext);
            PartDetail.PropertyChanged += PartDetail_PropertyChanged;

            if (parameter != null)
            {
                var input = parameter as Dictionary<string, object>;
                _coyId = input.ContainsKey("CoyId") ? (string)input["CoyId"] : null;
                _componentId = input.ContainsKey("ComponentId") ? (string)input["ComponentId"] : null;
                _onNewPartAdded = input.ContainsKey("Action") ? (Action<string>)input["Action"] : null;
            }

            if (PartList == null)
            {
                PartList = new EntitySalesOrderSearchSparePartCollectionViewModel();
                PartList.RaiseParentCommandChanges += OnSelectedPartChanged;
            }
            // A blank company id leaves whatever COYId the search request already holds.
            if (!string.IsNullOrWhiteSpace(_coyId))
            {
                PartList.Request.COYId = _coyId;
            }

            // RemoveIsBusy sits in finally so the busy state drops even if the load is cancelled
            // or throws. Cancellation is swallowed and leaves MeasurementUnitList unchanged.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                MeasurementUnitList = await VMService.DataService.SSMarinePMSOrdersAPI.GetMeasurementUnitList(null, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        protected override void OnIsDirtyChanged()
        {
            RaiseCommandChanges();
            base.OnIsDirtyChanged();
        }

        /// <summary>
        /// Both commands are created lazily by their getters, so there is nothing to notify until
        /// something has read them.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_addNewCommand != null)
                _addNewCommand.RaiseCanExecuteChanged();

            if (_saveCommand != null)
                _saveCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Any edit can change PartDetail.IsDirty, which CanSave reads.
        /// </summary>
        private void PartDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }
        /// <summary>
        /// Closing is blocked while any load, check or save is still running.
        /// </summary>
        public override bool CanClose()
        {
            return !IsBusy;
        }

        /// <summary>
        /// Asks the server whether the selected inventory item is already linked to this component.
        /// If the call is cancelled, the flag keeps the false value set when the selection changed.
        /// </summary>
        private async Task CheckPartExistsAsync()
        {
            if (PartList != null && PartList.SelectedItem != null && PartList.SelectedItem.Entity != null)
            {
                EntComponentPartCheckRequest request = new EntComponentPartCheckRequest()
                {
                    AccountingCompanyId = _coyId,
                    ComponentId = _componentId,
                    EntPurchInventoryId = PartList.SelectedItem.EntPurchInventoryId
                };

                AddIsBusy();
                var cancelToken = CreateCurrentCancelationToken();
                try
                {
                    _isPartAlreadyExist = await VMService.DataService.PurchasingDataserviceAPI.CheckPartExistsInEntComponent(request, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                // The alert fires right after selection, so the user learns of the duplicate
                // before pressing Save.
                if (_isPartAlreadyExist)
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, "Product already exists!");
                }
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// RelayCommand takes a synchronous action, so each save path is started and not awaited.
        /// Save returns before the server call completes.
        /// </summary>
        private void Save()
        {
            if (IsAddNew)  //  add new
            {
                if (PartDetail.Validate())
                {
                    var brocker = SaveSparePartDetail();
                }
            }
            else  //  mapping from existing
            {
                if (_isPartAlreadyExist)
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, "Product already exists!");
                }
                else
                {
                    var brocker = MapComponentToExistingInventory();
                }
            }
        }

        /// <summary>
        /// Sends the selected entity's inventory id and the component id. Success is judged by
        /// RecordsAffected &gt; 0. On success it calls the callback and closes; otherwise the view
        /// stays open. The dirty state is cleared in finally whatever the outcome.
        /// </summary>
        private async Task MapComponentToExistingInventory()
        {
            if (PartList != null && PartList.SelectedItem != null && PartList.SelectedItem.Entity != null)
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                UpdateResponse<MapEntSpareComponent> response = null;
                try
                {
                    MapEntSpareComponent request = new MapEntSpareComponent();
                    request.EntPurchInventoryId = PartList.SelectedItem.Entity.EntPurchInventoryId;
                    request.ComponentId = _componentId;

                    MapEntPurchaseSpareComponentRequest req = new MapEntPurchaseSpareComponentRequest()
                    {
                        Item = request,
                        RefetchAfterSave = false
                    };

                    response = await VMService.DataService.PurchasingDataserviceAPI.MapEntPurchaseSpareComponent(req, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                    ClearIsDirty();
                }

                // A cancelled call leaves response null, which takes the failure branch and shows
                // "Adding spare part failed."
                if (response != null && response.RecordsAffected > 0)
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Message, "Spare part added successfully.");

                    if (_onNewPartAdded != null)
                        _onNewPartAdded(PartList.SelectedItem.Entity.EntPurchInventoryId);

                    CloseAfterSave();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, "Adding spare part failed.");
                }
            }
        }

        /// <summary>
        /// Uses the current token rather than creating a new one. It first checks for a duplicate
        /// by company, name and maker reference, and on a match it only alerts. Otherwise it stamps
        /// the component and company on PartDetail and saves. RefetchAfterSave is true so that
        /// result.Result carries the EpiId passed to the callback.
        /// </summary>
        private async Task SaveSparePartDetail()
        {
            var token = GetCurrentCancellationToken();

            bool isExist = await CheckIfPartExistsAsync(new EntityInventory()
            {
                CoyId = _coyId,
                EntityInventoryName = PartDetail.EntityInventoryName,
                MakerReferenceNumber = PartDetail.MakerReferenceNumber
            }, token);

            if (isExist)
            {
                VMService.DialogService.Alert("Product already exists!");
            }
            else
            {
                if (PartDetail != null)
                {
                    PartDetail.MappedComponent = new EntityPurchInventoryEquip()
                    {
                        EppId = _componentId
                    };

                    PartDetail.CoyId = _coyId;

                    AddIsBusy();
                    UpdateResponse<Contracts.Custom.EntityPurchasing.EntityInventory> result = null;
                    try
                    {
                        SaveEntitySparePartDetailRequest request = new SaveEntitySparePartDetailRequest()
                        {
                            Item = PartDetail.Entity,
                            RefetchAfterSave = true
                        };

                        result = await VMService.DataService.PurchasingDataserviceAPI.SaveEntitySparePartDetail(request, token);
                    }
                    catch (OperationCanceledException) { }
                    finally { RemoveIsBusy(); }

                    if (result != null && result.OperationSuccess)
                    {
                        VMService.DialogService.AlertOnUI(Common.Model.MessageType.Message, "Product added successfully.");
                        if (_onNewPartAdded != null)
                            _onNewPartAdded(result.Result.EpiId);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, "Adding product failed.");
                    }

                    // The view closes after both success and failure here, unlike the mapping
                    // path, which stays open on failure.
                    CloseAfterSave();
                }
            }
        }

        /// <summary>
        /// A cancelled check returns false, so the part is treated as new.
        /// </summary>
        private async Task<bool> CheckIfPartExistsAsync(EntityInventory part, CancellationToken token)
        {
            var isExist = false;
            AddIsBusy();
            try
            {
                isExist = await VMService.DataService.PurchasingDataserviceAPI.CheckEntityInventoryPartExist(part, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            return isExist;
        }

        /// <summary>
        /// True when PartDetail has edits, or when in mapping mode with a row selected. For
        /// example, with IsAddNew false and a row selected it is true even if PartDetail is
        /// untouched.
        /// </summary>
        public bool CanSave()
        {
            return (PartDetail != null && PartDetail.IsDirty) || (!IsAddNew && PartList != null && PartList.SelectedItem != null);
        }

        private bool CanAddNew()
        {
            return true;
        }

        /// <summary>
        /// Switches Save to the create-new path and refreshes both commands at once.
        /// </summary>
        protected void AddNew()
        {
            IsAddNew = true;
            RaiseCommandChanges();
        }

        /// <summary>
        /// Invoked by PartList on every selection change. The flag is reset first so a result for
        /// the previous row cannot block the new one. The check runs without await and calls
        /// RaiseCommandChanges again when it finishes.
        /// </summary>
        private void OnSelectedPartChanged()
        {
            _isPartAlreadyExist = false;
            if (PartList != null && PartList.SelectedItem != null)
            {
                var brocker = CheckPartExistsAsync();
            }

            RaiseCommandChanges();
        }

        private void OnClosed(object sender, EventArgs e)
        {
            ClearAllIsDirty();
        }

        /// <summary>
        /// Clears the dirty state of each row, then of the collection, then of this view model.
        /// </summary>
        private void ClearAllIsDirty()
        {
            if (PartList != null)
            {
                foreach (var item in PartList)
                    item.ClearIsDirty();

                PartList.ClearIsDirty();
            }

            ClearIsDirty();
        }

        /// <summary>
        /// Cleans the list's items, empties the list, cleans the list itself, then drops it.
        /// Nulling the command fields makes the getters build fresh commands if the instance is
        /// used again.
        /// </summary>
        public override void Cleanup()
        {
            if (PartList != null)
            {
                PartList.CleanupItems();
                PartList.Clear();
                PartList.Cleanup();
                PartList = null;
            }

            if (_partDetail != null)
            {
                _partDetail.Cleanup();
                _partDetail = null;
            }

            if (MeasurementUnitList != null)
            {
                MeasurementUnitList.Clear();
                MeasurementUnitList = null;
            }

            if (_onNewPartAdded != null)
            {
                _onNewPartAdded = null;
            }

            _saveCommand = null;
            _addNewCommand = null;

            base.Cleanup();
        }
    }
}
