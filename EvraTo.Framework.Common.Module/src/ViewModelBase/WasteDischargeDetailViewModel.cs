/*
 * Wraps a WasteDischargeDetail record for an edit screen. Each property passes through to the
 * entity, marks the record dirty only when the value really changes, and raises a change
 * notification on every assignment. The start and end moments each have separate date and time
 * views over a single value. The start goes through a nullable StartDateTime buffer, which feeds
 * the non-nullable entity StartDate only after OnInitialised has finished, and both moments are
 * cut to whole minutes on the way in. Choosing port or sea clears the fields that no longer apply,
 * and a port lookup writes its selection back into PortId and PortName. Validation rules read
 * owner-supplied delegates and switches each time they run, so which fields are required follows
 * the current method, the selected discharge type and a lower date bound.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class WasteDischargeDetailViewModel : BaseEntityWrapper<WasteDischargeDetail>
    {
        /// <summary>
        /// Called by OnDischargeMethodChanged after IsDischargeAtSea and IsDischargeAtPort have
        /// been raised, and only when DischargeMethod really changes. A null value is skipped.
        /// </summary>
        public Action OnSewageDischargeMethodChanged;
        /// <summary>
        /// Read by IsValidateLatitudeLongitude each time a coordinate rule runs. While it is null,
        /// position checks stay on. Once assigned, its result switches the required and range
        /// checks for a sea discharge on or off. Cleanup sets it back to null.
        /// </summary>
        public Func<bool> ValidateLatitudeLongitude;
        /// <summary>
        /// Read by IsValidateStartLatitudeLongitudeOnly. When it returns true, the required checks
        /// on every end coordinate are skipped. Null counts as false, so both ends are checked.
        /// </summary>
        public Func<bool> ValidateStartLatitudeLongitude;
        /// <summary>
        /// Read by IsValidateReceiver. Null counts as false, so Receiver is never required until
        /// the owner assigns a delegate that returns true.
        /// </summary>
        public Func<bool> ValidateReceiver;
        /// <summary>
        /// Follows the same pattern for Description: while it is null, the description rule never
        /// fires. Cleanup clears it.
        /// </summary>
        public Func<bool> ValidateDescription;
        /// <summary>
        /// Raised through RaiseStartOnlyDateChange each time OnStartDateTimeChanged sees a
        /// different start value. Cleanup removes every handler.
        /// </summary>
        public event EventHandler StartOnlyDateChange;
        /// <summary>
        /// A plain delegate, called right after StartOnlyDateChange and on the same condition.
        /// </summary>
        public Action StartDateChanged;
        /// <summary>
        /// Lower bound for the start: the start date and time must lie after it. Null switches the
        /// bound off in every rule that reads it.
        /// </summary>
        private DateTime? _maxValidDate;
        /// <summary>
        /// Event name inserted into the lower-bound messages. With the default set in
        /// OnInitialised, the message reads "Date &amp; Time cannot be less than equal to Previous
        /// Event date" followed by the long date of MaxValidDate.
        /// </summary>
        private string _validEvent;
        private bool _isToDateNeedToValidate;
        private PortLookupControlViewModel _portLookupControl;
        /// <summary>
        /// Stays false while OnInitialised seeds StartDateTime, so the seeding does not write back
        /// into the entity or mark it dirty.
        /// </summary>
        private bool _isInitialised = false;
        /// <summary>
        /// The last start value for which the date notifications and start events were raised.
        /// OnStartDateTimeChanged uses it to tell a real change from a repeat.
        /// </summary>
        private DateTime? _selectedStartDate = null;
        /// <summary>
        /// The last end day seen by OnEndDateChanged. It is seeded with the full stored EndDate,
        /// time included, and afterwards holds EndOnlyDate, which has no time part.
        /// </summary>
        private DateTime? _selectedEndDate = null;
        /// <summary>
        /// Nullable buffer behind StartDateTime. It can be null, or hold seconds, while the
        /// entity's non-nullable StartDate keeps its last stored value.
        /// </summary>
        private DateTime? _startDateTime;
        private DischargeType _dischargeTypeSelected;
        private string _componentName;
        private Lookup _wasteTypeLookup;
        private string _remarkHeader;
        #region Constructor

        /// <summary>
        /// Wraps an existing record. The third base argument is false here and true in the
        /// constructor that builds a fresh WasteDischargeDetail. When isToDateNeedToValidate is
        /// false, the end date and end time may be left blank.
        /// </summary>
        public WasteDischargeDetailViewModel(WasteDischargeDetail entity, INavigationContext context, bool isStartMarkingDirty, bool isToDateNeedToValidate = true)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Set before OnInitialised, so the flag is already in place when the end-date and
            // end-time rules are registered and first read it.
            IsToDateNeedToValidate = isToDateNeedToValidate;
            OnInitialised();
        }

        /// <summary>
        /// Creates the screen for a new, empty discharge record.
        /// </summary>
        public WasteDischargeDetailViewModel(INavigationContext context, bool isStartMarkingDirty, bool isToDateNeedToValidate = true)
            : base(new WasteDischargeDetail(), context, true, isStartMarkingDirty, true)
        {
            IsToDateNeedToValidate = isToDateNeedToValidate;
            OnInitialised();
        }

        #endregion

        #region Public Members

        public decimal? ShipSpeed
        {
            get { return Entity == null ? null : Entity.ShipSpeed; }
            // This pattern is shared by every entity-backed property below. With no entity the
            // assignment is ignored. Otherwise the value is written and AddConditionalIsDirty is
            // called only when it differs, while RaisePropertyChanged fires on every assignment,
            // so bindings refresh even for an unchanged value.
            set
            {
                if (Entity != null)
                {
                    if (Entity.ShipSpeed.Equals(value) == false)
                    {
                        Entity.ShipSpeed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ShipSpeed);
                }
            }
        }

        /// <summary>
        /// The single stored end moment. EndOnlyDate and EndOnlyTime are both views over it, so
        /// editing either one rewrites the whole value, date and time together.
        /// </summary>
        public DateTime? EndDate
        {
            get { return Entity == null ? null : Entity.EndDate; }
            set
            {
                if (Entity != null)
                {
                    // The value is normalised before it is compared, so the comparison, the dirty
                    // flag and OnEndDateChanged all see the truncated value.
                    this.OnEndDateChanging(ref value);
                    if (Entity.EndDate.Equals(value) == false)
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                        // Runs only after the entity holds the new value, so the notifications it
                        // raises read the updated end.
                        this.OnEndDateChanged();
                    }
                    RaisePropertyChanged(() => this.EndDate);
                }
            }
        }

        /// <summary>
        /// End latitude degrees. For a sea discharge, AddLatLongValidations requires a value from 0
        /// to 90.
        /// </summary>
        public decimal? EndLatitudeDeg
        {
            get { return Entity == null ? null : Entity.EndLatitudeDeg; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.EndLatitudeDeg.Equals(value) == false)
                    {
                        Entity.EndLatitudeDeg = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EndLatitudeDeg);
                }
            }
        }

        /// <summary>
        /// End latitude minutes, checked against 0.0 to 59.9 after rounding to one decimal.
        /// </summary>
        public decimal? EndLatitudeMin
        {
            get { return Entity == null ? null : Entity.EndLatitudeMin; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.EndLatitudeMin.Equals(value) == false)
                    {
                        Entity.EndLatitudeMin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EndLatitudeMin);
                }
            }
        }

        /// <summary>
        /// End longitude degrees, checked against 0 to 180.
        /// </summary>
        public decimal? EndLongitudeDeg
        {
            get { return Entity == null ? null : Entity.EndLongitudeDeg; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.EndLongitudeDeg.Equals(value) == false)
                    {
                        Entity.EndLongitudeDeg = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EndLongitudeDeg);
                }
            }
        }

        public decimal? EndLongitudeMin
        {
            get { return Entity == null ? null : Entity.EndLongitudeMin; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.EndLongitudeMin.Equals(value) == false)
                    {
                        Entity.EndLongitudeMin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EndLongitudeMin);
                }
            }
        }

        /// <summary>
        /// Not nullable: with no entity it reads as default(DateTime). A blank start therefore
        /// exists only in the StartDateTime buffer, never on the entity.
        /// </summary>
        public DateTime StartDate
        {
            get { return Entity == null ? default(DateTime) : Entity.StartDate; }
            set
            {
                if (Entity != null)
                {
                    // The value is truncated to whole minutes before it is compared with the
                    // stored start date.
                    this.OnStartDateChanging(ref value);
                    if (Entity.StartDate.Equals(value) == false)
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                        // Runs the partial OnStartDateChanged, which copies the stored,
                        // minute-truncated value back into StartDateTime when the two differ.
                        this.OnStartDateChanged();
                    }
                    RaisePropertyChanged(() => this.StartDate);
                }
            }
        }

        /// <summary>
        /// The start position fields follow the same pattern. ResetFields nulls all of them,
        /// together with the end fields, when the method switches to port.
        /// </summary>
        public decimal? StartLatitudeDeg
        {
            get { return Entity == null ? null : Entity.StartLatitudeDeg; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.StartLatitudeDeg.Equals(value) == false)
                    {
                        Entity.StartLatitudeDeg = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StartLatitudeDeg);
                }
            }
        }

        public decimal? StartLatitudeMin
        {
            get { return Entity == null ? null : Entity.StartLatitudeMin; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.StartLatitudeMin.Equals(value) == false)
                    {
                        Entity.StartLatitudeMin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StartLatitudeMin);
                }
            }
        }

        public decimal? StartLongitudeDeg
        {
            get { return Entity == null ? null : Entity.StartLongitudeDeg; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.StartLongitudeDeg.Equals(value) == false)
                    {
                        Entity.StartLongitudeDeg = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StartLongitudeDeg);
                }
            }
        }

        public decimal? StartLongitudeMin
        {
            get { return Entity == null ? null : Entity.StartLongitudeMin; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.StartLongitudeMin.Equals(value) == false)
                    {
                        Entity.StartLongitudeMin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StartLongitudeMin);
                }
            }
        }

        /// <summary>
        /// Date-only view of EndDate. Assigning it sets the whole EndDate, time included.
        /// </summary>
        public DateTime? EndOnlyDate
        {
            // Date strips the time, so two end values on the same day give equal EndOnlyDate
            // values. OnEndDateChanged relies on this to detect a day change.
            get { return this.EndDate == null ? null : this.EndDate.Value.Date; }
            // The assigned value replaces EndDate as it is: a value whose time part is midnight
            // sets the end time to midnight as well.
            set { this.EndDate = value; }
        }

        /// <summary>
        /// Setting false is ignored. Only setting true switches the method, so a radio-button pair
        /// can bind to both properties without one cancelling the other.
        /// </summary>
        public bool IsDischargeAtPort
        {
            // With no entity, both radio properties read false.
            get { return Entity != null ? DischargeMethod == DischargeMethod.Port : false; }
            set
            {
                // Switching to port clears every sea position field, the end date and the remarks.
                // See ResetFields.
                if (Entity != null && value)
                {
                    DischargeMethod = DischargeMethod.Port;
                    // ResetFields runs even when the method was already Port, so choosing port
                    // again clears the fields again. OnDischargeMethodChanged, by contrast, runs
                    // only on a real change.
                    this.ResetFields(this.DischargeMethod);
                }
            }
        }

        public bool IsDischargeAtSea
        {
            get { return Entity != null ? DischargeMethod == DischargeMethod.Sea : false; }
            set
            {
                // Switching to sea clears the selected port, the end date and the remarks.
                if (Entity != null && value)
                {
                    DischargeMethod = DischargeMethod.Sea;
                    // As in the port case, the method is switched first, so ResetFields receives
                    // the new method and clears the port selection.
                    this.ResetFields(this.DischargeMethod);
                }
            }
        }

        /// <summary>
        /// Date-only view of StartDateTime. Assigning it replaces the whole StartDateTime value.
        /// </summary>
        public DateTime? StartOnlyDate
        {
            // Reads the buffer, not the entity, so a start that was cleared shows as blank here
            // even though the entity still holds a date.
            get { return this.StartDateTime == null ? null : this.StartDateTime.Value.Date; }
            set { this.StartDateTime = value; }
        }

        /// <summary>
        /// Empty unless CertifiedBy is set, even when names are present. The format is "First,
        /// Last", or whichever single name is present. For example "Ana" and "Lee" give "Ana, Lee".
        /// If neither name is set, the result is null.
        /// </summary>
        public string CertifiedByFullName
        {
            get
            {
                // CertifiedBy acts only as a gate: its own text never appears in the result.
                if (!string.IsNullOrWhiteSpace(this.CertifiedBy))
                {
                    var firstName = !string.IsNullOrWhiteSpace(this.CertifiedByFirstName);
                    var lastName = !string.IsNullOrWhiteSpace(this.CertifiedByLastName);
                    if (firstName && lastName)
                    {
                        // A comma separates the first and last names here, whereas
                        // OfficerInChargeFullName uses a space.
                        return CertifiedByFirstName + ", " + CertifiedByLastName;
                    }

                    if (firstName)
                    {
                        return CertifiedByFirstName;
                    }

                    if (lastName)
                    {
                        return CertifiedByLastName;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Unlike CertifiedByFullName, this ignores CertifiedBy and returns "" rather than null
        /// when everything is blank. With first "Ana", last "Lee" and rank "Master" it gives "Ana
        /// Lee, Master". A missing first name leaves a leading space.
        /// </summary>
        public string OfficerInChargeFullName
        {
            get
            {
                // The blank tests use IsNullOrWhiteSpace, but the names are appended untrimmed, so
                // any surrounding spaces carry into the result.
                var firstNameNotEmpty = !string.IsNullOrWhiteSpace(this.CertifiedByFirstName);
                var lastNameNotEmpty = !string.IsNullOrWhiteSpace(CertifiedByLastName);
                var rankDescNotEmpty = !string.IsNullOrWhiteSpace(CertifiedByRankDescription);
                string officerInCharge = "";
                if (firstNameNotEmpty)
                {
                    officerInCharge = CertifiedByFirstName;
                }
                if (lastNameNotEmpty)
                {
                    officerInCharge = officerInCharge + " " + CertifiedByLastName;
                }
                // With only a rank set, the result starts with a comma, for example ", Master".
                if (rankDescNotEmpty)
                {
                    officerInCharge = officerInCharge + ", " + CertifiedByRankDescription;
                }
                return officerInCharge;
            }
        }
        #endregion

        #region Event Handler

        /// <summary>
        /// Both name handlers only refresh CertifiedByFullName. The name setters call them only
        /// when the value actually changed.
        /// </summary>
        private void OnCertifiedByFirstNameChanged()
        {
            this.RaisePropertyChanged(() => CertifiedByFullName);
        }

        private void OnCertifiedByLastNameChanged()
        {
            this.RaisePropertyChanged(() => CertifiedByFullName);
        }

        /// <summary>
        /// Seconds are dropped before the equality check, so a value that differs from the stored
        /// one only in its seconds counts as unchanged and does not mark the record dirty. For
        /// example 10:15:42 becomes 10:15:00. Milliseconds are also dropped because a new DateTime
        /// is built.
        /// </summary>
        private void OnEndDateChanging(ref DateTime? value)
        {
            // A null value passes through untouched. When the seconds are already zero, no new
            // value is built, so any milliseconds remain. A rebuilt value has
            // DateTimeKind.Unspecified.
            if (value.HasValue && value.Value.Second != 0)
            {
                value = new DateTime(value.Value.Year, value.Value.Month, value.Value.Day, value.Value.Hour,
                    value.Value.Minute, 0);
            }
        }

        private void OnEndDateChanged()
        {
            // The date-only values are raised again only when the calendar day moves. Both start
            // and end dates are raised so that their cross-checks (start not after end) re-run
            // together. The time properties are raised on every change, because a change within
            // the same day still alters the time-of-day checks.
            if (this._selectedEndDate != this.EndOnlyDate || (this.EndOnlyDate == this._selectedEndDate) == false)
            {
                // The new day is recorded before the notifications are raised, so a handler that
                // sets EndDate again within the same day does not start a second round of date
                // notifications.
                this._selectedEndDate = this.EndOnlyDate;
                this.RaisePropertyChanged(() => this.StartOnlyDate);
                this.RaisePropertyChanged(() => this.EndOnlyDate);
            }
            this.RaisePropertyChanged(() => this.StartOnlyTime);
            this.RaisePropertyChanged(() => this.EndOnlyTime);
        }

        private void OnDischargeMethodChanged()
        {
            // Both radio properties are raised because selecting one method implicitly unchecks
            // the other.
            this.RaisePropertyChanged(() => this.IsDischargeAtSea);
            this.RaisePropertyChanged(() => this.IsDischargeAtPort);
            if (this.OnSewageDischargeMethodChanged != null)
            {
                this.OnSewageDischargeMethodChanged();
            }
        }

        /// <summary>
        /// Same truncation as the end date: the stored start time always has zero seconds, which
        /// keeps it comparable with the minute-level time pickers. For example 08:30:59 becomes
        /// 08:30:00.
        /// </summary>
        private void OnStartDateChanging(ref DateTime value)
        {
            // The same caveat applies as for the end: the value is rebuilt only when the seconds
            // are non-zero, and a rebuilt value has DateTimeKind.Unspecified.
            if (value.Second != 0)
            {
                value = new DateTime(value.Year, value.Month, value.Day, value.Hour,
                    value.Minute, 0);
            }
        }

        /// <summary>
        /// Called from both constructors after the base has wrapped the entity. The order matters:
        /// StartDateTime and _selectedEndDate are seeded from the entity before the validations and
        /// the port lookup are created. _isInitialised turns true only at the very end.
        /// </summary>
        private void OnInitialised()
        {
            // Only the first mapping's component name is shown. A null or empty mapping list
            // leaves ComponentName unset.
            if (Entity != null && Entity.HierarchyExplorerMapping != null && Entity.HierarchyExplorerMapping.Any())
            {
                // Any() has already confirmed that at least one mapping exists, so FirstOrDefault
                // yields the first one.
                ComponentName = Entity.HierarchyExplorerMapping.FirstOrDefault().ComponentName;
            }
            // Default event name used in the lower-bound messages. A caller may replace it after
            // construction.
            ValidEvent = "Previous Event";
            // A start date may go back at most six months, counted through
            // MonthsBackCountForStartDateValidation.
            MonthsBackCountForStartDateValidation = 6;
            // Seeds the start value from the stored entity so the first real edit is compared
            // against the loaded date rather than against null.
            StartDateTime = Entity?.StartDate;
            // Seeds the last seen end day, so that loading does not count as a day change.
            this._selectedEndDate = Entity?.EndDate;
            // The rules capture this instance and read every switch (IsToDateNeedToValidate,
            // MaxValidDate, DischargeTypeSelected, IsRemarksRquired and the owner's delegates)
            // each time they run. Later changes to those values therefore take effect without
            // registering the rules again.
            this.AddValidations();
            // Reads PortId and PortName from the wrapped entity, so it can only run after the base
            // constructor has stored that entity.
            this.BindLookups();
            // From this point on, assignments to StartDateTime reach the entity's StartDate.
            _isInitialised = true;
        }

        private void OnStartDateTimeChanged()
        {
            // A new start refreshes both date fields and fires StartOnlyDateChange and
            // StartDateChanged. Setting the same start again fires neither.
            if (this._selectedStartDate != this.StartDateTime || (this.StartDateTime == this._selectedStartDate) == false)
            {
                // Updated before the events fire, so a handler that assigns the same start again
                // does not recurse into another round.
                this._selectedStartDate = this.StartDateTime;
                this.RaisePropertyChanged(() => StartOnlyDate);
                this.RaisePropertyChanged(() => EndOnlyDate);
                // This also runs during OnInitialised, because _selectedStartDate starts as null.
                // Any handler attached at that moment sees the seeded start.
                this.RaiseStartOnlyDateChange();

                if (StartDateChanged != null)
                {
                    StartDateChanged();
                }
            }
            // Raised on every call so the time validations, which compare against MaxValidDate
            // and the current clock, are re-evaluated after every start change.
            this.RaisePropertyChanged(() => StartOnlyTime);
            this.RaisePropertyChanged(() => EndOnlyTime);
            
        }
        #endregion

        #region Publice Methods

        /// <summary>
        /// Copies the start position onto the end position, for a discharge that starts and ends in
        /// the same place. The end date is copied only when copyDateTime is true. Each property
        /// goes through its setter, so dirty tracking and change notifications still happen.
        /// </summary>
        public void CopyLatLongDetails(bool copyDateTime)
        {
            // With copyDateTime false, the end keeps its own date and time and only the position
            // is copied.
            if (copyDateTime)
            {
                // StartDate has already been truncated to whole minutes, so OnEndDateChanging
                // leaves it unchanged. Because StartDate is not nullable, this always sets an end
                // value.
                this.EndDate = this.StartDate;
            }
            // Direction, degrees and minutes are all copied, nulls included, so the end fields
            // become an exact mirror of the start fields.
            this.EndLongDirection = this.StartLongDirection;
            this.EndLongitudeMin = this.StartLongitudeMin;
            this.EndLongitudeDeg = this.StartLongitudeDeg;
            this.EndLatitudeDeg = this.StartLatitudeDeg;
            this.EndLatitudeMin = this.StartLatitudeMin;
            this.EndLatDirection = this.StartLatDirection;
        }

        /// <summary>
        /// The messages depend on DischargeTypeSelected, so the same rules read as start/end,
        /// failure/service, or service/service.
        /// </summary>
        private void AddValidations()
        {
            // The coordinate rules are registered first. The date, time, port, remark, receiver
            // and description rules follow.
            AddLatLongValidations();

            base.AddPropertyValidation(() => this.StartOnlyDate, () =>
            {
                // The blank message follows DischargeTypeSelected: FailureEvent gives "Failure
                // date cannot be blank."; every other type gives the start wording.
                if (!StartOnlyDate.HasValue)
                {
                    return this.DischargeTypeSelected == EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.FailureEvent? "Failure date cannot be blank.": "Start date cannot be blank.";
                }
                else if (MaxValidDate.HasValue && MaxValidDate.Value.Date > StartOnlyDate.Value.Date)
                {
                    return $"Date & Time cannot be less than equal to {ValidEvent} date {MaxValidDate.Value.ToLongDateString()}";
                }

                else if (this.EndOnlyDate.HasValue && this.StartOnlyDate.Value.Date > this.EndOnlyDate.Value.Date)
                {
                    // For example, a FailureEvent whose start day is after its end day reads
                    // "Failure date cannot be greater than service date."
                    return this.DischargeTypeSelected == EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.ServiceResumeEvent ? "Service date cannot be greater than service date."
                        : this.DischargeTypeSelected == EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.FailureEvent ? "Failure date cannot be greater than service date."
                        : "Start date cannot be greater than end date.";
                }
                return null;
            });

            base.AddPropertyValidation(() => this.StartOnlyTime, () =>
            {
                if (this.StartOnlyTime == null)
                {
                    return this.DischargeTypeSelected == EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.ServiceResumeEvent ? "Service time cannot be blank"
                        : this.DischargeTypeSelected == EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.FailureEvent ? "Failure time cannot be blank"
                        : "Start time cannot be blank";
                }
                else if (this.StartOnlyDate != null && MaxValidDate != null && MaxValidDate.Value.Date >= StartOnlyDate.Value.Date && StartOnlyTime.Value.TimeOfDay <= MaxValidDate.Value.TimeOfDay)
                {
                    return $"Date & Time cannot be less than equal to {ValidEvent} date {MaxValidDate.Value.ToLongDateString()}";
                }
                else if (this.StartOnlyDate != null && this.StartOnlyDate.Value.Date == DateTime.Today.Date && this.StartOnlyTime.Value.TimeOfDay > DateTime.Now.TimeOfDay)
                {
                    return $"Time cannot be greater than {"current date & time " + DateTime.Now.ToLongDateString()}";
                }
                else if (this.EndOnlyTime != null && this.StartOnlyTime > this.EndOnlyTime)
                {
                    return this.DischargeTypeSelected == EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.FailureEvent ? "Failure time cannot be greater than or equal to service time."
                        : "Start time cannot be greater than end time.";
                }
                return null;
            });

            base.AddPropertyValidation(() => this.EndOnlyDate, () =>
            {
                // A blank end date is accepted when the constructor was called with
                // isToDateNeedToValidate false.
                if (IsToDateNeedToValidate && !this.EndOnlyDate.HasValue)
                {
                    return "End date cannot be blank.";
                }
                else if (this.EndOnlyDate.HasValue && this.StartOnlyDate.HasValue && this.EndOnlyDate < this.StartOnlyDate)
                {
                    return this.DischargeTypeSelected == EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.FailureEvent ? "Service date cannot be less than failure date."
                        :"End date cannot be less than start date.";
                }
                return null;
            });


            base.AddPropertyValidation(() => this.EndOnlyTime, () =>
            {
                // Uses the same switch as the end-date rule, so a blank end time is accepted
                // whenever a blank end date is.
                if (IsToDateNeedToValidate && !this.EndOnlyTime.HasValue)
                {
                    return "End time cannot be blank";
                }
                else if (this.EndOnlyTime.HasValue && this.StartOnlyTime.HasValue && this.EndOnlyTime < this.StartOnlyTime)
                {
                    return this.DischargeTypeSelected == EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.FailureEvent ? "Service time cannot be less than or equal to failure time."
                        : "End time cannot be less than start time.";
                }
                else if (this.EndOnlyDate.HasValue && this.EndOnlyDate.Value.Date == DateTime.Today.Date && this.EndOnlyTime.Value.TimeOfDay > DateTime.Now.TimeOfDay)
                {
                    return $"Time cannot be greater than {"current date & time " + DateTime.Now.ToLongDateString()}";
                }
                return null;
            });

            base.AddPropertyValidation(() => this.PortId, () =>
            {
                // A port is only required for a port discharge. A sea discharge may have no port.
                if (this.DischargeMethod == DischargeMethod.Port)
                {
                    // For a sea discharge this branch is never entered, so PortId may stay blank.
                    if (string.IsNullOrWhiteSpace(this.PortId))
                    {
                        return "From port cannot be blank.";
                    }
                }
                return null;
            });

            base.AddPropertyValidation(() => this.Remarks, () =>
            {
                // A blank remark shows RemarkHeader in the message when it is set. Failure events
                // always ask for the reason for failure.
                if (IsRemarksRquired)
                {
                    if (string.IsNullOrWhiteSpace(this.Remarks))
                    {
                        // The message uses the first case that applies: failure event, then
                        // RemarkHeader, then the generic text. For example, a RemarkHeader of
                        // "Disposal notes" gives "Disposal notes cannot be blank."
                        return this.DischargeTypeSelected == EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.FailureEvent ? "Reason for failure cannot be blank."
                            : !string.IsNullOrWhiteSpace(this.RemarkHeader)? RemarkHeader + " cannot be blank."
                        : "Remarks cannot be blank";
                    }
                }
                return null;
            });

            base.AddPropertyValidation(() => this.Receiver, () =>
            {
                // A receiver is required only when receiver checks are switched on and the
                // discharge is at port.
                if (IsValidateReceiver)
                {
                    // IsDischargeAtPort reads false when there is no entity, so the rule passes in
                    // that case.
                    if (IsDischargeAtPort)
                    {
                        if (string.IsNullOrWhiteSpace(this.Receiver))
                        {
                            return "Receiver cannot be blank";
                        }
                    }
                }
                return null;
            });

            base.AddPropertyValidation(() => this.Description, () =>
            {
                // The nested if applies only when IsValidateDescription is true.
                if(IsValidateDescription)
                if (string.IsNullOrWhiteSpace(this.Description))
                {
                    return "Description cannot be blank";
                }
                return null;
            });
        }

        /// <summary>
        /// An optional rule added by the caller. It is not part of the default set.
        /// </summary>
        public void AddVoyIdValidation()
        {
            // The voyage rule has no switch: once it is added, VoyId is always required.
            base.AddPropertyValidation(() => this.VoyId, () =>
            {
                if (string.IsNullOrWhiteSpace(this.VoyId))
                {
                    return "Voyage number cannot be blank";
                }
                return null;
            });
        }

        /// <summary>
        /// The rule applies only when a label is given. A blank label makes the field optional.
        /// </summary>
        public void AddEalIdOprationCarriedOutValidation(string dropdownLabel)
        {
            base.AddPropertyValidation(() => this.EalIdOprationCarriedOut, () =>
            {
                // dropdownLabel is captured when the rule is added, so the message keeps that
                // label. For example, "Operation" gives "Operation cannot be blank."
                if (!string.IsNullOrWhiteSpace(dropdownLabel) && string.IsNullOrWhiteSpace(this.EalIdOprationCarriedOut))
                {
                    return string.Format("{0} cannot be blank.", dropdownLabel);
                }
                return null;
            });
        }

        /// <summary>
        /// Removes all twelve coordinate rules. AddLatLongValidations puts them back.
        /// </summary>
        public void RemoveLatLongValidations()
        {
            // Each call removes the rule registered for that property expression. The date, port
            // and other rules remain.
            this.RemovePropertyValidation(() => this.EndLatDirection);
            this.RemovePropertyValidation(() => this.EndLatitudeDeg);
            this.RemovePropertyValidation(() => this.EndLatitudeMin);
            this.RemovePropertyValidation(() => this.EndLongDirection);
            this.RemovePropertyValidation(() => this.EndLongitudeDeg);
            this.RemovePropertyValidation(() => this.EndLongitudeMin);
            this.RemovePropertyValidation(() => this.StartLatDirection);
            this.RemovePropertyValidation(() => this.StartLatitudeDeg);
            this.RemovePropertyValidation(() => this.StartLatitudeMin);
            this.RemovePropertyValidation(() => this.StartLongDirection);
            this.RemovePropertyValidation(() => this.StartLongitudeDeg);
            this.RemovePropertyValidation(() => this.StartLongitudeMin);
        }

        /// <summary>
        /// Description is not among the removed rules.
        /// </summary>
        public void RemoveValidations()
        {
            // The coordinate rules stay in place. RemoveLatLongValidations removes them
            // separately.
            this.RemovePropertyValidation(() => this.StartOnlyDate);
            this.RemovePropertyValidation(() => this.StartOnlyTime);
            this.RemovePropertyValidation(() => this.EndOnlyDate);
            this.RemovePropertyValidation(() => this.EndOnlyTime);
            this.RemovePropertyValidation(() => this.PortId);
            this.RemovePropertyValidation(() => this.Remarks);
            this.RemovePropertyValidation(() => this.Receiver);
        }

        /// <summary>
        /// Clears every rule, then installs a stricter operational set. Port, notes, description
        /// and type are always required here, whatever the discharge method.
        /// </summary>
        public void AddAdditionalOperationalValidations()
        {
            // The set installed below has no end-date, end-time, coordinate or receiver rule, so
            // those fields are not checked at all under it.
            this.ResetValidation();
            this.AddPropertyValidation(() => this.StartOnlyDate, () =>
            {
                if (!StartOnlyDate.HasValue)
                {
                    // The messages in this set ignore DischargeTypeSelected and always use the
                    // same wording.
                    return "Date cannot be blank.";
                }
                else if (MaxValidDate.HasValue && MaxValidDate.Value.Date > StartOnlyDate.Value.Date)
                {
                    return $"Date & Time cannot be less than equal to {ValidEvent} date {MaxValidDate.Value.ToLongDateString()}";
                }
                return null;
            });

            this.AddPropertyValidation(() => this.StartOnlyTime, () =>
            {
                if (this.StartOnlyTime == null)
                {
                    return "Time cannot be blank";
                }
                else if (this.StartOnlyDate != null && this.StartOnlyDate.Value.Date == DateTime.Today.Date && this.StartOnlyTime.Value.TimeOfDay > DateTime.Now.TimeOfDay)
                {
                    return $"Time cannot be greater than {"current date & time " + DateTime.Now.ToLongDateString()}";
                }
                else if (this.MaxValidDate != null && this.MaxValidDate.Value.Date >= StartOnlyDate.Value.Date && StartOnlyTime.Value.TimeOfDay <= MaxValidDate.Value.TimeOfDay)
                {
                    return $"Date & Time cannot be less than equal to {ValidEvent} date {MaxValidDate.Value.ToLongDateString()}";
                }
                return null;
            });

            // In this set PortId is required even for a sea discharge.
            this.AddPropertyValidation(() => this.PortId, () =>
            {
                if (string.IsNullOrWhiteSpace(PortId))
                {
                    return "From port cannot be blank.";
                }
                return null;
            });

            this.AddPropertyValidation(() => this.Remarks, () =>
            {
                if (string.IsNullOrWhiteSpace(this.Remarks))
                {
                    return "Notes cannot be blank.";
                }
                return null;
            });

            // Description is required here whatever ValidateDescription returns.
            this.AddPropertyValidation(() => this.Description, () =>
            {
                if (string.IsNullOrWhiteSpace(Description))
                {
                    return "Description cannot be blank.";
                }
                return null;
            });

            // EnoId is required and reported under the label "Type".
            this.AddPropertyValidation(() => this.EnoId, () =>
            {
                if (string.IsNullOrWhiteSpace(EnoId))
                {
                    return "Type cannot be blank.";
                }
                return null;
            });
        }


        /// <summary>
        /// Coordinates are checked only for a sea discharge. Degrees are 0 to 90 for latitude and 0
        /// to 180 for longitude. Minutes are 0 up to 59.9 after rounding to one decimal, so 59.95
        /// rounds to 60.0 and fails. End values are required only when
        /// IsValidateStartLatitudeLongitudeOnly is false. Filled end values are range-checked even
        /// when the required checks are switched off.
        /// </summary>
        public void AddLatLongValidations()
        {


            // The rule has three branches. The first makes the value required when the checks are
            // on and end checks are wanted. The second applies the range check under the same
            // switches. The third applies the range check again to any filled value on a sea
            // discharge. A null compares false with lifted < and >, so the range branches let null
            // through.
            base.AddPropertyValidation(() => this.EndLatitudeDeg, () =>
            {
                int DegreeMax = 90;
                if (IsValidateLatitudeLongitude && !this.IsValidateStartLatitudeLongitudeOnly &&
                    this.DischargeMethod == DischargeMethod.Sea && this.EndLatitudeDeg == null)
                {
                    // A missing value gets the range message rather than a separate blank message.
                    return "Degree value should be between 0 to 90.";
                }
                else if (IsValidateLatitudeLongitude && !this.IsValidateStartLatitudeLongitudeOnly &&
                         this.DischargeMethod == DischargeMethod.Sea &&
                         (this.EndLatitudeDeg < 0 || this.EndLatitudeDeg > DegreeMax))
                {
                    return "Degree value should be between 0 to 90.";
                }
                else if (this.EndLatitudeDeg != null && this.DischargeMethod == DischargeMethod.Sea &&
                         (this.EndLatitudeDeg < 0 || this.EndLatitudeDeg > DegreeMax))
                {
                    return "Degree value should be between 0 to 90.";
                }
                return null;
            });

            base.AddPropertyValidation(() => this.EndLatitudeMin, () =>
            {
                if (IsValidateLatitudeLongitude && !this.IsValidateStartLatitudeLongitudeOnly && this.DischargeMethod == DischargeMethod.Sea && this.EndLatitudeMin == null)
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }
                else if (IsValidateLatitudeLongitude && !this.IsValidateStartLatitudeLongitudeOnly && this.DischargeMethod == DischargeMethod.Sea &&
                         (this.EndLatitudeMin < 0 || Math.Round(this.EndLatitudeMin.Value, 1) >= 60))
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }
                else if (this.EndLatitudeMin != null && this.DischargeMethod == DischargeMethod.Sea &&
                         (this.EndLatitudeMin < 0 || Math.Round(this.EndLatitudeMin.Value, 1) >= 60))
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }
                return null;
            });

            base.AddPropertyValidation(() => this.EndLatDirection, () =>
            {
                // The direction rules test only for null, so any non-null text passes, including
                // an empty string.
                if (IsValidateLatitudeLongitude && !this.IsValidateStartLatitudeLongitudeOnly &&
                    this.DischargeMethod == DischargeMethod.Sea && this.EndLatDirection == null)
                {
                    return "End latitude direction cannot be blank.";
                }
                return null;
            });

            base.AddPropertyValidation(() => this.EndLongDirection, () =>
            {
                if (IsValidateLatitudeLongitude && !this.IsValidateStartLatitudeLongitudeOnly &&
                    this.DischargeMethod == DischargeMethod.Sea && this.EndLongDirection == null)
                {
                    return "End longitude direction cannot be blank.";
                }
                return null;
            });

            base.AddPropertyValidation(() => this.EndLongitudeDeg, () =>
            {
                int DegreeMax = 180;
                // Mirrors the end latitude rule, with a 180 ceiling in place of 90.
                if (IsValidateLatitudeLongitude && !this.IsValidateStartLatitudeLongitudeOnly &&
                    this.DischargeMethod == DischargeMethod.Sea && this.EndLongitudeDeg == null)
                {
                    return "Degree value should be between 0 to 180.";
                }
                else if (IsValidateLatitudeLongitude && !this.IsValidateStartLatitudeLongitudeOnly &&
                         this.DischargeMethod == DischargeMethod.Sea &&
                         (this.EndLongitudeDeg < 0 || this.EndLongitudeDeg > DegreeMax))
                {
                    return "Degree value should be between 0 to 180.";
                }
                else if (this.EndLongitudeDeg != null && this.DischargeMethod == DischargeMethod.Sea &&
                         (this.EndLongitudeDeg < 0 || this.EndLongitudeDeg > DegreeMax))
                {
                    return "Degree value should be between 0 to 180.";
                }
                return null;
            });

            base.AddPropertyValidation(() => this.EndLongitudeMin, () =>
            {
                // Uses the same three branches as the end latitude minutes.
                if (IsValidateLatitudeLongitude && !this.IsValidateStartLatitudeLongitudeOnly &&
                    this.DischargeMethod == DischargeMethod.Sea && this.EndLongitudeMin == null)
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }
                else if (IsValidateLatitudeLongitude && !this.IsValidateStartLatitudeLongitudeOnly &&
                         this.DischargeMethod == DischargeMethod.Sea &&
                         (this.EndLongitudeMin < 0 || Math.Round(this.EndLongitudeMin.Value, 1) >= 60))
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }
                else if (this.EndLongitudeMin != null && this.DischargeMethod == DischargeMethod.Sea &&
                         (this.EndLongitudeMin < 0 || Math.Round(this.EndLongitudeMin.Value, 1) >= 60))
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }

                return null;
            });

            base.AddPropertyValidation(() => this.StartLatDirection, () =>
            {
                // The start rules leave out the IsValidateStartLatitudeLongitudeOnly test, because
                // the start position is wanted in both modes.
                if (IsValidateLatitudeLongitude &&
                    this.DischargeMethod == DischargeMethod.Sea && this.StartLatDirection == null)
                {
                    return "Start latitude direction cannot be blank.";
                }
                return null;
            });

            base.AddPropertyValidation(() => this.StartLatitudeDeg, () =>
            {
                int DegreeMax = 90;
                if (IsValidateLatitudeLongitude &&
                    this.DischargeMethod == DischargeMethod.Sea && this.StartLatitudeDeg == null)
                {
                    return "Degree value should be between 0 to 90.";
                }
                else if (this.StartLatitudeDeg != null && this.StartLatitudeDeg < 0 || this.StartLatitudeDeg > DegreeMax)
                {
                    return "Degree value should be between 0 to 90.";
                }
                return null;
            });

            base.AddPropertyValidation(() => this.StartLatitudeMin, () =>
            {
                // Start minutes have no third branch, so with checks off, or on a port discharge,
                // a filled value is not range-checked.
                if (IsValidateLatitudeLongitude && this.DischargeMethod == DischargeMethod.Sea && this.StartLatitudeMin == null)
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }
                else if (IsValidateLatitudeLongitude && this.DischargeMethod == DischargeMethod.Sea &&
                         (this.StartLatitudeMin < 0 || Math.Round(this.StartLatitudeMin.Value, 1) >= 60))
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }
                return null;
            });

            base.AddPropertyValidation(() => this.StartLongDirection, () =>
            {
                if (IsValidateLatitudeLongitude &&
                    this.DischargeMethod == DischargeMethod.Sea && this.StartLongDirection == null)
                {
                    return "Start longitude direction cannot be blank.";
                }
                return null;
            });

            base.AddPropertyValidation(() => this.StartLongitudeDeg, () =>
            {
                int DegreeMax = 180;
                if (IsValidateLatitudeLongitude &&
                    this.DischargeMethod == DischargeMethod.Sea && this.StartLongitudeDeg == null)
                {
                    return "Degree value should be between 0 to 180.";
                }
                else if (IsValidateLatitudeLongitude && this.DischargeMethod == DischargeMethod.Sea &&
                         (this.StartLongitudeDeg < 0 || this.StartLongitudeDeg > DegreeMax))
                {
                    return "Degree value should be between 0 to 180.";
                }
                return null;
            });

            base.AddPropertyValidation(() => this.StartLongitudeMin, () =>
            {
                if (IsValidateLatitudeLongitude &&
                    this.DischargeMethod == DischargeMethod.Sea && this.StartLongitudeMin == null)
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }
                else if (IsValidateLatitudeLongitude && this.DischargeMethod == DischargeMethod.Sea &&
                         (this.StartLongitudeMin < 0 || Math.Round(this.StartLongitudeMin.Value, 1) >= 60))
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }
                return null;
            });
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Clears whatever the newly chosen method makes irrelevant, so no sea coordinates stay on
        /// a port discharge and no port stays on a sea discharge. The end date and remarks are
        /// cleared for either method. Each setter marks the record dirty when its value actually
        /// changes.
        /// </summary>
        private void ResetFields(DischargeMethod method)
        {
            // The end date and remarks are cleared first, whichever method is chosen.
            this.EndDate = null;
            this.Remarks = null;
            switch (method)
            {
                case DischargeMethod.Sea:
                    // Clearing the lookup selection goes through
                    // PortLookupControlOnSelectedItemChanged, which nulls PortId and PortName.
                    this.PortLookupControl.SelectedItem = null;
                    break;
                case DischargeMethod.Port:
                    // Each coordinate goes through its own setter, so every one that held a value
                    // marks the record dirty and raises its own notification.
                    this.StartLatDirection = null;
                    this.EndLatDirection = null;
                    this.StartLatitudeDeg = null;
                    this.EndLatitudeDeg = null;
                    this.StartLatitudeMin = null;
                    this.EndLatitudeMin = null;
                    this.StartLongitudeDeg = null;
                    this.EndLongitudeDeg = null;
                    this.StartLongitudeMin = null;
                    this.EndLongitudeMin = null;
                    this.StartLongDirection = null;
                    this.EndLongDirection = null;
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the lookup's current selection from the stored PortId and PortName. With a
        /// blank PortId the lookup starts with no selection.
        /// </summary>
        private void BindLookups()
        {
            // The wrapper is built only from the stored id and name. No port data is fetched here.
            var port = !string.IsNullOrWhiteSpace(PortId) ? new PortLookupWrapper(new PortDetail { PortIdentifier = PortId, PortName = PortName }) : null;
            // The last argument is the selection callback that writes the chosen port back into
            // PortId and PortName.
            this.PortLookupControl = new PortLookupControlViewModel(NavigationContext, port, null, this.PortLookupControlOnSelectedItemChanged);
        }

        /// <summary>
        /// A port with a blank identifier is ignored and keeps the previous PortId. A null port or
        /// entity clears both PortId and PortName.
        /// </summary>
        private void PortLookupControlOnSelectedItemChanged(PortLookupWrapper port)
        {

            if (port != null && port.Entity != null)
            {
                if (!string.IsNullOrWhiteSpace(port.Entity.PortIdentifier))
                {
                    // PortName follows the identifier. Both go through their setters, so each
                    // marks the record dirty only when it changes.
                    this.PortId = port.Entity.PortIdentifier;
                    this.PortName = port.Entity.PortName;
                }
            }
            else
            {
                this.PortId = null;
                this.PortName = null;
            }
        }

        private void RaiseStartOnlyDateChange()
        {
            // Handlers receive this view model as the sender.
            if (this.StartOnlyDateChange != null)
                this.StartOnlyDateChange(this, EventArgs.Empty);
        }
        #endregion

        /// <summary>
        /// Drops the delegates and the event handlers so that subscribers stop holding this model.
        /// The port lookup is cleaned up before it is released.
        /// </summary>
        public override void Cleanup()
        {
            if (ValidateLatitudeLongitude != null)
            {
                ValidateLatitudeLongitude = null;
            }

            if (StartOnlyDateChange != null)
            {
                this.StartOnlyDateChange = null;
            }

            if (this.PortLookupControl != null)
            {
                // The lookup is cleaned up before the reference is dropped. The setter then raises
                // PortLookupControl, now null, so bindings can let go of it.
                this.PortLookupControl.Cleanup();
                this.PortLookupControl = null;
            }

            ValidateDescription = null;
            // Base cleanup runs last, after this class has released what it holds.
            base.Cleanup();
        }
        partial void OnStartDateChanged();

        /// <summary>
        /// Example: setting StartDateTime to 10:15:42 while the entity holds 09:00:00. The
        /// StartDate setter stores 10:15:00, then this method finds the buffer still at 10:15:42
        /// and assigns 10:15:00, whose own StartDate write sees no change and stops. If the entity
        /// already held 10:15:00, StartDate sees no change, this method is not called and the
        /// buffer keeps 10:15:42.
        /// </summary>
        partial void OnStartDateChanged()
        {
            // The nullable comparison counts a null buffer as different. When StartDate is set
            // directly, the buffer is therefore refilled from the stored start.
            if (StartDateTime != StartDate)
            {
                StartDateTime = StartDate;
            }
        }

        /// <summary>
        /// There is no equality check, so every assignment raises a notification, even when the
        /// value is the same.
        /// </summary>
        public DateTime? MaxValidDate
        {
            get { return _maxValidDate; }
            set
            {
                _maxValidDate = value;
                RaisePropertyChanged(() => MaxValidDate);
            }
        }

        public string ValidEvent
        {
            get { return _validEvent; }
            set
            {
                _validEvent = value;
                RaisePropertyChanged(() => ValidEvent);
            }
        }

        /// <summary>
        /// Both constructors set this before OnInitialised. The end-date and end-time rules read it
        /// each time they run.
        /// </summary>
        public bool IsToDateNeedToValidate
        {
            get { return _isToDateNeedToValidate; }
            set
            {
                _isToDateNeedToValidate = value;
                RaisePropertyChanged(() => IsToDateNeedToValidate);
            }
        }

        /// <summary>
        /// Holds the lookup created in BindLookups. ResetFields clears its selection for a sea
        /// discharge, and Cleanup releases it.
        /// </summary>
        public PortLookupControlViewModel PortLookupControl
        {
            get { return _portLookupControl; }
            set
            {
                _portLookupControl = value;
                RaisePropertyChanged(() => PortLookupControl);
            }
        }

        public DateTime? StartDateTime
        {
            get { return _startDateTime; }
            set
            {
                _startDateTime = value;
                // The entity is written only after initialisation and only for a non-null value. A
                // null start stays in the buffer, where the StartOnlyDate rule reports it as
                // blank.
                if (_isInitialised && value.HasValue)
                {
                    StartDate = value.Value;
                }
                // Runs on every assignment, including the one made from OnStartDateChanged, so
                // notifications and start events follow the buffer rather than the entity.
                OnStartDateTimeChanged();
                RaisePropertyChanged(() => StartDateTime);
            }
        }

        /// <summary>
        /// Independent of the entity's DischargeType: only this value decides the wording of the
        /// validation messages, and it is neither stored nor dirty-tracked.
        /// </summary>
        public DischargeType DischargeTypeSelected
        {
            get { return _dischargeTypeSelected; }
            set
            {
                _dischargeTypeSelected = value;
                RaisePropertyChanged(() => DischargeTypeSelected);
            }
        }

        public string ComponentName
        {
            get { return _componentName; }
            set
            {
                _componentName = value;
                RaisePropertyChanged(() => ComponentName);
            }
        }

        public string RemarkHeader
        {
            get { return _remarkHeader; }
            set
            {
                _remarkHeader = value;
                RaisePropertyChanged(() => RemarkHeader);
            }
        }

        /// <summary>
        /// Stored on the entity and dirty-tracked, unlike DischargeTypeSelected.
        /// </summary>
        public DischargeType? DischargeType
        {
            get { return Entity != null ? Entity.DischargeType : default(DischargeType?); }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal, so clearing a value that is already
                    // empty does not mark the record dirty.
                    if (!object.Equals(Entity.DischargeType, value))
                    {
                        Entity.DischargeType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DischargeType);
                }
            }
        }

        public string CertifiedBy
        {
            get { return Entity != null ? Entity.CertifiedBy : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CertifiedBy, value))
                    {
                        Entity.CertifiedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CertifiedBy);
                }
            }
        }

        public string EndLatDirection
        {
            get { return Entity != null ? Entity.EndLatDirection : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndLatDirection, value))
                    {
                        Entity.EndLatDirection = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EndLatDirection);
                }
            }
        }

        public string EndLongDirection
        {
            get { return Entity != null ? Entity.EndLongDirection : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndLongDirection, value))
                    {
                        Entity.EndLongDirection = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EndLongDirection);
                }
            }
        }

        /// <summary>
        /// Written by PortLookupControlOnSelectedItemChanged as well as by direct edits. The PortId
        /// rule reads it.
        /// </summary>
        public string PortId
        {
            get { return Entity != null ? Entity.PortId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PortId);
                }
            }
        }

        /// <summary>
        /// Cleared by ResetFields on every method switch. Its rule depends on IsRemarksRquired.
        /// </summary>
        public string Remarks
        {
            get { return Entity != null ? Entity.Remarks : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Remarks);
                }
            }
        }

        public string StartLatDirection
        {
            get { return Entity != null ? Entity.StartLatDirection : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartLatDirection, value))
                    {
                        Entity.StartLatDirection = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StartLatDirection);
                }
            }
        }

        public string StartLongDirection
        {
            get { return Entity != null ? Entity.StartLongDirection : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartLongDirection, value))
                    {
                        Entity.StartLongDirection = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StartLongDirection);
                }
            }
        }

        public string VoyId
        {
            get { return Entity != null ? Entity.VoyId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VoyId, value))
                    {
                        Entity.VoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VoyId);
                }
            }
        }

        public string PortName
        {
            get { return Entity != null ? Entity.PortName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PortName);
                }
            }
        }

        public string BargeName
        {
            get { return Entity != null ? Entity.BargeName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BargeName, value))
                    {
                        Entity.BargeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BargeName);
                }
            }
        }

        private bool _isRemarksRquired;
        private int _monthsBackCountForStartDateValidation;

        /// <summary>
        /// Only this setter, and only on a real change, triggers OnDischargeMethodChanged, which
        /// refreshes the radio properties and calls the owner's delegate. With no entity it reads
        /// as the enum's default value.
        /// </summary>
        public DischargeMethod DischargeMethod
        {
            get { return Entity != null ? Entity.DischargeMethod : default(DischargeMethod); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DischargeMethod, value))
                    {
                        Entity.DischargeMethod = value;
                        AddConditionalIsDirty();
                        OnDischargeMethodChanged();
                    }
                    RaisePropertyChanged(() => this.DischargeMethod);
                }
            }
        }

        public string CertifiedByFirstName
        {
            get { return Entity != null ? Entity.CertifiedByFirstName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CertifiedByFirstName, value))
                    {
                        Entity.CertifiedByFirstName = value;
                        AddConditionalIsDirty();
                        // Only a real change refreshes CertifiedByFullName.
                        OnCertifiedByFirstNameChanged();
                    }
                    RaisePropertyChanged(() => this.CertifiedByFirstName);
                }
            }
        }

        public string CertifiedByLastName
        {
            get { return Entity != null ? Entity.CertifiedByLastName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CertifiedByLastName, value))
                    {
                        Entity.CertifiedByLastName = value;
                        AddConditionalIsDirty();
                        OnCertifiedByLastNameChanged();
                    }
                    RaisePropertyChanged(() => this.CertifiedByLastName);
                }
            }
        }

        /// <summary>
        /// The rank is used only by OfficerInChargeFullName.
        /// </summary>
        public string CertifiedByRankDescription
        {
            get { return Entity != null ? Entity.CertifiedByRankDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CertifiedByRankDescription, value))
                    {
                        Entity.CertifiedByRankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CertifiedByRankDescription);
                }
            }
        }

        /// <summary>
        /// Required only when IsValidateReceiver is true and the discharge is at port.
        /// </summary>
        public string Receiver
        {
            get { return Entity != null ? Entity.Receiver : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Receiver, value))
                    {
                        Entity.Receiver = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Receiver);
                }
            }
        }

        public string EalIdOprationCarriedOut
        {
            get { return Entity != null ? Entity.EalIdOprationCarriedOut : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EalIdOprationCarriedOut, value))
                    {
                        Entity.EalIdOprationCarriedOut = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EalIdOprationCarriedOut);
                }
            }
        }

        public string EnoId
        {
            get { return Entity != null ? Entity.EnoId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EnoId, value))
                    {
                        Entity.EnoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EnoId);
                }
            }
        }

        /// <summary>
        /// Read by the Remarks rule each time it runs. While it is false, remarks stay optional.
        /// </summary>
        public bool IsRemarksRquired
        {
            get { return _isRemarksRquired; }
            set
            {
                _isRemarksRquired = value;
                RaisePropertyChanged(() => IsRemarksRquired);
            }
        }

        public int MonthsBackCountForStartDateValidation
        {
            get { return _monthsBackCountForStartDateValidation; }
            set
            {
                _monthsBackCountForStartDateValidation = value;
                RaisePropertyChanged(() => MonthsBackCountForStartDateValidation);
            }
        }

        /// <summary>
        /// Time view of StartDateTime, for a time picker beside the date picker; it sets the whole value.
        /// </summary>
        public DateTime? StartOnlyTime
        {
            // Returns the whole start value, so a time picker bound here also carries the date
            // part. Setting it rewrites the date as well.
            get { return this.StartDateTime; }
            set { this.StartDateTime = value; }
        }

        /// <summary>
        /// Time view of EndDate; assigning it sets the whole EndDate.
        /// </summary>
        public DateTime? EndOnlyTime
        {
            get { return this.EndDate; }
            set { this.EndDate = value; }
        }

        /// <summary>
        /// Positions are checked unless the owner switched it off through ValidateLatitudeLongitude.
        /// </summary>
        public bool IsValidateLatitudeLongitude
        {
            // The delegate is called each time a coordinate rule runs, so its answer can change
            // with the owner's state.
            get { return ValidateLatitudeLongitude == null || ValidateLatitudeLongitude(); }
        }

        /// <summary>
        /// Only the start position is checked when the owner asks for it through ValidateStartLatitudeLongitude.
        /// </summary>
        public bool IsValidateStartLatitudeLongitudeOnly
        {
            // Unlike IsValidateLatitudeLongitude, a missing delegate here means false.
            get { return ValidateStartLatitudeLongitude != null && ValidateStartLatitudeLongitude(); }
        }

        public bool IsValidateReceiver
        {
            // A null delegate means false, so receiver checks apply only when the owner opts in.
            get { return ValidateReceiver != null && ValidateReceiver(); }
        }

        public bool IsValidateDescription
        {
            get { return ValidateDescription != null && ValidateDescription(); }
        }
        public string DischargeId
        {
            // The identity fields below use the same write-only-on-change pattern as the other
            // entity-backed properties.
            get { return Entity == null ? default(string) : Entity.DischargeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DischargeId, value))
                    {
                        Entity.DischargeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DischargeId);
                }
            }
        }

        public int EnhType
        {
            get { return Entity == null ? default(int) : Entity.EnhType; }
            set
            {
                if (Entity != null)
                {
                    // EnhType is an int compared through object.Equals, which boxes both values
                    // but still compares them by value.
                    if (!Equals(Entity.EnhType, value))
                    {
                        Entity.EnhType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EnhType);
                }
            }
        }

        public string EnoTypeCode
        {
            get { return Entity == null ? default(string) : Entity.EnoTypeCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EnoTypeCode, value))
                    {
                        Entity.EnoTypeCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EnoTypeCode);
                }
            }
        }

        public string ParentEnhId
        {
            get { return Entity == null ? default(string) : Entity.ParentEnhId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentEnhId, value))
                    {
                        Entity.ParentEnhId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentEnhId);
                }
            }
        }

        public string VesselId
        {
            get { return Entity == null ? default(string) : Entity.VesselId; }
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

        public Lookup WasteTypeLookup
        {
            get { return Entity == null ? default(Lookup) : Entity.WasteTypeLookup; }
            set
            {
                if (Entity != null)
                {
                    // Equality here depends on Lookup's own Equals. Without an override it is
                    // reference identity, in which case assigning a different instance with the
                    // same content marks the record dirty.
                    if (!Equals(Entity.WasteTypeLookup, value))
                    {
                        Entity.WasteTypeLookup = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WasteTypeLookup);
                }
            }
        }
    }
}
