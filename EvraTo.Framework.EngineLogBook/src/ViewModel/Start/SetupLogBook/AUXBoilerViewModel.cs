/*
 * Holds the auxiliary and thermal boiler part of engine log book setup: boiler, flow meter, pump,
 * crane and compressor settings, most of which live on a shared SetupEngineLogBookDataViewModel.
 * Nearly every property reads from that shared object and writes through to it. When it is absent,
 * they return false, zero or an empty collection, and each raises its own change notification.
 * Several setters cascade: turning a feature off zeroes its counts, and setting a boiler count
 * rebuilds one numbered ComponentDetailViewModel row per boiler. The constructor stores its
 * inputs, applies vessel-type availability flags and builds the aux and thermal component lists
 * filtered by system area. CreateValidationForDropdown reports blank rows and an out-of-range flow
 * meter count, and Cleanup releases the lists and the shared object.
 */
using EvraTo.Framework.EngineLogBook.ViewModel.Data;
namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook
{
    #region Standard Usings

    using EvraTo.Framework.Common.Model;

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;

    using EvraTo.Framework.Common.Module.ViewModel;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations.Crew;
    using EvraTo.Framework.Common.Module.ViewModel.Marine;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.DataServices.Shared.Enumerations;
    using static EvraTo.Framework.EngineLogBook.ViewModel.Data.Enumerations;
    using System.Threading;
    using System.Threading.Tasks;
    #endregion

    /// <summary>
    /// A viewmodel for representing the AUX Boiler details.
    /// </summary>
    public class AUXBoilerViewModel : BaseViewModel
    {
        #region Class Members

        /// <summary>
        ///     own ship component list.
        /// </summary>
        private List<VesselAttributeSpecific> _componentList;

        /// <summary>
        /// The shared data view model.
        /// </summary>
        private SetupEngineLogBookDataViewModel _sharedData;

        /// <summary>
        /// The view model title.
        /// </summary>
        private string _title;

        /// <summary>
        ///     The is view visible.
        /// </summary>
        private bool _isViewVisible;

        /// <summary>
        /// The vessel type list
        /// </summary>
        private List<Lookup> _vesselTypeList;

        /// <summary>
        /// Component choices for the aux boiler rows. Unlike most state here, these lists are kept
        /// locally rather than on the shared data. OnSelected fills them from the components whose
        /// system area matches the oil-fired boiler entry of _componentList.
        /// </summary>
        private SpecialisedObservableCollection<SearchComponentsResponseViewModel> _auxBoilerComponentList;
        /// <summary>
        /// Component choices for the thermal boiler rows, kept locally like the aux list and filled
        /// by OnSelected from components matching the thermal boiler system area.
        /// </summary>
        private SpecialisedObservableCollection<SearchComponentsResponseViewModel> _thermalBoilerComponentList;
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the vessel type list.
        /// </summary>
        /// <value>
        /// The vessel type.
        /// </value>
        public List<Lookup> VesselTypeList
        {
            get
            {
                return _vesselTypeList;
            }
            set
            {
                Set(() => VesselTypeList, ref _vesselTypeList, value);
            }
        }

        /// <summary>
        /// Vessel type stored on the shared data. Its setter also turns gear, vessel geared,
        /// compressor, cargo and stripping pump availability on or off for that type, using the
        /// same table as OnSelected.
        /// </summary>
        public Lookup SelectedVesselType
        {
            get
            {
                // Without shared data nothing is stored, so the getter falls back to the OilTanker
                // entry of VesselTypeList. It returns null when that list is null or has no such
                // entry.
                return this._sharedData != null ? this._sharedData.SelectedVesselType : _vesselTypeList?.FirstOrDefault(x => x.LookupCode == EnumsHelper.GetKeyValue(VesselTypeGroup.OilTanker));
            }

            set
            {
                if (this._sharedData != null)
                {
                    this._sharedData.SelectedVesselType = value;
                }
                // The notification for the type is raised before the flags below change, and each
                // flag setter then raises its own notification.
                this.RaisePropertyChanged(() => this.SelectedVesselType);

                // A null type or a blank lookup code takes the else branch, turning off gear,
                // compressor, cargo and stripping pumps. Gear off also clears vessel geared and
                // crane.
                if (value != null && !string.IsNullOrWhiteSpace(value.LookupCode))
                {
                    var type = EnumsHelper.GetEnumById<VesselTypeGroup>(value.LookupCode);
                    switch (type)
                    {
                        // Oil, product and chemical tankers share one outcome. Gear and vessel
                        // geared become true, and through IsVesselGeared cranes become available
                        // too. Compressor, cargo and stripping pumps are off.
                        case VesselTypeGroup.OilTanker:
                            IsGearAvailable = true;
                            IsVesselGeared = true;
                            IsCompressorAvailable = false;
                            IsCargoAvailable = false;
                            IsStrippingPumpsAvailable = false;
                            break;

                        case VesselTypeGroup.ProductTanker:
                            IsGearAvailable = true;
                            IsVesselGeared = true;
                            IsCompressorAvailable = false;
                            IsCargoAvailable = false;
                            IsStrippingPumpsAvailable = false;
                            break;

                        case VesselTypeGroup.Chemical:
                            IsGearAvailable = true;
                            IsVesselGeared = true;
                            IsCompressorAvailable = false;
                            IsCargoAvailable = false;
                            IsStrippingPumpsAvailable = false;
                            break;

                        // ContainerShip is the only type in this table with cargo available, and
                        // it also gets stripping pumps. Setting IsGearAvailable to false here also
                        // clears IsVesselGeared and IsCraneAvailable.
                        case VesselTypeGroup.ContainerShip:
                            IsGearAvailable = false;
                            IsCompressorAvailable = false;
                            IsCargoAvailable = true;
                            IsStrippingPumpsAvailable = true;
                            break;

                        // CarCarrier is the only type in this table with compressors available,
                        // and it also gets stripping pumps. Gear off clears geared and crane as
                        // well.
                        case VesselTypeGroup.CarCarrier:
                            IsGearAvailable = false;
                            IsCompressorAvailable = true;
                            IsCargoAvailable = false;
                            IsStrippingPumpsAvailable = true;
                            break;

                        // Bulker, LiquidNaturalGasTanker and LiquidPropaneGasTanker end with every
                        // flag false, the same as any type that reaches the default branch.
                        case VesselTypeGroup.Bulker:
                        case VesselTypeGroup.LiquidNaturalGasTanker:
                        case VesselTypeGroup.LiquidPropaneGasTanker:
                            IsGearAvailable = false;
                            IsCompressorAvailable = false;
                            IsCargoAvailable = false;
                            IsStrippingPumpsAvailable = false;
                            break;

                        default:
                            IsGearAvailable = false;
                            IsCompressorAvailable = false;
                            IsCargoAvailable = false;
                            IsStrippingPumpsAvailable = false;
                            break;
                    }
                }
                else
                {
                    IsGearAvailable = false;
                    IsCompressorAvailable = false;
                    IsCargoAvailable = false;
                    IsStrippingPumpsAvailable = false;
                }
            }
        }

        /// <summary>
        /// Gets or sets the Shared Object for Engine Log View Model.
        /// </summary>
        /// <value>
        /// The shared data.
        /// </value>
        public SetupEngineLogBookDataViewModel SharedData
        {
            get
            {
                return this._sharedData;
            }
            set
            {
                // Replacing the shared object raises a notification only for SharedData itself,
                // not for the many properties that read through it.
                Set(() => SharedData, ref _sharedData, value);
            }
        }

        /// <summary>
        /// Gets the view model title.
        /// </summary>
        public string Title
        {
            get
            {
                return this._title;
            }
            set
            {
                Set(() => Title, ref _title, value);
            }
        }

        /// <summary>
        ///     Gets or sets Is View Visible.
        /// </summary>
        public bool IsViewVisible
        {
            get
            {
                return this._isViewVisible;
            }

            set
            {
                this.Set(() => IsViewVisible, ref this._isViewVisible, value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the aux boiler is available for the selected propulsion.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the aux boiler is available; otherwise, <c>false</c>.
        /// </value>
        public bool IsAuxBoilerAvailable
        {
            get
            {
                // Read-only. It comes from the selected propulsion on the shared data and is true
                // when there is no shared data. Because it has no setter, OnSelected raises its
                // change notification explicitly.
                return SharedData?.SelectedPropulsionViewModel.IsAuxBoilerAvailable ?? true;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is boiler onboard].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is boiler onboard]; otherwise, <c>false</c>.
        /// </value>
        public bool IsBoilerOnboard
        {
            get
            {
                return this.SharedData != null && this.SharedData.IsBoilerOnboard;
            }
            // Turning the boiler off first clears the flow meter flag, which zeroes
            // FlowMeterCount. It then sets AuxiliaryBoilersCount to 0, which replaces the row
            // collection with an empty one. Turning it on changes nothing else, and
            // IsCommonFlowMeterAvailable keeps its value either way.
            set
            {
                if (this.SharedData != null) this.SharedData.IsBoilerOnboard = value;
                this.RaisePropertyChanged(() => this.IsBoilerOnboard);

                if (!value)
                {
                    this.IsFlowMeterAvailable = value;
                    this.AuxiliaryBoilersCount = 0;
                }
            }
        }

        /// <summary>
        /// Gets or sets the auxiliary boilers count.
        /// </summary>
        /// <value>
        /// The auxiliary boilers count.
        /// </value>
        public int AuxiliaryBoilersCount
        {
            get
            {
                return this.SharedData != null ? this.SharedData.AuxiliaryBoilersCount : 0;
            }
            // Every assignment rebuilds AuxBoilerMappingCollection from scratch, so component
            // choices made on earlier rows are dropped even when the count is unchanged. Zero or a
            // negative count gives an empty collection.
            set
            {
                if (this.SharedData != null) this.SharedData.AuxiliaryBoilersCount = value;
                this.RaisePropertyChanged(() => this.AuxiliaryBoilersCount);
                if (value > 0)
                {
                    var componentDetails = new List<ComponentDetailViewModel>();
                    for (int i = 0; i < value; i++)
                    {
                        // Rows are numbered from 1; a count of 3 gives rows 1, 2 and 3. Each row
                        // is titled "Aux Boiler Equipment" and is given the shared data's
                        // SetAuxBoilerEquipmentDetails method.
                        componentDetails.Add(new ComponentDetailViewModel(NavigationContext, i + 1, "Aux Boiler Equipment", this.SharedData.SetAuxBoilerEquipmentDetails));
                    }

                    AuxBoilerMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>(componentDetails);
                }
                else
                {
                    AuxBoilerMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                }
            }
        }

        /// <summary>
        /// Gets or sets the ballast pumps count.
        /// </summary>
        /// <value>
        /// The ballast pumps count.
        /// </value>
        public int BallastPumpsCount
        {
            get
            {
                return this.SharedData != null ? this.SharedData.BallastPumpsCount : 0;
            }
            // Plain pass-through to the shared data, with no cascade and no range check.
            set
            {
                if (this.SharedData != null) this.SharedData.BallastPumpsCount = value;
                this.RaisePropertyChanged(() => this.BallastPumpsCount);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is thermal boiler available.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is thermal boiler available; otherwise, <c>false</c>.
        /// </value>
        public bool IsThermalBoilerAvailable
        {
            get
            {
                return this.SharedData != null ? this.SharedData.IsThermalBoilerAvailable : false;
            }
            // Mirrors IsBoilerOnboard for the thermal boiler. False clears
            // IsThermalFlowMeterAvailable, which zeroes ThermalFlowMeterCount, and then zeroes
            // ThermalBoilerCount, emptying its row collection.
            set
            {
                if (this.SharedData != null) this.SharedData.IsThermalBoilerAvailable = value;
                this.RaisePropertyChanged(() => this.IsThermalBoilerAvailable);

                if (!value)
                {
                    this.IsThermalFlowMeterAvailable = value;
                    this.ThermalBoilerCount = 0;
                }
            }
        }

        /// <summary>
        /// Gets or sets the thermal boiler count.
        /// </summary>
        /// <value>
        /// The thermal boiler count.
        /// </value>
        public int ThermalBoilerCount
        {
            get
            {
                return this.SharedData != null ? this.SharedData.ThermalBoilerCount : 0;
            }
            // Rebuilds ThermalBoilerMappingCollection on every assignment, as
            // AuxiliaryBoilersCount does. A value of 2 gives rows 1 and 2 titled "Thermal Boiler
            // Equipment", given SetThermalBoilerEquipmentDetails. Zero or less gives an empty
            // collection.
            set
            {
                if (this.SharedData != null) this.SharedData.ThermalBoilerCount = value;
                this.RaisePropertyChanged(() => this.ThermalBoilerCount);

                if (value > 0)
                {
                    var componentDetails = new List<ComponentDetailViewModel>();
                    for (int i = 0; i < value; i++)
                    {
                        componentDetails.Add(new ComponentDetailViewModel(NavigationContext, i + 1, "Thermal Boiler Equipment", this.SharedData.SetThermalBoilerEquipmentDetails));
                    }

                    ThermalBoilerMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>(componentDetails);
                }
                else
                {
                    ThermalBoilerMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is flow meter available.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is flow meter available; otherwise, <c>false</c>.
        /// </value>
        public bool IsFlowMeterAvailable
        {
            get
            {
                return this.SharedData != null ? this.SharedData.IsBoilerFlowMeterAvailable : false;
            }
            // Clearing the flag zeroes FlowMeterCount. Setting it leaves the count as it is, so
            // with a count of 0 and no common meter, the constructor's validation rule then
            // reports an error.
            set
            {
                if (this.SharedData != null) this.SharedData.IsBoilerFlowMeterAvailable = value;
                this.RaisePropertyChanged(() => this.IsFlowMeterAvailable);

                if (!value)
                {
                    this.FlowMeterCount = 0;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is common flow meter available.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is common flow meter available; otherwise, <c>false</c>.
        /// </value>
        public bool IsCommonFlowMeterAvailable
        {
            get
            {
                return this.SharedData != null ? this.SharedData.IsBoilerCommonFlowMeterAvailable : false;
            }
            // True forces FlowMeterCount to 1. False sets it to AuxiliaryBoilersCount, so with 3
            // aux boilers the count becomes 3, and with 0 boilers it becomes 0.
            set
            {
                if (this.SharedData != null) this.SharedData.IsBoilerCommonFlowMeterAvailable = value;
                this.RaisePropertyChanged(() => this.IsCommonFlowMeterAvailable);

                if (value)
                {
                    this.FlowMeterCount = 1;
                }
                else
                {
                    this.FlowMeterCount = this.AuxiliaryBoilersCount;
                }
            }
        }

        /// <summary>
        /// Gets or sets the flow meter count.
        /// </summary>
        /// <value>
        /// The flow meter count.
        /// </value>
        public int FlowMeterCount
        {
            get
            {
                return this.SharedData != null ? this.SharedData.BoilerFlowMeterCount : 0;
            }
            // No range check here. The 1–99 limit lives in the constructor's property validation
            // and in CreateValidationForDropdown, and both skip it while the common meter is
            // selected.
            set
            {
                if (this.SharedData != null) this.SharedData.BoilerFlowMeterCount = value;
                this.RaisePropertyChanged(() => this.FlowMeterCount);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is flow meter available.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is flow meter available; otherwise, <c>false</c>.
        /// </value>
        public bool IsThermalFlowMeterAvailable
        {
            get
            {
                return this.SharedData != null ? this.SharedData.IsThermalBoilerFlowMeterAvailable : false;
            }
            // Thermal counterpart of IsFlowMeterAvailable: false zeroes ThermalFlowMeterCount, and
            // true leaves it unchanged.
            set
            {
                if (this.SharedData != null) this.SharedData.IsThermalBoilerFlowMeterAvailable = value;
                this.RaisePropertyChanged(() => this.IsThermalFlowMeterAvailable);

                if (!value)
                {
                    this.ThermalFlowMeterCount = 0;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is common flow meter available.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is common flow meter available; otherwise, <c>false</c>.
        /// </value>
        public bool IsThermalCommonFlowMeterAvailable
        {
            get
            {
                return this.SharedData != null ? this.SharedData.IsThermalBoilerCommonFlowMeterAvailable : false;
            }
            // True sets ThermalFlowMeterCount to 1, and false copies ThermalBoilerCount into it.
            // Unlike the aux flow meter count, no validation rule in this class limits the result.
            set
            {
                if (this.SharedData != null) this.SharedData.IsThermalBoilerCommonFlowMeterAvailable = value;
                this.RaisePropertyChanged(() => this.IsThermalCommonFlowMeterAvailable);

                if (value)
                {
                    this.ThermalFlowMeterCount = 1;
                }
                else
                {
                    this.ThermalFlowMeterCount = this.ThermalBoilerCount;
                }
            }
        }

        /// <summary>
        /// Gets or sets the flow meter count.
        /// </summary>
        /// <value>
        /// The flow meter count.
        /// </value>
        public int ThermalFlowMeterCount
        {
            get
            {
                return this.SharedData != null ? this.SharedData.ThermalBoilerFlowMeterCount : 0;
            }
            set
            {
                if (this.SharedData != null) this.SharedData.ThermalBoilerFlowMeterCount = value;
                this.RaisePropertyChanged(() => this.ThermalFlowMeterCount);
            }
        }

        /// <summary>
        /// Gets or sets the cargo pumps count.
        /// </summary>
        /// <value>
        /// The cargo pumps count.
        /// </value>
        public int CargoPumpsCount
        {

            get
            {
                return this.SharedData != null ? this.SharedData.CargoPumpsCount:0;
            }
            set
            {
                if (this.SharedData != null) this.SharedData.CargoPumpsCount = value;
                this.RaisePropertyChanged(() => this.CargoPumpsCount);
            }
        }

        /// <summary>
        /// Gets or sets the pump room count.
        /// </summary>
        /// <value>
        /// The pump room count.
        /// </value>
        public int PumpRoomCount
        {
            get
            {
                return this.SharedData != null ? this.SharedData.PumpRoomCount : 0;
            }
            set
            {
                if (this.SharedData != null) this.SharedData.PumpRoomCount = value;
                this.RaisePropertyChanged(() => this.PumpRoomCount);
            }
        }

        /// <summary>
        /// Gets or sets the stripping pumps count.
        /// </summary>
        /// <value>
        /// The stripping pumps count.
        /// </value>
        public int StrippingPumpsCount
        {

            get
            {
                return this.SharedData != null ? this.SharedData.StrippingPumpsCount:0;
            }
            set
            {
                if (this.SharedData != null) this.SharedData.StrippingPumpsCount = value;
                this.RaisePropertyChanged(() => this.StrippingPumpsCount);
            }
        }

        /// <summary>
        /// Gets or sets the compressor count.
        /// </summary>
        /// <value>
        /// The compressor count.
        /// </value>
        public int CompressorCount
        {

            get
            {
                return this.SharedData != null ? this.SharedData.CompressorCount : 0;
            }
            set
            {
                if (this.SharedData != null) this.SharedData.CompressorCount = value;
                this.RaisePropertyChanged(() => this.CompressorCount);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is vessel geared.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is vessel geared; otherwise, <c>false</c>.
        /// </value>
        public bool IsVesselGeared
        {
            get
            {
                return this.SharedData != null ? this.SharedData.IsVesselGeared : false;
            }
            // Crane availability follows this value in both directions, so setting geared to false
            // also makes cranes unavailable.
            set
            {
                if (this.SharedData != null) this.SharedData.IsVesselGeared = value;
                this.RaisePropertyChanged(() => this.IsVesselGeared);
                   IsCraneAvailable = value;
            }
        }

        /// <summary>
        /// Gets or sets the cranes count.
        /// </summary>
        /// <value>
        /// The cranes count.
        /// </value>
        public int CranesCount
        {
            get
            {
                return this.SharedData != null ? this.SharedData.CranesCount:0;
            }
            set
            {
                if (this.SharedData != null) this.SharedData.CranesCount = value;
                this.RaisePropertyChanged(() => this.CranesCount);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is cargo available.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is cargo available; otherwise, <c>false</c>.
        /// </value>
        public bool IsCargoAvailable
        {
            get
            {
                return this.SharedData != null ? this.SharedData.IsCargoAvailable : false;
            }
            set
            {
                if (this.SharedData != null) this.SharedData.IsCargoAvailable = value;
                this.RaisePropertyChanged(() => this.IsCargoAvailable);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is stripping pumps available.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is stripping pumps available; otherwise, <c>false</c>.
        /// </value>
        public bool IsStrippingPumpsAvailable
        {
            get
            {
                return this.SharedData != null ? this.SharedData.IsStrippingPumpsAvailable : false;
            }
            set
            {
                if (this.SharedData != null) this.SharedData.IsStrippingPumpsAvailable = value;
                this.RaisePropertyChanged(() => this.IsStrippingPumpsAvailable);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is compressor available.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is compressor available; otherwise, <c>false</c>.
        /// </value>
        public bool IsCompressorAvailable
        {
            get
            {
                return this.SharedData != null ? this.SharedData.IsCompressorAvailable : false;
            }
            set
            {
                if (this.SharedData != null) this.SharedData.IsCompressorAvailable = value;
                this.RaisePropertyChanged(() => this.IsCompressorAvailable);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is crane available.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is crane available; otherwise, <c>false</c>.
        /// </value>
        public bool IsCraneAvailable
        {
            get
            {
                return this.SharedData != null ? this.SharedData.IsCraneAvailable : false;
            }
            set
            {
                if (this.SharedData != null) this.SharedData.IsCraneAvailable = value;
                this.RaisePropertyChanged(() => this.IsCraneAvailable);
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is gear available.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is Gear available; otherwise, <c>false</c>.
        /// </value>
        public bool IsGearAvailable
        {
            get
            {
                return this.SharedData != null ? this.SharedData.IsGearAvailable : false;
            }
            // Only false cascades, clearing IsVesselGeared and, through it, IsCraneAvailable. True
            // leaves IsVesselGeared untouched, so the tanker branches set it explicitly
            // afterwards.
            set
            {
                if (this.SharedData != null) this.SharedData.IsGearAvailable = value;
                this.RaisePropertyChanged(() => this.IsGearAvailable);
                if(!value)
                {
                        IsVesselGeared = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the aux boiler component list.
        /// </summary>
        /// <value>
        /// The aux boiler component list.
        /// </value>
        public SpecialisedObservableCollection<SearchComponentsResponseViewModel> AuxBoilerComponentList
        {
            get
            {
                return _auxBoilerComponentList;
            }

            set
            {
                Set(() => AuxBoilerComponentList, ref _auxBoilerComponentList, value);
            }
        }

        /// <summary>
        /// Gets or sets the aux boiler mapping collection.
        /// </summary>
        /// <value>
        /// The aux boiler mapping collection.
        /// </value>
        public SpecialisedObservableCollection<ComponentDetailViewModel> AuxBoilerMappingCollection
        {
            get
            {
                // Without shared data, each read returns a new empty collection and assignments
                // are discarded, so nothing added to that collection is kept.
                return this.SharedData != null ? this.SharedData.AuxBoilerMappingCollection : new SpecialisedObservableCollection<ComponentDetailViewModel>();
            }
            set
            {
                if (this.SharedData != null) this.SharedData.AuxBoilerMappingCollection = value;
                this.RaisePropertyChanged(() => this.AuxBoilerMappingCollection);
            }
        }

        /// <summary>
        /// Gets or sets the thermal boiler component list.
        /// </summary>
        /// <value>
        /// The thermal boiler component list.
        /// </value>
        public SpecialisedObservableCollection<SearchComponentsResponseViewModel> ThermalBoilerComponentList
        {
            get
            {
                return _thermalBoilerComponentList;
            }

            set
            {
                Set(() => ThermalBoilerComponentList, ref _thermalBoilerComponentList, value);
            }
        }

        /// <summary>
        /// Gets or sets the thermal boiler mapping collection.
        /// </summary>
        /// <value>
        /// The thermal boiler mapping collection.
        /// </value>
        public SpecialisedObservableCollection<ComponentDetailViewModel> ThermalBoilerMappingCollection
        {
            get
            {
                // Same fallback as AuxBoilerMappingCollection: without shared data, a fresh empty
                // collection is returned on each read.
                return this.SharedData != null ? this.SharedData.ThermalBoilerMappingCollection : new SpecialisedObservableCollection<ComponentDetailViewModel>();
            }
            set
            {
                if (this.SharedData != null) this.SharedData.ThermalBoilerMappingCollection = value;
                this.RaisePropertyChanged(() => this.ThermalBoilerMappingCollection);
            }
        }

        #endregion

        #region "Constructor"

        /// <summary>
        /// Initializes a new instance of the <see cref="AUXBoilerViewModel" /> class.
        /// </summary>
        /// <param name="context">An instance of <see cref="INavigationContext" />.</param>
        /// <param name="raiseCommandChangesAction">An instance of <see cref="Action" />.</param>
        /// <param name="sharedData">The shared class instance.</param>
        public AUXBoilerViewModel(INavigationContext context, Action raiseCommandChangesAction, SetupEngineLogBookDataViewModel sharedData, List<SearchComponentsResponse> availableComponentList, List<Lookup> vesselTypeList, List<VesselAttributeSpecific> componentList)
            : base(context)
        {
            // Order matters here. _componentList must be stored before OnSelected, which reads it
            // through FetchDynamicSystemAreaId. SharedData must be set before SelectedVesselType,
            // because that setter and the flag setters it calls write into the shared object.
            this._componentList = componentList;
            this.Title = "AUX Boiler";
            this.VesselTypeList = vesselTypeList;
            this.SharedData = sharedData;
            // Assigning the shared object's own vessel type back to it runs the setter, which
            // applies that type's availability flags to the shared data. A null sharedData passes
            // null, so the else branch runs.
            this.SelectedVesselType = sharedData?.SelectedVesselType;
            // Re-applies the same vessel-type flags through OnSelected, then builds both component
            // lists from availableComponentList.
            this.OnSelected(availableComponentList);
            // The rule returns an error string, or null when the value is acceptable. It checks
            // only when a flow meter is available and not common; counts of 0 and 100 are
            // rejected, while 1 and 99 pass.
            this.AddPropertyValidation(() => this.FlowMeterCount, () =>
            {
                if (this.IsFlowMeterAvailable && !this.IsCommonFlowMeterAvailable && (this.FlowMeterCount > 99 || this.FlowMeterCount < 1))
                {
                    return "Flow Meter count should be between 1 - 99";
                }

                return null;
            });
        }

        /// <summary>
        /// Reports every problem instead of stopping at the first. It raises one error alert per
        /// mapping row with no ComponentDetail, plus one for an out-of-range flow meter count; two
        /// blank thermal rows and one blank aux row give three alerts. Thermal rows are checked
        /// only when thermal boilers are on with a positive count, and aux rows only when
        /// IsAuxBoilerAvailable is true with a positive count. Returns true only when nothing was
        /// reported.
        /// </summary>
        public bool CreateValidationForDropdown()
        {
            bool isValid = true;
            if (this.IsThermalBoilerAvailable && this.ThermalBoilerCount > 0)
            {
                if (this.ThermalBoilerMappingCollection != null && this.ThermalBoilerMappingCollection.Any())
                {
                    foreach (var item in this.ThermalBoilerMappingCollection)
                    {
                        if (item.ComponentDetail == null)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.error, "Thermal boiler component detail cannot be blank.");
                            isValid = false;
                        }
                    }
                }
            }

            if (this.IsAuxBoilerAvailable && this.AuxiliaryBoilersCount > 0)
            {
                if (this.AuxBoilerMappingCollection != null && this.AuxBoilerMappingCollection.Any())
                {
                    foreach (var item in this.AuxBoilerMappingCollection)
                    {
                        if (item.ComponentDetail == null)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.error, "Aux boiler component detail cannot be blank.");
                            isValid = false;
                        }
                    }
                }
            }

            // Same bounds as the rule registered in the constructor, repeated here so that failing
            // them also raises a visible alert and makes the result false.
            if (this.IsFlowMeterAvailable && !this.IsCommonFlowMeterAvailable && (this.FlowMeterCount > 99 || this.FlowMeterCount < 1))
            {
                VMService.DialogService.AlertOnUI(MessageType.error, "Aux boiler Flow Meter count should be between 1 - 99");
                isValid = false;
            }

            return isValid;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="AUXBoilerViewModel" /> class.
        /// </summary>
        public AUXBoilerViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // Design-time constructor. It creates its own shared data so the setters below have
            // somewhere to store values, and it registers no validation rule and builds no
            // component lists.
            this.SharedData = new SetupEngineLogBookDataViewModel();

            this.IsBoilerOnboard = true;
            // Creates two aux boiler rows; the thermal count below likewise creates two thermal
            // rows.
            this.AuxiliaryBoilersCount = 2;
            this.BallastPumpsCount = 2;
            this.IsThermalBoilerAvailable = true;
            this.ThermalBoilerCount = 2;
            this.IsFlowMeterAvailable = true;
            // Because this runs after IsFlowMeterAvailable, FlowMeterCount ends at 1. The thermal
            // pair that follows likewise leaves ThermalFlowMeterCount at 1.
            this.IsCommonFlowMeterAvailable = true;
            this.IsThermalFlowMeterAvailable = true;
            this.IsThermalCommonFlowMeterAvailable = true;
            this.CargoPumpsCount = 4;
            this.StrippingPumpsCount = 4;
        }
        #endregion

        #region "Public and Private Methods"

        /// <summary>
        /// Marks the view model busy and loads vessel types into VesselTypeList. Cancellation is
        /// swallowed, and RemoveIsBusy runs in finally whether the call succeeds, is cancelled or
        /// throws. Any other exception still propagates after the busy mark is cleared.
        /// </summary>
        private async Task GetVesselTypeListAsync(CancellationToken cancellationToken, SetupEngineLogBookDataViewModel sharedData)
        {
            AddIsBusy();

            try
            {
                this.VesselTypeList = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselType(cancellationToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Applies vessel-type availability flags using the same table as the SelectedVesselType
        /// setter. It then fills the aux and thermal component lists and relinks existing rows to
        /// entries of those lists.
        /// </summary>
        private void OnSelected(List<SearchComponentsResponse> availableComponentList)
        {
            // IsAuxBoilerAvailable has no setter of its own, so its change is announced here.
            this.RaisePropertyChanged(() => IsAuxBoilerAvailable);

            // Reads SelectedVesselType through its getter, so without shared data the OilTanker
            // fallback from VesselTypeList decides the flags.
            if (this.SelectedVesselType != null && !string.IsNullOrWhiteSpace(this.SelectedVesselType.LookupCode))
            {
                var type = EnumsHelper.GetEnumById<VesselTypeGroup>(this.SelectedVesselType.LookupCode);
                switch (type)
                {
                    case VesselTypeGroup.OilTanker:
                        IsGearAvailable = true;
                        IsVesselGeared = true;
                        IsCompressorAvailable = false;
                        IsCargoAvailable = false;
                        IsStrippingPumpsAvailable = false;
                        break;

                    case VesselTypeGroup.ProductTanker:
                        IsGearAvailable = true;
                        IsVesselGeared = true;
                        IsCompressorAvailable = false;
                        IsCargoAvailable = false;
                        IsStrippingPumpsAvailable = false;
                        break;

                    case VesselTypeGroup.Chemical:
                        IsGearAvailable = true;
                        IsVesselGeared = true;
                        IsCompressorAvailable = false;
                        IsCargoAvailable = false;
                        IsStrippingPumpsAvailable = false;
                        break;

                    case VesselTypeGroup.ContainerShip:
                        IsGearAvailable = false;
                        IsCompressorAvailable = false;
                        IsCargoAvailable = true;
                        IsStrippingPumpsAvailable = true;
                        break;

                    case VesselTypeGroup.CarCarrier:
                        IsGearAvailable = false;
                        IsCompressorAvailable = true;
                        IsCargoAvailable = false;
                        IsStrippingPumpsAvailable = true;
                        break;

                    case VesselTypeGroup.Bulker:
                    case VesselTypeGroup.LiquidNaturalGasTanker:
                    case VesselTypeGroup.LiquidPropaneGasTanker:
                        IsGearAvailable = false;
                        IsCompressorAvailable = false;
                        IsCargoAvailable = false;
                        IsStrippingPumpsAvailable = false;
                        break;

                    default:
                        IsGearAvailable = false;
                        IsCompressorAvailable = false;
                        IsCargoAvailable = false;
                        IsStrippingPumpsAvailable = false;
                        break;
                }
            }
            else
            {
                IsGearAvailable = false;
                IsCompressorAvailable = false;
                IsCargoAvailable = false;
                IsStrippingPumpsAvailable = false;
            }

            // Lists are built only while either one is still null, so a later call would not
            // rebuild them. Both start empty here, so they are non-null even when
            // availableComponentList is null or empty.
            if (this.AuxBoilerComponentList == null || this.ThermalBoilerComponentList == null)
            {
                this.AuxBoilerComponentList = new SpecialisedObservableCollection<SearchComponentsResponseViewModel>();
                this.ThermalBoilerComponentList = new SpecialisedObservableCollection<SearchComponentsResponseViewModel>();
                if (availableComponentList != null && availableComponentList.Any())
                {
                    // A component goes into the aux list when its SystemAreaId equals the value
                    // FetchDynamicSystemAreaId returns for OilFiredBoiler. The thermal list uses
                    // ThermalBoiler instead, and each match is wrapped in a new
                    // SearchComponentsResponseViewModel.
                    this.AuxBoilerComponentList = new SpecialisedObservableCollection<SearchComponentsResponseViewModel>(availableComponentList.Where(x => x.SystemAreaId == this.FetchDynamicSystemAreaId(EngineLogbookAuxBoilerTab.OilFiredBoiler)).Select(x => new SearchComponentsResponseViewModel(x, NavigationContext, null, true)));
                    this.ThermalBoilerComponentList = new SpecialisedObservableCollection<SearchComponentsResponseViewModel>(availableComponentList.Where(x => x.SystemAreaId == this.FetchDynamicSystemAreaId(EngineLogbookAuxBoilerTab.ThermalBoiler)).Select(x => new SearchComponentsResponseViewModel(x, NavigationContext, null, true)));

                    // Each existing aux row whose detail has a ComponentId gets the instance with
                    // that id from the new list, so the row holds an object the list itself
                    // contains. Rows with no match keep their previous object.
                    if (this.AuxiliaryBoilersCount > 0 && this.AuxBoilerMappingCollection != null)
                    {
                        foreach (var auxBoiler in this.AuxBoilerMappingCollection)
                        {
                            if (auxBoiler.ComponentDetail != null && !string.IsNullOrEmpty(auxBoiler.ComponentDetail.ComponentId))
                            {
                                var component = this.AuxBoilerComponentList.Where(x => x.ComponentId == auxBoiler.ComponentDetail.ComponentId).FirstOrDefault();
                                if (component != null)
                                {
                                    auxBoiler.ComponentDetail = component;
                                }
                            }
                        }
                    }

                    // Same relinking for thermal rows, against the thermal component list.
                    if (this.ThermalBoilerCount > 0 && this.ThermalBoilerMappingCollection != null)
                    {
                        foreach (var thermalBoiler in this.ThermalBoilerMappingCollection)
                        {
                            if (thermalBoiler.ComponentDetail != null && !string.IsNullOrEmpty(thermalBoiler.ComponentDetail.ComponentId))
                            {
                                var component = this.ThermalBoilerComponentList.Where(x => x.ComponentId == thermalBoiler.ComponentDetail.ComponentId).FirstOrDefault();
                                if (component != null)
                                {
                                    thermalBoiler.ComponentDetail = component;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the enum value's key with EnumsHelper.GetKeyValue, finds the first _componentList
        /// entry whose Name equals it and returns that entry's AttributeValue. Returns null when
        /// _componentList is null or no entry matches.
        /// </summary>
        private string FetchDynamicSystemAreaId<T>(T systemAreaName) where T : struct, IConvertible
        {
            if (this._componentList != null && this._componentList.Any(x => x.Name == EnumsHelper.GetKeyValue(systemAreaName)))
                return this._componentList.FirstOrDefault(x => x.Name == EnumsHelper.GetKeyValue(systemAreaName)).AttributeValue;
            return null;
        }

        /// <summary>
        /// Empties and drops the vessel type list. It cleans each component list's items and then
        /// the list itself before nulling it, cleans the shared data object, and drops the
        /// component list reference. Only then does it call base.Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (this._vesselTypeList != null)
            {
                this._vesselTypeList.Clear();
                this._vesselTypeList = null;
            }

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

            if (this._sharedData != null)
            {
                // Cleanup runs on the shared object itself, not only on this reference, so the
                // shared setup data is cleaned along with this view model.
                this._sharedData.Cleanup();
                this._sharedData = null;
            }
            if (this._componentList != null)
            {
                this._componentList = null;
            }

            // Runs last, after this class has released its own lists and shared data.
            base.Cleanup();
        }
        #endregion
    }
}
