/*
 * Declares the bindable properties of the cargo event editor. PositionListId and VesselId read and
 * write the wrapped entity through null-guarded setters, while every other property keeps its
 * value in a backing field through MVVM Light's Set. Choosing an arrival cargo type or an arrival
 * unit pushes the choice into ArrivalDetail and then asks for the remaining quantity to be
 * recalculated. Choosing a load unit refreshes LoadDetail's capacity. OnInitialised builds the
 * validation rules.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase.OnboardCrewing;
using EvraTo.Framework.Common.Services;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.DataServices.Shared.Constants;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Certificates;
using EvraTo.Contracts.Custom.VoyageReporting;
using VoyageTradeType = EvraTo.DataServices.Shared.Enumerations.VoyageReporting.TradeType;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a CargoEventDetail for editing. Date and id properties read and write the entity
    /// directly, while cargo type, unit and capacity state lives only in this view model.
    /// </summary>
    public partial class CargoEventDetailViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.VoyageReporting.CargoEventDetail>
    {
        #region Properties

        /// <summary>
        /// Same pattern as the other entity-backed properties. With no Entity the getter returns
        /// null and the setter does nothing, with no notification. Dirty is marked only on a real
        /// change, but PropertyChanged is raised on every assignment.
        /// </summary>
        public string PositionListId
        {
            get => Entity?.PositionListId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PositionListId, value))
                    {
                        Entity.PositionListId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PositionListId);
                }
            }
        }

        public string VesselId
        {
            get => Entity?.VesselId;
            set
            {
                if (Entity != null)
                {
                    // Equals here is object.Equals, so two nulls count as equal and a null on
                    // either side is compared without throwing. Assigning null to an id that is
                    // already null neither changes the entity nor marks dirty, though the
                    // notification below still fires.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public CargoEventDetailViewModel(CargoEventDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CargoEventDetailViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CargoEventDetailViewModel()
        {
        }

        /// <summary>
        /// OnInitialised
        /// </summary>
        private void OnInitialised()
        {
            // Initialisation does nothing besides building the validation rules.
            CreateValidation();
        }

        /// <summary>
        /// The backing-field properties from here on store through Set, which raises
        /// PropertyChanged only on a change. Apart from the two unit selectors, none of them calls
        /// AddConditionalIsDirty itself, so editing TradeType, the capacity figures or the
        /// editability flags alone does not mark dirty through this class.
        /// </summary>
        public string TradeType
        {
            get => _tradeType;
            set => Set(() => TradeType, ref _tradeType, value);
        }
        public float? BarrelCapacity
        {
            get => _barrelCapacity;
            set => Set(() => BarrelCapacity, ref _barrelCapacity, value);
        }
        public string CompartmentId
        {
            get => _compartmentId;
            set => Set(() => CompartmentId, ref _compartmentId, value);
        }
        public string CompartmentName
        {
            get => _compartmentName;
            set => Set(() => CompartmentName, ref _compartmentName, value);
        }
        /// <summary>
        /// Receiver and Shipper hold whole child view models. Assigning one replaces the reference
        /// and copies nothing into the entity here.
        /// </summary>
        public ShipperInfoViewModel Receiver
        {
            get => _receiver;
            set => Set(() => Receiver, ref _receiver, value);
        }
        public ShipperInfoViewModel Shipper
        {
            get => _shipper;
            set => Set(() => Shipper, ref _shipper, value);
        }
        public CargoDetailViewModel ArrivalDetail
        {
            get => _arrivalDetail;
            set => Set(() => ArrivalDetail, ref _arrivalDetail, value);
        }
        public CargoDetailViewModel LoadDetail
        {
            get => _loadDetail;
            set => Set(() => LoadDetail, ref _loadDetail, value);
        }         
        public Lookup SelectedArrCargoType
        {
            get => _selectedArrCargoType;
            set
            {
                // Set returns true only when the value changed, so picking the same cargo type
                // again does not push to ArrivalDetail or recompute the load quantity.
                if (Set(() => SelectedArrCargoType, ref _selectedArrCargoType, value))
                {
                    // Without an ArrivalDetail the selection is still stored and announced, but
                    // nothing is copied and no recalculation runs.
                    if (ArrivalDetail != null)
                    {
                        if (SelectedArrCargoType != null)
                        {
                            ArrivalDetail.CargoTypeId = SelectedArrCargoType.Identifier;
                            ArrivalDetail.CargoTypeName = SelectedArrCargoType.Description;
                        }
                        else
                        {
                            // Clearing the selection nulls only the id. CargoTypeName keeps the
                            // last description until a new type is picked.
                            ArrivalDetail.CargoTypeId = null;
                        }

                        RaiseArrivalRemainingQuantityChanged();
                    }

                }
            }
        }
        /// <summary>
        /// Unlike the arrival selection, this setter only stores the value and notifies. It does
        /// not touch LoadDetail or mark dirty.
        /// </summary>
        public Lookup SelectedLoadCargoType
        {
            get => _selectedLoadCargoType;
            set => Set(() => SelectedLoadCargoType, ref _selectedLoadCargoType, value);
        }
        public string LoadUnit
        {
            get => _loadUnit;
            set => Set(() => LoadUnit, ref _loadUnit, value);
        }
        public MeasurementUnit SelectedArrUnit
        {
            get => _selectedArrUnit;
            set
            {
                // ArrUnit must be updated before it is copied to ArrivalDetail and passed to
                // SetCapacityValue, or both would use the previous unit.
                if (Set(() => SelectedArrUnit, ref _selectedArrUnit, value))
                {
                    // Dirty is marked before the unit text and capacity change, and only when the
                    // selection really changed. Reselecting the same arrival unit does nothing at
                    // all.
                    AddConditionalIsDirty();

                    // The enum is turned into its description text, and that text, not the enum,
                    // is what ArrivalDetail and the capacity lookup receive.
                    ArrUnit = EnumsHelper.GetDescription(SelectedArrUnit);

                    if (ArrivalDetail != null)
                    {
                        ArrivalDetail.Unit = ArrUnit;

                        ArrivalDetail.Capacity = SetCapacityValue(ArrUnit);
                        // The capacity has just changed, so the load side is recalculated from the
                        // arrival figures.
                        RaiseArrivalRemainingQuantityChanged();
                    }
                }
            }
        }
        /// <summary>
        /// Holds the text form of SelectedArrUnit. Writing ArrUnit directly changes neither the
        /// selection nor ArrivalDetail.
        /// </summary>
        public string ArrUnit
        {
            get => _arrUnit;
            set => Set(() => ArrUnit, ref _arrUnit, value);
        }
        public MeasurementUnit SelectedLoadUnit
        {
            get => _selectedLoadUnit;
            set
            {
                if (Set(() => SelectedLoadUnit, ref _selectedLoadUnit, value))
                {
                    AddConditionalIsDirty();
                }
                // Unlike the arrival unit, this runs even when the selection did not change, so
                // LoadUnit and LoadDetail.Capacity are refreshed on every assignment.
                LoadUnit = EnumsHelper.GetDescription(SelectedLoadUnit);

                if (LoadDetail != null)
                {
                    // Only Capacity follows the load unit here. LoadDetail.Unit is left as it was,
                    // whereas the arrival side also copies the unit text.
                    LoadDetail.Capacity = SetCapacityValue(LoadUnit);
                }
            }
        }
        public float? Volume
        {
            get => _volume;
            set => Set(() => Volume, ref _volume, value);
        }
        public float? Weight
        {
            get => _weight;
            set => Set(() => Weight, ref _weight, value);
        }
        public float? NumberOfHolds
        {
            get => _numberOfHolds;
            set => Set(() => NumberOfHolds, ref _numberOfHolds, value);
        }
        /// <summary>
        /// This view-level Capacity is separate from ArrivalDetail.Capacity and
        /// LoadDetail.Capacity, which the unit setters fill. Neither unit setter writes this one.
        /// </summary>
        public float? Capacity
        {
            get => _capacity;
            set => Set(() => Capacity, ref _capacity, value);
        }
        /// <summary>
        /// CargoId is kept in this view model only and is not read from or written to the entity
        /// here.
        /// </summary>
        public string CargoId
        {
            get => _cargoId;
            set => Set(() => CargoId, ref _cargoId, value);
        }
        /// <summary>
        /// The editability flags are plain state for the view. Setting one does not change any
        /// other property in this class.
        /// </summary>
        public bool IsLoadingEditable
        {
            get => _isLoadingEditable;
            set => Set(() => IsLoadingEditable, ref _isLoadingEditable, value);
        }
        public bool IsDischargeEditable
        {
            get => _isDischargeEditable;
            set => Set(() => IsDischargeEditable, ref _isDischargeEditable, value);
        }
        public bool CanEditLoading
        {
            get => _canEditLoading;
            set => Set(() => CanEditLoading, ref _canEditLoading, value);
        }
        public MergedCellValueViewModel CompartmentNameMergedCellValue
        {
            get
            {
                return _compartmentNameMergedCellValue;
            }
            set
            {
                Set(() => CompartmentNameMergedCellValue, ref _compartmentNameMergedCellValue, value);
            }
        }
        public string CargoType
        {
            get => _cargoType;
            set => Set(() => CargoType, ref _cargoType, value);
        }

        #endregion
        #region Save

        /// <summary>
        /// The entity argument is ignored, so every successful save reports the same text.
        /// </summary>
        protected override string GetSuccessSaveMessage(CargoEventDetail entity)
        {
            return "Cargo details saved successfully.";
        }

        #endregion
        #region Private methods
        #endregion
        #region Cleanup
        #endregion
    }
}
