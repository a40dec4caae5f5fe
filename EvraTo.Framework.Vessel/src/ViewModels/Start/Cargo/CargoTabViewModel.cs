/*
 * Backs the vessel cargo tab. It loads three lookup lists and builds child collection view models
 * for cargo tanks, capacities and dimensions, cranes, container holds and car deck areas. It also
 * loads a deck capacity, hatch and manifold detail view model. Each section is shown or hidden
 * according to the cargo specification list. Refresh resets everything, recomputes visibility,
 * rebuilds the collections and then fetches the deck details and the project cargo flag. Edit
 * commands open per-section dialogs with freshly built DTOs, and messenger notifications reload a
 * single section. Save and Cancel are enabled once anything is dirty, and Cleanup undoes the
 * messenger registrations made by the constructor.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using VesselPreviewViewModel = EvraTo.Framework.Common.Module.ViewModel.VesselDashboard.VesselPreviewViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Cargo
{
    /// <summary>
    /// Tab view model whose Parameter is a VesselPreviewViewModel. Parameter.Id, Parameter.VgtId
    /// and Parameter.Type, together with NavigationContext, drive loading, saving and the Save and
    /// Cancel rules.
    /// </summary>
    public class CargoTabViewModel : TabItemViewModel<VesselPreviewViewModel>
    {
        #region Private Properties   

        /// <summary>
        /// Set from the refreshed parameter's Id in RefreshAsync. Every Edit method does nothing
        /// while this is null or blank, so dialogs can only open after a refresh with a real vessel
        /// Id.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Created lazily by its property. RaiseCommandChanges re-queries it only once it exists,
        /// and Cleanup sets it back to null.
        /// </summary>
        private RelayCommand _saveCommand;

        private RelayCommand _cancelCommand;

        /// <summary>
        /// Edit command fields, each created on first access of its property and each opening the
        /// dialog for one section.
        /// </summary>
        private RelayCommand _editCargoTankCommand;

        private RelayCommand _editCapacitiesAndDimensionsCommand;

        private RelayCommand _editContainerHoldsCommand;

        private RelayCommand _editCraneDetailsCommand;

        private RelayCommand _editSlopDetailsCommand;

        private RelayCommand _editCarDeckLoadAndDeckAreaCommand;

        /// <summary>
        /// Child view models that RefreshAsync recreates when they are null or empty. Each one's
        /// external command-changes event is wired to RaiseCommandChanges.
        /// </summary>
        private CargoCapacityAndDimensionsCollectionViewModel _capacitiesAndDimensions;

        private ContainerHoldsCollectionViewModel _containerHoldsCollection;

        private CargoTankCollectionViewModel _cargoTankCollection;

        private CraneDetailsCollectionViewModel _craneDetailsCollection;

        /// <summary>
        /// Set to null by ResetParameter, so RefreshAsync reloads it from the service on every
        /// refresh with a valid Id.
        /// </summary>
        private VesselCargoDeckCapacityHatchAndManofoldViewModel _deckHatchAndManifoldDetails;

        /// <summary>
        /// Lookup lists filled by GetCargoDropDowns. Cleanup clears each one and sets it to null.
        /// </summary>
        private List<Lookup> _locationList;

        private List<Lookup> _cargoTypeList;

        private List<Lookup> _heatTypeList;

        /// <summary>
        /// Vessel type key. It is copied into each child collection before that collection's
        /// Refresh call, written into the save request, and compared with the reefer type key to
        /// hide the slop and project cargo sections.
        /// </summary>
        private string _vgtId;

        /// <summary>
        /// Section visibility flags, recomputed by SetGroupBoxVisibilities from
        /// VesselCargoSpecificationList.
        /// </summary>
        private bool _isTankCapacityVisible;

        private bool _isHatchesHoldVisible;

        private bool _isCranesVisible;

        private bool _isCargoCapacityVisible;

        private bool _isContainerDetailsVisible;

        private bool _isDeckCapacityVisible;

        private bool _isManifoldDetailsVisible;

        /// <summary>
        /// The IsOnly flags describe combinations of sections, such as manifolds without hatch
        /// holds. SetAllVisibilitiesFalse leaves them untouched, and they are assigned only in
        /// SetGroupBoxVisibilities.
        /// </summary>
        private bool _isOnlyManifolds;

        private bool _isOnlyDeckCapacities;

        private bool _isOnlyHatchDetails;

        private bool _isSlopsDetailsVisible;

        private bool _isProjectCargoDetailsVisible;
        private bool _isCarDeckLoadAndDeckAreaVisible;

        /// <summary>
        /// Decides which sections show. RefreshAsync recomputes visibility only when this list is
        /// non-null, and otherwise the previous flags stay as they were.
        /// </summary>
        private List<VesselCargoSpecification> _vesselCargoSpecificationList;

        /// <summary>
        /// Written directly by SetShowProjectCargoInVoyageReportingAsync, so a loaded value does
        /// not mark the tab dirty.
        /// </summary>
        private bool _showProjectCargoInVoyageReporting;
        /// <summary>
        /// True only while the IsProjectCargoRequired call is awaited.
        /// </summary>
        private bool _isProjectCargoDetailsBusy;
        private CarDeckLoadAndDeckAreaEditableCollection _carDeckLoadAndDeckAreaCollection;

        #endregion

        #region Commands
        /// <summary>
        /// Cleanup sets the backing field to null, so a later read builds a fresh command with the
        /// same Save and CanSave pair.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get { return this._saveCommand ?? (this._saveCommand = new RelayCommand(Save, CanSave)); }
        }

        public RelayCommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel)); }
        }

        public RelayCommand EditCargoTankCommand
        {
            get { return _editCargoTankCommand ?? (_editCargoTankCommand = new RelayCommand(EditCargoTank)); }
        }

        public RelayCommand EditCapacitiesAndDimensionsCommand
        {
            get { return _editCapacitiesAndDimensionsCommand ?? (_editCapacitiesAndDimensionsCommand = new RelayCommand(EditCapacitiesAndDimensions)); }
        }

        public RelayCommand EditContainerHoldsCommand
        {
            get { return _editContainerHoldsCommand ?? (_editContainerHoldsCommand = new RelayCommand(EditContainerHolds)); }
        }
        public RelayCommand EditCraneDetailsCommand
        {
            get { return _editCraneDetailsCommand ?? (_editCraneDetailsCommand = new RelayCommand(EditCraneDetails)); }
        }

        public RelayCommand EditSlopDetailsCommand
        {
            get { return _editSlopDetailsCommand ?? (_editSlopDetailsCommand = new RelayCommand(EditSlopDetails)); }
        }

        /// <summary>
        /// The only edit command with a CanExecute, the permission check in
        /// CanEditCarDeckLoadAndDeckArea. RaiseCommandChanges does not re-query it.
        /// </summary>
        public RelayCommand EditCarDeckLoadAndDeckAreaCommand
        {
            get { return _editCarDeckLoadAndDeckAreaCommand ?? (_editCarDeckLoadAndDeckAreaCommand = new RelayCommand(EditCarDeckLoadAndDeckArea, CanEditCarDeckLoadAndDeckArea)); }
        }

        #endregion

        #region Public Properties
        public CargoCapacityAndDimensionsCollectionViewModel CapacitiesAndDimensions
        {
            get { return _capacitiesAndDimensions; }
            set
            {
                // MvvmLight's Set stores the value and raises PropertyChanged only when it differs
                // from the current one. Every property below follows the same pattern.
                Set(() => CapacitiesAndDimensions, ref _capacitiesAndDimensions, value);
            }
        }

        public ContainerHoldsCollectionViewModel ContainerHoldsCollection
        {
            get { return _containerHoldsCollection; }
            set
            {
                Set(() => ContainerHoldsCollection, ref _containerHoldsCollection, value);
            }
        }

        public CargoTankCollectionViewModel CargoTankCollection
        {
            get { return _cargoTankCollection; }
            set
            {
                Set(() => CargoTankCollection, ref _cargoTankCollection, value);
            }
        }

        public CraneDetailsCollectionViewModel CraneDetailsCollection
        {
            get { return _craneDetailsCollection; }
            set
            {
                Set(() => CraneDetailsCollection, ref _craneDetailsCollection, value);
            }
        }

        public VesselCargoDeckCapacityHatchAndManofoldViewModel DeckHatchAndManifoldDetails
        {
            get { return _deckHatchAndManifoldDetails; }
            set
            {
                Set(() => DeckHatchAndManifoldDetails, ref _deckHatchAndManifoldDetails, value);
            }
        }

        public List<Lookup> LocationList
        {
            get { return _locationList; }
            set
            {
                Set(() => LocationList, ref _locationList, value);
            }
        }

        public List<Lookup> CargoTypeList
        {
            get { return _cargoTypeList; }
            set
            {
                Set(() => CargoTypeList, ref _cargoTypeList, value);
            }
        }

        public List<Lookup> HeatTypeList
        {
            get { return _heatTypeList; }
            set
            {
                Set(() => HeatTypeList, ref _heatTypeList, value);
            }
        }

        public string VgtId
        {
            get { return _vgtId; }
            set
            {
                Set(() => VgtId, ref _vgtId, value);
            }
        }

        public bool IsTankCapacityVisible
        {
            get { return _isTankCapacityVisible; }
            set
            {
                Set(() => IsTankCapacityVisible, ref _isTankCapacityVisible, value);
            }
        }

        public bool IsHatchesHoldVisible
        {
            get { return _isHatchesHoldVisible; }
            set
            {
                Set(() => IsHatchesHoldVisible, ref _isHatchesHoldVisible, value);
            }
        }

        public bool IsCranesVisible
        {
            get { return _isCranesVisible; }
            set
            {
                Set(() => IsCranesVisible, ref _isCranesVisible, value);
            }
        }

        public bool IsCargoCapacityVisible
        {
            get { return _isCargoCapacityVisible; }
            set
            {
                Set(() => IsCargoCapacityVisible, ref _isCargoCapacityVisible, value);
            }
        }

        public bool IsContainerDetailsVisible
        {
            get { return _isContainerDetailsVisible; }
            set
            {
                Set(() => IsContainerDetailsVisible, ref _isContainerDetailsVisible, value);
            }
        }

        public bool IsDeckCapacityVisible
        {
            get { return _isDeckCapacityVisible; }
            set
            {
                Set(() => IsDeckCapacityVisible, ref _isDeckCapacityVisible, value);
            }
        }

        public bool IsManifoldDetailsVisible
        {
            get { return _isManifoldDetailsVisible; }
            set
            {
                Set(() => IsManifoldDetailsVisible, ref _isManifoldDetailsVisible, value);
            }
        }

        public bool IsOnlyManifolds
        {
            get { return _isOnlyManifolds; }
            set
            {
                Set(() => IsOnlyManifolds, ref _isOnlyManifolds, value);
            }
        }

        public bool IsOnlyDeckCapacities
        {
            get { return _isOnlyDeckCapacities; }
            set
            {
                Set(() => IsOnlyDeckCapacities, ref _isOnlyDeckCapacities, value);
            }
        }

        public bool IsOnlyHatchDetails
        {
            get { return _isOnlyHatchDetails; }
            set
            {
                Set(() => IsOnlyHatchDetails, ref _isOnlyHatchDetails, value);
            }
        }

        public bool IsSlopsDetailsVisible
        {
            get { return _isSlopsDetailsVisible; }
            set
            {
                Set(() => IsSlopsDetailsVisible, ref _isSlopsDetailsVisible, value);
            }
        }
        public bool IsProjectCargoDetailsVisible
        {
            get { return _isProjectCargoDetailsVisible; }
            set
            {
                Set(() => IsProjectCargoDetailsVisible, ref _isProjectCargoDetailsVisible, value);
            }
        }

        public bool IsCarDeckLoadAndDeckAreaVisible
        {
            get { return _isCarDeckLoadAndDeckAreaVisible; }
            set
            {
                Set(() => IsCarDeckLoadAndDeckAreaVisible, ref _isCarDeckLoadAndDeckAreaVisible, value);
            }
        }

        public List<VesselCargoSpecification> VesselCargoSpecificationList
        {
            get { return _vesselCargoSpecificationList; }
            set
            {
                Set(() => VesselCargoSpecificationList, ref _vesselCargoSpecificationList, value);
            }
        }

        /// <summary>
        /// Derived from three visibility flags, whose setters do not raise a change for it.
        /// GetDeckCapacityHatchAndManifolds raises it after loading. For example, a list holding
        /// only ManifoldDetails gives true, while one holding only Cranes gives false.
        /// </summary>
        public bool CanSaveCargoDetails => IsManifoldDetailsVisible || IsDeckCapacityVisible || IsHatchesHoldVisible;
        public bool ShowProjectCargoInVoyageReporting
        {
            get { return _showProjectCargoInVoyageReporting; }
            set
            {
                // Set returns true only on a real change, so assigning the current value again
                // neither marks the tab dirty nor re-queries the commands.
                bool valueChanged = Set(() => ShowProjectCargoInVoyageReporting, ref _showProjectCargoInVoyageReporting, value);
                if (valueChanged)
                {
                    // AddIsDirty makes CheckIsDirty return true through IsDirty.
                    // RaiseCommandChanges then lets Save and Cancel become enabled.
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Looked up through the module security service on every read, and no change notification
        /// is raised for it.
        /// </summary>
        public bool CanEditProjectCargoCheckBox => VMService.ModuleService.GetSecurityKey("Vessel", "2E402CB3-C23E-479F-8C36-2A4663DA333C").Permission;

        public bool IsProjectCargoDetailsBusy
        {
            get { return _isProjectCargoDetailsBusy; }
            set
            {
                Set(() => IsProjectCargoDetailsBusy, ref _isProjectCargoDetailsBusy, value);
            }
        }

        public CarDeckLoadAndDeckAreaEditableCollection CarDeckLoadAndDeckAreaCollection
        {
            get { return _carDeckLoadAndDeckAreaCollection; }
            set
            {
                Set(() => CarDeckLoadAndDeckAreaCollection, ref _carDeckLoadAndDeckAreaCollection, value);
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Registers one bool handler per message token, so each section can be reloaded on its
        /// own. Cleanup unregisters the same five token and handler pairs.
        /// </summary>
        public CargoTabViewModel(INavigationContext navigationContext) : base(navigationContext, "CARGO")
        {
            Messenger.Default.Register<bool>(this, "TankCapacities", RefreshTankCapacities);
            Messenger.Default.Register<bool>(this, "TankDimensionCapacities", RefreshTankDimensionCapacities);
            Messenger.Default.Register<bool>(this, "ContainerHolds", RefreshContainerHolds);
            Messenger.Default.Register<bool>(this, "CargoCraneDetail", RefreshCargoCraneDetail);
            Messenger.Default.Register<bool>(this, "CarDeckLoadAndDeckArea", RefreshCarDeckLoadAndDeckArea);
            // Started without awaiting, so the constructor returns before the lookups arrive and
            // the lists fill in as each call completes.
            var _ = GetCargoDropDowns();
        }

        /// <summary>
        /// Designer constructor that uses a design navigation context and an empty tab key. Sample
        /// data is filled only when IsInDesignMode is true, and otherwise nothing is set.
        /// </summary>
        public CargoTabViewModel() : base(NavigationContext.DesignContext(), "")
        {
            // Sample numbers for the design-time deck record. HeightOfDeck reuses the midship
            // distance value.
            int foreDeckArea = 45;
            int foreDeckStrength = 58;
            int foreDistanceFromMidshift = 100;
            if (IsInDesignMode)
            {
                // Later assignments win, so the designer ends with the capacity, crane and
                // manifold-only layouts shown and hatch holds hidden.
                SetAllVisibilitiesFalse();
                IsCargoCapacityVisible = true;
                IsCranesVisible = true;
                IsHatchesHoldVisible = true;
                IsOnlyManifolds = true;
                IsManifoldDetailsVisible = true;
                IsHatchesHoldVisible = false;
                CargoTypeList = new List<Lookup> { new Lookup { Identifier = "GLAS000001", Description = "Rubber" } };
                LocationList = new List<Lookup>() { new Lookup { Identifier = "GLAS000001", Description = "Port" } };
                HeatTypeList = new List<Lookup>() { new Lookup { Identifier = "TH", Description = "Tunnel Deck Heater" } };
                CargoTankCollection = new CargoTankCollectionViewModel();
                CapacitiesAndDimensions = new CargoCapacityAndDimensionsCollectionViewModel();
                CraneDetailsCollection = new CraneDetailsCollectionViewModel();
                ContainerHoldsCollection = new ContainerHoldsCollectionViewModel();
                CarDeckLoadAndDeckAreaCollection = new CarDeckLoadAndDeckAreaEditableCollection();

                VesselCargoDeckCapacityHatchAndManofold cargoDeckCapacityHatchAndMan = new VesselCargoDeckCapacityHatchAndManofold
                {
                    CoverDescription = "Cover description",
                    DeckCapacity = 10,
                    DeckArea = foreDeckArea,
                    Dimensions = "9 * 5",
                    DeckStrength =foreDeckStrength,
                    DistanceFromMidshift = foreDistanceFromMidshift,
                    HatchCoverType = "Normal",
                    HeightOfDeck = foreDistanceFromMidshift,
                    NoOfCabins = 10,
                    NoOfManifolds = 20,
                    NoOfPassengers = 100,
                    VlkIdHoldVentilation = "Vessel Hold ventilation"
                };

                // Wraps the sample record in the same way GetDeckCapacityHatchAndManifolds wraps a
                // loaded one.
                DeckHatchAndManifoldDetails =
                    new VesselCargoDeckCapacityHatchAndManofoldViewModel(cargoDeckCapacityHatchAndMan, NavigationContext);
                IsManifoldDetailsVisible = true;
            }
        }

        #endregion Constructor

        #region Events triggered through Messager
        /// <summary>
        /// Messenger handler: a true payload with an existing collection reloads that collection,
        /// while false or a null collection is ignored. The handlers below follow the same rule.
        /// </summary>
        private void RefreshCargoCraneDetail(bool isSaved)
        {
            if(isSaved && CraneDetailsCollection != null)
            {
                CraneDetailsCollection.Refresh();
            }
        }

        private void RefreshContainerHolds(bool isSaved)
        {
            if (isSaved && ContainerHoldsCollection != null)
            {
                ContainerHoldsCollection.Refresh();
            }
        }

        private void RefreshTankDimensionCapacities(bool isSaved)
        {
            if (isSaved && CapacitiesAndDimensions != null)
            {                
                CapacitiesAndDimensions.Refresh();
            }
        }

        /// <summary>
        /// Unlike the other handlers, this one clears the navigation context's dirty flag before
        /// reloading the tanks.
        /// </summary>
        private void RefreshTankCapacities(bool isSaved)
        {
            if (isSaved && CargoTankCollection != null)
            {
                if (NavigationContext.IsDirty) { NavigationContext.ClearIsDirty(); }
                    CargoTankCollection.Refresh();
            }
        }

        private void RefreshCarDeckLoadAndDeckArea(bool isSaved)
        {
            if (isSaved && CarDeckLoadAndDeckAreaCollection != null)
            {
                CarDeckLoadAndDeckAreaCollection.Refresh();
            }
        }
        #endregion

        #region Properties Command event handlers
        /// <summary>
        /// Navigates only when the collection exists and a vessel Id is known. The dialog receives
        /// new VesselCargoCrane DTOs built field by field from every current row, including rows
        /// marked deleted.
        /// </summary>
        private void EditCraneDetails()
        {
            if (CraneDetailsCollection != null && !string.IsNullOrWhiteSpace(_vesselId))
            {
                VMService.ModuleNavigationService.Vessel.NavigateToCraneDetailsView(NavigationContext, _vesselId, CraneDetailsCollection.Select(x => new VesselCargoCrane()
                {
                    CmpId = x.CmpId,
                    CraneName = x.CraneName,
                    Description = x.Description,
                    Designer = x.Designer,
                    EdtId = x.EdtId,
                    IsDeleted = x.IsDeleted,
                    MakerName = x.MakerName,
                    Model = x.Model,
                    PptId = x.PptId,
                    SafeWorkingLoadPerCrane = x.SafeWorkingLoadPerCrane,
                    SafeWorkingLoadPerGrab = x.SafeWorkingLoadPerGrab,
                    VccId = x.VccId,
                    VchIdDischargeHold1 = x.VchIdDischargeHold1,
                    VchIdDischargeHold2 = x.VchIdDischargeHold2,
                    VesId = x.VesId
                }).ToList());
            }
        }

        /// <summary>
        /// Opens the slop dialog whenever a vessel Id is known, even if no tank is a slop tank.
        /// </summary>
        private void EditSlopDetails()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                List<VesselCargoTankCapacity> selectedTankDetailsList = null;

                // A tank counts as a slop tank when IsSlop equals 1 and IsDeleted is not true. If
                // none match, the list stays null and the dialog receives null rather than an
                // empty list. For example, tanks with IsSlop 1, 0 and 1, the last one deleted,
                // pass a single DTO.
                if (CargoTankCollection != null && CargoTankCollection.Any(x => x.IsDeleted != true && x.IsSlop == 1))
                {
                    selectedTankDetailsList = CargoTankCollection
                        .Where(x => (x.IsDeleted != true && x.IsSlop == 1))
                        .Select(x => new VesselCargoTankCapacity
                        {
                            Barrels = x.Barrels,
                            IsDeleted = x.IsDeleted,
                            IsSlop = x.IsSlop,                            
                            SpecificGravity = x.SpecificGravity,
                            TankName = x.TankName,
                            ThtId = x.ThtId,
                            VctId = x.VctId,
                            VesId = x.VesId,
                            VloIdTankLocation = x.VloIdTankLocation,
                            Volume = x.Volume,
                            VtaId = x.VtaId,
                            Weight = x.Weight,
                            VtaPropulsion = x.VtaPropulsion
                        })
                        .ToList();
                }

                VMService.ModuleNavigationService.Vessel.NavigateToSlopDetailsView(NavigationContext, _vesselId, selectedTankDetailsList);
            }
        }

        /// <summary>
        /// Same pattern as EditCapacitiesAndDimensions: both send
        /// VesselCargoContainerHoldsAndCapacityDimension DTOs with identical fields, but from
        /// different collections to different dialogs.
        /// </summary>
        private void EditContainerHolds()
        {
            if (ContainerHoldsCollection != null && !string.IsNullOrWhiteSpace(_vesselId))
            {
                VMService.ModuleNavigationService.Vessel.NavigateToContainerHoldsView(NavigationContext, _vesselId, ContainerHoldsCollection.Select(x => new VesselCargoContainerHoldsAndCapacityDimension()
                {
                    Bale = x.Bale,
                    Breadth = x.Breadth,
                    Contain20 = x.Contain20,
                    Contain40 = x.Contain40,
                    Contain45 = x.Contain45,
                    Grain = x.Grain,
                    HoldName = x.HoldName,
                    IsDeleted = x.IsDeleted,
                    IsUpperWingTankFeeding = x.IsUpperWingTankFeeding,
                    Length = x.Length,
                    ReeferPlugs = x.ReeferPlugs,
                    UniqueIdentifier = x.UniqueIdentifier,
                    VchId = x.VchId,
                    VesId = x.VesId
                }).ToList());
            }
        }

        private void EditCapacitiesAndDimensions()
        {
            if (CapacitiesAndDimensions != null && !string.IsNullOrWhiteSpace(_vesselId))
            {
                VMService.ModuleNavigationService.Vessel.NavigateToCapacitiesAndDimensionsView(NavigationContext, _vesselId, CapacitiesAndDimensions.Select(x => new VesselCargoContainerHoldsAndCapacityDimension()
                {
                    Bale = x.Bale,
                    Breadth = x.Breadth,
                    Contain20 = x.Contain20,
                    Contain40 = x.Contain40,
                    Contain45 = x.Contain45,
                    Grain = x.Grain,
                    HoldName = x.HoldName,
                    IsDeleted = x.IsDeleted,
                    IsUpperWingTankFeeding = x.IsUpperWingTankFeeding,
                    Length = x.Length,
                    ReeferPlugs = x.ReeferPlugs,
                    UniqueIdentifier = x.UniqueIdentifier,
                    VchId = x.VchId,
                    VesId = x.VesId
                }).ToList());
            }
        }

        /// <summary>
        /// Passes every tank row, deleted ones too, and unlike the slop copy it includes IsBallast.
        /// </summary>
        private void EditCargoTank()
        {
            if (CargoTankCollection != null && !string.IsNullOrWhiteSpace(_vesselId))
            {
                VMService.ModuleNavigationService.Vessel.NavigateToTankCapacitiesView(NavigationContext, _vesselId, CargoTankCollection.Select(x=> new VesselCargoTankCapacity()
                {
                    IsDeleted = x.IsDeleted,
                    IsSlop = x.IsSlop,
                    IsBallast = x.IsBallast,
                    SpecificGravity = x.SpecificGravity,
                    TankName = x.TankName,
                    ThtId = x.ThtId,
                    VctId = x.VctId,
                    VesId = x.VesId,
                    VloIdTankLocation = x.VloIdTankLocation,
                    Volume = x.Volume,
                    VtaId = x.VtaId,
                    Weight = x.Weight,
                    Barrels = x.Barrels,
                    VtaPropulsion = x.VtaPropulsion
                }).ToList());
            }
        }

        /// <summary>
        /// Permission read from the module security service for the Vessel module. It gates only
        /// the car deck edit command.
        /// </summary>
        private bool CanEditCarDeckLoadAndDeckArea()
        {
            return VMService.ModuleService.GetSecurityKey("Vessel", "9D521E96-C09B-4C07-9710-55E339C53F54").Permission;            
        }

        /// <summary>
        /// Copies a narrower field set than the holds dialogs. It adds VchVolume and leaves out
        /// breadth, container counts, reefer plugs and the wing tank flag.
        /// </summary>
        private void EditCarDeckLoadAndDeckArea()
        {
            if (CarDeckLoadAndDeckAreaCollection != null && !string.IsNullOrWhiteSpace(_vesselId))
            {
                VMService.ModuleNavigationService.Vessel.NavigateToCarDeckLoadAndDeckAreaDialogView(NavigationContext, _vesselId, CarDeckLoadAndDeckAreaCollection.Select(x => new VesselCargoContainerHoldsAndCapacityDimension()
                {
                    Bale = x.Bale,                    
                    Grain = x.Grain,
                    HoldName = x.HoldName,
                    IsDeleted = x.IsDeleted,                    
                    Length = x.Length,
                    UniqueIdentifier = x.UniqueIdentifier,
                    VchVolume = x.VchVolume,
                    VchId = x.VchId,
                    VesId = x.VesId
                }).ToList());
            }
        }

        #endregion

        #region MainMenu Functions
        /// <summary>
        /// Unhooks the PropertyChanged handler before Cleanup, so the discarded instance no longer
        /// re-queries Save and Cancel. Setting the property to null is what makes RefreshAsync load
        /// a fresh instance.
        /// </summary>
        private void CleanDeckHatchAndManifoldDetails()
        {
            if(DeckHatchAndManifoldDetails != null)
            {
                DeckHatchAndManifoldDetails.PropertyChanged -= DeckHatchAndManifoldPropertyChanged;
                DeckHatchAndManifoldDetails.Cleanup();
                DeckHatchAndManifoldDetails = null;
            }
        }

        /// <summary>
        /// Any property change in the deck details re-evaluates Save and Cancel, because
        /// CheckIsDirty reads DeckHatchAndManifoldDetails.IsDirty.
        /// </summary>
        private void DeckHatchAndManifoldPropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        #endregion

        #region API calls
        /// <summary>
        /// Loads the deck capacity, hatch and manifold record for the vessel and VgtId, and always
        /// leaves DeckHatchAndManifoldDetails non-null. An empty view model is used when the call
        /// is cancelled or returns no record.
        /// </summary>
        private async Task GetDeckCapacityHatchAndManifolds(string VesselId, CancellationToken token)
        {
            AddIsBusy();
            VesselCargoDetail _cargoDetails = null;
            // Only cancellation is caught, leaving the result null. Any other exception propagates
            // after the finally block releases the busy state.
            try
            {
                _cargoDetails = await VMService.DataService.VesselServiceCoreAPI.GetVesselCargoDetail(new GetVesselCargoDetailRequest { VesselId = VesselId, VgtId = VgtId }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (_cargoDetails != null &&
                _cargoDetails.VesselCargoDeckCapacityHatchAndManofold != null)
            {
                DeckHatchAndManifoldDetails =
                    new VesselCargoDeckCapacityHatchAndManofoldViewModel(_cargoDetails.VesselCargoDeckCapacityHatchAndManofold, NavigationContext);
            }
            else
            {
                DeckHatchAndManifoldDetails = new VesselCargoDeckCapacityHatchAndManofoldViewModel(NavigationContext);
            }
            // The validation rules follow the visibility flags, so SetGroupBoxVisibilities has to
            // run first, and RefreshAsync calls it before this load. A hidden section gets no
            // rules.
            if (IsManifoldDetailsVisible)
            {
                DeckHatchAndManifoldDetails.CreateManifoldValidationRules();
            }
            if (IsDeckCapacityVisible)
            {
                DeckHatchAndManifoldDetails.CreateDeckCapacityValidationRules();
            }
            // This subscription is paired with the removal in CleanDeckHatchAndManifoldDetails.
            DeckHatchAndManifoldDetails.PropertyChanged += DeckHatchAndManifoldPropertyChanged;
            // Takes VgtId from Parameter, not from this view model's VgtId property that was used
            // in the request above.
            DeckHatchAndManifoldDetails.VgtId = Parameter.VgtId;
            // CanSaveCargoDetails has no backing field, so the view is told to re-read it here,
            // once visibility is final.
            RaisePropertyChanged(() => CanSaveCargoDetails);
        }

        /// <summary>
        /// Asks the service whether the vessel requires project cargo and shows the answer in the
        /// checkbox. A cancelled call or a null result reads as false.
        /// </summary>
        private async Task SetShowProjectCargoInVoyageReportingAsync(string vesselId, CancellationToken token)
        {
            bool? isProjectCargoRequired = null;

            AddIsBusy();
            IsProjectCargoDetailsBusy = true;
            try
            {
                isProjectCargoRequired = await VMService.DataService.VesselServiceCoreAPI.IsProjectCargoRequired(vesselId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
                IsProjectCargoDetailsBusy = false;
            }

            // Writes the field and raises the notification directly, bypassing the setter so a
            // loaded value neither calls AddIsDirty nor re-queries the commands.
            _showProjectCargoInVoyageReporting = isProjectCargoRequired ?? false;            
            RaisePropertyChanged(() => ShowProjectCargoInVoyageReporting);
        }

        /// <summary>
        /// Replaces the current cancellation token, then loads the three lookup lists one after
        /// another. A cancellation stops at the pending call and leaves the later lists unchanged.
        /// </summary>
        public async Task GetCargoDropDowns()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                LocationList = await VMService.DataService.VesselServiceCoreAPI.GetTankLocation(token);

                CargoTypeList = await VMService.DataService.VesselServiceCoreAPI.GetTankCargoType(token);

                HeatTypeList = await VMService.DataService.VesselServiceCoreAPI.GetTankHeatType(token);
            }
            catch (OperationCanceledException) { }
        }

        #endregion

        #region Common methods
        /// <summary>
        /// Runs CleanupItems on each existing collection's rows and empties the collection in
        /// place, then disposes the deck details. RefreshAsync afterwards rebuilds any collection
        /// that is null or has a Count of 0.
        /// </summary>
        private void ResetParameter()
        {
            if (CargoTankCollection != null)
            {
                CargoTankCollection.CleanupItems();
                CargoTankCollection.Clear();
            }

            if (ContainerHoldsCollection != null)
            {
                ContainerHoldsCollection.CleanupItems();
                ContainerHoldsCollection.Clear();
            }

            if (CraneDetailsCollection != null)
            {
                CraneDetailsCollection.CleanupItems();
                CraneDetailsCollection.Clear();
            }

            if (CapacitiesAndDimensions != null)
            {
                CapacitiesAndDimensions.CleanupItems();
                CapacitiesAndDimensions.Clear();
            }

            if (CarDeckLoadAndDeckAreaCollection != null)
            {
                CarDeckLoadAndDeckAreaCollection.CleanupItems();
                CarDeckLoadAndDeckAreaCollection.Clear();
            }

            this.CleanDeckHatchAndManifoldDetails();
        }


        /// Raise CanMethodChanges on Button
        private void RaiseCommandChanges()
        {
            // Commands not yet created by their properties are skipped, and the edit commands are
            // never re-queried here.
            if (_saveCommand != null)
            {
                this._saveCommand.RaiseCanExecuteChanged();
            }

            if (_cancelCommand != null)
            {
                this._cancelCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        #region Cancel Command       
        /// <summary>
        /// Same rule as CanSave: a parameter with a non-blank Type and pending changes as reported
        /// by CheckIsDirty.
        /// </summary>
        private bool CanCancel()
        {
            return Parameter != null && !string.IsNullOrWhiteSpace(Parameter.Type) && CheckIsDirty();
        }

        /// <summary>
        /// Discards edits by clearing busy and dirty state on this tab and on the navigation
        /// context, then reloading everything from Parameter, which rebuilds the child sections.
        /// </summary>
        private void Cancel()
        {
            ClearIsBusy();

            ClearIsDirty();

            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            Refresh(Parameter);
        }
        #endregion

        #region Save Command

        private bool CanSave()
        {
            return Parameter != null && !string.IsNullOrWhiteSpace(Parameter.Type) && CheckIsDirty();
        }

        /// <summary>
        /// Does nothing without deck details or when their Validate call returns false. The
        /// collections are not validated at this point.
        /// </summary>
        private void Save()
        {
            if (DeckHatchAndManifoldDetails != null)
            {
                if (DeckHatchAndManifoldDetails.Validate())
                {
                    // Started without awaiting, since SaveCargoDetails handles its own busy state
                    // and token.
                    var _ = SaveCargoDetails();
                }
            }
        }

        private async Task SaveCargoDetails()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            UpdateResponse<VesselCargoDetail> response = null;
            VesselCargoDetail cargoDetails = new VesselCargoDetail();
            cargoDetails = SetSaveValues();
            // Overrides the VgtId that SetSaveValues copied from Parameter with this view model's
            // VgtId.
            cargoDetails.VgtId = VgtId;
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.SaveVesselCargoDetail(cargoDetails, false, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A null response, for example after cancellation, shows no alert and keeps the dirty
            // state, so Save stays enabled.
            if (response != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Cargo details saved successfully.");
                // RefreshAsync runs synchronously up to its first await, so the reset and
                // collection rebuild happen before the dirty flags below are cleared.
                Refresh(Parameter);
                ClearIsDirty();
                if (NavigationContext != null) { NavigationContext.ClearIsDirty(); }
            }
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so each collection term has its own null check. The
        /// result is true when any row in any collection is new or dirty, when the deck details are
        /// dirty, or when this tab's own IsDirty is set, for example by toggling the project cargo
        /// checkbox.
        /// </summary>
        private bool CheckIsDirty()
        {
            return CargoTankCollection != null && (CargoTankCollection.Any(x => x.IsNew || x.IsDirty)) ||
                 CraneDetailsCollection != null && (CraneDetailsCollection.Any(x => x.IsNew || x.IsDirty)) ||
                 CapacitiesAndDimensions != null && (CapacitiesAndDimensions.Any(x => x.IsNew || x.IsDirty)) ||
                 ContainerHoldsCollection != null && (ContainerHoldsCollection.Any(x => x.IsNew || x.IsDirty)) ||
                 CarDeckLoadAndDeckAreaCollection != null && (CarDeckLoadAndDeckAreaCollection.Any(x => x.IsNew || x.IsDirty)) ||
                 (DeckHatchAndManifoldDetails != null && DeckHatchAndManifoldDetails.IsDirty) || IsDirty;
        }

        /// <summary>
        /// Builds the save payload. The deck details are sent only when dirty and otherwise as
        /// null. The vessel Id and VgtId come from Parameter, and the project cargo flag comes from
        /// the checkbox.
        /// </summary>
        private VesselCargoDetail SetSaveValues()
        {
            List<VesselCargoTankCapacity> _cargoTankCapacities = CargoTankCollection.GetItems();

            List<VesselCargoContainerHoldsAndCapacityDimension> _cargoCapacityAndDimensions = CapacitiesAndDimensions.GetItems();

            List<VesselCargoContainerHoldsAndCapacityDimension> _containerHolds = ContainerHoldsCollection.GetItems();

            List<VesselCargoCrane> _cargoCraneDetails = CraneDetailsCollection.GetItems();

            VesselCargoDetail _cargoDetails = new VesselCargoDetail();

            // Stamps the vessel Id onto the deck details before their entity is taken.
            DeckHatchAndManifoldDetails.VesId = Parameter.Id;

            _cargoDetails.VesselCargoDeckCapacityHatchAndManofold = DeckHatchAndManifoldDetails.IsDirty ? DeckHatchAndManifoldDetails.Entity : null;

            _cargoDetails.VesselId = Parameter.Id;

            _cargoDetails.VgtId = Parameter.VgtId;

            _cargoDetails.IsProjectCargoRequired = ShowProjectCargoInVoyageReporting;

            return _cargoDetails;
        }

        #endregion

        #region Common Refresh method

        /// <summary>
        /// Fire-and-forget wrapper, so callers cannot await the reload or observe its completion.
        /// </summary>
        public override void Refresh(VesselPreviewViewModel parameter)
        {
            var _ = RefreshAsync(parameter);
        }

        /// <summary>
        /// Order matters: reset first, then visibility, so that GetDeckCapacityHatchAndManifolds
        /// sees the final flags when it creates validation rules.
        /// </summary>
        private async Task RefreshAsync(VesselPreviewViewModel parameter)
        {
            ResetParameter();
            if (VesselCargoSpecificationList != null)
            {
                SetGroupBoxVisibilities(VesselCargoSpecificationList);
            }

            // A null parameter or blank Id stops after the reset and the visibility update,
            // leaving the sections empty and _vesselId unchanged.
            if (parameter != null && !string.IsNullOrWhiteSpace(parameter.Id))
            {
                _vesselId = parameter.Id;

                // Reads the base class's current token instead of creating one, so every load in
                // this pass shares it.
                var token = GetCurrentCancellationToken();

                #region Cargo Tank

                // After ResetParameter an existing collection is empty, so each refresh with a
                // valid Id builds a new instance here and subscribes it to RaiseCommandChanges.
                if (CargoTankCollection == null || CargoTankCollection.Count == 0)
                {
                    CargoTankCollection = new CargoTankCollectionViewModel(NavigationContext, parameter.Id);
                    CargoTankCollection.RaiseExternalCommandsChanges += RaiseCommandChanges;
                }

                // VgtId is assigned before Refresh is called so the child's reload sees the
                // current value. The sections below repeat this order.
                CargoTankCollection.VgtId = VgtId;
                CargoTankCollection.Refresh();

                #endregion

                #region Cargo Dimensions

                if (CapacitiesAndDimensions == null || CapacitiesAndDimensions.Count == 0)
                {
                    CapacitiesAndDimensions = new CargoCapacityAndDimensionsCollectionViewModel(NavigationContext, parameter.Id);
                    CapacitiesAndDimensions.RaiseExternalCommandChanges += RaiseCommandChanges;
                }

                CapacitiesAndDimensions.VgtId = VgtId;
                CapacitiesAndDimensions.Refresh();

                #endregion

                #region Crane Details

                if (CraneDetailsCollection == null || CraneDetailsCollection.Count == 0)
                {
                    CraneDetailsCollection = new CraneDetailsCollectionViewModel(NavigationContext, parameter.Id);
                    CraneDetailsCollection.RaiseExternalCommandsChanges += RaiseCommandChanges;
                }

                CraneDetailsCollection.VgtId = VgtId;
                CraneDetailsCollection.Refresh();

                #endregion

                #region Container Holds

                if (ContainerHoldsCollection == null || ContainerHoldsCollection.Count == 0)
                {
                    ContainerHoldsCollection = new ContainerHoldsCollectionViewModel(NavigationContext, parameter.Id);
                    ContainerHoldsCollection.RaiseExternalCommandsChanges += RaiseCommandChanges;
                }

                ContainerHoldsCollection.VgtId = VgtId;
                ContainerHoldsCollection.Refresh();

                #endregion
                #region Car Deck Capacities
                if (CarDeckLoadAndDeckAreaCollection == null || CarDeckLoadAndDeckAreaCollection.Count == 0)
                {
                    CarDeckLoadAndDeckAreaCollection = new CarDeckLoadAndDeckAreaEditableCollection(NavigationContext, parameter.Id);
                    CarDeckLoadAndDeckAreaCollection.RaiseExternalCommandsChanges += RaiseCommandChanges;
                }

                CarDeckLoadAndDeckAreaCollection.VgtId = VgtId;
                CarDeckLoadAndDeckAreaCollection.Refresh();

                #endregion
                #region Deck Capacities and Manifold

                // Null whenever ResetParameter has run, so this fetch happens on every refresh
                // with a valid Id.
                if (DeckHatchAndManifoldDetails == null)
                {
                    await GetDeckCapacityHatchAndManifolds(parameter.Id, token);
                }

                #endregion

                // Runs after the deck details have loaded and uses the same token.
                await SetShowProjectCargoInVoyageReportingAsync(parameter.Id, token);
            }
        }
        #endregion

        #region Group Box Visibility
        /// <summary>
        /// Resets the flags, then sets each section flag from membership in the list. For example,
        /// a list with only DeckCapacityAndHatchDetails makes IsDeckCapacityVisible and
        /// IsOnlyDeckCapacities true and hides every other listed section. The slop and project
        /// cargo flags depend on VgtId instead.
        /// </summary>
        private void SetGroupBoxVisibilities(List<VesselCargoSpecification> visibilityList)
        {
            SetAllVisibilitiesFalse();

            if (visibilityList != null)
            {
                IsCargoCapacityVisible = visibilityList.Contains(VesselCargoSpecification.CargoCapacity);

                IsContainerDetailsVisible = visibilityList.Contains(VesselCargoSpecification.ContainerHolds);

                IsCranesVisible = visibilityList.Contains(VesselCargoSpecification.Cranes);

                IsDeckCapacityVisible = visibilityList.Contains(VesselCargoSpecification.DeckCapacityAndHatchDetails);

                IsHatchesHoldVisible = visibilityList.Contains(VesselCargoSpecification.HatchesHolds);

                IsManifoldDetailsVisible = visibilityList.Contains(VesselCargoSpecification.ManifoldDetails);

                IsTankCapacityVisible = visibilityList.Contains(VesselCargoSpecification.CargoTankCapacityDetails);

                // The IsOnly flags read the backing fields assigned just above. For example,
                // ManifoldDetails plus HatchesHolds makes both IsOnlyManifolds and
                // IsOnlyHatchDetails false.
                IsOnlyManifolds = _isManifoldDetailsVisible && !_isHatchesHoldVisible;

                IsOnlyDeckCapacities = _isDeckCapacityVisible && !_isHatchesHoldVisible && !_isManifoldDetailsVisible
                           && !_isCargoCapacityVisible && !_isTankCapacityVisible && !_isCranesVisible && !_isContainerDetailsVisible;

                IsOnlyHatchDetails = _isHatchesHoldVisible && !_isManifoldDetailsVisible;
                // Slops show only when tank capacity details are hidden and the vessel type is not
                // the reefer type. Project cargo needs only the non-reefer type.
                IsSlopsDetailsVisible = !IsTankCapacityVisible && VgtId != EnumsHelper.GetKeyValue(VesselGenType.ReeferTypeVessel);
                IsProjectCargoDetailsVisible = VgtId != EnumsHelper.GetKeyValue(VesselGenType.ReeferTypeVessel);
                IsCarDeckLoadAndDeckAreaVisible = visibilityList.Contains(VesselCargoSpecification.CarDeckLoadAndDeckArea);
            }
        }

        /// <summary>
        /// Resets nine section flags. The three IsOnly flags and IsCarDeckLoadAndDeckAreaVisible
        /// keep their values until SetGroupBoxVisibilities assigns them.
        /// </summary>
        private void SetAllVisibilitiesFalse()
        {
            IsTankCapacityVisible = false;
            IsCargoCapacityVisible = false;
            IsCranesVisible = false;
            IsDeckCapacityVisible = false;
            IsHatchesHoldVisible = false;
            IsContainerDetailsVisible = false;
            IsManifoldDetailsVisible = false;
            IsSlopsDetailsVisible = false;
            IsProjectCargoDetailsVisible = false;
        }

        #endregion

        /// <summary>
        /// Tears down in this order: messenger registrations, the Save and Cancel commands, the
        /// lookup and specification lists, each child collection, the deck details, five edit
        /// command fields and finally base.Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // Uses the same token and handler pairs as the constructor's registrations.
            Messenger.Default.Unregister<bool>(this, "TankCapacities", RefreshTankCapacities);
            Messenger.Default.Unregister<bool>(this, "TankDimensionCapacities", RefreshTankDimensionCapacities);
            Messenger.Default.Unregister<bool>(this, "ContainerHolds", RefreshContainerHolds);
            Messenger.Default.Unregister<bool>(this, "CargoCraneDetail", RefreshCargoCraneDetail);
            Messenger.Default.Unregister<bool>(this, "CarDeckLoadAndDeckArea", RefreshCarDeckLoadAndDeckArea);

            if (_saveCommand != null)
            {
                _saveCommand = null;
            }

            if (_cancelCommand != null)
            {
                _cancelCommand = null;
            }

            if (LocationList != null)
            {
                LocationList.Clear();
                LocationList = null;
            }

            if (CargoTypeList != null)
            {
                CargoTypeList.Clear();
                CargoTypeList = null;
            }

            if (HeatTypeList != null)
            {
                HeatTypeList.Clear();
                HeatTypeList = null;
            }

            if (VesselCargoSpecificationList != null)
            {
                VesselCargoSpecificationList.Clear();
                VesselCargoSpecificationList = null;
            }

            // Each collection gets CleanupItems, Clear and its own Cleanup before the property is
            // set to null, which raises PropertyChanged for the bindings.
            if (CargoTankCollection != null)
            {
                CargoTankCollection.CleanupItems();
                CargoTankCollection.Clear();
                CargoTankCollection.Cleanup();
                CargoTankCollection = null;
            }

            if (ContainerHoldsCollection != null)
            {
                ContainerHoldsCollection.CleanupItems();
                ContainerHoldsCollection.Clear();
                ContainerHoldsCollection.Cleanup();
                ContainerHoldsCollection = null;
            }

            if (CraneDetailsCollection != null)
            {
                CraneDetailsCollection.CleanupItems();
                CraneDetailsCollection.Clear();
                CraneDetailsCollection.Cleanup();
                CraneDetailsCollection = null;
            }

            if (CapacitiesAndDimensions != null)
            {
                CapacitiesAndDimensions.CleanupItems();
                CapacitiesAndDimensions.Clear();
                CapacitiesAndDimensions.Cleanup();
                CapacitiesAndDimensions = null;
            }

            if (CarDeckLoadAndDeckAreaCollection != null)
            {
                CarDeckLoadAndDeckAreaCollection.CleanupItems();
                CarDeckLoadAndDeckAreaCollection.Clear();
                CarDeckLoadAndDeckAreaCollection.Cleanup();
                CarDeckLoadAndDeckAreaCollection = null;
            }

            CleanDeckHatchAndManifoldDetails();

            _editCargoTankCommand = null;

            _editCapacitiesAndDimensionsCommand = null;

            _editContainerHoldsCommand = null;

            _editCraneDetailsCommand = null;

            _editSlopDetailsCommand = null;

            base.Cleanup();
        }
    }
}
