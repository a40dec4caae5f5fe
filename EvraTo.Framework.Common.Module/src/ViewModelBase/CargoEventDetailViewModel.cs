/*
 * Wraps a CargoEventDetail for editing in a voyage report, exposing its from/to dates with
 * cross-checking validation and keeping the load-side cargo detail in step with the arrival-side
 * one. Once SetArrivalAndLoadDetails hooks the arrival detail's remaining-quantity event, each
 * change there recalculates the load quantity and may clear the load cargo type and unit.
 * RaiseArrivalRemainingQuantityChanged runs the same recalculation on demand. Saving goes through
 * the vessel data service. Cleanup unhooks that event and releases the child view models before
 * the base cleanup runs.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase.OnboardCrewing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using VoyageTradeType = EvraTo.DataServices.Shared.Enumerations.VoyageReporting.TradeType;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{

    public partial class CargoEventDetailViewModel : BaseEntityWrapper<CargoEventDetail>
    {
        #region Declarations
        string _tradeType;

        float? _barrelCapacity;
        string _compartmentId;
        string _compartmentName;

        ShipperInfoViewModel _receiver;
        ShipperInfoViewModel _shipper;

        CargoDetailViewModel _arrivalDetail;
        CargoDetailViewModel _loadDetail;

        Lookup _selectedArrCargoType;
        Lookup _selectedLoadCargoType;

        MeasurementUnit _selectedArrUnit;
        MeasurementUnit _selectedLoadUnit;

        float? _volume;
        float? _weight;
        float? _numberOfHolds;
        float? _capacity;
        string _cargoId;
        bool _isLoadingEditable;
        bool _isDischargeEditable;
        bool _canEditLoading;

        MergedCellValueViewModel _compartmentNameMergedCellValue;

        string _cargoType;

        #endregion

        #region Properties

        /// <summary>
        /// Passes straight through to the entity. With no entity the getter yields null and the
        /// setter is ignored without notifying. The entity is marked dirty only on a real change,
        /// but the change notification fires on every assignment.
        /// </summary>
        public DateTime? FromDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.FromDate; }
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

        /// <summary>
        /// Same pass-through pattern as FromDate; the two dates are checked against each other in
        /// CreateValidation.
        /// </summary>
        public DateTime? ToDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.ToDate; }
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
        /// Both unit strings start as the description of MeasurementUnit.MT, so a new detail shows
        /// that unit until another is chosen or the quantity logic clears it.
        /// </summary>
        private string _loadUnit = EnumsHelper.GetDescription(MeasurementUnit.MT);

        private string _arrUnit = EnumsHelper.GetDescription(MeasurementUnit.MT);
        #endregion

        #region New Opertaions


        /// <summary>
        /// Wraps an existing entity, passing false as the third base argument. The
        /// parameterless-entity constructor below passes a fresh CargoEventDetail and true instead.
        /// </summary>
        public CargoEventDetailViewModel(CargoEventDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public CargoEventDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CargoEventDetail(), context, true, isStartMarkingDirty, true)
        {

            OnInitialised();
        }

        /// <summary>
        /// Hands the entity to the vessel service's SaveCargoEventDetail with a false flag and
        /// returns that task unawaited.
        /// </summary>
        protected override Task<UpdateResponse<CargoEventDetail>> ExecuteSave(CargoEventDetail entity, CancellationToken token)
        {
            return VMService.DataService.VesselServiceCoreAPI.SaveCargoEventDetail(entity, false, token);
        }


        #endregion
        #region Methods

        private void CreateValidation()
        {
            // An empty string means the date is valid. For example, From 10:00 and To 09:00 fails
            // both rules, while a null FromDate reports only the blank message.
            AddPropertyValidation(() => FromDate, () =>
            {
                if (FromDate == null)
                    return "From date cannot be blank.";
                else if (FromDate != null && ToDate != null && FromDate > ToDate)
                    return "From date and time cannot be greater than to date and time.";
                else
                    return string.Empty;
            });

            AddPropertyValidation(() => ToDate, () =>
            {
                if (ToDate == null)
                    return "To date cannot be blank.";
                else if (ToDate != null && FromDate != null && ToDate < FromDate)
                    return "To date and time cannot be lesser than from date and time.";
                else
                    return string.Empty;
            });
        }

        /// <summary>
        /// Call only after ArrivalDetail is assigned; without this subscription, arrival
        /// remaining-quantity changes never reach the load detail. Cleanup removes the handler
        /// again.
        /// </summary>
        public void SetArrivalAndLoadDetails()
        {
            if (ArrivalDetail != null)
            {
                ArrivalDetail.ArrivalRemainingQuantityChanged += ArrivalRemainingQuantityChanged;
            }
        }

        /// <summary>
        /// Picks which capacity figure applies from the trade type and, for bulk liquid cargo, the
        /// unit description. For example, BulkLiquidCargo with the M3 description returns Volume,
        /// and GeneralCargo returns NumberOfHolds whatever the unit.
        /// </summary>
        private float? SetCapacityValue(string unit)
        {
            if (!string.IsNullOrWhiteSpace(TradeType) && TradeType == EnumsHelper.GetKeyValue(VoyageTradeType.BulkLiquidCargo) && !string.IsNullOrWhiteSpace(unit) && unit.Equals(EnumsHelper.GetDescription(MeasurementUnit.M3)))
                return Volume;

            else if (!string.IsNullOrWhiteSpace(TradeType) && TradeType == EnumsHelper.GetKeyValue(VoyageTradeType.BulkLiquidCargo) && !string.IsNullOrWhiteSpace(unit) && unit.Equals(EnumsHelper.GetDescription(MeasurementUnit.MT)))
                return Weight;

            else if (!string.IsNullOrWhiteSpace(TradeType) && TradeType == EnumsHelper.GetKeyValue(VoyageTradeType.BulkLiquidCargo) && !string.IsNullOrWhiteSpace(unit) && unit.Equals(EnumsHelper.GetDescription(MeasurementUnit.Barrel)))
                return BarrelCapacity;

            else if (!string.IsNullOrWhiteSpace(TradeType) && TradeType == EnumsHelper.GetKeyValue(VoyageTradeType.BulkDryCargo))
                return Capacity;

            else if (!string.IsNullOrWhiteSpace(TradeType) && TradeType == EnumsHelper.GetKeyValue(VoyageTradeType.Offshore))
                return Capacity;

            else if (!string.IsNullOrWhiteSpace(TradeType) && TradeType == EnumsHelper.GetKeyValue(VoyageTradeType.GeneralCargo))
                return NumberOfHolds;

            // Reached for a blank or unmatched trade type, and for bulk liquid cargo whose unit is
            // blank or not one of the three listed.
            return 0;
        }

        /// <summary>
        /// Acts only when the event argument and both details exist; the argument is checked for
        /// null but the values are read from ArrivalDetail itself.
        /// </summary>
        private void ArrivalRemainingQuantityChanged(CargoDetailViewModel cargoDetails)
        {
            if (cargoDetails != null && LoadDetail != null && ArrivalDetail != null)
            {
                LoadDetail.RemainingQty = ArrivalDetail.RemainingQty ?? 0;
                // Load quantity is the arrival remaining quantity plus the ship figure, with null
                // counted as zero. For example, remaining 100 and ship figure 25 give 125.
                LoadDetail.Quantity = (ArrivalDetail.RemainingQty ?? 0) + Convert.ToDecimal(LoadDetail.ShipFigure ?? 0);
                // Cargo type and unit lock only when loading may be edited at all and the loading
                // section is not currently editable; otherwise they stay editable.
                LoadDetail.IsCargoTypeAndUnitReadOnly = CanEditLoading ? !IsLoadingEditable : false;

                // With nothing to load, the cargo type and unit are cleared on the detail, its
                // lookup control and this view model, so no stale selection remains.
                if (LoadDetail.Quantity == 0 || LoadDetail.Quantity == null)
                {
                    LoadDetail.CargoTypeId = null;
                    LoadDetail.Unit = null;
                    if (LoadDetail.CargoTypeLookupControl != null)
                    {
                        LoadDetail.CargoTypeLookupControl.SelectedItem = null;
                    }
                    SelectedLoadCargoType = null;
                    LoadUnit = null;
                }
            }
        }

        public void RaiseArrivalRemainingQuantityChanged()
        {
            if (ArrivalDetail != null)
            {
                ArrivalRemainingQuantityChanged(ArrivalDetail);
            }
        }

        /// <summary>
        /// Built once from the CargoId and CompartmentName current at the first call; later changes
        /// to those values do not rebuild it.
        /// </summary>
        public void InitialiseCompartmentNameMergedCellValue()
        {
            if (_compartmentNameMergedCellValue == null)
            {
                CompartmentNameMergedCellValue = new MergedCellValueViewModel(CargoId, CompartmentName, MergeCellValueStyleType.Cargo_Grid);
            }
        }

        #endregion

        #region CleanUp

        /// <summary>
        /// Child view models are cleaned up and nulled first, and base.Cleanup runs last.
        /// </summary>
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
                // The handler is removed before the arrival detail is cleaned up, so that object
                // no longer holds a reference back to this view model.
                ArrivalDetail.ArrivalRemainingQuantityChanged -= ArrivalRemainingQuantityChanged;
                ArrivalDetail.Cleanup();
                ArrivalDetail = null;
            }

            if (LoadDetail != null)
            {
                LoadDetail.Cleanup();
                LoadDetail = null;
            }

            if (SelectedArrCargoType != null)
            {
                SelectedArrCargoType = null;
            }

            if (SelectedLoadCargoType != null)
            {
                SelectedLoadCargoType = null;
            }

            base.Cleanup();

        }
        #endregion
    }

}
