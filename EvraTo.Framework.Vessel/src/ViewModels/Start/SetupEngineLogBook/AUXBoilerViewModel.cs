/*
 * Works as one step of an engine log book setup wizard, collecting boiler, flow meter, pump,
 * compressor and crane settings plus the vessel type. Nearly every property is a pass-through to a
 * SetupEngineLogBookDataViewModel held in SharedData, so the values are shared with the other
 * wizard steps. Setters cascade: changing a boiler count rebuilds its mapping entries, and
 * choosing a vessel type sets the availability flags, which can switch off gearing and cranes. On
 * each selection the step re-applies the vessel-type flags and, when needed, loads boiler
 * components through the vessel service. It then splits the components into auxiliary and thermal
 * lists and re-attaches any mapped entries to them.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using GalaSoft.MvvmLight;
using System.Linq;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.SetupEngineLogBook
{
    /// <summary>
    /// When SharedData is null, every pass-through getter returns a fixed default and every setter
    /// only raises change notification. SharedData of any type other than
    /// SetupEngineLogBookDataViewModel makes the as-cast yield null, and the member access then
    /// throws. Because of this, SharedData must be set before property values can be kept.
    /// </summary>
    public class AUXBoilerViewModel : WizardStepViewModel
    {
        #region variables/properties
        /// <summary>
        /// Callback that receives true before the component search starts and false after it ends.
        /// It may be null, as the design-time constructor passes null, so each call is guarded.
        /// </summary>
        private Action<bool> _isBusyRaised;

        #region properties

        /// <summary>
        /// AUX Boiler available indicator
        /// </summary>
        public bool IsAuxBoilerAvailable
        {
            get
            {
                // Read-only and taken from the selected propulsion view model in shared data,
                // which must not be null here. It defaults to true when there is no shared data.
                // Having no setter, it is never notified by this class except in OnSelected.
                if (this.SharedData != null)
                    return (this.SharedData as SetupEngineLogBookDataViewModel).SelectedPropulsionViewModel.IsAuxBoilerAvailable;
                return true;
            }
        }

        /// <summary>
        /// When boiler is on board
        /// </summary>
        public bool IsBoilerOnboard
        {
            get
            {
                if (this.SharedData != null)
                    return (this.SharedData as SetupEngineLogBookDataViewModel).IsBoilerOnboard;
                return false;
            }
            set
            {
                if (this.SharedData != null)
                    (this.SharedData as SetupEngineLogBookDataViewModel).IsBoilerOnboard = value;

                // Notification is raised even when SharedData is null, so bindings re-read the
                // default value.
                this.RaisePropertyChanged(() => this.IsBoilerOnboard);
            }
        }

        /// <summary>
        /// Aux Boiler Count
        /// </summary>
        public int AuxiliaryBoilersCount
        {
            get
            {
                if (this.SharedData != null)
                    return (this.SharedData as SetupEngineLogBookDataViewModel).AuxiliaryBoilersCount;
                return 0;
            }
            set
            {
                if (this.SharedData != null)
                    (this.SharedData as SetupEngineLogBookDataViewModel).AuxiliaryBoilersCount = value;

                // Each set discards the old mapping entries and any components chosen in them,
                // even when the count is unchanged. For example, a value of 3 yields entries
                // numbered 1, 2 and 3, while zero or a negative value yields an empty collection.
                // Without SharedData, each read of AuxBoilerMappingCollection returns a new empty
                // collection, so the entries added below are not kept.
                this.AuxBoilerMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                for (int i = 0; i < value; i++)
                {
                    // Entry numbers start at 1, so they are the loop index plus one.
                    this.AuxBoilerMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, i + 1, "Aux Boiler Equipment"));
                }
                this.RaisePropertyChanged(() => this.AuxiliaryBoilersCount);
            }
        }

        /// <summary>
        /// BallastPumps Count
        /// </summary>
        public int BallastPumpsCount
        {
            get
            {
                if (this.SharedData != null)
                    return (this.SharedData as SetupEngineLogBookDataViewModel).BallastPumpsCount;
                return 0;
            }
            set
            {
                if (this.SharedData != null)
                    (this.SharedData as SetupEngineLogBookDataViewModel).BallastPumpsCount = value;

                this.RaisePropertyChanged(() => this.BallastPumpsCount);
            }
        }

        /// <summary>
        /// Whether thermal boiler is available
        /// </summary>
        public bool IsThermalBoilerAvailable
        {
            get
            {
                if (this.SharedData != null)
                    return (this.SharedData as SetupEngineLogBookDataViewModel).IsThermalBoilerAvailable;
                return false;
            }
            set
            {
                if (this.SharedData != null)
                    (this.SharedData as SetupEngineLogBookDataViewModel).IsThermalBoilerAvailable = value;

                this.RaisePropertyChanged(() => this.IsThermalBoilerAvailable);
            }
        }

        /// <summary>
        /// Thermal boiler count
        /// </summary>
        public int ThermalBoilerCount
        {
            get
            {
                if (this.SharedData != null)
                    return (this.SharedData as SetupEngineLogBookDataViewModel).ThermalBoilerCount;
                return 0;
            }
            set
            {
                if (this.SharedData != null)
                    (this.SharedData as SetupEngineLogBookDataViewModel).ThermalBoilerCount = value;

                // The rebuild rules match AuxiliaryBoilersCount: the old thermal entries are
                // dropped and new ones are numbered from 1 up to the value.
                this.ThermalBoilerMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                for (int i = 0; i < value; i++)
                {
                    this.ThermalBoilerMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, i + 1, "Thermal Boiler Equipment"));
                }
                this.RaisePropertyChanged(() => this.ThermalBoilerCount);
            }
        }

        /// <summary>
        /// Is Boiler Flow meter available
        /// </summary>
        public bool IsFlowMeterAvailable
        {
            get
            {
                if (this.SharedData != null)
                    return (this.SharedData as SetupEngineLogBookDataViewModel).IsBoilerFlowMeterAvailable;
                return false;
            }
            set
            {
                if (this.SharedData != null)
                    (this.SharedData as SetupEngineLogBookDataViewModel).IsBoilerFlowMeterAvailable = value;

                this.RaisePropertyChanged(() => this.IsFlowMeterAvailable);
            }
        }

        /// <summary>
        /// Is Boiler common Flow meter available
        /// </summary>
        public bool IsCommonFlowMeterAvailable
        {
            get
            {
                if (this.SharedData != null)
                    return (this.SharedData as SetupEngineLogBookDataViewModel).IsBoilerCommonFlowMeterAvailable;
                return false;
            }
            set
            {
                if (this.SharedData != null)
                    (this.SharedData as SetupEngineLogBookDataViewModel).IsBoilerCommonFlowMeterAvailable = value;

                this.RaisePropertyChanged(() => this.IsCommonFlowMeterAvailable);
                // Choosing a common flow meter pins the count to 1, after the flag's own
                // notification is raised. Clearing the flag leaves the current count as it is.
                if (value == true)
                {
                    this.FlowMeterCount = 1;
                }
            }
        }

        /// <summary>
        /// Boiler Flow meter count
        /// </summary>
        public int FlowMeterCount
        {
            get
            {
                if (this.SharedData != null)
                    return (this.SharedData as SetupEngineLogBookDataViewModel).BoilerFlowMeterCount;
                return 0;
            }
            set
            {
                if (this.SharedData != null)
                    (this.SharedData as SetupEngineLogBookDataViewModel).BoilerFlowMeterCount = value;

                this.RaisePropertyChanged(() => this.FlowMeterCount);
            }
        }

        /// <summary>
        /// Whether thermal boiler flow meter is available
        /// </summary>
        public bool IsThermalFlowMeterAvailable
        {
            get
            {
                if (this.SharedData != null)
                    return (this.SharedData as SetupEngineLogBookDataViewModel).IsThermalBoilerFlowMeterAvailable;
                return false;
            }
            set
            {
                if (this.SharedData != null)
                    (this.SharedData as SetupEngineLogBookDataViewModel).IsThermalBoilerFlowMeterAvailable = value;

                this.RaisePropertyChanged(() => this.IsThermalFlowMeterAvailable);
            }
        }

        /// <summary>
        /// Is common flow meter available for thermal boiler
        /// </summary>
        public bool IsThermalCommonFlowMeterAvailable
        {
            get
            {
                if (this.SharedData != null)
                    return (this.SharedData as SetupEngineLogBookDataViewModel).IsThermalBoilerCommonFlowMeterAvailable;
                return false;
            }
            set
            {
                if (this.SharedData != null)
                    (this.SharedData as SetupEngineLogBookDataViewModel).IsThermalBoilerCommonFlowMeterAvailable = value;

                this.RaisePropertyChanged(() => this.IsThermalCommonFlowMeterAvailable);
                // The rule matches IsCommonFlowMeterAvailable: a true value forces
                // ThermalFlowMeterCount to 1, and false leaves the count unchanged.
                if (value == true)
                {
                    this.ThermalFlowMeterCount = 1;
                }
            }
        }

        /// <summary>
        /// Thermal Boiler Flow meter count
        /// </summary>
        public int ThermalFlowMeterCount
        {
            get
            {
                if (this.SharedData != null)
                    return (this.SharedData as SetupEngineLogBookDataViewModel).ThermalBoilerFlowMeterCount;
                return 0;
            }
            set
            {
                if (this.SharedData != null)
                    (this.SharedData as SetupEngineLogBookDataViewModel).ThermalBoilerFlowMeterCount = value;

                this.RaisePropertyChanged(() => this.ThermalFlowMeterCount);
            }
        }

        /// <summary>
        /// Vessel Type List
        /// </summary>
        private SpecialisedObservableCollection<VesselTypeGroup> _vesselTypeList;
        /// <summary>
        /// Held only in this view model, not in shared data, and filled once by the constructor.
        /// </summary>
        public SpecialisedObservableCollection<VesselTypeGroup> VesselTypeList
        {
            get { return _vesselTypeList; }
            set { this.Set(() => VesselTypeList, ref _vesselTypeList, value); }
        }

        /// <summary>
        /// Selected vessel type
        /// </summary>
        public VesselTypeGroup SelectedVesselType
        {
            get
            {
                if (this.SharedData != null)
                    return (this.SharedData as SetupEngineLogBookDataViewModel).SelectedVesselType;
                return VesselTypeGroup.Unknown;
            }
            set
            {
                if (this.SharedData != null)
                    (this.SharedData as SetupEngineLogBookDataViewModel).SelectedVesselType = value;

                this.RaisePropertyChanged(() => this.SelectedVesselType);

                // Maps the vessel type to four availability flags. For Tanker, compressor and
                // stripping pumps become available and gear does not. Setting gear to false then
                // forces IsVesselGeared false, which in turn sets IsCraneAvailable false.
                // OnSelected holds an identical table, so both places give the same result for
                // each type.
                switch (value)
                {
                    // Unknown, Bulker and GeneralCargo only make gear available. Setting gear true
                    // does not mark the vessel as geared, so that choice is left to the user.
                    case VesselTypeGroup.Unknown:
                        this.IsGearAvailable = true;
                        this.IsCompressorAvailable = false;
                        this.IsCargoAvailable = false;
                        this.IsStrippingPumpsAvailable = false;
                        break;
                    case VesselTypeGroup.Bulker:
                        this.IsGearAvailable = true;
                        this.IsCompressorAvailable = false;
                        this.IsCargoAvailable = false;
                        this.IsStrippingPumpsAvailable = false;
                        break;
                    // LPG is the only type that turns on cargo availability, together with
                    // stripping pumps.
                    case VesselTypeGroup.LPG:
                        this.IsGearAvailable = false;
                        this.IsCompressorAvailable = false;
                        this.IsCargoAvailable = true;
                        this.IsStrippingPumpsAvailable = true;
                        break;
                    case VesselTypeGroup.GeneralCargo:
                        this.IsGearAvailable = true;
                        this.IsCompressorAvailable = false;
                        this.IsCargoAvailable = false;
                        this.IsStrippingPumpsAvailable = false;
                        break;
                    case VesselTypeGroup.Tanker:
                        this.IsGearAvailable = false;
                        this.IsCompressorAvailable = true;
                        this.IsCargoAvailable = false;
                        this.IsStrippingPumpsAvailable = true;
                        break;
                    // These three types share one branch that turns every flag off, which also
                    // clears IsVesselGeared and crane availability through the gear setter.
                    case VesselTypeGroup.Container:
                    case VesselTypeGroup.Ferry:
                    case VesselTypeGroup.OffshoreService:
                        this.IsGearAvailable = false;
                        this.IsCompressorAvailable = false;
                        this.IsCargoAvailable = false;
                        this.IsStrippingPumpsAvailable = false;
                        break;
                    // Any value not listed above is handled like Container, Ferry and
                    // OffshoreService.
                    default:
                        this.IsGearAvailable = false;
                        this.IsCompressorAvailable = false;
                        this.IsCargoAvailable = false;
                        this.IsStrippingPumpsAvailable = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Cargo Pumps Count
        /// </summary>
        public int CargoPumpsCount
        {
            get
            {
                if (this.SharedData != null)
                    return (this.SharedData as SetupEngineLogBookDataViewModel).CargoPumpsCount;
                return 0;
            }
            set
            {
                if (this.SharedData != null)
                    (this.SharedData as SetupEngineLogBookDataViewModel).CargoPumpsCount = value;

                this.RaisePropertyChanged(() => this.CargoPumpsCount);
            }
        }

        /// <summary>
        /// Pump Room Count
        /// </summary>
        public int PumpRoomCount
        {
            get
            {
                if (this.SharedData != null)
                    return (this.SharedData as SetupEngineLogBookDataViewModel).PumpRoomCount;
                return 0;
            }
            set
            {
                if (this.SharedData != null)
                    (this.SharedData as SetupEngineLogBookDataViewModel).PumpRoomCount = value;

                this.RaisePropertyChanged(() => this.PumpRoomCount);
            }
        }

        /// <summary>
        /// StrippingPumps Count
        /// </summary>
        public int StrippingPumpsCount
        {
            get
            {
                if (this.SharedData != null)
                    return (this.SharedData as SetupEngineLogBookDataViewModel).StrippingPumpsCount;
                return 0;
            }
            set
            {
                if (this.SharedData != null)
                    (this.SharedData as SetupEngineLogBookDataViewModel).StrippingPumpsCount = value;

                this.RaisePropertyChanged(() => this.StrippingPumpsCount);
            }
        }

        /// <summary>
        /// Compressor Count
        /// </summary>
        public int CompressorCount
        {
            get
            {
                if (this.SharedData != null)
                    return (this.SharedData as SetupEngineLogBookDataViewModel).CompressorCount;
                return 0;
            }
            set
            {
                if (this.SharedData != null)
                    (this.SharedData as SetupEngineLogBookDataViewModel).CompressorCount = value;

                this.RaisePropertyChanged(() => this.CompressorCount);
            }
        }
        
        /// <summary>
        /// Whether Is Vessel Geared
        /// </summary>
        public bool IsVesselGeared
        {
            get
            {
                if (this.SharedData != null)
                    return (this.SharedData as SetupEngineLogBookDataViewModel).IsVesselGeared;
                return false;
            }
            set
            {
                if (this.SharedData != null)
                    (this.SharedData as SetupEngineLogBookDataViewModel).IsVesselGeared = value;

                this.RaisePropertyChanged(() => this.IsVesselGeared);
                // Crane availability follows the geared flag in both directions. A geared vessel
                // makes cranes available, and an ungeared one removes them.
                this.IsCraneAvailable = value;
            }
        }

        /// <summary>
        /// Craneses Count
        /// </summary>
        public int CranesCount
        {
            get
            {
                if (this.SharedData != null)
                    return (this.SharedData as SetupEngineLogBookDataViewModel).CranesCount;
                return 0;
            }
            set
            {
                if (this.SharedData != null)
                    (this.SharedData as SetupEngineLogBookDataViewModel).CranesCount = value;

                this.RaisePropertyChanged(() => this.CranesCount);
            }
        }

        /// <summary>
        /// Whether Es Cargo Available
        /// </summary>
        public bool IsCargoAvailable
        {
            get
            {
                if (this.SharedData != null)
                    return (this.SharedData as SetupEngineLogBookDataViewModel).IsCargoAvailable;
                return false;
            }
            set
            {
                if (this.SharedData != null)
                    (this.SharedData as SetupEngineLogBookDataViewModel).IsCargoAvailable = value;

                this.RaisePropertyChanged(() => this.IsCargoAvailable);
            }
        }

        /// <summary>
        /// Whether Is Stripping Pumps Available
        /// </summary>
        public bool IsStrippingPumpsAvailable
        {
            get
            {
                if (this.SharedData != null)
                    return (this.SharedData as SetupEngineLogBookDataViewModel).IsStrippingPumpsAvailable;
                return false;
            }
            set
            {
                if (this.SharedData != null)
                    (this.SharedData as SetupEngineLogBookDataViewModel).IsStrippingPumpsAvailable = value;

                this.RaisePropertyChanged(() => this.IsStrippingPumpsAvailable);
            }
        }

        /// <summary>
        /// Whether Iss Compressor Available
        /// </summary>
        public bool IsCompressorAvailable
        {
            get
            {
                if (this.SharedData != null)
                    return (this.SharedData as SetupEngineLogBookDataViewModel).IsCompressorAvailable;
                return false;
            }
            set
            {
                if (this.SharedData != null)
                    (this.SharedData as SetupEngineLogBookDataViewModel).IsCompressorAvailable = value;

                this.RaisePropertyChanged(() => this.IsCompressorAvailable);
            }
        }

        /// <summary>
        /// Whether Is Crane Available
        /// </summary>
        public bool IsCraneAvailable
        {
            get
            {
                if (this.SharedData != null)
                    return (this.SharedData as SetupEngineLogBookDataViewModel).IsCraneAvailable;
                return false;
            }
            set
            {
                if (this.SharedData != null)
                    (this.SharedData as SetupEngineLogBookDataViewModel).IsCraneAvailable = value;

                this.RaisePropertyChanged(() => this.IsCraneAvailable);
            }
        }

        /// <summary>
        /// Whether Es Gear Available
        /// </summary>
        public bool IsGearAvailable
        {
            get
            {
                if (this.SharedData != null)
                    return (this.SharedData as SetupEngineLogBookDataViewModel).IsGearAvailable;
                return false;
            }
            set
            {
                if (this.SharedData != null)
                    (this.SharedData as SetupEngineLogBookDataViewModel).IsGearAvailable = value;

                this.RaisePropertyChanged(() => this.IsGearAvailable);

                // Only a false value cascades, clearing IsVesselGeared and therefore
                // IsCraneAvailable. A true value leaves the geared flag as the user set it.
                if (value == false)
                {
                    this.IsVesselGeared = value;
                }
            }
        }

        /// <summary>
        /// Aux Boiler List
        /// </summary>
        private SpecialisedObservableCollection<SearchComponentsResponse> _auxBoilerComponentList;
        /// <summary>
        /// Held locally and loaded in OnSelected from components whose SystemAreaId matches the
        /// auxiliary filter. The list stays null until the first load, and is set back to null when
        /// a search yields nothing.
        /// </summary>
        public SpecialisedObservableCollection<SearchComponentsResponse> AuxBoilerComponentList
        {
            get { return _auxBoilerComponentList; }
            set { Set(() => AuxBoilerComponentList, ref _auxBoilerComponentList, value); }
        }

        /// <summary>
        /// Aux Boiler Mapping List
        /// </summary>
        public SpecialisedObservableCollection<ComponentDetailViewModel> AuxBoilerMappingCollection
        {
            // The mapping entries live in shared data, so they outlive this step.
            // AuxiliaryBoilersCount and OnSelected both read them through this property.
            get
            {
                if (this.SharedData != null)
                    return (this.SharedData as SetupEngineLogBookDataViewModel).AuxBoilerMappingCollection;
                // Without shared data, each read returns a new empty collection, so nothing added
                // through this getter is kept.
                return new SpecialisedObservableCollection<ComponentDetailViewModel>();
            }
            set
            {
                if (this.SharedData != null)
                    (this.SharedData as SetupEngineLogBookDataViewModel).AuxBoilerMappingCollection = value;

                this.RaisePropertyChanged(() => this.AuxBoilerMappingCollection);
            }
        }


        /// <summary>
        /// Thermal Boiler List
        /// </summary>
        private SpecialisedObservableCollection<SearchComponentsResponse> _thermalBoilerComponentList;
        /// <summary>
        /// Filled in OnSelected in the same way as AuxBoilerComponentList, but using the thermal
        /// SystemAreaId filter.
        /// </summary>
        public SpecialisedObservableCollection<SearchComponentsResponse> ThermalBoilerComponentList
        {
            get { return _thermalBoilerComponentList; }
            set { Set(() => ThermalBoilerComponentList, ref _thermalBoilerComponentList, value); }
        }

        /// <summary>
        /// Thermal Boiler Mapping List
        /// </summary>
        public SpecialisedObservableCollection<ComponentDetailViewModel> ThermalBoilerMappingCollection
        {
            get
            {
                if (this.SharedData != null)
                    return (this.SharedData as SetupEngineLogBookDataViewModel).ThermalBoilerMappingCollection;
                // Like the auxiliary mapping getter, this returns a fresh empty collection on each
                // read when there is no shared data.
                return new SpecialisedObservableCollection<ComponentDetailViewModel>();
            }
            set
            {
                if (this.SharedData != null)
                    (this.SharedData as SetupEngineLogBookDataViewModel).ThermalBoilerMappingCollection = value;

                this.RaisePropertyChanged(() => this.ThermalBoilerMappingCollection);
            }
        }
        #endregion

        #endregion

        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public AUXBoilerViewModel(INavigationContext context, Action raiseCommandChangesAction, object sharedData, Action<bool> isBusyRaised)
            : base(context, "AUX Boiler", raiseCommandChangesAction, sharedData)
        {
            // The items are added in this order, which is the order bindings see them.
            this.VesselTypeList = new SpecialisedObservableCollection<VesselTypeGroup>();
            this.VesselTypeList.Add(VesselTypeGroup.Unknown);
            this.VesselTypeList.Add(VesselTypeGroup.GeneralCargo);
            this.VesselTypeList.Add(VesselTypeGroup.Tanker);
            this.VesselTypeList.Add(VesselTypeGroup.Bulker);
            this.VesselTypeList.Add(VesselTypeGroup.Container);
            this.VesselTypeList.Add(VesselTypeGroup.Ferry);
            this.VesselTypeList.Add(VesselTypeGroup.OffshoreService);
            this.VesselTypeList.Add(VesselTypeGroup.LPG);
            // Each construction writes Ferry into shared data when it is present, replacing any
            // stored vessel type. Through the setter's table this turns off gear, compressor,
            // cargo and stripping pumps, and also geared and crane availability.
            this.SelectedVesselType = VesselTypeGroup.Ferry;

            // Assigned last, because none of the setters above use the callback.
            this._isBusyRaised = isBusyRaised;
        }

        /// <summary>
        /// empty constructor for design time
        /// </summary>
        public AUXBoilerViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "AUX Boiler", null, null)
        {
            // Shared data is created first so the setters below store their values instead of only
            // raising notification.
            this.SharedData = new SetupEngineLogBookDataViewModel();
            this.IsBoilerOnboard = true;
            // A count of 2 builds two auxiliary mapping entries, numbered 1 and 2.
            this.AuxiliaryBoilersCount = 2;
            this.BallastPumpsCount = 2;
            this.IsThermalBoilerAvailable = true;
            // A count of 4 builds four thermal mapping entries, numbered 1 to 4.
            this.ThermalBoilerCount = 4;
            this.IsFlowMeterAvailable = true;
            // Setting this flag true also sets FlowMeterCount to 1.
            this.IsCommonFlowMeterAvailable = true;
            this.IsThermalFlowMeterAvailable = true;
            // Setting this flag true also sets ThermalFlowMeterCount to 1.
            this.IsThermalCommonFlowMeterAvailable = true;
            // LPG makes cargo and stripping pumps available and sets gear, geared and crane
            // availability to false.
            this.SelectedVesselType = VesselTypeGroup.LPG;
            this.CargoPumpsCount = 4;
            this.StrippingPumpsCount = 4;
        }
        #endregion

        #region override methods
        /// <summary>
        /// On initial selected
        /// </summary>
        protected override async void OnSelected()
        {
            // This property has no setter, so its notification is raised here to make bindings
            // re-read it from the current propulsion selection.
            this.RaisePropertyChanged(() => this.IsAuxBoilerAvailable);

            // Re-applies the vessel-type table from the SelectedVesselType setter to the stored
            // type. This way the four flags, and through gear the geared and crane flags, match
            // the vessel type each time the step is shown.
            switch (SelectedVesselType)
            {
                case VesselTypeGroup.Unknown:
                    this.IsGearAvailable = true;
                    this.IsCompressorAvailable = false;
                    this.IsCargoAvailable = false;
                    this.IsStrippingPumpsAvailable = false;
                    break;
                case VesselTypeGroup.Bulker:
                    this.IsGearAvailable = true;
                    this.IsCompressorAvailable = false;
                    this.IsCargoAvailable = false;
                    this.IsStrippingPumpsAvailable = false;
                    break;
                case VesselTypeGroup.LPG:
                    this.IsGearAvailable = false;
                    this.IsCompressorAvailable = false;
                    this.IsCargoAvailable = true;
                    this.IsStrippingPumpsAvailable = true;
                    break;
                case VesselTypeGroup.GeneralCargo:
                    this.IsGearAvailable = true;
                    this.IsCompressorAvailable = false;
                    this.IsCargoAvailable = false;
                    this.IsStrippingPumpsAvailable = false;
                    break;
                case VesselTypeGroup.Tanker:
                    this.IsGearAvailable = false;
                    this.IsCompressorAvailable = true;
                    this.IsCargoAvailable = false;
                    this.IsStrippingPumpsAvailable = true;
                    break;
                case VesselTypeGroup.Container:
                case VesselTypeGroup.Ferry:
                case VesselTypeGroup.OffshoreService:
                    this.IsGearAvailable = false;
                    this.IsCompressorAvailable = false;
                    this.IsCargoAvailable = false;
                    this.IsStrippingPumpsAvailable = false;
                    break;
                default:
                    this.IsGearAvailable = false;
                    this.IsCompressorAvailable = false;
                    this.IsCargoAvailable = false;
                    this.IsStrippingPumpsAvailable = false;
                    break;
            }


            // The search runs on the first visit, or after an earlier search left the lists null.
            // Once both lists have been loaded, later visits reuse them without querying again.
            if (this.AuxBoilerComponentList == null || this.ThermalBoilerComponentList == null)
            {
                // Both lists become non-null before the await, so a repeated OnSelected during the
                // search skips the query.
                this.AuxBoilerComponentList = new SpecialisedObservableCollection<SearchComponentsResponse>();
                this.ThermalBoilerComponentList = new SpecialisedObservableCollection<SearchComponentsResponse>();

                // VesselId comes from shared data. The system area id and the two -1 values are
                // passed exactly as given. The SyatemAreaId name is spelled as the contract
                // declares it.
                var searchRequest = new SearchComponentsRequest()
                {
                    VesselId = (this.SharedData as SetupEngineLogBookDataViewModel).VesselId,
                    SyatemAreaId = "GLAS00000096",
                    IsAssigned = -1,
                    IsCritical = -1,
                    ModuleId = EnumsHelper.GetKeyValue(VesselModules.Crew)
                };
                // Only page 1 is requested, so the result covers just that page.
                PagedRequest pagerequest = new PagedRequest { PageNumber = 1 };

                List<SearchComponentsResponse> componentsResponseList = null;
                // A fresh cancellation token is taken for this search and passed to the service
                // call.
                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();

                // The busy state is switched on only after the request has been built, so an
                // exception while building it leaves the busy flag untouched.
                if (this._isBusyRaised != null)
                    this._isBusyRaised(true);

                try
                {
                    var corePagedRequest = new CorePagedRequest<SearchComponentsRequest>(pagerequest, searchRequest);
                    // Execution resumes after this await, so every step below runs once the
                    // service call has completed, thrown or been cancelled.
                    var result = await this.VMService.DataService.VesselServiceCoreAPI.GetComponentsSearch(corePagedRequest, token);

                    // A null result, a null Result or an empty one all leave
                    // componentsResponseList null.
                    if (result != null && result.Result != null && result.Result.Any())
                        componentsResponseList = result.Result;

                }
                catch (OperationCanceledException)
                {
                    // the task was canceled
                }
                catch (Exception)
                {
                    // the search failed; no components are offered for mapping
                }

                // When the search returns nothing, fails or is cancelled, both component lists are
                // reset to null below, so the step queries again on a later visit.
                if (componentsResponseList != null && componentsResponseList.Any())
                {
                    // Components are split by two fixed SystemAreaId values. A component matching
                    // neither value lands in no list, and either list can end up empty even when
                    // the search found items.
                    this.AuxBoilerComponentList = new SpecialisedObservableCollection<SearchComponentsResponse>(
                        componentsResponseList.Where(x => x.SystemAreaId == "GLAS00000087"));

                    this.ThermalBoilerComponentList = new SpecialisedObservableCollection<SearchComponentsResponse>(
                        componentsResponseList.Where(x => x.SystemAreaId == "GLAS00000086"));


                    // Mapped entries whose ComponentDetail carries a ComponentId are pointed at
                    // the object with that id in the new list, so the entry refers to an item the
                    // list actually holds. If no component matches, the old object stays. If
                    // several share the id, FirstOrDefault takes the first.
                    if (this.AuxiliaryBoilersCount > 0 && this.AuxBoilerMappingCollection != null)
                    {
                        foreach (var auxBoiler in AuxBoilerMappingCollection)
                        {
                            if (auxBoiler.ComponentDetail != null && !string.IsNullOrEmpty(auxBoiler.ComponentDetail.ComponentId))
                            {
                                var selectedComponent = this.AuxBoilerComponentList.Where(x =>
                                       x.ComponentId == auxBoiler.ComponentDetail.ComponentId).FirstOrDefault();

                                if (selectedComponent != null)
                                {
                                    auxBoiler.ComponentDetail = selectedComponent;
                                }
                            }
                        }
                    }

                    // The same re-attachment is applied to thermal entries, matching only against
                    // ThermalBoilerComponentList.
                    if (this.ThermalBoilerCount > 0 && this.ThermalBoilerMappingCollection != null)
                    {
                        foreach (var thermalBoiler in ThermalBoilerMappingCollection)
                        {
                            if (thermalBoiler.ComponentDetail != null && !string.IsNullOrEmpty(thermalBoiler.ComponentDetail.ComponentId))
                            {
                                var selectedComponent = this.ThermalBoilerComponentList.Where(x =>
                                       x.ComponentId == thermalBoiler.ComponentDetail.ComponentId).FirstOrDefault();

                                if (selectedComponent != null)
                                {
                                    thermalBoiler.ComponentDetail = selectedComponent;
                                }
                            }
                        }
                    }
                }
                else
                {
                    this.AuxBoilerComponentList = null;
                    this.ThermalBoilerComponentList = null;
                }

                // This is reached after success, an empty result, a failure or a cancellation,
                // since both exception types are caught above. The busy flag is therefore always
                // switched off once it has been switched on.
                if (this._isBusyRaised != null)
                    this._isBusyRaised(false);
            }
            
            // Because this follows the await, the base selection logic runs only after the search
            // has finished. When the lists are already loaded, it runs straight away.
            base.OnSelected();
        }

        /// <summary>
        /// Returns true or false depending on whether user can navigate to next page
        /// </summary>
        public override bool CanGoNext()
        {
            // The step has no validation, so moving forward is always allowed.
            return true;
        }


        /// <summary>
        ///Occurs when user navigates to next page
        /// </summary>
        public override void GoNext()
        {
            (this.SharedData as SetupEngineLogBookDataViewModel).SetAuxBoilerFields();
        }

        /// <summary>
        /// Returns true or false depending on whether user can navigate to previous page
        /// </summary>
        public override bool CanGoBack()
        {
            // Moving back is always allowed, and GoBack does nothing because every value already
            // lives in shared data.
            return true;
        }


        /// <summary>
        ///Occurs when user navigates to previous page
        /// </summary>
        public override void GoBack()
        {
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            #region SpecialisedObservableCollection

            // Only the three collections held by this view model are released here. The mapping
            // collections belong to shared data and are left alone. Each field is set to null
            // directly, so no change notification is raised.
            if (this._vesselTypeList != null)
            {
                this._vesselTypeList.CleanupItems();
                this._vesselTypeList.Cleanup();
                this._vesselTypeList = null;
            }

            // After this, AuxBoilerComponentList reads null, so a later OnSelected would run the
            // component search again.
            if (this._auxBoilerComponentList != null)
            {
                this._auxBoilerComponentList.CleanupItems();
                this._auxBoilerComponentList.Cleanup();
                this._auxBoilerComponentList = null;
            }

            if (this._thermalBoilerComponentList != null)
            {
                this._thermalBoilerComponentList.CleanupItems();
                this._thermalBoilerComponentList.Cleanup();
                this._thermalBoilerComponentList = null;
            }
            #endregion
            // The base cleanup runs last, after the local collections have been released.
            base.Cleanup();
        }
        #endregion
    }
}
