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
using EvraTo.Contracts.Common.Custom;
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
    public class CargoEventDetailViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.VoyageReporting.CargoEventDetail>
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
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public System.DateTime? FromDate
        {
            get => Entity?.FromDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }

        public System.DateTime? ToDate
        {
            get => Entity?.ToDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public CargoEventDetailViewModel(CargoEventDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        private string _tradeType;
        /// <summary>
        /// Both unit texts start as the Mt description on their own. They are synced from
        /// SelectedArrUnit and SelectedLoadUnit only when those setters run.
        /// </summary>
        private string _loadUnit = EnumsHelper.GetDescription(MeasurementUnit.Mt);
        private string _arrUnit = EnumsHelper.GetDescription(MeasurementUnit.Mt);
        private float? _barrelCapacity;
        private string _compartmentId;
        private string _compartmentName;
        private ShipperInfoViewModel _receiver;
        private ShipperInfoViewModel _shipper;
        private CargoDetailViewModel _arrivalDetail;
        private CargoDetailViewModel _loadDetail;
        private Lookup _selectedArrCargoType;
        private Lookup _selectedLoadCargoType;
        private MeasurementUnit _selectedArrUnit;
        private MeasurementUnit _selectedLoadUnit;
        private float? _volume;
        private float? _weight;
        private float? _numberOfHolds;
        private float? _capacity;
        private string _cargoId;
        private bool _isLoadingEditable;
        private bool _isDischargeEditable;
        private bool _canEditLoading;
        private MergedCellValueViewModel _compartmentNameMergedCellValue;
        private string _cargoType;

        /// <summary>
        /// Constructor
        /// </summary>
        public CargoEventDetailViewModel(CargoEventDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
            // Validation is registered only by the constructors that take a context. The
            // parameterless constructor leaves FromDate and ToDate unchecked.
            OnInitialised();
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
        public CargoEventDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CargoEventDetail(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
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
            CreateValidation();
        }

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
                    if (ArrivalDetail != null)
                    {
                        if (SelectedArrCargoType != null)
                        {
                            ArrivalDetail.CargoTypeId = SelectedArrCargoType.Identifier;
                            ArrivalDetail.CargoTypeName = SelectedArrCargoType.Description;
                        }
                        else
                        {
                            ArrivalDetail.CargoTypeId = null;
                        }

                        RaiseArrivalRemainingQuantityChanged();
                    }

                }
            }
        }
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
                    AddConditionalIsDirty();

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
        public float? Capacity
        {
            get => _capacity;
            set => Set(() => Capacity, ref _capacity, value);
        }
        public string CargoId
        {
            get => _cargoId;
            set => Set(() => CargoId, ref _cargoId, value);
        }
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
        protected override Task<UpdateResponse<CargoEventDetail>> ExecuteSave(CargoEventDetail entity, CancellationToken token)
        {
            return VMService.DataService.VesselServiceCoreAPI.SaveCargoEventDetail(entity, false, token);

        }

        protected override string GetSuccessSaveMessage(CargoEventDetail entity)
        {
            return "Cargo details saved successfully.";
        }

        #endregion

        #region Private methods

        private void CreateValidation()
        {
            AddPropertyValidation(() => FromDate, () =>
            {
                // A missing date and a reversed range are reported on each field. Equal from and
                // to values pass both rules. For example, from 10:00 and to 09:00 on the same day
                // flags both fields.
                if (FromDate == null) return @"From date cannot be blank.";                
                else if (FromDate != null && ToDate != null && FromDate > ToDate)
                {
                    return "From date and time cannot be greater than to date and time.";
                }
                else return string.Empty;                
            });

            AddPropertyValidation(() => ToDate, () =>
            {
                if (ToDate == null) return @"To date cannot be blank.";                
                else if (ToDate != null && FromDate != null && ToDate < FromDate)
                {
                    return "To date and time cannot be lesser than from date and time.";
                }
                else return string.Empty;
            });
        }

        /// <summary>
        /// Call after ArrivalDetail is assigned, since a later replacement is not subscribed. Each
        /// call adds one more subscription, and Cleanup removes one.
        /// </summary>
        public void SetArrivalAndLoadDetails()
        {
            if (ArrivalDetail != null)
            {
                ArrivalDetail.ArrivalRemainingQuantityChanged += ArrivalRemainingQuantityChanged;
            }
        }

        /// <summary>
        /// Picks the capacity figure for a unit under the current trade type. TradeType is compared
        /// with the enum key, and unit is compared with the enum description. Liquid products map
        /// cubic metres to Volume, Mt to Weight and Barrels to BarrelCapacity, and any other unit
        /// gives 0. Edible and bulk use Capacity. Container uses NumberOfHolds. A blank or unknown
        /// trade type gives 0.
        /// </summary>
        private float? SetCapacityValue(string unit)
        {
            if (!string.IsNullOrWhiteSpace(TradeType))
            {
                if (TradeType == EnumsHelper.GetKeyValue(VoyageTradeType.LiquidProducts) && !string.IsNullOrWhiteSpace(unit) && unit.Equals(EnumsHelper.GetDescription(MeasurementUnit.Mtcbm)))
                    return Volume;
                else if (TradeType == EnumsHelper.GetKeyValue(VoyageTradeType.LiquidProducts) && !string.IsNullOrWhiteSpace(unit) && unit.Equals(EnumsHelper.GetDescription(MeasurementUnit.Mt)))
                    return Weight;
                else if (TradeType == EnumsHelper.GetKeyValue(VoyageTradeType.LiquidProducts) && !string.IsNullOrWhiteSpace(unit) && unit.Equals(EnumsHelper.GetDescription(MeasurementUnit.Barrels)))
                    return BarrelCapacity;
                else if (TradeType == EnumsHelper.GetKeyValue(VoyageTradeType.Edible))
                    return Capacity;
                else if (TradeType == EnumsHelper.GetKeyValue(VoyageTradeType.Bulk))
                    return Capacity;
                else if (TradeType == EnumsHelper.GetKeyValue(VoyageTradeType.Container))
                    return NumberOfHolds;
                else
                    return 0;
            }
            else
                return 0;
        }

        /// <summary>
        /// The argument is only checked for null, and all figures come from ArrivalDetail. Example:
        /// arrival remaining 120 and ship figure 30 give a load remaining of 120 and a load
        /// quantity of 150. A null arrival remaining counts as 0. Read-only is false whenever
        /// CanEditLoading is false. Otherwise it is the inverse of IsLoadingEditable.
        /// </summary>
        private void ArrivalRemainingQuantityChanged(CargoDetailViewModel cargoDetails)
        {
            if (cargoDetails != null)
            {
                if (LoadDetail != null && ArrivalDetail != null)
                {
                    // Remaining qty should always be arrival remaining
                    LoadDetail.RemainingQty = ArrivalDetail.RemainingQty ?? 0;

                    // Quantity should be arrival remaining + loaded at port
                    LoadDetail.Quantity = ArrivalDetail.RemainingQty.GetValueOrDefault() + Convert.ToDecimal(LoadDetail.ShipFigure.GetValueOrDefault());

                    // If arrival is editable after save, then load details fields should be enabled.
                    LoadDetail.IsCargoTypeAndUnitReadOnly = CanEditLoading ? !IsLoadingEditable : false;

                    // With nothing on board, the load cargo type and unit are cleared on the
                    // detail, the lookup control and this view model, so no stale selection is
                    // kept.
                    if (LoadDetail.Quantity == 0 || LoadDetail.Quantity == null)
                    {
                        LoadDetail.CargoTypeId = null;
                        LoadDetail.Unit = null;
                        if (LoadDetail.CargoTypeLookupControl != null)
                            LoadDetail.CargoTypeLookupControl.SelectedItem = null;
                        SelectedLoadCargoType = null;
                        LoadUnit = null;
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing until ArrivalDetail is set.
        /// </summary>
        public void RaiseArrivalRemainingQuantityChanged()
        {
            if (ArrivalDetail != null)
            {
                ArrivalRemainingQuantityChanged(ArrivalDetail);
            }
        }

        /// <summary>
        /// Created only once. Later changes to CargoId or CompartmentName are not reflected in the
        /// merged cell.
        /// </summary>
        public void InitialiseCompartmentNameMergedCellValue()
        {
            if (_compartmentNameMergedCellValue == null)
            {
                CompartmentNameMergedCellValue = new MergedCellValueViewModel(CargoId, CompartmentName, MergeCellValueStyleType.CompartmentNameColumnStyle);
            }
        }
        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            if (Receiver != null)
            {
                Receiver.Cleanup();
                Receiver = null;
            }
            if (Shipper != null)
            {
                Shipper.Cleanup();
                Shipper = null;
            }
            if (ArrivalDetail != null)
            {
                // Unsubscribe before cleanup so the handler cannot run against a detail that is
                // being torn down.
                ArrivalDetail.ArrivalRemainingQuantityChanged -= ArrivalRemainingQuantityChanged;
                ArrivalDetail.Cleanup();
                ArrivalDetail = null;
            }
            if (LoadDetail != null)
            {
                LoadDetail.Cleanup();
                LoadDetail = null;
            }
            // ArrivalDetail is already null here, so clearing the arrival cargo type does not
            // write back to it or trigger a load recalculation.
            if(SelectedArrCargoType != null)
            {
                SelectedArrCargoType = null;
            }
            if(SelectedLoadCargoType != null)
            {
                SelectedLoadCargoType = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
