/*
 * Wraps a Fly2cCrewDetails entity so a crew row can be reviewed, selected and submitted.
 * Pass-through properties mirror the entity's personal, document, airport and travel fields, while
 * extra state decides whether the row may be selected and whether its document is expired.
 * OnInitialised ties these together: it builds the airport lookup, pulls a past travel date
 * forward to today, computes CanSelectRow and IsExpired, registers the travel-date and
 * home-airport rules, and composes the warning text in ErrorMessage. The airport lookup feeds
 * HomeAirport and HomeAirportDesc through a callback. Validate combines the base checks with a
 * rule that rejects a selected row whose document has expired.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using EvraTo.Contracts.Custom.Fly2c;
    using EvraTo.DataServices.Shared.Contracts.Purchasing;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// An ViewModel for the <see cref="Fly2cCrewDetails"/> Entity.
    /// </summary>
    public partial class Fly2cCrewDetailsViewModel : BaseEntityWrapper<Fly2cCrewDetails>
    {
        #region Constants and Fields
        /// <summary>
        /// Warning text built by UpdateErrorMessage; it is null when there is nothing to warn
        /// about.
        /// </summary>
        private string _errorMessage;
        private string _groupTitle;
        /// <summary>
        /// Set by UpdateCanSelectRow; it gates selection and the travel-date and home-airport
        /// rules.
        /// </summary>
        private bool _canSelectRow;
        /// <summary>
        /// Backing value for IsSelected, written directly by UpdateCanSelectRow and
        /// UpdateIsSelectedInternally.
        /// </summary>
        private bool _isSelected;
        private AirportLookupControlViewModel _airportLookup;
        /// <summary>
        /// True when the document has no expiry date or expires before the travel date, as computed
        /// by UpdateCanSelectRow.
        /// </summary>
        private bool _isExpired;
        #endregion

        #region Public Events
        /// <summary>
        /// Occurs when <see cref="IsSelected"/> value changed.
        /// </summary>
        public event EventHandler<Fly2cCrewDetailsViewModel> IsSelectedChanged;
        #endregion

        #region Public Methods

        /// <summary>
        ///  Returns a value indicating whether this instance is valid.
        /// </summary>
        /// <returns>A boolean value indicating the validity of this instance. True if this instance is valid; otherwise, false.</returns>
        public override bool Validate()
        {
            // The extra clause fails only for a row that is selectable, selected and expired. As
            // UpdateCanSelectRow computes them, a true CanSelectRow already implies that IsExpired
            // is false, so the clause matters only when those properties are set some other way.
            return base.Validate() && (!CanSelectRow || !IsSelected || !IsExpired);
        }

        /// <summary>
        /// Updates the value of the <see cref="CanSelectRow"/> property.
        /// </summary>
        public void UpdateCanSelectRow()
        {
            // A row is selectable only when every identity and document field is filled and, if a
            // travel date exists, the document expires strictly after it. Example: with the expiry
            // on the same day as travel, the expiry is not later, so CanSelectRow is false; yet
            // IsExpired below is also false, because the expiry is not earlier either.
            this.CanSelectRow = !string.IsNullOrWhiteSpace(this.LastName)
                                && !string.IsNullOrWhiteSpace(this.FirstName)
                                && this.DOB.HasValue
                                && !string.IsNullOrWhiteSpace(this.Nationality)
                                && !string.IsNullOrWhiteSpace(this.Gender)
                                && !string.IsNullOrWhiteSpace(this.DocCountry)
                                && !string.IsNullOrWhiteSpace(this.DocNumber)
                                && this.DocExpiry != null
                                && (!this.TravelDate.HasValue || (this.DocExpiry?.Date ?? DateTime.Now) > (this.TravelDate?.Date ?? DateTime.Now));

            // Losing selectability also drops any selection; the field is written directly and the
            // notification raised here so bound views uncheck the row.
            if (!this.CanSelectRow)
            {
                this._isSelected = false;
                this.RaisePropertyChanged(() => this.IsSelected);
            }

            // Without a travel date only a missing expiry counts as expired; dates are compared by
            // day, ignoring the time part.
            this.IsExpired = this.DocExpiry == null || (this.DocExpiry != null && this.TravelDate != null && this.DocExpiry.Value.Date < this.TravelDate.Value.Date);
        }
        #endregion

        /// <summary>
        /// Updates the error message.
        /// </summary>
        private void UpdateErrorMessage()
        {
            // Collects the warnings for this row from the name check and from the travel date
            // compared with DepartureDate or ArrivalDate, then stores them in ErrorMessage.
            var messages = new List<string>();

            if (!this.IsValidCrewName(new[] { this.LastName, this.FirstName }))
            {
                messages.Add("The Fly2c system doesn't support any letter other than the alphabets. The number and symbols would be removed before submitting to Fly2c portal.");
            }

            // For an on-signer, a travel day after DepartureDate and a travel day equal to it give
            // separate warnings; the two cannot both apply to the same dates.
            if (this.TravelDate.HasValue && this.IsOnsignerCrew && this.DepartureDate.HasValue && this.TravelDate.Value.Date > this.DepartureDate.Value.Date)
            {
                messages.Add("Travel date entered is after the departure date of the vessel. Please verify once before submitting.");
            }

            // The arrival check sits in the else branch but requires IsOnsignerCrew to be false,
            // so for an off-signer it is always reached and warns when the travel day is before
            // ArrivalDate.
            if (this.TravelDate.HasValue && this.IsOnsignerCrew && this.DepartureDate.HasValue && this.TravelDate.Value.Date == this.DepartureDate.Value.Date)
            {
                messages.Add("Travel date entered is same as departure date. Please verify once before submitting.");
            }
            else if (this.TravelDate.HasValue && !this.IsOnsignerCrew && this.ArrivalDate.HasValue && this.TravelDate.Value.Date < this.ArrivalDate.Value.Date)
            {
                messages.Add("Travel date entered is before the arrival date of the vessel. Please verify once before submitting.");
            }

            var count = 0;
            // A single warning is shown as is. Several warnings are numbered and joined with CRLF,
            // giving "1. first" and "2. second" on separate lines. No warnings yields null. count
            // is incremented inside the Select lambda, which runs once per message while
            // string.Join enumerates, so the numbering starts at 1.
            this.ErrorMessage = messages.Any() && messages.Count == 1 ? messages.First() : messages.Any() && messages.Count > 1 ? string.Join("\r\n", messages.Select(message => string.Format("{0}. {1}", ++count, message))) : null;
        }

        /// <summary>
        /// Characters a crew name must not contain; null allows any character.
        /// </summary>
        public System.Text.RegularExpressions.Regex InValidLetterRegex { get; set; }

        /// <summary>
        /// Joins the non-blank names with single spaces. The check passes when no
        /// InValidLetterRegex is set or the regex finds no match, and the joined result is longer
        /// than one character. Example: last name "A" with a blank first name gives "A", length 1,
        /// so the check fails; two blank names give an empty string and fail too.
        /// </summary>
        private bool IsValidCrewName(params string[] names)
        {
            var fullName = string.Join(" ", names.Where(name => !string.IsNullOrWhiteSpace(name)).ToList());
            return (this.InValidLetterRegex == null || !this.InValidLetterRegex.IsMatch(fullName)) && fullName.Length > 1;
        }

        private void OnSelectedAiportChanged(AirportLookupWrapper selectedAirport)
        {
            // A null selection clears both the code and its display text.
            this.HomeAirport = selectedAirport?.AirportCode;
            this.HomeAirportDesc = selectedAirport?.AirportCodeAndName;
        }

        /// <summary>
        /// Updates the is selected internally.
        /// </summary>
        /// <param name="value">if set to <c>true</c> [value].</param>
        public void UpdateIsSelectedInternally(bool value)
        {
            // The request is ignored when the row cannot be selected, but the notification is
            // raised regardless so a view that toggled the check box is told the real value.
            if (this.CanSelectRow)
            {
                this._isSelected = value;
            }

            this.RaisePropertyChanged(() => this.IsSelected);
        }

        private void AddPropertyValidations()
        {
            // Both rules apply only to a selectable, selected row and return null when satisfied;
            // rows that are not selected may leave these fields blank.
            this.AddPropertyValidation(() => this.TravelDate, () => this.CanSelectRow && this.IsSelected && !this.TravelDate.HasValue ? "Travel date cannot be blank." : null);
            this.AddPropertyValidation(() => this.HomeAirport, () => this.CanSelectRow && this.IsSelected && string.IsNullOrWhiteSpace(this.HomeAirport) ? "Home airport cannot be blank." : null);
        }

        #region Cleanup

        /// <summary>
        /// Perform application specific cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // Detaches each subscriber one by one and then nulls the event, so handlers that hold
            // this row are released before the base cleanup runs.
            if (this.IsSelectedChanged != null)
            {
                foreach (EventHandler<Fly2cCrewDetailsViewModel> d in this.IsSelectedChanged.GetInvocationList())
                {
                    this.IsSelectedChanged -= d;
                }

                this.IsSelectedChanged = null;
            }

            base.Cleanup();
        }

        #endregion


        #region Public Properties

        public string TriId
        {
            get
            {
                // The pass-through properties below share one shape. Without an entity the getter
                // returns null and an assignment is dropped. The wrapper is marked dirty only when
                // object.Equals reports a change, and a notification is raised on every
                // assignment.
                return this.Entity?.TriId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.TriId, value))
                    {
                        this.Entity.TriId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.TriId);
                }
            }
        }

        public string SetId
        {
            get
            {
                return this.Entity?.SetId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.SetId, value))
                    {
                        this.Entity.SetId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SetId);
                }
            }
        }

        public string CrewId
        {
            get
            {
                return this.Entity?.CrewId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CrewId, value))
                    {
                        this.Entity.CrewId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CrewId);
                }
            }
        }

        public string LastName
        {
            get
            {
                return this.Entity?.LastName;
            }

            set
            {
                if (this.Entity != null)
                {
                    // LastName and FirstName feed both UpdateCanSelectRow and the name check in
                    // UpdateErrorMessage, but this setter calls neither, so those results are
                    // refreshed only when those methods run.
                    if (!Equals(this.Entity.LastName, value))
                    {
                        this.Entity.LastName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.LastName);
                }
            }
        }

        public string FirstName
        {
            get
            {
                return this.Entity?.FirstName;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.FirstName, value))
                    {
                        this.Entity.FirstName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.FirstName);
                }
            }
        }

        public DateTime? DOB
        {
            get
            {
                return this.Entity?.DOB;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.DOB, value))
                    {
                        this.Entity.DOB = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DOB);
                }
            }
        }

        public string Nationality
        {
            get
            {
                return this.Entity?.Nationality;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Nationality, value))
                    {
                        this.Entity.Nationality = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Nationality);
                }
            }
        }

        public string NationalityDesc
        {
            get
            {
                return this.Entity?.NationalityDesc;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.NationalityDesc, value))
                    {
                        this.Entity.NationalityDesc = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.NationalityDesc);
                }
            }
        }

        public string Gender
        {
            get
            {
                return this.Entity?.Gender;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Gender, value))
                    {
                        this.Entity.Gender = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Gender);
                }
            }
        }

        public string GenderDesc
        {
            get
            {
                return this.Entity?.GenderDesc;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.GenderDesc, value))
                    {
                        this.Entity.GenderDesc = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.GenderDesc);
                }
            }
        }

        public string DocCountry
        {
            get
            {
                return this.Entity?.DocCountry;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.DocCountry, value))
                    {
                        this.Entity.DocCountry = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DocCountry);
                }
            }
        }

        public string DocNumber
        {
            get
            {
                return this.Entity?.DocNumber;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.DocNumber, value))
                    {
                        this.Entity.DocNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DocNumber);
                }
            }
        }

        public DateTime? DocExpiry
        {
            get
            {
                return this.Entity?.DocExpiry;
            }

            set
            {
                if (this.Entity != null)
                {
                    // Changing the expiry does not recompute CanSelectRow or IsExpired here;
                    // UpdateCanSelectRow has to run for them to follow the new date.
                    if (!Equals(this.Entity.DocExpiry, value))
                    {
                        this.Entity.DocExpiry = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DocExpiry);
                }
            }
        }

        public string HomeAirport
        {
            get
            {
                return this.Entity?.HomeAirport;
            }

            set
            {
                if (this.Entity != null)
                {
                    // Set by OnSelectedAiportChanged when the lookup selection changes, so picking
                    // a different airport code marks the row dirty.
                    if (!Equals(this.Entity.HomeAirport, value))
                    {
                        this.Entity.HomeAirport = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.HomeAirport);
                }
            }
        }

        public string HomeAirportDesc
        {
            get
            {
                return this.Entity?.HomeAirportDesc;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.HomeAirportDesc, value))
                    {
                        this.Entity.HomeAirportDesc = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.HomeAirportDesc);
                }
            }
        }

        public string CrewEmailId
        {
            get
            {
                return this.Entity?.CrewEmailId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CrewEmailId, value))
                    {
                        this.Entity.CrewEmailId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CrewEmailId);
                }
            }
        }

        public string DocCountryDesc
        {
            get
            {
                return this.Entity?.DocCountryDesc;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.DocCountryDesc, value))
                    {
                        this.Entity.DocCountryDesc = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DocCountryDesc);
                }
            }
        }

        public DateTime? TravelDate
        {
            get
            {
                return this.Entity?.TravelDate;
            }

            set
            {
                if (this.Entity != null)
                {
                    // The Kind is normalised before comparing, so every value stored through this
                    // setter is Unspecified. DateTime equality ignores Kind, so a Utc value with
                    // the same ticks as the stored one is treated as no change.
                    this.OnTravelDateChanging(ref value);

                    if (!Equals(this.Entity.TravelDate, value))
                    {
                        this.Entity.TravelDate = value;
                        this.AddConditionalIsDirty();
                        // The partial hook runs only when the stored date actually changed, after
                        // the dirty mark.
                        this.OnTravelDateChanged();
                    }

                    this.RaisePropertyChanged(() => this.TravelDate);
                }
            }
        }

        public string NationalityIso2
        {
            get
            {
                return this.Entity?.NationalityIso2;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.NationalityIso2, value))
                    {
                        this.Entity.NationalityIso2 = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.NationalityIso2);
                }
            }
        }

        public string DocCountryIso2
        {
            get
            {
                return this.Entity?.DocCountryIso2;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.DocCountryIso2, value))
                    {
                        this.Entity.DocCountryIso2 = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DocCountryIso2);
                }
            }
        }

        public bool IsOnsigner
        {
            get
            {
                // Like the other flags, this reads false rather than failing when no entity is
                // wrapped.
                return this.Entity != null && this.Entity.IsOnsigner;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IsOnsigner, value))
                    {
                        this.Entity.IsOnsigner = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsOnsigner);
                }
            }
        }

        public DateTime? ArrivalDate
        {
            get
            {
                // default(DateTime?) is null, which matches the other getters' behaviour when
                // there is no entity.
                return (Entity == null) ? default(DateTime?) : Entity.ArrivalDate;
            }
            set
            {
                if (Entity != null)
                {
                    // In this class, ArrivalDate and DepartureDate are used only as bounds for the
                    // travel-date warnings in UpdateErrorMessage.
                    if (!(Object.Equals(Entity.ArrivalDate, value)))
                    {
                        Entity.ArrivalDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ArrivalDate);
                }
            }
        }

        public DateTime? DepartureDate
        {
            get
            {
                return (Entity == null) ? default(DateTime?) : Entity.DepartureDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.DepartureDate, value)))
                    {
                        Entity.DepartureDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepartureDate);
                }
            }
        }

        public bool IsOnsignerCrew
        {
            get
            {
                // IsOnsignerCrew, not IsOnsigner, selects which date checks UpdateErrorMessage
                // applies.
                return (Entity == null) ? default(bool) : Entity.IsOnsignerCrew;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IsOnsignerCrew, value)))
                    {
                        Entity.IsOnsignerCrew = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsOnsignerCrew);
                }
            }
        }

        #endregion

        /// <summary>
        /// Sets up derived state in a fixed order: the airport lookup first, then the travel-date
        /// clamp, because UpdateCanSelectRow and UpdateErrorMessage read TravelDate and must see
        /// the clamped value.
        /// </summary>
        private void OnInitialised()
        {
            AirportLookupWrapper selectedAirport = null;

            // Only an existing record starts with a preselected airport, rebuilt from the stored
            // code and description; a new record starts with none.
            if (!this.IsNew)
            {
                selectedAirport = new AirportLookupWrapper(new SearchAirportResponse() { AirportCode = this.HomeAirport, AirportName = this.HomeAirportDesc });

                if (this.Entity != null)
                {
                    // Written to the entity directly, bypassing the setter, so replacing the
                    // description with the combined code-and-name text does not mark the row
                    // dirty.
                    this.Entity.HomeAirportDesc = selectedAirport.AirportCodeAndName;
                    this.RaisePropertyChanged(() => this.HomeAirportDesc);
                }
            }

            // The lookup reports selections through OnSelectedAiportChanged, which writes
            // HomeAirport and HomeAirportDesc through their setters.
            this.AirportLookup = new AirportLookupControlViewModel(this.NavigationContext, selectedAirport, this.OnSelectedAiportChanged) { ShowPreferredCountriesOnTop = true, UsePersistantCacheMode = true };

            // A travel date earlier than today is moved to today's date with Unspecified kind,
            // which matches what the TravelDate setter stores. It is written directly, so the
            // clamp does not mark the row dirty.
            if (this.Entity != null && this.TravelDate.HasValue && this.TravelDate.Value.Date < DateTime.Now.Date)
            {
                this.Entity.TravelDate = DateTime.SpecifyKind(DateTime.Now.Date, DateTimeKind.Unspecified);
                this.RaisePropertyChanged(() => this.TravelDate);
            }

            // Selection state is computed from the clamped date before the rules that read it are
            // registered.
            this.UpdateCanSelectRow();
            this.AddPropertyValidations();
            this.UpdateErrorMessage();
        }

        private void OnTravelDateChanging(ref DateTime? value)
        {
            // SpecifyKind only relabels the value: a Local 09:00 stays 09:00 with Unspecified
            // kind, and no time-zone conversion takes place.
            if (value.HasValue && value.Value.Kind != DateTimeKind.Unspecified)
            {
                value = DateTime.SpecifyKind(value.Value, DateTimeKind.Unspecified);
            }
        }
        partial void OnTravelDateChanged();

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                // There is no equality check, so every assignment raises a notification even when
                // the text is unchanged.
                _errorMessage = value;
                RaisePropertyChanged(() => ErrorMessage);
            }
        }

        public bool CanSelectRow
        {
            get { return _canSelectRow; }
            set
            {
                // Setting CanSelectRow directly does not clear the selection; only
                // UpdateCanSelectRow does that.
                _canSelectRow = value;
                RaisePropertyChanged(() => CanSelectRow);
            }
        }

        public AirportLookupControlViewModel AirportLookup
        {
            get { return _airportLookup; }
            set
            {
                // Replacing the lookup raises a notification so bound views pick up the new
                // control.
                _airportLookup = value;
                RaisePropertyChanged(() => AirportLookup);
            }
        }

        public bool IsExpired
        {
            get { return _isExpired; }
            set
            {
                // IsExpired is read by Validate; setting it directly bypasses the date rules in
                // UpdateCanSelectRow.
                _isExpired = value;
                RaisePropertyChanged(() => IsExpired);
            }
        }
    }
}
