/*
 * Holds one compartment's cargo figures in plain backing fields, grouped into arrival, cargo
 * operations and departure. Most setters only store the value and notify through the base Set.
 * ArrivalShipFigures, DischargeQuantity, RemainingQuantity and LoadingShipFigures do more: on a
 * real change they mark the record dirty and then call a matching change handler. That makes these
 * four the only figures here whose edits reach the dirty state.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting
{
    /// <summary>
    /// Cargo figures for one compartment on arrival, during operations and on departure. Remaining
    /// quantity is arrival ship figures minus discharge; departure quantity is remaining (or
    /// arrival ship figures when there is no remaining) plus loading ship figures.
    /// </summary>
    public partial class CargoDetailsViewModel: BaseViewModel
    {

        #region Properties

        /// <summary>
        /// CargoTypeId, ArrivalCargoTypeId and LoadingCargoTypeId are three independent fields, and
        /// setting one does not copy into the others.
        /// </summary>
        public string CargoTypeId
        {
            get { return _cargoTypeId; }
            set
            {
                Set(() => CargoTypeId, ref _cargoTypeId, value);
            }
        }

        public string Compartment
        {
            get { return _compartment; }
            set
            {
                Set(() => Compartment, ref _compartment, value);
            }
        }

        /// <summary>
        /// Capacity is stored without any check against the quantities, so a figure above it is
        /// accepted. Editing capacity does not mark the record dirty.
        /// </summary>
        public float? Capacity
        {
            get { return _capacity; }
            set
            {
                Set(() => Capacity, ref _capacity, value);
            }
        }

        #region Arrival
        public string ArrivalCargoTypeId
        {
            get { return _arrivalCargoTypeId; }
            set
            {
                Set(() => ArrivalCargoTypeId, ref _arrivalCargoTypeId, value);
            }
        }

        public float? ArrivalShipFigures
        {
            get { return _arrivalShipFigures; }
            set
            {
                // Set returns true only when the value actually changed, so re-entering the same
                // figure neither marks the record dirty nor recalculates.
                if (Set(() => ArrivalShipFigures, ref _arrivalShipFigures, value))
                {
                    // AddIsDirty runs before the handler, so the record already counts as dirty
                    // while the handler runs.
                    AddIsDirty();
                    OnArrivalShipFiguresChanged();
                }
            }
        }

        /// <summary>
        /// BOL figures only notify. Changing ArrivalBolFigures alone neither marks the record dirty
        /// nor calls a handler.
        /// </summary>
        public float? ArrivalBolFigures
        {
            get { return _arrivalBolFigures; }
            set
            {
                Set(() => ArrivalBolFigures, ref _arrivalBolFigures, value);
            }
        }

        public string ArrivalUnits
        {
            get { return _arrivalUnits; }
            set
            {
                Set(() => ArrivalUnits, ref _arrivalUnits, value);
            }
        }
        #endregion

        #region Cargo Operations
        public float? DischargeQuantity
        {
            get { return _dischargeQuantity; }
            set
            {
                // The nullable comparison treats null and 0 as different. Clearing a discharge of
                // 0 to null is therefore a change: it marks the record dirty and runs the handler.
                if (Set(() => DischargeQuantity, ref _dischargeQuantity, value))
                {
                    AddIsDirty();
                    OnDischargeQuantityChanged();
                }
            }
        }

        public float? RemainingQuantity
        {
            get { return _remainingQuantity; }
            set
            {
                // Every change here, including one made by the calculation, marks the record dirty
                // and recalculates the departure quantity.
                if (Set(() => RemainingQuantity, ref _remainingQuantity, value))
                {
                    AddIsDirty();
                    OnRemainingQuantityChanged();
                }
            }
        }
        #endregion

        #region Departure
        public string LoadingCargoTypeId
        {
            get { return _loadingCargoTypeId; }
            set
            {
                Set(() => LoadingCargoTypeId, ref _loadingCargoTypeId, value);
            }
        }

        /// <summary>
        /// This mirrors ArrivalShipFigures on the departure side. Only a real change marks the
        /// record dirty and runs OnLoadingShipFiguresChanged.
        /// </summary>
        public float? LoadingShipFigures
        {
            get { return _loadingShipFigures; }
            set
            {
                if (Set(() => LoadingShipFigures, ref _loadingShipFigures, value))
                {
                    AddIsDirty();
                    OnLoadingShipFiguresChanged();
                }
            }
        }

        public float? LoadingBolFigures
        {
            get { return _loadingBolFigures; }
            set
            {
                Set(() => LoadingBolFigures, ref _loadingBolFigures, value);
            }
        }

        /// <summary>
        /// Shore figures, like the BOL figures, are stored and notified without any dirty marking.
        /// </summary>
        public float? LoadingShoreFigures
        {
            get { return _loadingShoreFigures; }
            set
            {
                Set(() => LoadingShoreFigures, ref _loadingShoreFigures, value);
            }
        }

        /// <summary>
        /// Units are plain text on both sides. Nothing converts figures when ArrivalUnits and
        /// LoadingUnits differ.
        /// </summary>
        public string LoadingUnits
        {
            get { return _loadingUnits; }
            set
            {
                Set(() => LoadingUnits, ref _loadingUnits, value);
            }
        }

        /// <summary>
        /// This setter has no dirty marking or handler of its own. Writing OnDepartureQuantity
        /// directly, rather than through the figures above, leaves the dirty state unchanged.
        /// </summary>
        public float? OnDepartureQuantity
        {
            get { return _onDepartureQuantity; }
            set
            {
                Set(() => OnDepartureQuantity, ref _onDepartureQuantity, value);
            }
        }

        #endregion
        #endregion
        #region Constructors

        /// <summary>
        /// Design-time constructor. No vessel id is kept and OnInitialised is not run.
        /// </summary>
        public CargoDetailsViewModel()
            : base(NavigationContext.DesignContext())
        {

        }
        #endregion

        #region Events
        #region Init
        private void OnInitialised()
        {
        }

        #endregion
        #region Arrival Ship Figures
        #endregion
        #region Discharge Quantity
        #endregion
        #region Remaining Quantity
        #endregion
        #region Loading Ship Figures
        #endregion
        #endregion
        #region Methods
        #region Remaining Quantity
        #endregion
        #region Departure Quantity
        #endregion
        #endregion
    }
}
