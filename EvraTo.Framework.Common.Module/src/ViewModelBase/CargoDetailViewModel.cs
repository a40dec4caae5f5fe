/*
 * Wraps a CargoDetail entity as a bindable cargo row. Its properties write through to the entity,
 * call AddConditionalIsDirty on a real change and raise change notifications. Editing Quantity or
 * ShipFigure recomputes the other side of the balance: on arrival RemainingQty is derived, and on
 * departure Quantity is. A pop-up for charterer, consignee, shipper, receiver, destination port
 * and letter of protest keeps its edits in TempValue until SaveCommand copies them onto the row or
 * CloseCommand restores them from it. Validators registered in CreateValidation check the ship
 * figure, quantity and cargo type against capacity, the arrival or departure mode and the
 * vehicle-carrier flag, which are plain public values read by both the recalculation and the
 * validation.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Module.ViewModelBase.OnboardCrewing;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region Cargo Detail View Model

    public partial class CargoDetailViewModel : BaseEntityWrapper<CargoDetail>
    {
        /// <summary>
        /// Invoked by the owner-facing hook when the arrival remaining quantity changes, so a
        /// parent can react to the recalculated row.
        /// </summary>
        public Action<CargoDetailViewModel> ArrivalRemainingQuantityChanged;

        #region Properties

        /// <summary>
        /// Read only by GetCargoTypeValidation; when true, the blank cargo type rule is switched
        /// off.
        /// </summary>
        private bool _isVehicleCarrier;
        private CargoTypeLookupControlViewModel _cargoTypeLookupControl;
        /// <summary>
        /// Working copy behind the pop-up. Ids and text typed there reach the entity only through
        /// SaveDetail, and CloseCallOut overwrites it from the row. When it is null, save, close
        /// and both lookup handlers skip their pop-up work.
        /// </summary>
        private CallOutTempViewModel _tempValue;
        private CompanyLookupControlViewModel _chartererLookupControl;
        private RelayCommand _closeCommand;
        /// <summary>
        /// Starts closed. SaveDetail and CloseCallOut set it back to false, but only when TempValue
        /// is not null.
        /// </summary>
        private bool _isCallOutOpen = false;
        private RelayCommand _saveCommand;
        /// <summary>
        /// Held only in the view model, not on the entity, so it is neither marked dirty nor saved
        /// with the row. On arrival it is an output of the recalculation; on departure it is an
        /// input that OnShipFigureChanged adds to the ship figure.
        /// </summary>
        private decimal? _remainingQty;
        /// <summary>
        /// Chooses the recalculation direction and which validation rules apply; false is treated
        /// as departure everywhere in this class.
        /// </summary>
        private bool _isOnArrival;
        private PortLookupControlViewModel _destinationPort;

        private bool _isCargoTypeAndUnitReadOnly;
        /// <summary>
        /// Compared with ShipFigure and with the departure Quantity during validation; null turns
        /// off both capacity checks.
        /// </summary>
        private float? _capacity;

        /// <summary>
        /// Shares its setter shape with every entity-backed property below. With no Entity the
        /// value is dropped and nothing is raised. With an Entity the value is written, and
        /// AddConditionalIsDirty runs only on an actual change (object.Equals, so null equals
        /// null). The change notification is raised on every assignment, even an unchanged one.
        /// </summary>
        public bool? Cargodeleted
        {
            get => Entity?.Cargodeleted;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Cargodeleted, value))
                    {
                        Entity.Cargodeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Cargodeleted);
                }
            }
        }
        public bool? IsDefaultTank
        {
            get => Entity?.IsDefaultTank;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDefaultTank, value))
                    {
                        Entity.IsDefaultTank = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDefaultTank);
                }
            }
        }

        /// <summary>
        /// The entity is written before OnQuantityChanged, so the recalculation reads the new
        /// value, and the RemainingQty notification goes out before the one for Quantity. Assigning
        /// the same value skips the recalculation.
        /// </summary>
        public decimal? Quantity
        {
            get => Entity?.Quantity;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Quantity, value))
                    {
                        Entity.Quantity = value;
                        AddConditionalIsDirty();
                        OnQuantityChanged();
                    }

                    RaisePropertyChanged(() => Quantity);
                }
            }
        }

        /// <summary>
        /// Stores the figure and then calls the partial hook OnShipBolFigureChanged; if no part of
        /// the class implements that hook, the call has no effect.
        /// </summary>
        public float? ShipBolFigure
        {
            get => Entity?.ShipBolFigure;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ShipBolFigure, value))
                    {
                        Entity.ShipBolFigure = value;
                        AddConditionalIsDirty();
                        OnShipBolFigureChanged();
                    }

                    RaisePropertyChanged(() => ShipBolFigure);
                }
            }
        }

        /// <summary>
        /// A real change here drives OnShipFigureChanged, which on departure assigns Quantity in
        /// turn. One edit can therefore mark two fields dirty and raise notifications for both.
        /// </summary>
        public float? ShipFigure
        {
            get => Entity?.ShipFigure;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ShipFigure, value))
                    {
                        Entity.ShipFigure = value;
                        AddConditionalIsDirty();
                        OnShipFigureChanged();
                    }

                    RaisePropertyChanged(() => ShipFigure);
                }
            }
        }

        /// <summary>
        /// Unlike ShipFigure, the shore figure takes part in no recalculation or validation in this
        /// class.
        /// </summary>
        public float? ShoreFigure
        {
            get => Entity?.ShoreFigure;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ShoreFigure, value))
                    {
                        Entity.ShoreFigure = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ShoreFigure);
                }
            }
        }

        public DateTime? CrgDate
        {
            get => Entity?.CrgDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrgDate, value))
                    {
                        Entity.CrgDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrgDate);
                }
            }
        }

        /// <summary>
        /// The weight and unit-count pairs for arrival, discharge, load and departure are
        /// independent stored values; none of them enter the quantity recalculation or the
        /// validators.
        /// </summary>
        public decimal? CDLArrWeight
        {
            get => Entity?.CDLArrWeight;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CDLArrWeight, value))
                    {
                        Entity.CDLArrWeight = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CDLArrWeight);
                }
            }
        }

        public int? CDLArrNoOfUnit
        {
            get => Entity?.CDLArrNoOfUnit;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CDLArrNoOfUnit, value))
                    {
                        Entity.CDLArrNoOfUnit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CDLArrNoOfUnit);
                }
            }
        }

        public decimal? CDLDisWeight
        {
            get => Entity?.CDLDisWeight;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CDLDisWeight, value))
                    {
                        Entity.CDLDisWeight = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CDLDisWeight);
                }
            }
        }

        public int? CDLDisNoOfUnit
        {
            get => Entity?.CDLDisNoOfUnit;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CDLDisNoOfUnit, value))
                    {
                        Entity.CDLDisNoOfUnit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CDLDisNoOfUnit);
                }
            }
        }

        public decimal? CDLLoadWeight
        {
            get => Entity?.CDLLoadWeight;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CDLLoadWeight, value))
                    {
                        Entity.CDLLoadWeight = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CDLLoadWeight);
                }
            }
        }

        public int? CDLLoadNoOfUnit
        {
            get => Entity?.CDLLoadNoOfUnit;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CDLLoadNoOfUnit, value))
                    {
                        Entity.CDLLoadNoOfUnit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CDLLoadNoOfUnit);
                }
            }
        }

        public decimal? CDLDepWeight
        {
            get => Entity?.CDLDepWeight;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CDLDepWeight, value))
                    {
                        Entity.CDLDepWeight = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CDLDepWeight);
                }
            }
        }

        public int? CDLDepNoOfUnit
        {
            get => Entity?.CDLDepNoOfUnit;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CDLDepNoOfUnit, value))
                    {
                        Entity.CDLDepNoOfUnit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CDLDepNoOfUnit);
                }
            }
        }

        /// <summary>
        /// Created on first access and cached. It has no can-execute guard, so closing is always
        /// offered, even when TempValue is null, in which case CloseCallOut does nothing.
        /// </summary>
        public RelayCommand CloseCommand
        {
            get { return _closeCommand ?? (_closeCommand = new RelayCommand(CloseCallOut)); }
        }

        /// <summary>
        /// Created on first access and cached, with CanSaveDetail as its guard; RaiseCommandChanges
        /// asks it to re-evaluate that guard.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(SaveDetail, CanSaveDetail)); }
        }

        public string CargoId
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.CargoId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.CargoId, value)))
                    {
                        Entity.CargoId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CargoId);
                }
            }
        }

        /// <summary>
        /// Set from the cargo type lookup by CargoTypeSelectedItemChanged, and read by both
        /// GetCargoTypeValidation and GetShipFigureValidation.
        /// </summary>
        public string CargoTypeId
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.CargoTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.CargoTypeId, value)))
                    {
                        Entity.CargoTypeId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CargoTypeId);
                }
            }
        }

        public string CompartmentName
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.CompartmentName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.CompartmentName, value)))
                    {
                        Entity.CompartmentName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompartmentName);
                }
            }
        }

        /// <summary>
        /// Written by SaveDetail from TempValue, whereas ChartererName is written straight from the
        /// lookup. CloseCallOut copies this id back into TempValue.
        /// </summary>
        public string ChartererId
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.ChartererId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.ChartererId, value)))
                    {
                        Entity.ChartererId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChartererId);
                }
            }
        }

        public string ChartererName
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.ChartererName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.ChartererName, value)))
                    {
                        Entity.ChartererName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChartererName);
                }
            }
        }

        public string Consign
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.Consign;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.Consign, value)))
                    {
                        Entity.Consign = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Consign);
                }
            }
        }

        public string Shipper
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.Shipper;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.Shipper, value)))
                    {
                        Entity.Shipper = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Shipper);
                }
            }
        }

        public string ShipperReceiver
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.ShipperReceiver;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.ShipperReceiver, value)))
                    {
                        Entity.ShipperReceiver = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ShipperReceiver);
                }
            }
        }

        /// <summary>
        /// Receives TempValue.DestinationPortId in SaveDetail, while PortName and PortCountryCode
        /// are filled immediately by DestinationPortChanged.
        /// </summary>
        public string PortId
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.PortId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.PortId, value)))
                    {
                        Entity.PortId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PortId);
                }
            }
        }

        public string PortName
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.PortName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.PortName, value)))
                    {
                        Entity.PortName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PortName);
                }
            }
        }

        public string PortCountryCode
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.PortCountryCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.PortCountryCode, value)))
                    {
                        Entity.PortCountryCode = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PortCountryCode);
                }
            }
        }

        public string LetterOfProtest
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.LetterOfProtest;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.LetterOfProtest, value)))
                    {
                        Entity.LetterOfProtest = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LetterOfProtest);
                }
            }
        }

        /// <summary>
        /// Stored and raised without an equality check, so assigning the same instance still
        /// notifies.
        /// </summary>
        public CargoTypeLookupControlViewModel CargoTypeLookupControl
        {
            get
            {
                return _cargoTypeLookupControl;
            }
            set
            {
                _cargoTypeLookupControl = value;
                RaisePropertyChanged(() => CargoTypeLookupControl);
            }
        }

        public string Unit
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.Unit;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.Unit, value)))
                    {
                        Entity.Unit = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Unit);
                }
            }
        }

        public string CargoTypeName
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.CargoTypeName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.CargoTypeName, value)))
                    {
                        Entity.CargoTypeName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CargoTypeName);
                }
            }
        }

        /// <summary>
        /// A plain flag that none of the setters here consult; CargoTypeId and Unit stay writable
        /// while it is true.
        /// </summary>
        public bool IsCargoTypeAndUnitReadOnly
        {
            get
            {
                return _isCargoTypeAndUnitReadOnly;
            }
            set
            {
                _isCargoTypeAndUnitReadOnly = value;
                RaisePropertyChanged(() => IsCargoTypeAndUnitReadOnly);
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// On arrival the remaining quantity is derived from the ship figure minus the quantity. On
        /// departure the quantity is derived from the remaining quantity plus the ship figure. For
        /// example, a remaining quantity of 20 and a ship figure of 30 give a departure quantity of
        /// 50.
        /// </summary>
        private void OnShipFigureChanged()
        {
            if (ShipFigure != null)
            {
                if (IsOnArrival)
                {
                    // Unlike OnQuantityChanged, this can go negative: a ship figure of 10 with a
                    // quantity of 15 gives -5.
                    RemainingQty = Convert.ToDecimal(ShipFigure) - Quantity.GetValueOrDefault();
                }
                else
                {
                    // Setting Quantity here re-enters OnQuantityChanged. That method only acts on
                    // arrival, so it cannot loop back in this branch.
                    Quantity = RemainingQty.GetValueOrDefault() + (Convert.ToDecimal(ShipFigure.GetValueOrDefault()));
                }
            }
            else
            {
                // With the figure cleared, arrival resets the remainder to zero, and departure
                // falls back to RemainingQty alone. A remainder of 20 gives a quantity of 20, and
                // a null remainder gives 0.
                if (IsOnArrival)
                {
                    RemainingQty = decimal.Zero;
                }
                else
                {
                    Quantity = RemainingQty.GetValueOrDefault();
                }
            }
        }

        /// <summary>
        /// Only the arrival side is recalculated. When the quantity exceeds the ship figure, or the
        /// figure is null or 0, the remaining quantity is clamped to zero instead of going
        /// negative.
        /// </summary>
        private void OnQuantityChanged()
        {
            if (IsOnArrival)
            {
                // Zero is handled like null, so a figure of 0 with any quantity gives a remainder
                // of 0 rather than a negative number.
                if (ShipFigure == null || ShipFigure == 0)
                {
                    RemainingQty = decimal.Zero;
                }
                else
                {
                    // With a figure of 30, a quantity of 12 gives 18 and a quantity of 30 gives 0
                    // in this branch, while 35 falls through to the clamp below. A null quantity
                    // counts as 0 and leaves the full figure of 30.
                    if (Convert.ToDecimal(ShipFigure.GetValueOrDefault()) >= Quantity.GetValueOrDefault())
                    {
                        RemainingQty = Convert.ToDecimal(ShipFigure) - Quantity.GetValueOrDefault();
                    }
                    else
                    {
                        RemainingQty = decimal.Zero;
                    }
                }
            }
        }

        /// <summary>
        /// Lets Save re-query CanSaveDetail whenever the base class refreshes its commands.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            // The field stays null until SaveCommand is first read, so nothing is raised before
            // the command exists.
            _saveCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// A null selection, or one without an entity, clears CargoTypeId. This goes through the
        /// setter, so it can mark the row dirty.
        /// </summary>
        private void CargoTypeSelectedItemChanged(BaseScrollItem<Lookup> selectedCargoType)
        {
            if (selectedCargoType != null && selectedCargoType.Entity != null)
            {
                CargoTypeId = selectedCargoType.Entity.Identifier;
            }
            else
            {
                CargoTypeId = null;
            }
        }

        /// <summary>
        /// Save is enabled once any single pop-up field holds non-blank text. All blank fields, or
        /// no pop-up state, keep it disabled.
        /// </summary>
        private bool CanSaveDetail()
        {
            // LetterOfProtest sits outside the inner parentheses, but every term is joined by OR,
            // so the result is unchanged: one non-blank field is enough.
            return TempValue != null && ((!string.IsNullOrWhiteSpace(TempValue.ChartererId) ||
                                          !string.IsNullOrWhiteSpace(TempValue.Consignee) ||
                                          !string.IsNullOrWhiteSpace(TempValue.Receiver) ||
                                          !string.IsNullOrWhiteSpace(TempValue.Shipper) ||
                                          !string.IsNullOrWhiteSpace(TempValue.DestinationPortId)) ||
                                         !string.IsNullOrWhiteSpace(TempValue.LetterOfProtest));
        }

        /// <summary>
        /// Copies the pop-up's working values onto the row and closes it. Edits stay in TempValue
        /// until this point, so CloseCallOut can discard them.
        /// </summary>
        private void SaveDetail()
        {
            // Each assignment goes through its property setter, so each changed field is marked
            // dirty and notified on its own, and an unchanged field still raises its notification.
            if (TempValue != null)
            {
                ChartererId = TempValue.ChartererId;
                Consign = TempValue.Consignee;
                Shipper = TempValue.Shipper;
                ShipperReceiver = TempValue.Receiver;
                PortId = TempValue.DestinationPortId;
                LetterOfProtest = TempValue.LetterOfProtest;
                IsCallOutOpen = false;
            }
        }

        private void DestinationPortChanged(PortLookupWrapper selectedItem)
        {
            // The row's port name and country code change as soon as a port is picked, while the
            // port id waits in TempValue until SaveDetail.
            if (selectedItem != null && selectedItem.Entity != null && TempValue != null)
            {
                PortCountryCode = selectedItem.Entity.CountryCode;
                PortName = selectedItem.Entity.PortName;
                TempValue.DestinationPortId = selectedItem.Entity.PortIdentifier;
            }
            else
            {
                // This branch also runs when TempValue is null, and the pop-up state is then
                // left untouched.
                PortCountryCode = PortName = null;
                if (TempValue != null)
                    TempValue.DestinationPortId = null;
            }
        }

        /// <summary>
        /// The lookup writes the charterer id into the pop-up state, but the display name goes
        /// straight onto the row.
        /// </summary>
        private void ChartererLookupOnSelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            // With a null TempValue, even a real selection goes to the else branch. It clears
            // ChartererName on the row and leaves the id untouched.
            if (selectedItem != null && TempValue != null)
            {
                TempValue.ChartererId = selectedItem.Entity.CompanyId;
                ChartererName = selectedItem.Entity.CompanyName;
            }
            else
            {
                ChartererName = null;
                if (TempValue != null)
                    TempValue.ChartererId = null;
            }
        }

        /// <summary>
        /// Quantity is checked against the ship figure on arrival and against the compartment
        /// capacity on departure. The float values are converted to decimal before comparing.
        /// </summary>
        private void CreateValidation()
        {
            // Each validator returns null when the value passes and a message string when it
            // fails. Each rule is registered on the property whose value it checks.
            AddPropertyValidation(() => ShipFigure, GetShipFigureValidation);

            // The lambda reads IsOnArrival each time it runs, so this one registration covers both
            // modes.
            AddPropertyValidation(() => Quantity, () =>
            {
                // A quantity of 12 with a ship figure of 10 on arrival fails. A quantity equal to
                // the figure passes.
                if (IsOnArrival && Quantity != null && ShipFigure != null && Quantity > (ShipFigure != null ? Convert.ToDecimal(ShipFigure) : decimal.Zero))
                    return $"Discharge quantity cannot be greater than on arrival ship figures.";
                // On departure, a capacity of 40 with a quantity of 45 fails with "Departure
                // quantity cannot be greater than 40 capacity.", and a null capacity skips the
                // check.
                if (!IsOnArrival && Quantity != null && Capacity != null &&
                    Quantity > (Capacity != null ? Convert.ToDecimal(Capacity) : decimal.Zero))
                {
                    return
                        $"Departure quantity cannot be greater than {Capacity} capacity.";
                }

                // Reached by a null quantity, a null ship figure on arrival, or a null capacity on
                // departure; all of these pass.
                return null;
            });
            AddPropertyValidation(() => CargoTypeId, GetCargoTypeValidation);
        }

        /// <summary>
        /// On departure for a non-vehicle carrier, a ship figure of 5 and a quantity of 3 with no
        /// cargo type fails. With a quantity of 0, or on arrival, the same row passes.
        /// </summary>
        private string GetCargoTypeValidation()
        {
            // Only enforced on departure, for non-vehicle carriers, when both the ship figure and
            // the quantity are positive.
            if (!IsVehicleCarrier && !IsOnArrival && (ShipFigure.GetValueOrDefault() > 0f && string.IsNullOrWhiteSpace(CargoTypeId) && (Quantity.GetValueOrDefault() > decimal.Zero)))
                return "Cargo type cannot be blank.";
            return null;
        }

        /// <summary>
        /// The capacity rule runs first, so a figure above capacity reports that message even when
        /// the blank rule would also fail. For the blank rule, a cargo type with a figure of 0 and
        /// a null quantity fails, while a figure of 0 with a quantity of 4 passes.
        /// </summary>
        private string GetShipFigureValidation()
        {
            // The capacity check is skipped when either value is null. For example, a capacity of
            // 100 with a ship figure of 120 fails.
            if (ShipFigure != null && Capacity != null && Capacity < ShipFigure)
                return $"Ship figures cannot be greater than {Capacity} capacity.";
            // A cargo type chosen with both the figure and the quantity at zero or null is treated
            // as a blank entry.
            if (ShipFigure.GetValueOrDefault() == 0f && !string.IsNullOrWhiteSpace(CargoTypeId) && Quantity.GetValueOrDefault() == decimal.Zero)
            {
                return "Ship figures cannot be blank or zero.";
            }

            return null;
        }

        /// <summary>
        /// Cancels the pop-up by resetting its working values from the row's saved values.
        /// Reopening therefore shows the last saved data, not the abandoned edits.
        /// </summary>
        private void CloseCallOut()
        {
            // With no TempValue the pop-up stays open, because IsCallOutOpen is reset only inside
            // this block.
            if (TempValue != null)
            {
                // Only ids and text fields are restored. The name and country code fields live on
                // the row and are left as they are.
                TempValue.ChartererId = ChartererId;
                TempValue.Consignee = Consign;
                TempValue.Receiver = ShipperReceiver;
                TempValue.Shipper = Shipper;
                TempValue.DestinationPortId = PortId;
                TempValue.LetterOfProtest = LetterOfProtest;
                IsCallOutOpen = false;
            }
        }

        /// <summary>
        /// Built by InitialiseCompartmentNameMergedCellValue from CargoId and CompartmentName with
        /// the Cargo style type.
        /// </summary>
        private MergedCellValueViewModel _compartmentNameMergedCellValue;

        /// <summary>
        /// Created once per row. Later calls keep the first instance even if CargoId or
        /// CompartmentName change.
        /// </summary>
        private void InitialiseCompartmentNameMergedCellValue()
        {
            // Checks the backing field rather than the property; both read the same value, and
            // assigning through the property raises the change notification.
            if (_compartmentNameMergedCellValue == null)
                CompartmentNameMergedCellValue = new MergedCellValueViewModel(CargoId, CompartmentName, MergeCellValueStyleType.Cargo);
        }

        #endregion
        /// <summary>
        /// Declared without a body here; ShipBolFigure calls it on each real change of its value.
        /// </summary>
        partial void OnShipBolFigureChanged();

        /// <summary>
        /// The setter only stores and notifies. GetCargoTypeValidation reads the new value the next
        /// time it runs.
        /// </summary>
        public bool IsVehicleCarrier
        {
            get { return _isVehicleCarrier; }
            set
            {
                _isVehicleCarrier = value;
                RaisePropertyChanged(() => IsVehicleCarrier);
            }
        }

        /// <summary>
        /// Replacing the instance does not copy the row's current values into it; CloseCallOut is
        /// what syncs it from the row.
        /// </summary>
        public CallOutTempViewModel TempValue
        {
            get { return _tempValue; }
            set
            {
                _tempValue = value;
                RaisePropertyChanged(() => TempValue);
            }
        }

        public bool IsCallOutOpen
        {
            get { return _isCallOutOpen; }
            set
            {
                _isCallOutOpen = value;
                RaisePropertyChanged(() => IsCallOutOpen);
            }
        }

        /// <summary>
        /// Setting it directly does not recompute Quantity. On departure the new remainder takes
        /// effect at the next real ShipFigure change.
        /// </summary>
        public decimal? RemainingQty
        {
            get { return _remainingQty; }
            set
            {
                _remainingQty = value;
                RaisePropertyChanged(() => RemainingQty);
            }
        }

        /// <summary>
        /// Switching mode does not recompute RemainingQty or Quantity; the new direction applies at
        /// the next real Quantity or ShipFigure change.
        /// </summary>
        public bool IsOnArrival
        {
            get { return _isOnArrival; }
            set
            {
                _isOnArrival = value;
                RaisePropertyChanged(() => IsOnArrival);
            }
        }

        /// <summary>
        /// A change raises only its own notification. The ship figure and departure quantity rules
        /// that read it see the new value when they next run.
        /// </summary>
        public float? Capacity
        {
            get { return _capacity; }
            set
            {
                _capacity = value;
                RaisePropertyChanged(() => Capacity);
            }
        }

        /// <summary>
        /// The public setter bypasses the once-only guard in
        /// InitialiseCompartmentNameMergedCellValue, so assigning here replaces the instance.
        /// </summary>
        public MergedCellValueViewModel CompartmentNameMergedCellValue
        {
            get { return _compartmentNameMergedCellValue; }
            set
            {
                _compartmentNameMergedCellValue = value;
                RaisePropertyChanged(() => CompartmentNameMergedCellValue);
            }
        }
    }

    #endregion
}
