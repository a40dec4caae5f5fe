/*
 * Wraps an order flight entity for editing: the airport, flight number and timestamp properties
 * read and write the entity, and each real change marks the wrapper dirty. Departure and arrival
 * date, time, hour and minute are kept in fields of the view model, seeded from the entity's
 * timestamps when the entity already has an id. Two airport lookup controls feed selections back
 * through callbacks that set the display text, code and name. Setting a name through OfdFrom or
 * OfdTo pushes a changed code back into the lookup. Construction runs OnInitialised, which seeds
 * the fields, builds the lookups and registers the validation rules, then clears the dirty flag.
 */
using System;
using System.Linq;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    /// <summary>
    /// ViewModel for OrderFlightEntityDetails
    /// </summary>
    public partial class OrderFlightEntityDetailsViewModel : BaseEntityWrapper<OrderFlightEntityDetails>
    {
        #region Properties

        /// <summary>
        /// A callback a caller can assign. It is a plain public delegate field, not an event, so
        /// assigning it replaces any earlier handler.
        /// </summary>
        public Action ValidateCollection;


        /// <summary>
        /// Read by the four date and time validation rules, which report an overlap when it is
        /// false. OnInitialised sets it to true.
        /// </summary>
        private bool _isValidFlight;
        private bool _isProcessingFlight;

        /// <summary>
        /// Editable date and time parts held in the view model; the setters below do not write them
        /// back to the entity.
        /// </summary>
        private DateTime? _departureDate;
        private DateTime? _departureTime;
        private DateTime? _arrivalTime;
        private DateTime? _arrivalDate;

        private int _departureHour;
        private int _departureMin;
        private int _arrivingHour;
        private int _arrivingMin;

        private AirportLookupControlViewModel _arrivalAirportLookupControl;
        private AirportLookupControlViewModel _departureAirportLookupControl;

        /// <summary>
        /// Text shown for the selected arrival airport, in the form "Name (CODE)" or just the name;
        /// the DisplayToAirport validation rule checks it.
        /// </summary>
        private string _displayToAirport = "";
        /// <summary>
        /// Backed by the entity. The getter returns DateTime's default when there is no entity, and
        /// a set with no entity is ignored. A changed value marks the wrapper dirty, and the change
        /// notice is raised even when the value is unchanged.
        /// </summary>
        public DateTime OfdDateDep
        {
            get 
            {             
                return this.Entity != null ? this.Entity.OfdDateDep : default(DateTime);             
            }
            set 
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OfdDateDep, value))
                    {
                        this.Entity.OfdDateDep = value;
                        this.AddConditionalIsDirty();
                    }
                RaisePropertyChanged(() => OfdDateDep);
                }
            }
        }

        public DateTime OfdDateArv
        {
            get 
            {             
                return this.Entity != null ? this.Entity.OfdDateArv : default(DateTime);             
            }
            set 
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OfdDateArv, value))
                    {
                        this.Entity.OfdDateArv = value;
                        this.AddConditionalIsDirty();
                    }
                RaisePropertyChanged(() => OfdDateArv);
                }
            }
        }

        public DateTime OfdUpdatedOn
        {
            get 
            {             
                return this.Entity != null ? this.Entity.OfdUpdatedOn : default(DateTime);             
            }
            set 
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OfdUpdatedOn, value))
                    {
                        this.Entity.OfdUpdatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                RaisePropertyChanged(() => OfdUpdatedOn);
                }
            }
        }
        /// <summary>
        /// Display text for the departure airport, built by the same rule as _displayToAirport; an
        /// empty string means nothing is selected.
        /// </summary>
        private string _displayFromAirport = "";

        #endregion

        #region Commands



        #endregion

        #region C'Tor
        /// <summary>
        /// Create ViewModel from existing OrderFlightEntityDetails entity
        /// </summary>
        /// <param name="entity">Existing OrderFlightEntityDetails entity to create ViewModel</param>
        public OrderFlightEntityDetailsViewModel(OrderFlightEntityDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Must run after the base constructor has stored the entity, because it reads OfdId
            // and the timestamps from it.
            OnInitialised();
        }

        /// <summary>
        /// Create new ViewModel from a new OrderFlightEntityDetails entity 
        /// </summary>
        public OrderFlightEntityDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new OrderFlightEntityDetails(), context, true, isStartMarkingDirty, true)
        {
            // Same setup as for an existing entity. A new entity's OfdId is normally empty, so the
            // date and time fields start null and the mandatory rules fail until they are filled
            // in.
            OnInitialised();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Each lookup is created only if it is still null. When the entity already names an
        /// airport, the lookup is preselected with a wrapper built from the stored name and code,
        /// with a null code replaced by an empty string.
        /// </summary>
        private void InitialiseLookups()
        {
            if (ArrivalAirportLookupControl == null)
            {
                ArrivalAirportLookupControl = new AirportLookupControlViewModel(NavigationContext, null, ArrivalAirportLookupControlOnSelectedItemChanged);
                if (!string.IsNullOrWhiteSpace(OfdTo))
                {
                    ArrivalAirportLookupControl.SelectedItem = new AirportLookupWrapper(new EvraTo.DataServices.Shared.Contracts.Purchasing.SearchAirportResponse() { AirportName = OfdTo ?? "", AirportCode = OfdToCode == null ? "" : OfdToCode });
                }
            }
            if (DepartureAirportLookupControl == null)
            {
                DepartureAirportLookupControl = new AirportLookupControlViewModel(NavigationContext, null, DepartureAirportLookupControlOnSelectedItemChanged);
                if (!string.IsNullOrWhiteSpace(OfdFrom))
                {
                    DepartureAirportLookupControl.SelectedItem = new AirportLookupWrapper(new EvraTo.DataServices.Shared.Contracts.Purchasing.SearchAirportResponse() { AirportName = OfdFrom ?? "", AirportCode = OfdFromCode == null ? "" : OfdFromCode });
                }
            }
        }

        /// <summary>
        /// Callback from the departure lookup. The code is set before the name because setting
        /// OfdFrom runs OnOfdFromChanged, which compares the lookup's code with OfdFromCode; with
        /// the code already updated they match, so the selection is not replaced. For example, name
        /// "Alpha" and code "ABC" give "Alpha (ABC)", while a blank code gives just "Alpha".
        /// Clearing the selection empties the display text and nulls both entity fields.
        /// </summary>
        private void DepartureAirportLookupControlOnSelectedItemChanged(AirportLookupWrapper selectedAirport)
        {
            if (selectedAirport != null)
            {
                DisplayFromAirport = selectedAirport.AirportName + (string.IsNullOrWhiteSpace(selectedAirport.AirportCode) ? "" : " (" + selectedAirport.AirportCode + ")");
                OfdFromCode = selectedAirport.AirportCode;
                OfdFrom = selectedAirport.AirportName;
            }
            else
            {
                DisplayFromAirport = "";
                OfdFromCode = null;
                OfdFrom = null;
            }
            // Runs after the entity fields are updated, so commands re-check their state against
            // the new airport.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Callback from the arrival lookup, mirroring the departure one: it writes the code before
        /// the name for the same reason, and a null selection clears everything.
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

        /// <summary>
        /// Keeps only the year, month and day of date and sets the given hour and minute with zero
        /// seconds. For example, a date at 09:30:15 with Hour 14 and Min 5 gives the same day at
        /// 14:05:00. The new DateTime has Unspecified kind, and an hour outside 0 to 23 or a minute
        /// outside 0 to 59 makes the constructor throw ArgumentOutOfRangeException.
        /// </summary>
        private DateTime AppendTime(DateTime date, int Hour, int Min)
        {
            DateTime newDateTime = new DateTime(date.Year, date.Month, date.Day, Hour, Min, 0);
            return newDateTime;
        }

        /// <summary>
        /// Each rule is keyed by the name of the property it reports on and returns an error text,
        /// or null when the value is valid.
        /// </summary>
        private void CreateValidations()
        {
            ValidationRules.Add(nameof(OfdFlightNo), () =>
            {
                if (string.IsNullOrWhiteSpace(OfdFlightNo))
                {
                    return "Flight number is mandatory.";
                }
                return null;
            });

            // A blank display text is reported first. The same-airport error needs all four codes
            // and names non-blank, with both the codes and the names equal by case-sensitive
            // ordinal comparison. For example, "ABC" to "ABC" with the same name fails, but a
            // difference in case or in the name alone passes.
            ValidationRules.Add(nameof(DisplayFromAirport), () =>
            {
                if (string.IsNullOrWhiteSpace(DisplayFromAirport))
                {
                    return "From airport is mandatory.";
                }
                else if (!string.IsNullOrWhiteSpace(OfdFromCode)
                    && !string.IsNullOrWhiteSpace(OfdToCode)
                    && !string.IsNullOrWhiteSpace(OfdFrom)
                    && !string.IsNullOrWhiteSpace(OfdTo)
                    && OfdFromCode.Equals(OfdToCode)
                    && OfdFrom.Equals(OfdTo))
                {
                    return "Flight from airport and to airport cannot be same";
                }
                return null;
            });

            // The missing value is checked first, so the overlap message appears only once a date
            // is present. The other date and time rules follow the same order.
            ValidationRules.Add(nameof(DepartureDate), () =>
            {
                if (!DepartureDate.HasValue)
                {
                    return "Departure date is mandatory.";
                }
                else if (!IsValidFlight)
                {
                    return "From and To date time is overlapping";
                }
                return null;
            });

            ValidationRules.Add(nameof(DepartureTime), () =>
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

            // Same test as the From rule, so a same-airport pair shows the error on both fields.
            ValidationRules.Add(nameof(DisplayToAirport), () =>
            {
                if (string.IsNullOrWhiteSpace(DisplayToAirport))
                {
                    return "To airport is mandatory.";
                }
                else if (!string.IsNullOrWhiteSpace(OfdFromCode)
                    && !string.IsNullOrWhiteSpace(OfdToCode)
                    && !string.IsNullOrWhiteSpace(OfdFrom)
                    && !string.IsNullOrWhiteSpace(OfdTo)
                    && OfdFromCode.Equals(OfdToCode)
                    && OfdFrom.Equals(OfdTo))
                {
                    return "Flight from airport and to airport cannot be same";  
                }
                return null;
            });
            ValidationRules.Add(nameof(ArrivalDate), () =>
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

            ValidationRules.Add(nameof(ArrivalTime), () =>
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

        /// <summary>
        /// For an entity with an id, OfdDateDep fills both the departure date and time fields plus
        /// the hour and minute, and OfdDateArv does the same for arrival; the fields are written
        /// directly and notices raised one by one. IsValidFlight is set before the rules exist, and
        /// ClearIsDirty runs last so that this setup leaves the wrapper clean.
        /// </summary>
        private void OnInitialised()
        {
            if (!string.IsNullOrWhiteSpace(OfdId))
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
            IsValidFlight = true;
            InitialiseLookups();
            CreateValidations();
            ClearIsDirty();
        }
        /// <summary>
        /// Replaces the lookup's selection only when a selection exists and both codes are non-null
        /// but differ. For example, a selection with code "ABC" and OfdFromCode set to "XYZ" is
        /// replaced by a new wrapper using OfdFrom and "XYZ". It runs only from the OfdFrom setter,
        /// so an outside caller must set the code before the name for the lookup to follow.
        /// </summary>
        private void OnOfdFromChanged()
        {
            if (DepartureAirportLookupControl != null
                && DepartureAirportLookupControl.SelectedItem != null
                && DepartureAirportLookupControl.SelectedItem.AirportCode != null
                && OfdFromCode != null
                && !DepartureAirportLookupControl.SelectedItem.AirportCode.Equals(OfdFromCode))
            {
                DepartureAirportLookupControl.SelectedItem = new AirportLookupWrapper(new EvraTo.DataServices.Shared.Contracts.Purchasing.SearchAirportResponse() { AirportName = OfdFrom, AirportCode = OfdFromCode });
            }
        }

        /// <summary>
        /// Arrival counterpart of OnOfdFromChanged, run from the OfdTo setter with the same
        /// conditions.
        /// </summary>
        private void OnOfdToChanged()
        {
            if (ArrivalAirportLookupControl != null
                && ArrivalAirportLookupControl.SelectedItem != null
                && ArrivalAirportLookupControl.SelectedItem.AirportCode != null
                && OfdToCode != null
                && !ArrivalAirportLookupControl.SelectedItem.AirportCode.Equals(OfdToCode))
            {
                ArrivalAirportLookupControl.SelectedItem = new AirportLookupWrapper(new EvraTo.DataServices.Shared.Contracts.Purchasing.SearchAirportResponse() { AirportName = OfdTo, AirportCode = OfdToCode });
            }
        }
        #endregion


        /// <summary>
        /// Unlike the entity-backed properties, this setter and the view-model-only setters below
        /// store the value and raise the notice every time, with no equality check and no dirty
        /// marking.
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

        public string DisplayToAirport
        {
            get { return _displayToAirport; }
            set
            {
                _displayToAirport = value;
                RaisePropertyChanged(() => DisplayToAirport);
            }
        }

        public string DisplayFromAirport
        {
            get { return _displayFromAirport; }
            set
            {
                _displayFromAirport = value;
                RaisePropertyChanged(() => DisplayFromAirport);
            }
        }

        /// <summary>
        /// Entity-backed string: the getter returns null when there is no entity, a set with no
        /// entity is ignored, and only a real change marks the wrapper dirty. OnInitialised treats
        /// a non-blank value as an existing record.
        /// </summary>
        public string OfdId
        {
            get { return Entity == null ? default(string) : Entity.OfdId; }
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

        public string OfdFlightNo
        {
            get { return Entity == null ? default(string) : Entity.OfdFlightNo; }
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
        /// Only a real change runs OnOfdFromChanged, after the entity is updated and marked dirty,
        /// so the lookup sync sees the new name.
        /// </summary>
        public string OfdFrom
        {
            get { return Entity == null ? default(string) : Entity.OfdFrom; }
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
        /// Writes only the entity; there is no lookup sync here, so a code change reaches the
        /// lookup only on a later OfdFrom change.
        /// </summary>
        public string OfdFromCode
        {
            get { return Entity == null ? default(string) : Entity.OfdFromCode; }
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

        /// <summary>
        /// Only a real change runs OnOfdToChanged to bring the arrival lookup in line.
        /// </summary>
        public string OfdTo
        {
            get { return Entity == null ? default(string) : Entity.OfdTo; }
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

        /// <summary>
        /// Like OfdFromCode, a change here alone leaves the arrival lookup untouched.
        /// </summary>
        public string OfdToCode
        {
            get { return Entity == null ? default(string) : Entity.OfdToCode; }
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
    }
}
