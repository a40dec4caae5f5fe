/*
 * Holds one cargo compartment's arrival and loading figures and derives two quantities from them.
 * Arrival ship figures and discharge quantity give the remaining quantity. The remaining quantity,
 * or the arrival figures when there is no remaining quantity, plus the loading ship figures give
 * the departure quantity. The change handlers decide whether each derived value can be recomputed
 * or must be cleared.
 */
using System;
using System.Reflection;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting
{
    public partial class CargoDetailsViewModel : BaseViewModel
    {
        private string _vesselId;
        private string _cargoTypeId;
        private string _compartment;
        private float? _capacity;
        /// <summary>
        /// The arrival units default to cubic metres, and so do the loading units below.
        /// </summary>
        private string _arrivalUnits = "m3";
        private string _arrivalCargoTypeId;
        private float? _arrivalShipFigures;
        private float? _arrivalBolFigures;
        private float? _dischargeQuantity;
        private float? _remainingQuantity;
        private string _loadingUnits = "m3";
        private string _loadingCargoTypeId;
        private float? _loadingShipFigures;
        private float? _loadingBolFigures;
        private float? _loadingShoreFigures;
        private float? _onDepartureQuantity;
        /// <summary>
        /// A callback that owners can assign in order to be told about changes made outside this
        /// model.
        /// </summary>
        public Action RaiseExternalChanges;

        /// <summary>
        /// The vessel id is stored before OnInitialised runs, so the initialisation hook can use
        /// it.
        /// </summary>
        public CargoDetailsViewModel(INavigationContext context, string vesselId) : base(context)
        {
            _vesselId = vesselId;
            OnInitialised();
        }

        private void OnArrivalShipFiguresChanged()
        {
            if (_arrivalShipFigures != null && _dischargeQuantity.HasValue)
            {
                CalculateRemainingQuantity();
            }
            else
            {
                // This writes the field directly and raises the notification, so the
                // RemainingQuantity setter is bypassed. The other handler, by contrast, assigns
                // through the setter.
                _remainingQuantity = null;
                RaisePropertyChanged(() => RemainingQuantity);
            }
        }

        private void OnDischargeQuantityChanged()
        {
            if (_arrivalShipFigures != null && _dischargeQuantity.HasValue)
            {
                CalculateRemainingQuantity();
            }
            else
            {
                RemainingQuantity = null;
            }
        }

        private void OnRemainingQuantityChanged()
        {
            // The departure quantity is computed from the remaining quantity when there is one.
            // Otherwise it is computed from the arrival figures, and it is cleared only when
            // neither base is available.
            if (_loadingShipFigures.HasValue && _remainingQuantity.HasValue)
            {
                CalculateDepartureQuantity();
            }
            else if (_loadingShipFigures != null && _arrivalShipFigures != null)
            {
                CalculateDepartureQuantity();
            }
            else
            {
                _onDepartureQuantity = null;
                RaisePropertyChanged(() => OnDepartureQuantity);
            }
        }

        private void OnLoadingShipFiguresChanged()
        {
            if (_loadingShipFigures.HasValue && _remainingQuantity.HasValue)
            {
                CalculateDepartureQuantity();
            }
            else if (_loadingShipFigures != null && _arrivalShipFigures != null)
            {
                CalculateDepartureQuantity();
            }
            else
            {
                _onDepartureQuantity = null;
                RaisePropertyChanged(() => OnDepartureQuantity);
            }
        }

        private void CalculateRemainingQuantity()
        {
            // The result is only recomputed when the discharge does not exceed the arrival figure.
            // For example, arrival 500 and discharge 200 give 300. A discharge of 600 leaves the
            // previous remaining value unchanged.
            if (_dischargeQuantity <= _arrivalShipFigures)
            {
                RemainingQuantity = _arrivalShipFigures - _dischargeQuantity;
            }
        }

        private void CalculateDepartureQuantity()
        {
            // Remaining 300 plus loading 150 gives 450. Without a remaining value, arrival 500
            // plus loading 150 gives 650. Nullable addition yields null if the loading figure is
            // null.
            _onDepartureQuantity = _remainingQuantity.HasValue ?
                                _remainingQuantity + _loadingShipFigures
                                :
                                _arrivalShipFigures + _loadingShipFigures;
            RaisePropertyChanged(() => OnDepartureQuantity);
        }
    }
}
