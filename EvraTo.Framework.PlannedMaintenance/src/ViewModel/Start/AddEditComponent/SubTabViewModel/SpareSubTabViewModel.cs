/*
 * Spares tab of the component add/edit screen, holding a SpareDetailsCollection of spare rows. The
 * constructor registers three Messenger handlers that add rows from dialogs: two use this tab's ID
 * as the token, and one uses the fixed token "MapSpareFromComponent". Refresh either seeds the
 * list from SharedObject's mapped parts (copy mode) or loads it through the collection's own
 * Refresh. Every row's PropertyChanged is routed to MakeTabDirty, which marks the tab dirty and
 * invokes ValuesChanged. SetSave writes the new and dirty rows back onto SharedObject.Entity.
 * Cleanup unregisters the same handler and token pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel
{
    public class SpareSubTabViewModel : TabItemViewModel
    {
        #region Actions

        /// <summary>
        /// Invoked by MakeTabDirty whenever a row changes or rows are added, and set to null in
        /// Cleanup.
        /// </summary>
        public Action ValuesChanged;

        #endregion

        #region Variables

        private string _vesselId;
        private string _componentId;
        /// <summary>
        /// Chooses the Refresh path: true seeds rows from SharedObject.Entity.MappedSpareParts,
        /// false loads them through GetSpareParts.
        /// </summary>
        private bool _isCopySpares;
        private SpareDetailsCollection _spareDetailsList;

        /// <summary>
        /// Source of the copied mapped parts, target of SetSave, and the PtrId checked by
        /// HasTabRights. Cleanup also cleans it up.
        /// </summary>
        private ComponentMainViewModel _sharedObject;

        private bool _isInViewMode;
        private bool _isControlEnabled;
        #endregion

        #region Commands

        private RelayCommand _mapSpareCommand;
        private RelayCommand _addSparesCommand;
        #endregion

        #region Properties

        public SpareDetailsCollection SpareDetailsList
        {
            get => _spareDetailsList;
            set => Set(() => SpareDetailsList, ref _spareDetailsList, value);
        }

        public ComponentMainViewModel SharedObject
        {
            get => _sharedObject;
            set => Set(() => SharedObject, ref _sharedObject, value);
        }

        public bool IsInViewMode
        {
            get => _isInViewMode;
            set
            {
                if (this.Set(() => IsInViewMode, ref _isInViewMode, value))
                {
                    OnIsInViewModeChanged();
                }
            }
        }

        /// <summary>
        /// Returns true without a security lookup only when SharedObject exists and its PtrId is
        /// blank. A null SharedObject or a non-blank PtrId falls through to the module permission
        /// check, so each read may query the service.
        /// </summary>
        public bool HasTabRights
        {
            get
            {
                if (SharedObject != null && string.IsNullOrWhiteSpace(SharedObject.PtrId))
                {
                    return true;
                }
                else
                {
                    return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "9DCC3C92-6330-4ED1-9CB9-049107350115").Permission;
                }
            }
        }

        public bool IsControlEnabled
        {
            get => _isControlEnabled;
            set => Set(() => IsControlEnabled, ref _isControlEnabled, value);
        }


        public RelayCommand MapSpareCommand
        {
            get
            {
                // Created on first access. Its can-execute state (not in view mode) is re-queried
                // only when RaiseCommandChanges runs.
                return _mapSpareCommand ?? (_mapSpareCommand = new RelayCommand(MapSpare, CanMapSpare));
            }
        }
        public RelayCommand AddSparesCommand
        {
            get
            {
                return _addSparesCommand ?? (_addSparesCommand = new RelayCommand(NavigateAddSpares, CanAddSpare));
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Handlers keyed by ID receive only messages sent with this instance's ID as the token.
        /// NavigateAddSpares and MapSpare pass ID to the dialogs they open, which ties replies to
        /// this tab.
        /// </summary>
        public SpareSubTabViewModel(INavigationContext context, string vesselId, string componentId, ComponentMainViewModel sharedObject, bool isCopySpares) : base(context, "SPARES", true, true)
        {
            Messenger.Default.Register<EntityChangedMessage<List<SearchPartResponseViewModel>>>(this, ID, AddAddtionalParts);
            Messenger.Default.Register<SearchSparePartResponseViewModel>(this, ID, AddNewSpare);
            Messenger.Default.Register<EntityChangedMessage<List<SearchSparePartResponseViewModel>>>(this, "MapSpareFromComponent", MapSparesFromComponent);
            SharedObject = sharedObject;
            _vesselId = vesselId;
            _componentId = componentId;
            _isCopySpares = isCopySpares;
            Parameter = componentId;
        }

        /// <summary>
        /// Design-time constructor with a design navigation context. It fills SpareDetailsList with
        /// an empty collection only when IsInDesignMode is true.
        /// </summary>
        public SpareSubTabViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "SPARES", false, false)
        {
            if (IsInDesignMode)
            {
                SpareDetailsList = new SpareDetailsCollection();
            }
        }
        #endregion

        #region Methods
        public override void Refresh(object parameter)
        {

            if (_isCopySpares)
            {
                if (SharedObject != null && SharedObject.Entity != null)
                {
                    // Captured before the list is created, so the mapped parts are added only on
                    // the call that creates it.
                    var isNewList = SpareDetailsList == null;
                    if (SpareDetailsList == null)
                    {
                        SpareDetailsList = new SpareDetailsCollection(NavigationContext, _componentId, _vesselId);
                    }
                    if (isNewList && SharedObject.Entity.MappedSpareParts != null && SharedObject.Entity.MappedSpareParts.Any())
                    {
                        // AddRange runs only when the list is first created, so a later refresh
                        // in copy mode does not append the same mapped parts again.
                        SpareDetailsList.AddRange(SharedObject.Entity.MappedSpareParts.Select(x => new SearchSparePartResponseViewModel(x, NavigationContext)));
                    }
                    // Copies the tab's view mode onto the collection so its rows follow the same
                    // editable state.
                    SpareDetailsList.IsInViewMode = IsInViewMode;

                    // After each collection change, every current row gets the dirty handler
                    // attached. Unlike the GetSpareParts path, this handler does not call
                    // UpdateSparesCount.
                    SpareDetailsList.CollectionChanged += (sender, eventArgs) =>
                    {
                        if (SpareDetailsList != null && SpareDetailsList.Any())
                        {
                            SpareDetailsList.ToList().ForEach(x => x.PropertyChanged += SpareSubTabViewModel_PropertyChanged);
                        }
                    };
                }
            }
            else
            {
                // Outside copy mode, rows come from the collection's own load, keyed by component
                // and vessel.
                GetSpareParts();
            }
            
        }

        /// <summary>
        /// Reuses an existing list instead of replacing it. It then syncs view mode, calls Refresh
        /// on the collection, and subscribes to later collection changes.
        /// </summary>
        private void GetSpareParts()
        {
            if (SpareDetailsList == null)
            {
                SpareDetailsList = new SpareDetailsCollection(NavigationContext, _componentId, _vesselId);
            }
            SpareDetailsList.IsInViewMode = IsInViewMode;
            SpareDetailsList.Refresh();


            SpareDetailsList.CollectionChanged += (sender, eventArgs) =>
            {
                if (SpareDetailsList != null && SpareDetailsList.Any())
                {
                    SpareDetailsList.ToList().ForEach(x => x.PropertyChanged += SpareSubTabViewModel_PropertyChanged);
                    // Recounts the spares after each change, once rows have been rewired to mark
                    // the tab dirty.
                    SpareDetailsList.UpdateSparesCount();
                }
            };
        }

        private void SpareSubTabViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            MakeTabDirty();
        }

        /// <summary>
        /// Only rows that are new or dirty are written back. For example, with 5 rows of which 2
        /// are dirty and 1 is new, MappedSpareParts becomes those 3 entities. When none qualify,
        /// the existing value is left as it is.
        /// </summary>
        public void SetSave()
        {
            if (SharedObject != null && SpareDetailsList != null && SpareDetailsList.Any(x => x.IsDirty || x.IsNew))
            {
                // SharedObject.Entity is not null-checked here, only SharedObject itself.
                SharedObject.Entity.MappedSpareParts = SpareDetailsList.Where(x => x.IsDirty || x.IsNew).Select(x => x.Entity).ToList();
            }
        }

        /// <summary>
        /// Handles a single spare sent with this tab's ID. It wraps the incoming Entity in a new
        /// row model flagged as first-time added, and marks the tab dirty only when the list exists
        /// to receive it.
        /// </summary>
        private void AddNewSpare(SearchSparePartResponseViewModel newSpareDetails)
        {
            if (newSpareDetails != null)
            {
                var spareDetailsViewModel = new SearchSparePartResponseViewModel(NavigationContext) { Entity = newSpareDetails.Entity };
                spareDetailsViewModel.PropertyChanged += SpareSubTabViewModel_PropertyChanged;
                spareDetailsViewModel.IsFirstTimeAdded = true;
                if (SpareDetailsList != null)
                {
                    SpareDetailsList.Add(spareDetailsViewModel);
                    MakeTabDirty();
                }
            }
        }

        /// <summary>
        /// Reloads the rows through GetSpareParts only when success is true, and otherwise does
        /// nothing.
        /// </summary>
        private void RefreshSpares(bool success)
        {
            if (success)
            {
                GetSpareParts();
            }
        }

        /// <summary>
        /// Re-queries both buttons. DisableViewMode calls it after leaving view mode.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (AddSparesCommand != null)
            {
                AddSparesCommand.RaiseCanExecuteChanged();
            }
            if (MapSpareCommand != null)
            {
                MapSpareCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Handles parts picked in the add-spares dialog. Each picked part is unselected at its
        /// source and converted into a new spare row. MakeTabDirty runs even when the message
        /// carries no parts.
        /// </summary>
        private void AddAddtionalParts(EntityChangedMessage<List<SearchPartResponseViewModel>> selectedSpares)
        {
            if (selectedSpares != null && selectedSpares.Entity != null && selectedSpares.Entity.Any())
            {
                foreach (SearchPartResponseViewModel searchedSpare in selectedSpares.Entity)
                {
                    searchedSpare.IsSelected = false;
                    // Field names differ between the two models: for example, PartName becomes
                    // VesselInventoryName, QuantityROB becomes RemainingOnBoard, MinimunStock
                    // becomes MinimumStock, PartId becomes ParId, and IsShared becomes
                    // HasMultipleMappedComponents.
                    var newSpareDetails = new SearchSparePartResponseViewModel(NavigationContext)
                    {
                        Entity = new Contracts.Custom.PlannedMaintenance.SearchSparePartResponse()
                        {
                            VivId = searchedSpare.VesselInventoryId,
                            VesselInventoryName = searchedSpare.PartName,
                            MakerReferenceNumber = searchedSpare.MakerReferenceNumber,
                            DrawingPosition = searchedSpare.DrawingPosition,
                            PlateSheetNumber = searchedSpare.PlateSheetNumber,
                            EstimatedPrice = searchedSpare.EstimatedPrice,
                            IsCertificateRequired = searchedSpare.IsCertificateRequired,
                            IsDangerousGoods = searchedSpare.IsDangerousGoods,
                            IsCritical = searchedSpare.IsCritical,
                            IsOperationalCritical = searchedSpare.IsOperationalCritical,
                            IsTechnicalCritical = searchedSpare.IsTechnicalCritical,
                            MeasurementUnit = searchedSpare.MeasurUnit,
                            MinimumStock = searchedSpare.MinimunStock,
                            RemainingOnBoard = searchedSpare.QuantityROB,
                            RecommendedROB = searchedSpare.RecommendedQuantity,
                            ParId = searchedSpare.PartId,
                            OperationalMinimumStock = searchedSpare.OperationalMinimumStock,
                            OperationalImpactName = searchedSpare.OperationImpactName,
                            OperationalImpactDesc = searchedSpare.OperationImpactDesc
                        },
                        IsFirstTimeAdded = true,
                        HasMultipleMappedComponents = searchedSpare.IsShared
                    };
                    newSpareDetails.PropertyChanged += SpareSubTabViewModel_PropertyChanged;
                    SpareDetailsList.Add(newSpareDetails);
                }
            }
            MakeTabDirty();
        }

        /// <summary>
        /// Handles spares chosen from another component under the fixed token. The source rows
        /// already share the spare row's shape, so fields copy name for name. Unlike
        /// AddAddtionalParts, this also requires SpareDetailsList to be non-null before adding.
        /// </summary>
        private void MapSparesFromComponent(EntityChangedMessage<List<SearchSparePartResponseViewModel>> selectedSpares)
        {
            if (SpareDetailsList != null && selectedSpares != null && selectedSpares.Entity != null && selectedSpares.Entity.Any())
            {
                foreach (SearchSparePartResponseViewModel searchedSpare in selectedSpares.Entity)
                {
                    searchedSpare.IsSelected = false;
                    var newSpareDetails = new SearchSparePartResponseViewModel(NavigationContext)
                    {
                        Entity = new Contracts.Custom.PlannedMaintenance.SearchSparePartResponse()
                        {
                            VivId = searchedSpare.VivId,
                            VesselInventoryName = searchedSpare.VesselInventoryName,
                            MakerReferenceNumber = searchedSpare.MakerReferenceNumber,
                            DrawingPosition = searchedSpare.DrawingPosition,
                            PlateSheetNumber = searchedSpare.PlateSheetNumber,
                            EstimatedPrice = searchedSpare.EstimatedPrice,
                            IsCertificateRequired = searchedSpare.IsCertificateRequired,
                            IsDangerousGoods = searchedSpare.IsDangerousGoods,
                            IsCritical = searchedSpare.IsCritical,
                            IsOperationalCritical = searchedSpare.IsOperationalCritical,
                            IsTechnicalCritical = searchedSpare.IsTechnicalCritical,
                            MeasurementUnit = searchedSpare.MeasurementUnit,
                            MinimumStock = searchedSpare.MinimumStock,
                            RemainingOnBoard = searchedSpare.RemainingOnBoard,
                            RecommendedROB = searchedSpare.RecommendedROB,
                            ParId = searchedSpare.ParId,
                            OperationalMinimumStock = searchedSpare.OperationalMinimumStock,
                            OperationalImpactName = searchedSpare.OperationalImpactName,
                            OperationalImpactDesc = searchedSpare.OperationalImpactDesc
                        },
                        IsFirstTimeAdded = true,
                        HasMultipleMappedComponents = searchedSpare.HasMultipleMappedComponents
                    };
                    newSpareDetails.PropertyChanged += SpareSubTabViewModel_PropertyChanged;
                    SpareDetailsList.Add(newSpareDetails);
                }
            }
            MakeTabDirty();
        }

        /// <summary>
        /// Single point through which row edits and additions reach the tab's dirty state and the
        /// ValuesChanged listener.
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
        /// Passes the ParIds of rows not marked deleted, so the link dialog knows what is already
        /// mapped. For example, rows A (deleted), B and C give [B, C]. ID goes along as the reply
        /// token.
        /// </summary>
        private void MapSpare()
        {
            var parIds = new List<string>();
            if (SpareDetailsList != null && SpareDetailsList.Any(x => x.IsDeleted == false))
            {
                parIds.AddRange(SpareDetailsList.Where(x => x.IsDeleted == false).Select(x => x.ParId).ToList());
            }
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateLinkSpare(NavigationContext, _vesselId, _componentId, ID, parIds, false, true);
        }

        private bool CanMapSpare()
        {
            return !IsInViewMode;
        }

        /// <summary>
        /// Also requires a security-key permission, separate from the one HasTabRights checks.
        /// </summary>
        private bool CanAddSpare()
        {
            return !IsInViewMode && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "FDF45A03-CE48-434F-8642-060F4A87C871").Permission;
        }

        private void NavigateAddSpares()
        {
            var parameter = new Common.Module.ViewModel.Data.OrderLineParameters(NavigationContext)
            {
                ComponentId = _componentId,
                ComponentName = SharedObject != null ? SharedObject.ComponentName : string.Empty,
                VesselId = _vesselId,
                IsPopupOriginComponent = true,
                ParentId = ID,
                AddedPartIds = SpareDetailsList != null && SpareDetailsList.Any() ? SpareDetailsList.Select(x => x.ParId).ToList() : null
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateMapSparesDailogue(NavigationContext, parameter);
        }

        /// <summary>
        /// Setting IsInViewMode already propagates to the list through OnIsInViewModeChanged when
        /// the value changes. The explicit copy here also covers the case where it was already
        /// false. The commands are then re-queried so the buttons enable.
        /// </summary>
        public void DisableViewMode()
        {
            IsInViewMode = false;
            if (SpareDetailsList != null)
            {
                SpareDetailsList.IsInViewMode = IsInViewMode;
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Runs only on a real change of IsInViewMode. It recomputes IsControlEnabled and pushes
        /// the mode to the list.
        /// </summary>
        private void OnIsInViewModeChanged()
        {
            CheckIsControlEnabled();
            if (SpareDetailsList != null)
            {
                SpareDetailsList.IsInViewMode = IsInViewMode;
            }
        }

        public void CheckIsControlEnabled()
        {
            // True only when HasTabRights is true and the tab is not in view mode. HasTabRights
            // may call the security service each time this runs.
            IsControlEnabled = HasTabRights && !_isInViewMode ? true : false;
        }
        public override void Cleanup()
        {
            if (ValuesChanged != null) { ValuesChanged = null; }
            if (_mapSpareCommand != null) { _mapSpareCommand = null; }
            if (_addSparesCommand != null) { _addSparesCommand = null; }
            if (SpareDetailsList != null) { SpareDetailsList.Cleanup(); SpareDetailsList = null; }
            if (_sharedObject != null) { _sharedObject.Cleanup(); _sharedObject = null; }
            // Each Unregister must use the same message type, token and handler as its Register
            // call in the constructor to remove it.
            Messenger.Default.Unregister<EntityChangedMessage<List<SearchSparePartResponseViewModel>>>(this, "MapSpareFromComponent", MapSparesFromComponent);
            Messenger.Default.Unregister<EntityChangedMessage<List<SearchPartResponseViewModel>>>(this, ID, AddAddtionalParts);
            Messenger.Default.Unregister<SearchSparePartResponseViewModel>(this, ID, AddNewSpare);
            base.Cleanup();
        }
        #endregion
    }
}
