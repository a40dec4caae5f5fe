/*
 * Lets the user pick a vessel inventory item for a component and link a catalogue item to it.
 * Refresh reads the OrderLineParameters, builds a spares list with AutoPage on and the catalogue
 * item's part name, maker reference, drawing position and plate sheet number placed in its
 * request, and selects the first row once loading completes. MapInventoryCommand is enabled only
 * for a selected row with no catalogue link; executing it checks that both sides use the same unit
 * of measure and sends a one-row mapping request, and on success passes the returned row to
 * listeners registered under the parent id and closes the view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public class MapToInventoryViewModel : BaseNavigationViewModel
    {
        #region Constructor
        /// <summary>
        /// In the designer the view model is attached to a design-time navigation context.
        /// </summary>
        public MapToInventoryViewModel() : base("Map to Inventory", "Map to Inventory", new ResourceIcon())
        {
            if (IsInDesignMode)
            {
                HookContext(NavigationContext.DesignContext());
            }
        }
        #endregion

        #region Methods      
        /// <summary>
        /// Any property change on the search request re-evaluates the map command through
        /// OnPropertyChanged.
        /// </summary>
        protected override void Initialise()
        {
            SearchRequest = new VesselInventoryRequestViewModel(NavigationContext, false);
            SearchRequest.PropertyChanged += OnPropertyChanged;
        }
        /// <summary>
        /// A parameter of another type is ignored. The parent id is stored even when the vessel or
        /// component id is missing, but the list is only built when both are present, so otherwise
        /// InventoryList stays as it was.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            _parameter = parameter as OrderLineParameters;
            if (_parameter != null)
            {
                _parentId = _parameter.MapToInventoryViewId;
                if (!string.IsNullOrWhiteSpace(_parameter.VesselId) && !string.IsNullOrWhiteSpace(_parameter.ComponentId))
                {
                    // OnSpareSelected is handed to the collection and SelectedItemChanged is
                    // subscribed, so both paths re-evaluate the map command.
                    InventoryList = new SparesDetailsScrollCollection(NavigationContext, OnSpareSelected)
                    {
                        AutoPage = true
                    };
                    InventoryList.VesselId = _parameter.VesselId;
                    InventoryList.ComponentId = _parameter.ComponentId;
                    InventoryList.OnRefreshComplete = OnRefreshComplete;
                    InventoryList.SelectedItemChanged += OnInventoryListSelectedItemChanged;
                    CatalogueDetails = _parameter.CatalogueDetails;

                    // The spare-part request is seeded with the catalogue item's values before
                    // Refresh, so the first load already uses them; without catalogue details or a
                    // request object these fields are left untouched.
                    if (_parameter.CatalogueDetails != null && InventoryList.SparePartRequest != null)
                    {
                        InventoryList.SparePartRequest.PartName = _parameter.CatalogueDetails.PartName;
                        InventoryList.SparePartRequest.MakerReferenceNumber = _parameter.CatalogueDetails.MakerReferenceNumber;
                        InventoryList.SparePartRequest.DrawingPosition = _parameter.CatalogueDetails.DrawingPosition;
                        InventoryList.SparePartRequest.PlateSheetNumber = _parameter.CatalogueDetails.PlateSheetNumber;
                    }
                    // Refresh runs last so ids, callbacks and filters are all in place before
                    // loading starts.
                    InventoryList.Refresh();
                }
            }
        }
        /// <summary>
        /// The base class's own command changes are raised after the map command's.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_mapInventoryCommand != null)
                _mapInventoryCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        private void OnInventoryListSelectedItemChanged(object sender, EventArgs e)
        {
            RaiseCommandChanges();
        }
        private void OnSpareSelected()
        {
            RaiseCommandChanges();
        }
        /// <summary>
        /// Auto-selects the first loaded row; with an empty result FirstOrDefault gives null and
        /// the map command stays disabled.
        /// </summary>
        private void OnRefreshComplete()
        {
            if (InventoryList != null)
            {
                InventoryList.SelectedItem = InventoryList.FirstOrDefault();
            }
        }

        /// <summary>
        /// Mapping is allowed only for an inventory row not yet tied to a catalogue item: a
        /// CatalogueItemId that is null, empty or whitespace enables the command, any other value
        /// disables it.
        /// </summary>
        private bool CanMapInventory()
        {
            return InventoryList != null && InventoryList.SelectedItem != null && string.IsNullOrWhiteSpace(InventoryList.SelectedItem.CatalogueItemId);
        }
        /// <summary>
        /// Re-checks CanMapInventory because Execute can be called without consulting CanExecute.
        /// Nothing happens when the vessel or component id is blank or when no catalogue details
        /// were passed.
        /// </summary>
        private void MapInventory()
        {
            if (CanMapInventory())
            {
                if (_parameter != null && !string.IsNullOrWhiteSpace(_parameter.VesselId) && !string.IsNullOrWhiteSpace(_parameter.ComponentId))
                {
                    if (_parameter.CatalogueDetails != null)
                    {
                        // Units are compared case-insensitively by upper-casing both, so "ea" and
                        // "EA" match, while "EA" and "PCS" raise the alert and no request is sent.
                        if (_parameter.CatalogueDetails.UnitOfMeasurement.ToUpper() != InventoryList.SelectedItem.MeasurementUnit.ToUpper())
                        {
                            VMService.DialogService.Alert("You cannot map this catalogue item to the selected inventory item because the unit of measures are different for both.");
                        }
                        else
                        {
                            // A fresh token is created for each mapping request after releasing
                            // the current one.
                            ReleaseCurrentCancelationToken();
                            var token = CreateCurrentCancelationToken();
                            // Started without awaiting; the request carries a single row pairing
                            // the selected inventory item's ids and names with the catalogue
                            // item's values and the passed component.
                            _ = MapCatalogueItemAndInventoryAsync(_parameter.VesselId, _parameter.ComponentId, new List<ValidateCatalogueResponse>()
                        {
                            new ValidateCatalogueResponse()
                            {
                                VivId =InventoryList.SelectedItem.VivId,
                                ComponentName=_parameter.ComponentName,
                                PtrId=_parameter.ComponentId,
                                DrawingPosition=InventoryList.SelectedItem.DrawingPosition,
                                MakerReference=InventoryList.SelectedItem.DrawingPosition,
                                VivName=InventoryList.SelectedItem.VesselInventoryName,
                                PlateSheetNumber=InventoryList.SelectedItem.PlateSheetNumber,
                                CatalogueDrawingPosition=_parameter.CatalogueDetails.DrawingPosition,
                                CatalogueMakerReference=_parameter.CatalogueDetails.MakerReferenceNumber,
                                CatalogueItemName=_parameter.CatalogueDetails.PartName,
                                CataloguePlateSheetNumber=_parameter.CatalogueDetails.PlateSheetNumber,
                                CatalogueItemId=_parameter.CatalogueDetails.CidId,
                                CatalogueMeasurementUnitId=_parameter.CatalogueDetails.UnitOfMeasurement
                            }
                        }, token);
                        }

                    }
                }
            }
        }
        /// <summary>
        /// A cancelled call leaves response null and so falls into the error branch, as does a
        /// response whose OperationSuccess is false. On success the first returned row is sent
        /// through the default Messenger with _parentId as token, so only recipients registered
        /// under that token receive it, then a success alert is shown and the view closes.
        /// </summary>
        private async Task MapCatalogueItemAndInventoryAsync(string vesselId, string componentId, List<ValidateCatalogueResponse> parts, CancellationToken token)
        {
            UpdateResponse<List<ValidateCatalogueResponse>> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.PurchasingDataserviceAPI.MapCatalogueItemAndInventory(new MapCatalogueItemAndInventoryRequest
                {
                    VesselId = vesselId,
                    ComponentId = componentId,
                    Request = parts
                }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && response.OperationSuccess)
            {
                Messenger.Default.Send(response.Result.FirstOrDefault(), _parentId);
                VMService.DialogService.AlertOnUI(MessageType.Success, "Inventory Mapped Successfully.");
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Error occured while mapping inventory.");
            }
        }
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }
        /// <summary>
        /// The list and search request are cleaned up before the base, and the command is nulled so
        /// a later read rebuilds it.
        /// </summary>
        public override void Cleanup()
        {
            if (_inventoryList != null)
            {
                _inventoryList.Cleanup();
                _inventoryList = null;
            }
            if (_searchRequest != null)
            {
                _searchRequest.Cleanup();
                _searchRequest = null;
            }
            _mapInventoryCommand = null;
            base.Cleanup();
        }
        #endregion

        #region private members
        private OrderLineParameters _parameter;
        private string _parentId;
        private SparesDetailsScrollCollection _inventoryList;
        private VesselInventoryRequestViewModel _searchRequest;
        private CatalogueDetailsResponseViewModel _catalogueDetails;
        #endregion

        #region properties
        public SparesDetailsScrollCollection InventoryList
        {
            get
            {
                return _inventoryList;
            }
            set
            {
                Set(() => InventoryList, ref _inventoryList, value);
            }
        }
        public VesselInventoryRequestViewModel SearchRequest
        {
            get
            {
                return _searchRequest;
            }
            set
            {
                Set(() => SearchRequest, ref _searchRequest, value);
            }
        }
        public CatalogueDetailsResponseViewModel CatalogueDetails
        {
            get { return _catalogueDetails; }
            set { Set(() => CatalogueDetails, ref _catalogueDetails, value); }
        }
        #endregion

        #region Commands
        private RelayCommand _mapInventoryCommand;
        public RelayCommand MapInventoryCommand
        {
            get
            {
                // Built lazily on first read, with CanMapInventory as its enabled check.
                return _mapInventoryCommand ?? (_mapInventoryCommand = new RelayCommand(MapInventory, CanMapInventory));
            }
        }
        #endregion

    }
}
