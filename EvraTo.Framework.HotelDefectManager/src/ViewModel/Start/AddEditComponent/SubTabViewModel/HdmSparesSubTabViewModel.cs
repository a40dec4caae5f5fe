/*
 * Keeps the list of spare parts mapped to one component for a tab and writes it back into a shared
 * component details object. The list is filled in one of two ways, fixed at construction. In copy
 * mode it is built from the shared entity's mapped spares; otherwise the collection loads itself.
 * Popups send spares back through the Messenger: most replies are keyed by this tab's ID, but one
 * fixed token is received by every live instance. Each incoming spare is wrapped in a new view
 * model and watched for property changes, and any change marks the tab dirty and raises
 * ValuesChanged. SetSave copies the list into the shared entity, and Cleanup unregisters the
 * handlers and releases the list and the shared object.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.HotelDefectManager.ViewModel.Data;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddEditComponent.SubTabViewModel
{
    public class HdmSparesSubTabViewModel : EvraTo.Framework.Common.Module.Patterns.Tabs.TabItemViewModel
    {
        #region Events

        /// <summary>
        /// Called by MakeTabDirty after the tab is marked dirty, on every added spare or spare
        /// property change. Cleanup sets it to null, so the owner is no longer notified after that.
        /// </summary>
        public Action ValuesChanged;

        #endregion

        #region Fields

        /// <summary>
        /// Stamped as VesId on every spare built by GetUpdatedSpares, whatever the spare itself
        /// held, and passed to both navigation popups.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Stamped as PtrId on every saved spare, used to build the collection and sent to both
        /// popups.
        /// </summary>
        private string _componentId;
        /// <summary>
        /// Set once by the constructor. It chooses between the two load paths in Refresh, and
        /// between saving every spare or only dirty and new ones in SetSave and GetUpdatedSpares.
        /// </summary>
        private bool _isCopySpares;
        private HDMSparesDetailsCollection _spareDetailsList;
        /// <summary>
        /// Its Entity.MappedSpareParts is the source of the list in copy mode and the target of
        /// SetSave in both modes. Cleanup calls Cleanup on it, so this tab ends its lifetime.
        /// </summary>
        private HDMComponentDetailsViewModel _sharedObject;
        private bool _isInViewMode;
        private RelayCommand _mapSpareCommand;
        private RelayCommand _addSparesCommand;

        #endregion
        #region Properties

        public HDMSparesDetailsCollection SpareDetailsList
        {
            get => _spareDetailsList;
            set => Set(() => SpareDetailsList, ref _spareDetailsList, value);
        }

        public HDMComponentDetailsViewModel SharedObject
        {
            get => _sharedObject;
            set => Set(() => SharedObject, ref _sharedObject, value);
        }

        public bool IsInViewMode
        {
            get
            {
                return _isInViewMode;
            }
            set
            {
                // Set returns true only when the value really changes, so the list is updated only
                // then. Command availability is re-queried by DisableViewMode through
                // RaiseCommandChanges.
                if (Set(() => IsInViewMode, ref _isInViewMode, value))
                {
                    OnIsInViewModeChanged();
                }
            }
        }

        /// <summary>
        /// Created on first read. It can execute only while the tab is not in view mode.
        /// </summary>
        public RelayCommand MapSpareCommand => _mapSpareCommand ?? (_mapSpareCommand = new RelayCommand(MapSpare, CanMapSpare));

        /// <summary>
        /// It has no can-execute predicate, so the command itself never disables adding spares.
        /// </summary>
        public RelayCommand AddSparesCommand => _addSparesCommand ?? (_addSparesCommand = new RelayCommand(NavigateAddSpares));

        #endregion

        #region Constructors

        /// <summary>
        /// The handlers keyed by ID receive only messages sent with this tab's ID, which MapSpare
        /// and NavigateAddSpares pass to their popups. The "MapSpareFromComponent" token is a fixed
        /// string, so every registered instance receives those messages.
        /// </summary>
        public HdmSparesSubTabViewModel(INavigationContext context, string vesselId, string componentId, HDMComponentDetailsViewModel sharedObject, bool isCopySpares) : base(context, "SPARES", true, true)
        {
            // Receives the parts chosen in the add-spares flow; AddAddtionalParts turns each into
            // a new spare row.
            Messenger.Default.Register<EntityChangedMessage<List<SearchPartResponseViewModel>>>(recipient: this, token: ID, action: AddAddtionalParts);
            // Receives a single ready-made spare view model and adds it as it is.
            Messenger.Default.Register<SearchSparePartResponseViewModel>(
                recipient: this,
                token: ID,
                action: AddNewSpare);
            // Receives spares picked from another component; MapSparesFromComponent copies each
            // one into a fresh row.
            Messenger.Default.Register<EntityChangedMessage<List<SearchSparePartResponseViewModel>>>(
                recipient: this,
                token: "MapSpareFromComponent",
                action: MapSparesFromComponent);
            SharedObject = sharedObject;
            _vesselId = vesselId;
            _componentId = componentId;
            _isCopySpares = isCopySpares;
            this.Parameter = componentId;
        }

        /// <summary>
        /// Design-time constructor: it registers no handlers and stores no ids, so Refresh would
        /// work with null ids.
        /// </summary>
        public HdmSparesSubTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "SPARES", false, false)
        {
            if (IsInDesignMode)
            {
                // Code for design-time.
            }
        }

        /// <summary>
        /// Attached to every spare row; any property change on any row marks the whole tab dirty.
        /// </summary>
        private void SpareSubTabViewModel_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            MakeTabDirty();
        }

        #endregion
        #region Methods

        /// <summary>
        /// The parameter is not used. In copy mode, if SharedObject or its Entity is null, nothing
        /// happens and SpareDetailsList stays as it was, possibly null.
        /// </summary>
        public override void Refresh(object parameter)
        {
            if (_isCopySpares)
            {
                if (SharedObject != null && SharedObject.Entity != null)
                {
                    // Taken before the list is created, so mapped spares are copied in only on the
                    // first Refresh of copy mode.
                    var isNewList = SpareDetailsList == null;
                    if (SpareDetailsList == null)
                    {
                        SpareDetailsList = new HDMSparesDetailsCollection(NavigationContext, _componentId);
                    }
                    if (isNewList && SharedObject.Entity.MappedSpareParts != null && SharedObject.Entity.MappedSpareParts.Any())
                    {
                        // Each mapped spare is wrapped as a new view model, so later edits do not
                        // touch the source entity objects. They are added only when the list is
                        // first created, so a later refresh does not append them again.
                        SpareDetailsList.AddRange(SharedObject.Entity.MappedSpareParts.Select(x => TransformCopySpare(x)));
                        // Rows added through AddRange are subscribed here directly.
                        SpareDetailsList.ToList().ForEach(x => x.PropertyChanged += SpareSubTabViewModel_PropertyChanged);
                        // Recomputed after the copied spares are in place.
                        SpareDetailsList.UpdateSparesCount();
                    }
                    // Passed down so the collection follows the tab's view mode.
                    SpareDetailsList.IsInViewMode = IsInViewMode;
                    // Another handler is attached on each Refresh. On any collection change that
                    // leaves at least one row, it subscribes every current row and recounts. If
                    // the list becomes empty, the count is not recomputed.
                    SpareDetailsList.CollectionChanged += (sender, eventArgs) =>
                    {
                        if (SpareDetailsList != null && SpareDetailsList.Any())
                        {
                            SpareDetailsList.ToList().ForEach(x => x.PropertyChanged += SpareSubTabViewModel_PropertyChanged);
                            SpareDetailsList.UpdateSparesCount();
                        }
                    };
                }
            }
            else
            {
                // Non-copy mode loads the spares through the collection itself.
                GetSpareParts();
            }
        }

        /// <summary>
        /// Transform copy spare
        /// </summary>
        /// <param name="spare"></param>
        /// <returns></returns>
        private SearchSparePartResponseViewModel TransformCopySpare(HDMComponentMappedSpares spare)
        {
            // Copies the spare field by field into a new response object. PtrId and VesId are
            // taken from the source here, but GetUpdatedSpares replaces them with this tab's ids
            // when saving.
            SearchSparePartResponse response = new SearchSparePartResponse()
            {
                ParentPtrId = spare.ParentPtrId,
                PtrId = spare.PtrId,
                UsedStockValue = spare.UsedStockValue,
                ReconditionedStockValue = spare.ReconditionedStockValue,
                NewStockValue = spare.NewStockValue,
                ComponentName = spare.ComponentName,
                VesselInventoryLocationDetails = spare.VesselInventoryLocationDetails,
                IsDeleted = spare.IsDeleted,
                MinimumReorderLevel = spare.MinimumReorderLevel,
                NumberFitted = spare.NumberFitted,
                PendingSparesCount = spare.PendingSparesCount,
                EstimatedPrice = spare.EstimatedPrice,
                IsCritical = spare.IsCritical,
                RemainingOnBoard = spare.RemainingOnBoard,
                RecommendedROB = spare.RecommendedROB,
                OperationalMinimumStock = spare.OperationalMinimumStock,
                TechnicalMinimumStock = spare.TechnicalMinimumStock,
                VivId = spare.VivId,
                ParId = spare.ParId,
                VesId = spare.VesId,
                VesselInventoryName = spare.VesselInventoryName,
                IsConsumable = spare.IsConsumable,
                IsTechnicalCritical = spare.IsTechnicalCritical,
                RequestedQuantity = spare.RequestedQuantity,
                IsOperationalCritical = spare.IsOperationalCritical,
                MappedComponentsCount = spare.MappedComponentsCount,
                IsCertificateRequired = spare.IsCertificateRequired,
                MakerReferenceNumber = spare.MakerReferenceNumber,
                DrawingPosition = spare.DrawingPosition,
                PlateSheetNumber = spare.PlateSheetNumber,
                MeasurementUnit = spare.MeasurementUnit,
                IsDangerousGoods = spare.IsDangerousGoods,
                Remark = spare.Remark
            };

            return new SearchSparePartResponseViewModel(response, NavigationContext);
        }
        /// <summary>
        /// The collection is created only if it does not yet exist, so later calls reload the same
        /// instance.
        /// </summary>
        private void GetSpareParts()
        {
            //Initializing and loading the SpareDetailsList
            if (SpareDetailsList == null)
            {
                SpareDetailsList = new HDMSparesDetailsCollection(NavigationContext, _componentId);
            }
            SpareDetailsList.IsInViewMode = IsInViewMode;
            // IsInViewMode is passed to the collection before its Refresh call.
            SpareDetailsList.Refresh();

            // Same handler as in copy mode: it resubscribes all rows and recounts whenever the
            // collection changes and is not empty.
            SpareDetailsList.CollectionChanged += (sender, eventArgs) =>
            {
                if (SpareDetailsList != null && SpareDetailsList.Any())
                {
                    SpareDetailsList.ToList().ForEach(x => x.PropertyChanged += SpareSubTabViewModel_PropertyChanged);
                    SpareDetailsList.UpdateSparesCount();
                }
            };
        }

        /// <summary>
        /// Writes the spares into the shared entity. If the list is null or empty, MappedSpareParts
        /// is left untouched in both modes, so clearing every row does not write an empty list.
        /// </summary>
        public void SetSave()
        {
            if (_isCopySpares)
            {
                // Copy mode writes the whole list whenever it has at least one row, changed or
                // not.
                if (SharedObject != null && _sharedObject.Entity != null && SpareDetailsList != null && SpareDetailsList.Any())
                {
                    SharedObject.Entity.MappedSpareParts = GetUpdatedSpares();
                }
            }
            else
            {
                // Normal mode writes only when at least one row is dirty or new. For example, with
                // three rows and one dirty, MappedSpareParts is replaced by a one-item list.
                if (SharedObject != null && _sharedObject.Entity != null && SpareDetailsList != null && SpareDetailsList.Any(x => x.IsDirty || x.IsNew))
                {
                    SharedObject.Entity.MappedSpareParts = GetUpdatedSpares();
                }
            }
        }

        /// <summary>
        /// Returns an empty list when the shared entity or the spare list is missing or empty.
        /// Otherwise it builds one new HDMComponentMappedSpares per chosen row.
        /// </summary>
        private List<HDMComponentMappedSpares> GetUpdatedSpares()
        {
            List<HDMComponentMappedSpares> updatedSpares = new List<HDMComponentMappedSpares>();
            if (SharedObject != null && _sharedObject.Entity != null && SpareDetailsList != null && SpareDetailsList.Any())
            {
                if (_isCopySpares)
                {
                    // Copy mode takes every row, including rows flagged deleted; the deletion
                    // travels as IsDeleted. Each flag goes through Convert.ToBoolean, so a null
                    // flag is saved as false.
                    SpareDetailsList
                   .Select(x => x.Entity)
                   .ToList()
                   .ForEach(spare => updatedSpares.Add(new HDMComponentMappedSpares
                   {
                       ComponentName = spare.ComponentName,
                       DrawingPosition = spare.DrawingPosition,
                       EstimatedPrice = spare.EstimatedPrice,
                       IsCertificateRequired = Convert.ToBoolean(spare.IsCertificateRequired),
                       IsConsumable = spare.IsConsumable,
                       IsCritical = Convert.ToBoolean(spare.IsCritical),
                       IsDangerousGoods = Convert.ToBoolean(spare.IsDangerousGoods),
                       IsDeleted = spare.IsDeleted,
                       IsOperationalCritical = Convert.ToBoolean(spare.IsOperationalCritical),
                       IsTechnicalCritical = Convert.ToBoolean(spare.IsTechnicalCritical),
                       MakerReferenceNumber = spare.MakerReferenceNumber,
                       MappedComponentsCount = spare.MappedComponentsCount,
                       MeasurementUnit = spare.MeasurementUnit,
                       MinimumReorderLevel = spare.MinimumReorderLevel,
                       NewStockValue = spare.NewStockValue,
                       NumberFitted = spare.NumberFitted,
                       OperationalMinimumStock = spare.OperationalMinimumStock,
                       ParentPtrId = spare.ParentPtrId,
                       ParId = spare.ParId,
                       PendingSparesCount = spare.PendingSparesCount,
                       PlateSheetNumber = spare.PlateSheetNumber,
                       PtrId = _componentId,
                       RecommendedROB = spare.RecommendedROB,
                       ReconditionedStockValue = spare.ReconditionedStockValue,
                       RemainingOnBoard = spare.RemainingOnBoard,
                       Remark = spare.Remark,
                       RequestedQuantity = spare.RequestedQuantity,
                       TechnicalMinimumStock = spare.TechnicalMinimumStock,
                       UsedStockValue = spare.UsedStockValue,
                       VesId = _vesselId,
                       VesselInventoryLocationDetails = spare.VesselInventoryLocationDetails,
                       VesselInventoryName = spare.VesselInventoryName,
                       VivId = spare.VivId
                   }));
                }
                else
                {
                    // Only rows that are dirty or new are sent, with the same field mapping and
                    // the same stamping of PtrId and VesId as in copy mode.
                    SpareDetailsList
                   .Where(x => x.IsDirty || x.IsNew)
                   .Select(x => x.Entity)
                   .ToList()
                   .ForEach(spare => updatedSpares.Add(new HDMComponentMappedSpares
                   {
                       ComponentName = spare.ComponentName,
                       DrawingPosition = spare.DrawingPosition,
                       EstimatedPrice = spare.EstimatedPrice,
                       IsCertificateRequired = Convert.ToBoolean(spare.IsCertificateRequired),
                       IsConsumable = spare.IsConsumable,
                       IsCritical = Convert.ToBoolean(spare.IsCritical),
                       IsDangerousGoods = Convert.ToBoolean(spare.IsDangerousGoods),
                       IsDeleted = spare.IsDeleted,
                       IsOperationalCritical = Convert.ToBoolean(spare.IsOperationalCritical),
                       IsTechnicalCritical = Convert.ToBoolean(spare.IsTechnicalCritical),
                       MakerReferenceNumber = spare.MakerReferenceNumber,
                       MappedComponentsCount = spare.MappedComponentsCount,
                       MeasurementUnit = spare.MeasurementUnit,
                       MinimumReorderLevel = spare.MinimumReorderLevel,
                       NewStockValue = spare.NewStockValue,
                       NumberFitted = spare.NumberFitted,
                       OperationalMinimumStock = spare.OperationalMinimumStock,
                       ParentPtrId = spare.ParentPtrId,
                       ParId = spare.ParId,
                       PendingSparesCount = spare.PendingSparesCount,
                       PlateSheetNumber = spare.PlateSheetNumber,
                       PtrId = _componentId,
                       RecommendedROB = spare.RecommendedROB,
                       ReconditionedStockValue = spare.ReconditionedStockValue,
                       RemainingOnBoard = spare.RemainingOnBoard,
                       Remark = spare.Remark,
                       RequestedQuantity = spare.RequestedQuantity,
                       TechnicalMinimumStock = spare.TechnicalMinimumStock,
                       UsedStockValue = spare.UsedStockValue,
                       VesId = _vesselId,
                       VesselInventoryLocationDetails = spare.VesselInventoryLocationDetails,
                       VesselInventoryName = spare.VesselInventoryName,
                       VivId = spare.VivId
                   }));
                }
            }
            // Never null, so callers can assign it directly to MappedSpareParts.
            return updatedSpares;
        }

        /// <summary>
        /// A null message is ignored. The row is flagged both as first-time added and as dirty, so
        /// normal-mode SetSave will include it.
        /// </summary>
        private void AddNewSpare(SearchSparePartResponseViewModel newSpare)
        {
            if (newSpare != null)
            {
                newSpare.PropertyChanged += SpareSubTabViewModel_PropertyChanged;
                newSpare.IsFirstTimeAdded = true;
                newSpare.AddIsDirty();
                // If the list has not been built yet, the spare is dropped and the tab is not
                // marked dirty.
                if (SpareDetailsList != null)
                {
                    SpareDetailsList.Add(newSpare);
                    MakeTabDirty();
                }
            }
        }

        /// <summary>
        /// Reloads through GetSpareParts only when success is true; on false it does nothing.
        /// </summary>
        private void RefreshSpares(bool success)
        {
            if (success)
            {
                GetSpareParts();
            }
        }

        /// <summary>
        /// Makes bound controls re-query CanExecute, which MapSpareCommand ties to IsInViewMode.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (AddSparesCommand != null) { AddSparesCommand.RaiseCanExecuteChanged(); }
            if (MapSpareCommand != null) { MapSpareCommand.RaiseCanExecuteChanged(); }
        }
        /// <summary>
        /// Each chosen part becomes a new row under a new entity. Some source fields map to
        /// different names: VesselInventoryId goes to VivId, PartName to VesselInventoryName and
        /// IsShared to HasMultipleMappedComponents. Unlike AddNewSpare, these rows are not flagged
        /// dirty here.
        /// </summary>
        private void AddAddtionalParts(EntityChangedMessage<List<SearchPartResponseViewModel>> selectedSpares)
        {
            if (selectedSpares != null && selectedSpares.Entity != null && selectedSpares.Entity.Any())
            {
                foreach (SearchPartResponseViewModel selectedSpare in selectedSpares.Entity)
                {
                    // Clears the selection flag on the incoming item.
                    selectedSpare.IsSelected = false;
                    SearchSparePartResponseViewModel spare = new SearchSparePartResponseViewModel(NavigationContext)
                    {
                        Entity = new SearchSparePartResponse
                        {
                            VivId = selectedSpare.VesselInventoryId,
                            VesselInventoryName = selectedSpare.PartName,
                            MakerReferenceNumber = selectedSpare.MakerReferenceNumber,
                            DrawingPosition = selectedSpare.DrawingPosition,
                            PlateSheetNumber = selectedSpare.PlateSheetNumber,
                            EstimatedPrice = selectedSpare.EstimatedPrice,
                            IsCertificateRequired = selectedSpare.IsCertificateRequired,
                            IsDangerousGoods = selectedSpare.IsDangerousGoods,
                            IsCritical = selectedSpare.IsCritical,
                            IsOperationalCritical = selectedSpare.IsOperationalCritical,
                            IsTechnicalCritical = selectedSpare.IsTechnicalCritical,
                            MeasurementUnit = selectedSpare.MeasurUnit,
                            MinimumStock = selectedSpare.MinimunStock,
                            RemainingOnBoard = selectedSpare.QuantityROB,
                            RecommendedROB = selectedSpare.RecommendedQuantity,
                            ParId = selectedSpare.PartId,
                            OperationalMinimumStock = selectedSpare.OperationalMinimumStock
                        },
                        IsFirstTimeAdded = true,
                        HasMultipleMappedComponents = selectedSpare.IsShared
                    };
                    spare.PropertyChanged += SpareSubTabViewModel_PropertyChanged;
                    SpareDetailsList.Add(spare);
                }
            }
            // Runs even when the message was null or empty, so the tab is marked dirty and
            // ValuesChanged fires with nothing added.
            MakeTabDirty();
        }
        /// <summary>
        /// Same pattern as AddAddtionalParts, but it also checks that SpareDetailsList exists.
        /// Fields are copied into a fresh row rather than adding the incoming view model itself.
        /// </summary>
        private void MapSparesFromComponent(EntityChangedMessage<List<SearchSparePartResponseViewModel>> selectedSpares)
        {
            if (SpareDetailsList != null && selectedSpares != null && selectedSpares.Entity != null && selectedSpares.Entity.Any())
            {
                foreach (SearchSparePartResponseViewModel selectedSpare in selectedSpares.Entity)
                {
                    selectedSpare.IsSelected = false;
                    SearchSparePartResponseViewModel spare = new SearchSparePartResponseViewModel(NavigationContext)
                    {
                        Entity = new SearchSparePartResponse
                        {
                            VivId = selectedSpare.VivId,
                            VesselInventoryName = selectedSpare.VesselInventoryName,
                            MakerReferenceNumber = selectedSpare.MakerReferenceNumber,
                            DrawingPosition = selectedSpare.DrawingPosition,
                            PlateSheetNumber = selectedSpare.PlateSheetNumber,
                            EstimatedPrice = selectedSpare.EstimatedPrice,
                            IsCertificateRequired = selectedSpare.IsCertificateRequired,
                            IsDangerousGoods = selectedSpare.IsDangerousGoods,
                            IsCritical = selectedSpare.IsCritical,
                            IsOperationalCritical = selectedSpare.IsOperationalCritical,
                            IsTechnicalCritical = selectedSpare.IsTechnicalCritical,
                            MeasurementUnit = selectedSpare.MeasurementUnit,
                            MinimumStock = selectedSpare.MinimumStock,
                            RemainingOnBoard = selectedSpare.RemainingOnBoard,
                            RecommendedROB = selectedSpare.RecommendedROB,
                            ParId = selectedSpare.ParId,
                            OperationalMinimumStock = selectedSpare.OperationalMinimumStock
                        },
                        IsFirstTimeAdded = true,
                        HasMultipleMappedComponents = selectedSpare.HasMultipleMappedComponents
                    };
                    spare.PropertyChanged += SpareSubTabViewModel_PropertyChanged;
                    SpareDetailsList.Add(spare);
                }
            }
            // Like AddAddtionalParts, this marks the tab dirty even when no spare was added.
            MakeTabDirty();
        }
        /// <summary>
        /// Marks this tab dirty first, then notifies the owner.
        /// </summary>
        private void MakeTabDirty()
        {
            AddIsDirty();
            if (ValuesChanged != null)
            {
                ValuesChanged();
            }
        }

        /// <summary>
        /// Collects the VivId of every row not flagged deleted and passes them to the mapping popup
        /// with this tab's ID as reply token. With no live rows, an empty list is passed.
        /// </summary>
        private void MapSpare()
        {
            List<string> partIds = new List<string>();
            if (SpareDetailsList != null && SpareDetailsList.Any(x => !x.IsDeleted))
            {
                partIds.AddRange(SpareDetailsList.Where(x => !x.IsDeleted).Select(x => x.VivId).ToList());
            }
            VMService.ModuleNavigationService.HotelDefectManager.NavigateAddEditHotelDefectMapSparesNavigationView(NavigationContext, _vesselId, _componentId, ID, partIds, false);
        }

        /// <summary>
        /// Reads IsInViewMode when the command is queried, so it only reflects a change after
        /// RaiseCanExecuteChanged.
        /// </summary>
        private bool CanMapSpare()
        {
            return !IsInViewMode;
        }

        /// <summary>
        /// Navigates to Add Spares popup
        /// </summary>
        private void NavigateAddSpares()
        {
            // The add-spares popup receives ParId values, not the VivId values that MapSpare
            // sends, and gets null rather than an empty list when there are no live rows. ParentId
            // carries this tab's ID, the same token the constructor used for its handlers.
            OrderLineParameters orderLineParameters = new OrderLineParameters(NavigationContext)
            {
                ComponentId = _componentId,
                ComponentName = SharedObject != null ? SharedObject.ComponentName : string.Empty,
                VesselId = _vesselId,
                IsPopupOriginComponent = true,
                ParentId = ID,
                AddedPartIds = SpareDetailsList != null && SpareDetailsList.Any(spare => !spare.IsDeleted)
                ? SpareDetailsList.Where(spare => !spare.IsDeleted).Select(spare => spare.ParId).ToList()
                : null
            };
            VMService.ModuleNavigationService.HotelDefectManager.NavigateMapSparesDailogue(NavigationContext, orderLineParameters);
        }

        /// <summary>
        /// Leaves view mode and re-enables editing.
        /// </summary>
        public void DisableViewMode()
        {
            IsInViewMode = false;
            if (SpareDetailsList != null)
            {
                // Pushed again even if IsInViewMode was already false, when the setter would not
                // have passed it on.
                SpareDetailsList.IsInViewMode = IsInViewMode;
            }
            // Refreshes command availability so MapSpareCommand becomes enabled.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Reached only from the IsInViewMode setter after a real change.
        /// </summary>
        private void OnIsInViewModeChanged()
        {
            if (SpareDetailsList != null)
            {
                SpareDetailsList.IsInViewMode = IsInViewMode;
            }
        }
        /// <summary>
        /// Releases everything this tab owns. Nulling the command fields means a later read of the
        /// command properties would create new commands.
        /// </summary>
        public override void Cleanup()
        {
            if (ValuesChanged != null)
            {
                ValuesChanged = null;
            }
            if (_mapSpareCommand != null)
            {
                _mapSpareCommand = null;
            }
            if (_addSparesCommand != null)
            {
                _addSparesCommand = null;
            }
            if (SpareDetailsList != null)
            {
                // The collection is cleaned up before the reference is dropped; the property
                // setter raises change notification for the null.
                SpareDetailsList.Cleanup();
                SpareDetailsList = null;
            }
            if (_sharedObject != null)
            {
                // Both this tab and the shared object are ended here, so the owner should not use
                // SharedObject after this call.
                _sharedObject.Cleanup();
                _sharedObject = null;
            }

            // Each Unregister uses the same type, token and action as its matching Register in the
            // constructor, so all three handlers are removed.
            Messenger.Default.Unregister<EntityChangedMessage<List<SearchSparePartResponseViewModel>>>(recipient: this, token: "MapSpareFromComponent", action: MapSparesFromComponent);
            Messenger.Default.Unregister<EntityChangedMessage<List<SearchPartResponseViewModel>>>(recipient: this, token: ID, action: AddAddtionalParts);
            Messenger.Default.Unregister<SearchSparePartResponseViewModel>(
                recipient: this,
                token: ID,
                action: AddNewSpare);
            base.Cleanup();
        }

        #endregion
    }
}
