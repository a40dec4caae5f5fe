/*
 * Backs a screen that adjusts the stock of one spare part across its inventory locations.
 * RefreshAsync reads an AdjustInventoryStockParameter into fields, wraps the passed spare and then
 * loads that spare's per-location stock into StockDetailList. Edits to that list recompute
 * RemainingOnBoard and VesselStock and refresh whether the adjust command can run. Running the
 * command with every row valid goes one of two ways: in final-save mode it maps the component and
 * saves the changed rows through the vessel service; otherwise it builds one spare view model per
 * changed row and sends the list by Messenger under the token _parentId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance
{
    public partial class CommonAdjustInventoryStockViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Callback taken from the refresh parameter; it is invoked, with true, only after a
        /// successful final save, never in Add mode.
        /// </summary>
        Action<bool> SaveAction;

        /// <summary>
        /// Messenger token under which the built spare list is sent back when _isFinalSave is
        /// false.
        /// </summary>
        private string _parentId;
        private string _vesselId;
        /// <summary>
        /// Raw spare from the parameter; MapComponentToExistingInventory reads its
        /// VesselInventoryId, so a final save relies on RefreshAsync having set it.
        /// </summary>
        private SearchPartResponse _spareDetail;
        /// <summary>
        /// True selects the Update path, which saves directly; false selects the Add path, which
        /// hands rows back to the parent screen.
        /// </summary>
        private bool _isFinalSave;
        private string _componentId;

        private AdjustStockCollectionViewModel _stockDetailList;
        private SearchPartResponseViewModel _selectedSpare;

        public AdjustStockCollectionViewModel StockDetailList
        {
            get { return _stockDetailList; }
            set { Set(() => StockDetailList, ref _stockDetailList, value); }
        }

        public SearchPartResponseViewModel SelectedSpare
        {
            get { return _selectedSpare; }
            set { Set(() => SelectedSpare, ref _selectedSpare, value); }
        }

        /// <summary>
        /// Sum of ROBAfter over rows whose condition is Unlocked or Locked and that have a
        /// Quantity; rows with a null ROBAfter add nothing.
        /// </summary>
        private int? _remainingOnBoard;

        public int? RemainingOnBoard
        {
            get { return _remainingOnBoard; }
            set { Set(() => RemainingOnBoard, ref _remainingOnBoard, value); }
        }

        /// <summary>
        /// Sum of ROBAfter over every row, with null counted as 0. Example: rows of 5 (Unlocked,
        /// quantity set), 3 (another condition) and null give RemainingOnBoard 5 and VesselStock 8.
        /// </summary>
        private int? _vesselStock;

        public int? VesselStock
        {
            get { return _vesselStock; }
            set { Set(() => VesselStock, ref _vesselStock, value); }
        }

        // Button text used for Add and Adjust Stock (i.e Update) on the Spare detail.
        private string _saveButtonText;

        public string SaveButtonText { get { return _saveButtonText; } }

        /// <summary>
        /// Outside design mode nothing is set here; RefreshAsync supplies all state.
        /// </summary>
        public CommonAdjustInventoryStockViewModel() : base("Adjust Stock", "Adjust Stock", null)
        {
            if (IsInDesignMode)
            {
                SelectedSpare = new SearchPartResponseViewModel(new SearchPartResponse()
                {
                    PartName = "Screw",
                    PlateSheetNumber = "PSN01",
                    MakerReferenceNumber = "MRN01",
                    DrawingPosition = "DP01"
                }, NavigationContext.DesignContext());

                StockDetailList = new AdjustStockCollectionViewModel();
            }
        }

        /// <summary>
        /// A parameter of another type leaves the earlier fields as they were, yet the stock
        /// summary is still reloaded.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            var param = parameter as AdjustInventoryStockParameter;

            if (param != null)
            {
                _vesselId = param.VesselId;
                _parentId = param.ParentId;
                _componentId = param.ComponentId;
                _isFinalSave = param.IsFinalSave;

                // SaveButtonText has no setter, so the change is raised by hand after writing the
                // field.
                _saveButtonText = _isFinalSave ? "Update" : "Add";
                RaisePropertyChanged(() => SaveButtonText);

                SaveAction = param.SaveAction;

                if (param.SelectedSpare != null)
                {
                    _spareDetail = param.SelectedSpare;

                    // Only replaced when a spare is passed; otherwise the previous SelectedSpare
                    // is kept and used by GetStockSummary.
                    SelectedSpare = new SearchPartResponseViewModel(_spareDetail, NavigationContext);
                }
            }

            await GetStockSummary();
        }

        private RelayCommand _adjustInventoryCommand;
        public RelayCommand AdjustInventoryCommand
        {
            // Created on first access; CanAdjustInventory keeps it disabled until some row is new
            // or dirty.
            get { return _adjustInventoryCommand ?? (_adjustInventoryCommand = new RelayCommand(AdjustInventory, CanAdjustInventory)); }
        }

        /// <summary>
        /// Called from CalculateTotalNewROB, so every edit to the list re-evaluates whether the
        /// button is enabled.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_adjustInventoryCommand != null)
            {
                _adjustInventoryCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Saves the inventory stock details
        /// </summary>
        /// <returns></returns>
        private async Task AdjustInventoryAsync()
        {
            // If any row fails Validate, nothing is saved or sent and the screen stays open.
            if (StockDetailList != null && StockDetailList.All(x => x.Validate()))
            {
                if (_isFinalSave)
                {
                    // Case of "Add new location (at Adjust Stock screen) and click Update: Corner case
                    // => While navigating back to add spare screen, the selected spare is adjust stock

                    var newLocationStock = StockDetailList.Where(x => string.IsNullOrWhiteSpace(x.PilId) && !x.AdjustROB.HasValue && (x.IsNew || x.IsDirty));
                    if (newLocationStock != null && newLocationStock.Any())
                    {
                        // Rows with no PilId and no AdjustROB that are new or changed get an
                        // adjustment of 0 so they are saved as a location. ToList takes a snapshot
                        // first, because the deferred query filters on AdjustROB, the value being
                        // set.
                        newLocationStock.ToList().ForEach(x => x.AdjustROB = 0);
                    }

                    // Runs before the stock save; a cancellation there is swallowed and the save
                    // still follows.
                    await MapComponentToExistingInventory();

                    await SaveInventoryStockDetailsAsync();
                }
                else
                {
                    // Create list dynamically and send it back to add spare window and add this to the list.
                    List<SearchPartResponseViewModel> spares = null;

                    // If there is no list or no spare, spares stays null, and null is what gets
                    // sent.
                    if (StockDetailList != null && SelectedSpare != null)
                    {
                        var stock = StockDetailList.Where(x => x.IsNew || x.IsDirty);

                        spares = new List<SearchPartResponseViewModel>();

                        // Add only new or changed inventory location stock details.
                        if (stock != null && stock.Any())
                        {
                            foreach (var item in stock)
                            {
                                // Each changed row becomes its own copy of the spare. The part
                                // fields come from SelectedSpare, and the location, condition and
                                // stock fields come from the row, with both AvailableStock and
                                // NewStock taken from ROBAfter.
                                var spare = new SearchPartResponseViewModel(new SearchPartResponse
                                {
                                    PartName = SelectedSpare.PartName,
                                    MakerReferenceNumber = SelectedSpare.MakerReferenceNumber,
                                    DrawingPosition = SelectedSpare.DrawingPosition,
                                    PlateSheetNumber = SelectedSpare.PlateSheetNumber,

                                    ComponentId = SelectedSpare.ComponentId,
                                    ComponentName = SelectedSpare.ComponentName,
                                    PartId = SelectedSpare.PartId,
                                    VesselInventoryId = SelectedSpare.VesselInventoryId,
                                    PwhId = SelectedSpare.PwhId,
                                    PwpId = SelectedSpare.PwpId,
                                    IsCritical = SelectedSpare.IsCritical,

                                    PilId = item.PilId,
                                    AvailableStock = item.ROBAfter,
                                    AdjustStock = item.AdjustROB,
                                    NewStock = item.ROBAfter,
                                    Location = item.LocationName,
                                    LocationId = item.PltId,
                                    Condition = item.SelectedCondition?.AttributeName,
                                    MlaId = item.SelectedCondition?.AttributeId,
                                    IsMappedToJob = SelectedSpare.IsMappedToJob

                                }, NavigationContext);

                                spares.Add(spare);
                            }
                        }

                    }

                    // Recipients registered with the _parentId token receive the list, which may
                    // be empty or null. SaveAction is not invoked on this path.
                    Messenger.Default.Send(spares, _parentId);

                    CloseAfterSave();
                }
            }
        }

        private async Task MapComponentToExistingInventory()
        {
            // The list always holds one item. The service is therefore called only when
            // _componentId is non-blank, and its response is not inspected.
            var request = new List<MapSpareComponent>()
            {
                new MapSpareComponent()
                {
                    VesselInventoryId = _spareDetail.VesselInventoryId,
                    ComponentId = _componentId
                }
            };

            if (request != null && request.Any() && !string.IsNullOrWhiteSpace(_componentId))
            {
                AddIsBusy();
                // Each service call in this class releases the current token and then creates a
                // fresh one before it starts.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();

                try
                {
                    var response = await VMService.DataService.VesselServiceCoreAPI.MapSpareComponent(request, false, token);
                }
                catch (OperationCanceledException)
                {
                    // ignored
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        private async Task SaveInventoryStockDetailsAsync()
        {
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            // Only new or dirty rows are sent, as their underlying Entity objects.
            var request = new InventoryDetailRequest
            {
                VesId = _vesselId,
                StockDetails = StockDetailList
                             .Where(x => (x.IsNew || x.IsDirty))
                             .Select(y => y.Entity).ToList()
            };

            EvraTo.DataServices.Shared.Contracts.UpdateResponse<List<VesselInventoryLocation>> response = null;

            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.SaveVesInventoryStockDetails(request, false, cancelToken);
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
            finally
            {
                RemoveIsBusy();
            }

            // On cancellation or an unsuccessful response there is no alert and no SaveAction, and
            // the screen stays open.
            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Inventory stock updated successfully.");

                SaveAction?.Invoke(true);

                CloseAfterSave();
            }
        }

        private bool CanAdjustInventory()
        {
            // False while the list is not loaded or nothing has been added or edited.
            return StockDetailList != null && StockDetailList.Any(x => x.IsNew || x.IsDirty);
        }

        private RelayCommand _addLocationCommand;
        public RelayCommand AddLocationCommand
        {
            get { return _addLocationCommand ?? (_addLocationCommand = new RelayCommand(NavigateAddLocation)); }
        }

        private void NavigateAddLocation()
        {
            // Passes null as the last argument to the add-location navigation for the current
            // vessel.
            VMService.ModuleNavigationService.Common.NavigateAddInventoryLocation(NavigationContext, _vesselId, null);
        }

        private async Task GetStockSummary()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            // Stays null when the spare has no inventory id or the load is cancelled; the
            // collection is then built from null.
            List<VesselInventoryLocation> data = null;

            try
            {
                if (SelectedSpare != null && !string.IsNullOrWhiteSpace(SelectedSpare.VesselInventoryId))
                {
                    data = await VMService.DataService.VesselServiceCoreAPI.GetInventoryStockDetails(SelectedSpare.VesselInventoryId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
            finally
            {
                RemoveIsBusy();
            }

            // When there is no spare, the previous StockDetailList is left in place.
            if (SelectedSpare != null)
            {
                StockDetailList = new AdjustStockCollectionViewModel(NavigationContext, _vesselId, SelectedSpare.VesselInventoryId, data);

                // Handlers are attached to each newly built list, so both added or removed rows
                // and edited values recompute the totals.
                StockDetailList.CollectionChanged += (sender, e) =>
                {
                    CalculateTotalNewROB();
                };

                StockDetailList.OnValueChanged = () =>
                {
                    CalculateTotalNewROB();
                };
            }
        }

        private void CalculateTotalNewROB()
        {
            // On an empty or missing list the totals keep their last values, but the command state
            // is still refreshed.
            if (StockDetailList != null && StockDetailList.Any())
            {
                RemainingOnBoard = StockDetailList.Where(x => (x.MlaId == InventoryLocationConditionType.Unlocked.GetKeyValue() || x.MlaId == InventoryLocationConditionType.Locked.GetKeyValue()) && x.Quantity.HasValue).Sum(x => x.ROBAfter);
                VesselStock = StockDetailList.Sum(location => location.ROBAfter.GetValueOrDefault());
            }

            RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            // The command is only dropped, not disposed; it is recreated on the next access.
            if (_adjustInventoryCommand != null)
            {
                _adjustInventoryCommand = null;
            }

            if (_stockDetailList != null)
            {
                // Child view models are cleaned up before their references are cleared.
                _stockDetailList.Cleanup();
                _stockDetailList = null;
            }

            if (_selectedSpare != null)
            {
                _selectedSpare.Cleanup();
                _selectedSpare = null;
            }

            _addLocationCommand = null;
            _adjustInventoryCommand = null;

            base.Cleanup();
        }


        public string ComponentId
        {
            get { return _componentId; }
            // Raises the change on every set, even when the value is unchanged; RefreshAsync
            // writes the field directly and raises nothing.
            set
            {
                _componentId = value;
                RaisePropertyChanged(() => ComponentId);
            }
        }

        private void AdjustInventory()
        {
            // Fire and forget: the task is not awaited, so exceptions other than the handled
            // cancellations go unobserved here.
            var task = AdjustInventoryAsync();
        }
    }
}
