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
    public class CargoDetailsViewModel: BaseViewModel
    {
        private readonly string _vesselId;

        //Cargo Details
        private string _cargoTypeId;
        private string _compartment;
        private float? _capacity;
        public System.Action RaiseExternalChanges;

        //Cargo Arrival
        private string _arrivalCargoTypeId;
        private float? _arrivalShipFigures;
        private float? _arrivalBolFigures;
        private string _arrivalUnits = "m3";

        //Cargo Operations
        private float? _dischargeQuantity;
        private float? _remainingQuantity;

        //Cargo Departure
        private string _loadingCargoTypeId;
        private float? _loadingShipFigures;
        private float? _loadingBolFigures;
        private float? _loadingShoreFigures;
        private string _loadingUnits = "m3";
        private float? _onDepartureQuantity;

        #region Properties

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
                    AddIsDirty();
                    OnArrivalShipFiguresChanged();
                }
            }
        }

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

        public float? LoadingShoreFigures
        {
            get { return _loadingShoreFigures; }
            set
            {
                Set(() => LoadingShoreFigures, ref _loadingShoreFigures, value);
            }
        }

        public string LoadingUnits
        {
            get { return _loadingUnits; }
            set
            {
                Set(() => LoadingUnits, ref _loadingUnits, value);
            }
        }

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
        public CargoDetailsViewModel(INavigationContext context, string vesselId)
            : base(context)
        {
            _vesselId = vesselId;

            OnInitialised();
        }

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
        private void OnArrivalShipFiguresChanged()
        {
            if (_arrivalShipFigures.HasValue && _dischargeQuantity.HasValue)
            {
                CalculateRemainingQuantity();
            }
            else
            {
                //No value entered, raise the property change
                _remainingQuantity = null;
                RaisePropertyChanged(() => RemainingQuantity);
            }
        }
        #endregion
        #region Discharge Quantity
        private void OnDischargeQuantityChanged()
        {
            if (_arrivalShipFigures.HasValue && _dischargeQuantity.HasValue)
            {
                CalculateRemainingQuantity();
            }
            else
            {
                // Going through the property marks the record dirty and recalculates the departure
                // quantity from the arrival ship figures.
                this.RemainingQuantity = null;
            }
        }
        #endregion
        #region Remaining Quantity
        private void OnRemainingQuantityChanged()
        {
            // Departure needs loading ship figures plus either a remaining quantity or, failing
            // that, arrival ship figures.
            if (_loadingShipFigures.HasValue && _remainingQuantity.HasValue)
            {
                CalculateDepartureQuantity();
            }
            else if (_loadingShipFigures.HasValue && _arrivalShipFigures.HasValue)
            {
                CalculateDepartureQuantity();
            }
            else
            {
                //No value entered, raise the property change
                _onDepartureQuantity = null;
                RaisePropertyChanged(() => OnDepartureQuantity);
            }
        }
        #endregion
        #region Loading Ship Figures
        private void OnLoadingShipFiguresChanged()
        {
            if (_loadingShipFigures.HasValue && _remainingQuantity.HasValue)
            {
                CalculateDepartureQuantity();
            }
            else if (_loadingShipFigures.HasValue && _arrivalShipFigures.HasValue)
            {
                CalculateDepartureQuantity();
            }
            else
            {
                //No value entered, raise the property change
                _onDepartureQuantity = null;
                RaisePropertyChanged(() => OnDepartureQuantity);
            }
        }
        #endregion
        #endregion

        #region Methods
        #region Remaining Quantity
        private void CalculateRemainingQuantity()
        {
            // For example, arrival 1000 and discharge 250 give a remaining quantity of 750. When
            // discharge exceeds arrival, the remaining quantity keeps its previous value.
            if(_dischargeQuantity <= _arrivalShipFigures)
            {
                RemainingQuantity = _arrivalShipFigures - _dischargeQuantity;
            }
        }
        #endregion
        #region Departure Quantity
        private void CalculateDepartureQuantity()
        {
            if (_remainingQuantity.HasValue)
            {
                // This writes the backing field, so departure quantity never marks the record
                // dirty. The notification is raised below. For example, remaining 750 plus loading
                // 400 gives 1150.
                _onDepartureQuantity = _remainingQuantity + _loadingShipFigures;
            }
            else
            {
                // Reached only when arrival ship figures are set. For example, arrival 1000 plus
                // loading 400 gives 1400.
                _onDepartureQuantity = _arrivalShipFigures + _loadingShipFigures;
            }

            RaisePropertyChanged(() => OnDepartureQuantity);
        }
        #endregion
        #endregion
    }
}
