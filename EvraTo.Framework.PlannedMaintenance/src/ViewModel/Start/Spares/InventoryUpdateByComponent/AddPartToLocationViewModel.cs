/*
 * Lets the user enter stock quantities for one spare part across vessel locations and sends the
 * changed locations back to the screen that opened it. Refresh reads the selected spare, vessel id
 * and parent id, then starts an unawaited load of the part's inventory detail. That load overlays
 * the selected spare's quantities onto its matching location, builds the editable location list
 * and subscribes to its value changes. Each edit recomputes TotalROB and VesselStock and
 * re-evaluates AddCommand, which is enabled only while some row is new or changed. Running the
 * command validates, messages the changed rows to the parent and closes the view.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.InventoryUpdateByComponent
{
    public class AddPartToLocationViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// The spare row passed in by the opener. It supplies the VivId to load, the PltId and
        /// quantities to overlay, and the part-level fields copied into every row sent back.
        /// </summary>
        private InventoryDetailResponse _selectedInventoryLocation;
        private string _vesselId;
        /// <summary>
        /// Used as the messenger token, so the sent list reaches only recipients registered with
        /// this same token.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Sum of TotalQuantity over all rows, checked by the limit set up in CreateValidations.
        /// </summary>
        private int _vesselStock;
        private InventoryDetailViewModel _inventoryDetails;
        private StockDetailsEditableViewModel _stockLocationList;
        /// <summary>
        /// Sum of new stock only; reconditioned and used quantities are left out.
        /// </summary>
        private int _totalROB;

        private RelayCommand _addCommand;
        #region PublicProperties
        public int VesselStock
        {
            get { return _vesselStock; }
            set { Set(() => VesselStock, ref _vesselStock, value); }
        }
        public InventoryDetailViewModel InventoryDetails
        {
            get { return _inventoryDetails; }
            set { Set(() => InventoryDetails, ref _inventoryDetails, value); }
        }
        public StockDetailsEditableViewModel StockLocationList
        {
            get { return _stockLocationList; }
            set { Set(() => StockLocationList, ref _stockLocationList, value); }
        }
        public int TotalROB
        {
            get { return _totalROB; }
            set { Set(() => TotalROB, ref _totalROB, value); }
        }
        public RelayCommand AddCommand
        {
            get
            {
                // Created lazily on first read; RaiseCommandChanges re-queries CanAdd so the
                // command's enabled state follows the rows' dirty and new flags.
                return _addCommand ?? (_addCommand
                    = new RelayCommand(AddPartToLocation, CanAdd));
            }
        }

        #endregion
        #region Constructor
        public AddPartToLocationViewModel() : base("Add Part to Location", "Add Part to Location", null)
        {
            CreateValidations();
            // Design-time sample data; the location list is left empty and no totals are
            // calculated, so both stay at zero.
            if (IsInDesignMode)
            {
                INavigationContext navigationContext = NavigationContext.DesignContext();
                InventoryDetails = new InventoryDetailViewModel(new InventoryDetail()
                {
                    VesselInventoryName = "Ball Bearing",
                    MakerReferenceNumber = "233/454",
                    PlateSheetNumber = "A71",
                    DrawingPosition = "2445A-85",
                    MappedComponentDetails = new List<ComponentSearchResponse>()
                    {
                        new ComponentSearchResponse()
                        {
                            ComponentName ="ME Alpha Lubricator Booster Pump No.1 & El.Motor",
                            ComponentPosition ="",
                            Designer = "",
                            Model = "",
                            MakerName = ""
                        },
                        new ComponentSearchResponse()
                        {
                            ComponentName ="ME Alpha Lubricator Booster Pump No.1 & El.Motor",
                            ComponentPosition ="",
                            Designer = "",
                            Model = "",
                            MakerName = ""
                        }
                        },
                        StockDetails = new List<InventoryStockDetails>()
                    {
                        new InventoryStockDetails()
                        {
                            LocationName = "Bridge",
                            NewStockQuantity = 2,
                            ReconditionedQuantity = null,
                            UsedStockQuantity = 5
                        }
                    }
                }, navigationContext);
                StockLocationList = new StockDetailsEditableViewModel();
            }
        }
        #endregion
        #region RefreshAysnc
        protected override void Refresh(object parameter)
        {
            if (parameter is Dictionary<string, object> param)
            {
                // Each key is optional: a missing key sets its field to null instead of throwing.
                _selectedInventoryLocation = param.ContainsKey("SelectedSpare") ? param["SelectedSpare"] as InventoryDetailResponse : null;
                _vesselId = param.ContainsKey("VesselId") ? Convert.ToString(param["VesselId"]) : null;
                _parentId = param.ContainsKey("ParentId") ? Convert.ToString(param["ParentId"]) : null;
            } 
            // The load is started without awaiting it, so Refresh returns before the data arrives.
            _ = GetInventoryDetails();
        }

        #endregion
        #region Command Changes
        public override void RaiseCommandChanges()
        {
            if (AddCommand != null)
            {
                AddCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #endregion
        #region Privat Methods

        private void CreateValidations()
        {
            // An empty string means valid; for example, a VesselStock of 1,000,000 yields the
            // error while 999,999 does not.
            AddPropertyValidation(() => VesselStock, () => VesselStock > 999999 ? "Vessel stock cannot be greater than 999,999." : string.Empty);
        }
        private void CalculateVesselStock()
        {
            // With no rows, VesselStock keeps its previous value rather than dropping to zero.
            if (StockLocationList != null && StockLocationList.Any())
            {
                VesselStock = StockLocationList.Sum(location => location.TotalQuantity);
            }
        }
        private void AddPartToLocation()
        {
            // Invalid input keeps the view open and sends nothing.
            if (!Validate())
            {
                return;
            }
            if (StockLocationList != null && StockLocationList.Any())
            {
                // Only rows the user added or edited are sent; unchanged rows are left out.
                var modifiedLocations = StockLocationList.Where(x => x.IsDirty || x.IsNew);
                if (modifiedLocations != null && modifiedLocations.Any())
                {
                    List<InventoryDetailResponseViewModel> modifiedLocationList = new List<InventoryDetailResponseViewModel>();
                    foreach (var location in modifiedLocations)
                    {
                        // Quantities, location name and PltId come from the edited row. Every
                        // part-level field, including TotalQuantity, is copied from the selected
                        // spare, so all sent rows share the same part data.
                        InventoryDetailResponseViewModel _newLocation = new InventoryDetailResponseViewModel(NavigationContext)
                        {
                            NewInventoryStock = location.NewStockQuantity,
                            ReconditionedInventoryStock = location.ReconditionedQuantity,
                            UsedInventoryStock = location.UsedStockQuantity,
                            LocationName = location.LocationName,
                            PltId = location.PltId,
                            VivId = _selectedInventoryLocation.VivId,
                            VesselInventoryName = _selectedInventoryLocation.VesselInventoryName,
                            MakerReferenceNumber = _selectedInventoryLocation.MakerReferenceNumber,
                            DrawingPosition = _selectedInventoryLocation.DrawingPosition,
                            PlateSheetNumber = _selectedInventoryLocation.PlateSheetNumber,
                            IsCritical = _selectedInventoryLocation.IsCritical,
                            IsTechnicalCritical = _selectedInventoryLocation.IsTechnicalCritical,
                            IsOperationalCritical = _selectedInventoryLocation.IsOperationalCritical,
                            TechnicalMinimumStock = _selectedInventoryLocation.TechnicalMinimumStock,
                            OperationalMinimumStock = _selectedInventoryLocation.OperationalMinimumStock,
                            MinimumReorderLevel = _selectedInventoryLocation.MinimumReorderLevel,
                            MinimumStock = _selectedInventoryLocation.MinimumStock,
                            RecommendedROB = _selectedInventoryLocation.RecommendedROB,
                            MeasurementUnit = _selectedInventoryLocation.MeasurementUnit,
                            TotalQuantity = _selectedInventoryLocation.TotalQuantity,
                            ComponentId = _selectedInventoryLocation.ComponentId,
                            ComponentName = _selectedInventoryLocation.ComponentName
                        };
                        modifiedLocationList.Add(_newLocation);
                    }
                    // The message is sent once after the loop, so the parent gets a single
                    // message holding every changed location.
                    Messenger.Default.Send(modifiedLocationList.Select(x => x.Entity).ToList(), _parentId);
                }
            }
            // Also reached when no row was modified, in which case the view closes without sending
            // a message.
            CloseAfterSave();
        }
        private bool CanAdd()
        {
            return StockLocationList != null && StockLocationList.Any(x => x.IsDirty || x.IsNew);
        }

        private async Task GetInventoryDetails()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken canceltoken = CreateCurrentCancelationToken();
            InventoryDetail inventoryDetails = null;            
            try
            {
                if (_selectedInventoryLocation != null && !string.IsNullOrWhiteSpace(_selectedInventoryLocation.VivId))
                {
                    inventoryDetails = await VMService.DataService.VesselServiceCoreAPI.GetInventoryDetailByVivId(_selectedInventoryLocation.VivId, canceltoken);
                }
            }
            catch (OperationCanceledException)
            {
                // On cancellation the method returns before touching the list or subscribing to
                // it; the finally block still removes the busy mark.
                return;
            }
            finally { RemoveIsBusy(); }
            if (inventoryDetails != null)
            {
                InventoryDetails = new InventoryDetailViewModel(inventoryDetails, NavigationContext, true);
                if (inventoryDetails.StockDetails != null && inventoryDetails.StockDetails.Any())
                {
                    if (_selectedInventoryLocation != null)
                    {
                        // The selected spare's quantities replace the stored ones for the first
                        // location with the same PltId, so values the opener already holds show
                        // instead of the loaded ones. A spare with no matching location changes
                        // nothing.
                        InventoryStockDetails existingLocation = inventoryDetails.StockDetails.Where(x => x.PltId == _selectedInventoryLocation.PltId).FirstOrDefault();
                        if (existingLocation != null)
                        {
                            existingLocation.NewStockQuantity = _selectedInventoryLocation.NewInventoryStock;
                            existingLocation.ReconditionedQuantity = _selectedInventoryLocation.ReconditionedInventoryStock;
                            existingLocation.UsedStockQuantity = _selectedInventoryLocation.UsedInventoryStock;
                        }
                    }                   
                }
            }
            // The list is built only on the first load that is not cancelled, and later refreshes
            // keep the existing rows and their edits. When no detail was loaded, it is built from
            // a null stock list.
            if (StockLocationList == null)
            {
                StockLocationList = new StockDetailsEditableViewModel(NavigationContext, _vesselId, inventoryDetails?.StockDetails);
            }
            // Totals are computed once for the initial rows, then again after every edit through
            // OnValueChanged.
            CalculateStockAndRob();
            StockLocationList.OnValueChanged += CalculateStockAndRob;
        }
        private void CalculateTotalROB()
        {
            if (StockLocationList != null && StockLocationList.Any())
            {
                // Nulls count as zero: a row with 2 new stock and a row with none give a TotalROB
                // of 2. With no rows, the previous value is kept.
                TotalROB = StockLocationList.ToList().Sum(x => x.NewStockQuantity.GetValueOrDefault());
            }
            // Runs even when the list is empty, so AddCommand is re-evaluated after every
            // recalculation.
            RaiseCommandChanges();
        }
        private void CalculateStockAndRob()
        {
            CalculateTotalROB();
            CalculateVesselStock();
        }
        #region Override Methods
        public override void Cleanup()
        {
            if (_addCommand != null)
            {
                _addCommand = null;
            }
            if (_selectedInventoryLocation != null)
            {
                _selectedInventoryLocation = null;
            }
            if (InventoryDetails != null)
            {
                InventoryDetails.Cleanup();
                InventoryDetails = null;
            }
            if (StockLocationList != null)
            {
                // The handler is detached before the list is cleaned up, so a later value change
                // cannot call back into this view model.
                StockLocationList.OnValueChanged -= CalculateStockAndRob;
                StockLocationList.Cleanup();
                StockLocationList = null;
            }
            base.Cleanup();
        }
        #endregion
        #endregion

    }
}
