/*
 * Presents a flight detail record to a view. Entity-backed properties read and write the wrapped
 * OrderFlightDetailEntity and mark the wrapper dirty on real changes. Separate view-only fields
 * hold the departure and arrival date, time, hour and minute pieces and the airport display text.
 * On construction, OnInitialised splits the stored timestamps into those pieces when the record
 * has an id, builds two airport lookups, registers validation rules and then clears the dirty
 * state. Picking an airport writes its code and name into the entity, and the OfdFrom and OfdTo
 * change hooks push entity-side changes back into the lookups when the codes disagree.
 */
using GalaSoft.MvvmLight;
using System;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using GalaSoft.MvvmLight.Command;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource;
using System.Linq.Expressions;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.DataServices.Shared.Contracts.Supplier;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OrderFlightDetailEntityViewModel : BaseEntityWrapper<OrderFlightDetailEntity>
    {
        /// <summary>
        /// Like every entity-backed property below, a read falls back to a default (false here)
        /// when no entity is wrapped, and a write is ignored entirely without an entity. With an
        /// entity, the value is stored and dirtiness recorded only when it differs, but
        /// PropertyChanged is raised even when the value is unchanged.
        /// </summary>
        public bool IsValid
        {
            get => Entity?.IsValid ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsValid, value))
                    {
                        Entity.IsValid = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsValid);
                }
            }
        }

        public bool IsProcessing
        {
            get => Entity?.IsProcessing ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsProcessing, value))
                    {
                        Entity.IsProcessing = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsProcessing);
                }
            }
        }

        /// <summary>
        /// Reads default(DateTime), which is DateTime.MinValue, when no entity is wrapped.
        /// OnInitialised copies this value into ArrivalDate, ArrivalTime, ArrivingHour and
        /// ArrivingMin.
        /// </summary>
        public DateTime OfdDateArv
        {
            get => Entity?.OfdDateArv ?? default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OfdDateArv, value))
                    {
                        Entity.OfdDateArv = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfdDateArv);
                }
            }
        }

        /// <summary>
        /// OnInitialised copies this value into DepartureDate, DepartureTime, DepartureHour and
        /// DepartureMin when the record has an OfdId.
        /// </summary>
        public DateTime OfdDateDep
        {
            get => Entity?.OfdDateDep ?? default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OfdDateDep, value))
                    {
                        Entity.OfdDateDep = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfdDateDep);
                }
            }
        }

        /// <summary>
        /// String properties read null when no entity is wrapped. The FlightNo validation rule
        /// treats both null and whitespace as missing.
        /// </summary>
        public string OfdFlightNo
        {
            get => Entity?.OfdFlightNo;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OfdFlightNo, value))
                    {
                        Entity.OfdFlightNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfdFlightNo);
                }
            }
        }

        /// <summary>
        /// OnOfdFromChanged runs only on a real change and after the entity is updated, so the hook
        /// sees the new name. A caller that sets both code and name must set OfdFromCode first, as
        /// the lookup callback does, because the hook pairs the current name with the current code.
        /// </summary>
        public string OfdFrom
        {
            get => Entity?.OfdFrom;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OfdFrom, value))
                    {
                        Entity.OfdFrom = value;
                        AddConditionalIsDirty();
                        OnOfdFromChanged();
                    }
                    RaisePropertyChanged(() => OfdFrom);
                }
            }
        }

        /// <summary>
        /// Has no change hook of its own. Changing only the code leaves the departure lookup's
        /// selection as it was until OfdFrom next changes.
        /// </summary>
        public string OfdFromCode
        {
            get => Entity?.OfdFromCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OfdFromCode, value))
                    {
                        Entity.OfdFromCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfdFromCode);
                }
            }
        }

        public string OfdId
        {
            get => Entity?.OfdId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OfdId, value))
                    {
                        Entity.OfdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfdId);
                }
            }
        }

        /// <summary>
        /// Mirrors OfdFrom: a real change runs OnOfdToChanged after the entity is updated, so
        /// OfdToCode should be set before this.
        /// </summary>
        public string OfdTo
        {
            get => Entity?.OfdTo;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OfdTo, value))
                    {
                        Entity.OfdTo = value;
                        AddConditionalIsDirty();
                        OnOfdToChanged();
                    }
                    RaisePropertyChanged(() => OfdTo);
                }
            }
        }

        public string OfdToCode
        {
            get => Entity?.OfdToCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OfdToCode, value))
                    {
                        Entity.OfdToCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfdToCode);
                }
            }
        }

        public string OfdUpdatedBy
        {
            get => Entity?.OfdUpdatedBy;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OfdUpdatedBy, value))
                    {
                        Entity.OfdUpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfdUpdatedBy);
                }
            }
        }

        public DateTime OfdUpdatedOn
        {
            get => Entity?.OfdUpdatedOn ?? default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OfdUpdatedOn, value))
                    {
                        Entity.OfdUpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfdUpdatedOn);
                }
            }
        }

        public string OtdId
        {
            get => Entity?.OtdId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OtdId, value))
                    {
                        Entity.OtdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OtdId);
                }
            }
        }

        /// <summary>
        /// Reads Guid.Empty when no entity is wrapped.
        /// </summary>
        public Guid Rowguid
        {
            get => Entity?.Rowguid ?? default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Rowguid, value))
                    {
                        Entity.Rowguid = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Rowguid);
                }
            }
        }
        
        /// <summary>
        /// Replacing the related freight detail counts as a change whenever Equals reports the old
        /// and new objects as different.
        /// </summary>
        public OrderFreightDetailEntity OrderFreightDetail
        {
            get => Entity?.OrderFreightDetail;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderFreightDetail, value))
                    {
                        Entity.OrderFreightDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderFreightDetail);
                }
            }
        }
        
        public bool ByPassAutoAuditing
        {
            get => Entity?.ByPassAutoAuditing ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ByPassAutoAuditing, value))
                    {
                        Entity.ByPassAutoAuditing = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ByPassAutoAuditing);
                }
            }
        }

        #region Variables

        /// <summary>
        /// Public delegate that outside code may assign. Cleanup sets it to null so the wrapper
        /// stops holding the assigned callback.
        /// </summary>
        public Action ValidateCollection;

        /// <summary>
        /// Set to true by OnInitialised. When false, the four date and time rules report the
        /// overlap message once their value is present.
        /// </summary>
        private bool _isValidFlight;
        private bool _isProcessingFlight;

        /// <summary>
        /// View-side pieces of the departure and arrival timestamps. They are filled from
        /// OfdDateDep and OfdDateArv only for a record with an id. Otherwise the dates and times
        /// start null and the hours and minutes start at 0.
        /// </summary>
        private DateTime? _departureDate;
        private DateTime? _departureTime;
        private DateTime? _arrivalTime;
        private DateTime? _arrivalDate;
        private int _departureHour = 0;
        private int _departureMin = 0;
        private int _arrivingHour = 0;
        private int _arrivingMin = 0;

        /// <summary>
        /// Created on demand by InitialiseLookups, each with the callback that writes its selection
        /// back to the entity.
        /// </summary>
        private AirportLookupControlViewModel _arrivalAirportLookupControl;
        private AirportLookupControlViewModel _departureAirportLookupControl;
        /// <summary>
        /// Start empty rather than null, so the airport validation rules report them as missing
        /// until an airport is selected.
        /// </summary>
        private string _displayToAirport = "";
        private string _displayFromAirport = "";

        #endregion Variables

        #region Constructor

        /// <summary>
        /// Wraps an existing entity. The two constructors differ only in the entity they hand to
        /// the base class and in the third flag, false here and true in the other. Both finish with
        /// OnInitialised.
        /// </summary>
        public OrderFlightDetailEntityViewModel(OrderFlightDetailEntity entity, INavigationContext context, bool isStartMarkingDirty) :
            base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Creates and wraps a new OrderFlightDetailEntity, then runs the same initialisation as
        /// the other constructor.
        /// </summary>
        public OrderFlightDetailEntityViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new OrderFlightDetailEntity(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        private void OnInitialised()
        {
            // Only a record with a non-blank OfdId has stored timestamps worth splitting. For a
            // departure at 14:35, DepartureDate and DepartureTime both hold the full value,
            // DepartureHour becomes 14 and DepartureMin becomes 35.
            if(!string.IsNullOrWhiteSpace(OfdId))
            {
                _departureDate = OfdDateDep;
                RaisePropertyChanged(() => DepartureDate);

                _departureTime = OfdDateDep;
                RaisePropertyChanged(() => DepartureTime);

                _departureHour = OfdDateDep.Hour;
                RaisePropertyChanged(() => DepartureHour);

                _departureMin = OfdDateDep.Minute;
                RaisePropertyChanged(() => DepartureMin);

                _arrivalDate = OfdDateArv;
                RaisePropertyChanged(() => ArrivalDate);

                _arrivalTime = OfdDateArv;
                RaisePropertyChanged(() => ArrivalTime);

                _arrivingHour = OfdDateArv.Hour;
                RaisePropertyChanged(() => ArrivingHour);

                _arrivingMin = OfdDateArv.Minute;
                RaisePropertyChanged(() => ArrivingMin);
            }

            // Every flight starts as not overlapping. The date and time rules show the overlap
            // message only after something sets this to false.
            IsValidFlight = true;

            // Lookups are built before the rules that read their display text are registered.
            // ClearIsDirty comes last so that any dirty state recorded during the steps above is
            // cleared before the view uses the wrapper.
            InitialiseLookups();
            CreateValidations();

            ClearIsDirty();
        }

        /// <summary>
        /// Pushes an entity-side departure change into the lookup, but only when the lookup already
        /// has a selection with a code and that code differs from OfdFromCode. An empty lookup is
        /// left empty. When the lookup itself caused the change, its callback has already set
        /// OfdFromCode to the selected code, so the codes match and the selection is not replaced.
        /// </summary>
        private void OnOfdFromChanged()
        {
            if(DepartureAirportLookupControl != null &&
                DepartureAirportLookupControl.SelectedItem != null &&
                DepartureAirportLookupControl.SelectedItem.AirportCode != null &&
                OfdFromCode != null &&
                !DepartureAirportLookupControl.SelectedItem.AirportCode.Equals(OfdFromCode))
            {
                // The replacement selection pairs the current name with the current code, so
                // OfdFromCode must already hold the intended code when OfdFrom changes.
                DepartureAirportLookupControl.SelectedItem = new AirportLookupWrapper(new SearchAirportResponse() { AirportName = OfdFrom, AirportCode = OfdFromCode });
            }
        }

        /// <summary>
        /// Mirror of OnOfdFromChanged for the arrival lookup, comparing against OfdToCode.
        /// </summary>
        private void OnOfdToChanged()
        {
            if (ArrivalAirportLookupControl != null &&
                ArrivalAirportLookupControl.SelectedItem != null &&
                ArrivalAirportLookupControl.SelectedItem.AirportCode != null &&
                OfdToCode != null &&
                !ArrivalAirportLookupControl.SelectedItem.AirportCode.Equals(OfdToCode))
            {
                ArrivalAirportLookupControl.SelectedItem = new AirportLookupWrapper(new SearchAirportResponse() { AirportName = OfdTo, AirportCode = OfdToCode });
            }
        }

        /// <summary>
        /// Creates each lookup only if it does not exist yet and preselects the airport already
        /// stored on the entity when it has a non-blank name. A stored name with a null code
        /// becomes a selection with an empty code.
        /// </summary>
        private void InitialiseLookups()
        {
            if (ArrivalAirportLookupControl == null)
            {
                ArrivalAirportLookupControl = new AirportLookupControlViewModel(NavigationContext, null, ArrivalAirportLookupControlOnSelectedItemChanged);

                if(!string.IsNullOrWhiteSpace(OfdTo))
                {
                    ArrivalAirportLookupControl.SelectedItem = new AirportLookupWrapper(new SearchAirportResponse() { AirportName = OfdTo ?? "", AirportCode = OfdToCode == null ? "" : OfdToCode });
                }
            }

            if (DepartureAirportLookupControl == null)
            {
                DepartureAirportLookupControl = new AirportLookupControlViewModel(NavigationContext, null, DepartureAirportLookupControlOnSelectedItemChanged);

                if (!string.IsNullOrWhiteSpace(OfdFrom))
                {
                    DepartureAirportLookupControl.SelectedItem = new AirportLookupWrapper(new SearchAirportResponse() { AirportName = OfdFrom ?? "", AirportCode = OfdFromCode == null ? "" : OfdFromCode });
                }
            }
        }

        /// <summary>
        /// Copies the chosen airport into the display text and the entity. For name Alpha and code
        /// ABC the display is "Alpha (ABC)", and with a blank code it is just "Alpha". A null
        /// selection clears all three values.
        /// </summary>
        private void DepartureAirportLookupControlOnSelectedItemChanged(AirportLookupWrapper selectedAirport)
        {
            if (selectedAirport != null)
            {
                DisplayFromAirport = selectedAirport.AirportName + (string.IsNullOrWhiteSpace(selectedAirport.AirportCode) ? "" : " (" + selectedAirport.AirportCode + ")");
                // The code must be written before the name. The OfdFrom setter runs
                // OnOfdFromChanged, which compares the selected code with OfdFromCode, and setting
                // the name first would replace the selection with the new name paired with the old
                // code.
                OfdFromCode = selectedAirport.AirportCode;
                OfdFrom = selectedAirport.AirportName;
            }
            else
            {
                DisplayFromAirport = "";
                OfdFromCode = null;
                OfdFrom = null;
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Same steps as the departure callback, writing OfdToCode before OfdTo for the same
        /// reason.
        /// </summary>
        private void ArrivalAirportLookupControlOnSelectedItemChanged(AirportLookupWrapper selectedAirport)
        {
            if (selectedAirport != null)
            {
                DisplayToAirport = selectedAirport.AirportName + (string.IsNullOrWhiteSpace(selectedAirport.AirportCode) ? "" : " (" + selectedAirport.AirportCode + ")");
                OfdToCode = selectedAirport.AirportCode;
                OfdTo = selectedAirport.AirportName;
            }
            else
            {
                DisplayToAirport = "";
                OfdToCode = null;
                OfdTo = null;
            }

            RaiseCommandChanges();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Keeps the calendar day of date and sets the given hour and minute, dropping seconds and
        /// any fraction. For hour 9 and minute 5 the result is that day at 09:05:00. The DateTime
        /// constructor throws ArgumentOutOfRangeException when Hour is outside 0 to 23 or Min is
        /// outside 0 to 59, and the result's Kind is Unspecified.
        /// </summary>
        private DateTime AppendTime(DateTime date, int Hour, int Min)
        {
            return new DateTime(date.Year, date.Month, date.Day, Hour, Min, 0);
        }

        #endregion Methods

        #region INotifyDataErrorInfo Members

        /// <summary>
        /// Registers one rule per bound property name in ValidationRules. Each rule returns null
        /// when the value passes and an error message otherwise, and only reads current state.
        /// </summary>
        private void CreateValidations()
        {
            ValidationRules.Add(ObservableObject.GetPropertyName(() => OfdFlightNo), () =>
            {
                if (string.IsNullOrWhiteSpace(OfdFlightNo))
                {
                    return "Flight number is mandatory.";
                }

                return null;
            });

            // Both airport rules carry the same-airport check, so the error shows on both fields.
            // It fires only when all four codes and names are non-blank and both the codes and the
            // names match exactly. string.Equals here is ordinal and case-sensitive, so ABC and
            // abc count as different codes.
            ValidationRules.Add(ObservableObject.GetPropertyName(() => DisplayFromAirport), () =>
            {
                if (string.IsNullOrWhiteSpace(DisplayFromAirport))
                {
                    return "From airport is mandatory.";
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(OfdFromCode) && !string.IsNullOrWhiteSpace(OfdToCode) && !string.IsNullOrWhiteSpace(OfdFrom) && !string.IsNullOrWhiteSpace(OfdTo) && OfdFromCode.Equals(OfdToCode) && OfdFrom.Equals(OfdTo))
                    {
                        return "Flight from airport and to airport cannot be same";
                    }
                    else
                    {
                        return null;
                    }
                }
            });

            // Each date and time rule checks presence first, so a missing value reports as
            // mandatory even while IsValidFlight is false. The overlap message depends only on
            // IsValidFlight, which this class itself only ever sets to true.
            ValidationRules.Add(ObservableObject.GetPropertyName(() => DepartureDate), () =>
            {
                if (!DepartureDate.HasValue)
                {
                    return "Departure date is mandatory.";
                }
                else if(! IsValidFlight)
                {
                    return "From and To date time is overlapping";
                }
                
                return null;
            });

            ValidationRules.Add(ObservableObject.GetPropertyName(() => DepartureTime), () =>
            {
                if (!DepartureTime.HasValue)
                {
                    return "Departure time is mandatory.";
                }
                else if (!IsValidFlight)
                {
                    return "From and To date time is overlapping";
                }
                return null;
            });

            ValidationRules.Add(ObservableObject.GetPropertyName(() => DisplayToAirport), () =>
            {
                if (string.IsNullOrWhiteSpace(DisplayToAirport))
                {
                    return "To airport is mandatory.";
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(OfdFromCode) && !string.IsNullOrWhiteSpace(OfdToCode) && !string.IsNullOrWhiteSpace(OfdFrom) && !string.IsNullOrWhiteSpace(OfdTo) && OfdFromCode.Equals(OfdToCode) && OfdFrom.Equals(OfdTo))
                    {
                        return "Flight from airport and to airport cannot be same";
                    }
                    else
                    {
                        return null;
                    }
                }
            });

            ValidationRules.Add(ObservableObject.GetPropertyName(() => ArrivalDate), () =>
            {
                if (!ArrivalDate.HasValue)
                {
                    return "Arrival date is mandatory.";
                }
                else if (!IsValidFlight)
                {
                    return "From and To date time is overlapping";
                }
                return null;
            });

            ValidationRules.Add(ObservableObject.GetPropertyName(() => ArrivalTime), () =>
            {
                if (!ArrivalTime.HasValue)
                {
                    return "Arrival time is mandatory.";
                }

                else if (!IsValidFlight)
                {
                    return "From and To date time is overlapping";
                }

                return null;
            });
        }
        #endregion INotifyDataErrorInfo Members
        #region Cleanup

        /// <summary>
        /// Releases the validation callback and clears each lookup's selection before cleaning it
        /// up. base.Cleanup runs last, after both lookups are done.
        /// </summary>
        public override void Cleanup()
        {
            if(ValidateCollection != null)
            {
                ValidateCollection = null;
            }

            if (_arrivalAirportLookupControl != null)
            {
                _arrivalAirportLookupControl.SelectedItem = null;
                _arrivalAirportLookupControl.Cleanup();
            }

            if(_departureAirportLookupControl != null)
            {
                _departureAirportLookupControl.SelectedItem = null;
                _departureAirportLookupControl.Cleanup();
            }

            base.Cleanup();
        }

        #endregion Cleanup

        /// <summary>
        /// Raises PropertyChanged on every write, even an unchanged one, and never touches the
        /// entity or its dirty state.
        /// </summary>
        public bool IsValidFlight
        {
            get { return _isValidFlight; }
            set
            {
                _isValidFlight = value;
                RaisePropertyChanged(() => IsValidFlight);
            }
        }

        /// <summary>
        /// The view-only date, time, hour and minute properties store only their own field. Writing
        /// them does not change OfdDateDep or OfdDateArv and does not mark the wrapper dirty.
        /// </summary>
        public DateTime? DepartureDate
        {
            get { return _departureDate; }
            set
            {
                _departureDate = value;
                RaisePropertyChanged(() => DepartureDate);
            }
        }

        public DateTime? DepartureTime
        {
            get { return _departureTime; }
            set
            {
                _departureTime = value;
                RaisePropertyChanged(() => DepartureTime);
            }
        }

        public DateTime? ArrivalTime
        {
            get { return _arrivalTime; }
            set
            {
                _arrivalTime = value;
                RaisePropertyChanged(() => ArrivalTime);
            }
        }

        public DateTime? ArrivalDate
        {
            get { return _arrivalDate; }
            set
            {
                _arrivalDate = value;
                RaisePropertyChanged(() => ArrivalDate);
            }
        }

        public int DepartureHour
        {
            get { return _departureHour; }
            set
            {
                _departureHour = value;
                RaisePropertyChanged(() => DepartureHour);
            }
        }

        public int DepartureMin
        {
            get { return _departureMin; }
            set
            {
                _departureMin = value;
                RaisePropertyChanged(() => DepartureMin);
            }
        }

        public int ArrivingHour
        {
            get { return _arrivingHour; }
            set
            {
                _arrivingHour = value;
                RaisePropertyChanged(() => ArrivingHour);
            }
        }

        public int ArrivingMin
        {
            get { return _arrivingMin; }
            set
            {
                _arrivingMin = value;
                RaisePropertyChanged(() => ArrivingMin);
            }
        }

        /// <summary>
        /// Assigned by InitialiseLookups only while null. Cleanup acts on whichever lookup is held
        /// here at that time.
        /// </summary>
        public AirportLookupControlViewModel ArrivalAirportLookupControl
        {
            get { return _arrivalAirportLookupControl; }
            set
            {
                _arrivalAirportLookupControl = value;
                RaisePropertyChanged(() => ArrivalAirportLookupControl);
            }
        }

        public AirportLookupControlViewModel DepartureAirportLookupControl
        {
            get { return _departureAirportLookupControl; }
            set
            {
                _departureAirportLookupControl = value;
                RaisePropertyChanged(() => DepartureAirportLookupControl);
            }
        }

        /// <summary>
        /// Set by the arrival lookup callback. The To airport rule reads this rather than OfdTo, so
        /// a blank value reports the airport as missing even if OfdTo holds a name.
        /// </summary>
        public string DisplayToAirport
        {
            get { return _displayToAirport; }
            set
            {
                _displayToAirport = value;
                RaisePropertyChanged(() => DisplayToAirport);
            }
        }

        /// <summary>
        /// Set by the departure lookup callback and read by the From airport rule in the same way.
        /// </summary>
        public string DisplayFromAirport
        {
            get { return _displayFromAirport; }
            set
            {
                _displayFromAirport = value;
                RaisePropertyChanged(() => DisplayFromAirport);
            }
        }
    }
}
