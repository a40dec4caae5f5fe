/*
 * Exposes the fields of an onboard crew personal details record for data binding, reading each
 * value straight from the wrapped entity and writing changes back to it. Every entity-backed
 * setter follows one path: it does nothing while Entity is null, lets an optional partial hook
 * adjust the incoming value (for the properties up to PayCentre), stores the value and calls
 * AddConditionalIsDirty only when it differs, and then raises a change notification for that
 * property. The constructor wraps a newly created entity and then runs OnInitialised.
 * OnInitialised derives Age and CrewFullName once from the date of birth and name fields, and
 * keeps both values in private fields rather than in the entity.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.OnboardCrewing
{
    using System;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.Framework.Common.Model.Marine.OnboardCrewing;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Represents a view model wrapper for OnboardCrewPersonalDetails entity,
    /// providing access to its properties.
    /// </summary>
    public partial class OnboardCrewPersonalDetailsViewModel : BaseEntityWrapper<OnboardCrewPersonalDetails>
    {
        #region Property Accessors

        /// <summary>
        /// Pattern for every entity-backed property below. While Entity is null the getter yields
        /// null and the setter ignores the assignment, so a value set in that state is lost rather
        /// than held until an entity is attached.
        /// </summary>
        public string CrewId
        {
            // The null-conditional read returns null instead of throwing when no entity is
            // attached.
            get => Entity?.CrewId;
            set
            {
                if (Entity != null)
                {
                    // The hook gets the value by reference before the comparison. A partial
                    // implementation can replace or normalise it, and the replaced value is what
                    // gets compared, stored and announced. With no implementation, the call does
                    // nothing and its arguments are not evaluated.
                    OnCrewIdChanging(ref value);
                    // object.Equals on two strings compares them ordinally and case-sensitively,
                    // and treats null and empty as different. Changing "abc" to "ABC", or null to
                    // "", therefore counts as a change and marks the wrapper, while two nulls
                    // compare equal.
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        // This is reached only after a real change. Assigning the current value
                        // again never gets here, so neither dirty tracking nor the Changed hook is
                        // triggered.
                        this.AddConditionalIsDirty();
                        // The Changed hook runs after the entity already holds the new value, so a
                        // hook that reads CrewId sees the updated value.
                        OnCrewIdChanged();
                    }

                    // This is raised outside the equality check, so a notification goes out even
                    // when nothing changed. Bindings therefore re-read the value, including after
                    // a Changing hook altered or reverted the input.
                    this.RaisePropertyChanged(() => this.CrewId);
                }
            }
        }

        public string Rank
        {
            get => Entity?.Rank;
            set
            {
                if (Entity != null)
                {
                    OnRankChanging(ref value);
                    if (!object.Equals(Entity.Rank, value))
                    {
                        Entity.Rank = value;
                        this.AddConditionalIsDirty();
                        OnRankChanged();
                    }

                    this.RaisePropertyChanged(() => this.Rank);
                }
            }
        }

        /// <summary>
        /// object.Equals on DateTime? compares the full tick count. The same day with a different
        /// time of day counts as a change here, although Age ignores the time part.
        /// </summary>
        public DateTime? DateOfBirth
        {
            get => Entity?.DateOfBirth;
            set
            {
                if (Entity != null)
                {
                    OnDateOfBirthChanging(ref value);
                    if (!object.Equals(Entity.DateOfBirth, value))
                    {
                        // Storing a new date of birth here does not recompute Age; the setter only
                        // updates the entity, tracks dirtiness and notifies.
                        Entity.DateOfBirth = value;
                        this.AddConditionalIsDirty();
                        OnDateOfBirthChanged();
                    }

                    this.RaisePropertyChanged(() => this.DateOfBirth);
                }
            }
        }

        public string Nationality
        {
            get => Entity?.Nationality;
            set
            {
                if (Entity != null)
                {
                    OnNationalityChanging(ref value);
                    if (!object.Equals(Entity.Nationality, value))
                    {
                        Entity.Nationality = value;
                        this.AddConditionalIsDirty();
                        OnNationalityChanged();
                    }

                    this.RaisePropertyChanged(() => this.Nationality);
                }
            }
        }

        public string PCN
        {
            get => Entity?.PCN;
            set
            {
                if (Entity != null)
                {
                    OnPCNChanging(ref value);
                    if (!object.Equals(Entity.PCN, value))
                    {
                        Entity.PCN = value;
                        this.AddConditionalIsDirty();
                        OnPCNChanged();
                    }

                    this.RaisePropertyChanged(() => this.PCN);
                }
            }
        }

        public string CrewStatus
        {
            get => Entity?.CrewStatus;
            set
            {
                if (Entity != null)
                {
                    OnCrewStatusChanging(ref value);
                    if (!object.Equals(Entity.CrewStatus, value))
                    {
                        Entity.CrewStatus = value;
                        this.AddConditionalIsDirty();
                        OnCrewStatusChanged();
                    }

                    this.RaisePropertyChanged(() => this.CrewStatus);
                }
            }
        }

        /// <summary>
        /// FirstName, LastName and MiddleName feed CrewFullName, but none of their setters rebuild
        /// it. After construction the full name keeps the values it was built from unless
        /// CrewFullName is assigned directly.
        /// </summary>
        public string FirstName
        {
            get => Entity?.FirstName;
            set
            {
                if (Entity != null)
                {
                    OnFirstNameChanging(ref value);
                    if (!object.Equals(Entity.FirstName, value))
                    {
                        Entity.FirstName = value;
                        this.AddConditionalIsDirty();
                        OnFirstNameChanged();
                    }

                    this.RaisePropertyChanged(() => this.FirstName);
                }
            }
        }

        public string LastName
        {
            get => Entity?.LastName;
            set
            {
                if (Entity != null)
                {
                    OnLastNameChanging(ref value);
                    if (!object.Equals(Entity.LastName, value))
                    {
                        Entity.LastName = value;
                        this.AddConditionalIsDirty();
                        OnLastNameChanged();
                    }

                    this.RaisePropertyChanged(() => this.LastName);
                }
            }
        }

        /// <summary>
        /// A null middle name still leaves the separating space before it in CrewFullName.
        /// </summary>
        public string MiddleName
        {
            get => Entity?.MiddleName;
            set
            {
                if (Entity != null)
                {
                    OnMiddleNameChanging(ref value);
                    if (!object.Equals(Entity.MiddleName, value))
                    {
                        Entity.MiddleName = value;
                        this.AddConditionalIsDirty();
                        OnMiddleNameChanged();
                    }

                    this.RaisePropertyChanged(() => this.MiddleName);
                }
            }
        }

        public string Title
        {
            get => Entity?.Title;
            set
            {
                if (Entity != null)
                {
                    OnTitleChanging(ref value);
                    if (!object.Equals(Entity.Title, value))
                    {
                        Entity.Title = value;
                        this.AddConditionalIsDirty();
                        OnTitleChanged();
                    }

                    this.RaisePropertyChanged(() => this.Title);
                }
            }
        }

        public string PlaceOfBirth
        {
            get => Entity?.PlaceOfBirth;
            set
            {
                if (Entity != null)
                {
                    OnPlaceOfBirthChanging(ref value);
                    if (!object.Equals(Entity.PlaceOfBirth, value))
                    {
                        Entity.PlaceOfBirth = value;
                        this.AddConditionalIsDirty();
                        OnPlaceOfBirthChanged();
                    }

                    this.RaisePropertyChanged(() => this.PlaceOfBirth);
                }
            }
        }

        public string CountryOfOrigin
        {
            get => Entity?.CountryOfOrigin;
            set
            {
                if (Entity != null)
                {
                    OnCountryOfOriginChanging(ref value);
                    if (!object.Equals(Entity.CountryOfOrigin, value))
                    {
                        Entity.CountryOfOrigin = value;
                        this.AddConditionalIsDirty();
                        OnCountryOfOriginChanged();
                    }

                    this.RaisePropertyChanged(() => this.CountryOfOrigin);
                }
            }
        }

        public string Gender
        {
            get => Entity?.Gender;
            set
            {
                if (Entity != null)
                {
                    OnGenderChanging(ref value);
                    if (!object.Equals(Entity.Gender, value))
                    {
                        Entity.Gender = value;
                        this.AddConditionalIsDirty();
                        OnGenderChanged();
                    }

                    this.RaisePropertyChanged(() => this.Gender);
                }
            }
        }

        public string NearestAirport
        {
            get => Entity?.NearestAirport;
            set
            {
                if (Entity != null)
                {
                    OnNearestAirportChanging(ref value);
                    if (!object.Equals(Entity.NearestAirport, value))
                    {
                        Entity.NearestAirport = value;
                        this.AddConditionalIsDirty();
                        OnNearestAirportChanged();
                    }

                    this.RaisePropertyChanged(() => this.NearestAirport);
                }
            }
        }

        /// <summary>
        /// CompanyJoined uses the same tick-level comparison as DateOfBirth; nothing in this class
        /// derives a value from it.
        /// </summary>
        public DateTime? CompanyJoined
        {
            get => Entity?.CompanyJoined;
            set
            {
                if (Entity != null)
                {
                    OnCompanyJoinedChanging(ref value);
                    if (!object.Equals(Entity.CompanyJoined, value))
                    {
                        Entity.CompanyJoined = value;
                        this.AddConditionalIsDirty();
                        OnCompanyJoinedChanged();
                    }

                    this.RaisePropertyChanged(() => this.CompanyJoined);
                }
            }
        }

        public string CrewingOffice
        {
            get => Entity?.CrewingOffice;
            set
            {
                if (Entity != null)
                {
                    OnCrewingOfficeChanging(ref value);
                    if (!object.Equals(Entity.CrewingOffice, value))
                    {
                        Entity.CrewingOffice = value;
                        this.AddConditionalIsDirty();
                        OnCrewingOfficeChanged();
                    }

                    this.RaisePropertyChanged(() => this.CrewingOffice);
                }
            }
        }

        /// <summary>
        /// Nullable, so null and 0 are distinct values. Moving from null to 0 is a real change and
        /// marks the wrapper; Weight and ShoeSize behave the same way.
        /// </summary>
        public int? Height
        {
            get => Entity?.Height;
            set
            {
                if (Entity != null)
                {
                    OnHeightChanging(ref value);
                    if (!object.Equals(Entity.Height, value))
                    {
                        Entity.Height = value;
                        this.AddConditionalIsDirty();
                        OnHeightChanged();
                    }

                    this.RaisePropertyChanged(() => this.Height);
                }
            }
        }

        public int? Weight
        {
            get => Entity?.Weight;
            set
            {
                if (Entity != null)
                {
                    OnWeightChanging(ref value);
                    if (!object.Equals(Entity.Weight, value))
                    {
                        Entity.Weight = value;
                        this.AddConditionalIsDirty();
                        OnWeightChanged();
                    }

                    this.RaisePropertyChanged(() => this.Weight);
                }
            }
        }

        public int? ShoeSize
        {
            get => Entity?.ShoeSize;
            set
            {
                if (Entity != null)
                {
                    OnShoeSizeChanging(ref value);
                    if (!object.Equals(Entity.ShoeSize, value))
                    {
                        Entity.ShoeSize = value;
                        this.AddConditionalIsDirty();
                        OnShoeSizeChanged();
                    }

                    this.RaisePropertyChanged(() => this.ShoeSize);
                }
            }
        }

        /// <summary>
        /// The nullable ClothingSize enumeration is compared by enum value, and null is kept as a
        /// separate state from every enum member.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Crew.ClothingSize? BoilerSuit
        {
            get => Entity?.BoilerSuit;
            set
            {
                if (Entity != null)
                {
                    OnBoilerSuitChanging(ref value);
                    if (!object.Equals(Entity.BoilerSuit, value))
                    {
                        Entity.BoilerSuit = value;
                        this.AddConditionalIsDirty();
                        OnBoilerSuitChanged();
                    }

                    this.RaisePropertyChanged(() => this.BoilerSuit);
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
                    OnVesselIdChanging(ref value);
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        public string NatId
        {
            get => Entity?.NatId;
            set
            {
                if (Entity != null)
                {
                    OnNatIdChanging(ref value);
                    if (!object.Equals(Entity.NatId, value))
                    {
                        Entity.NatId = value;
                        this.AddConditionalIsDirty();
                        OnNatIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.NatId);
                }
            }
        }

        /// <summary>
        /// Because the property type is non-nullable, the getter reports false rather than null
        /// when no entity is attached. A binding therefore cannot tell a missing entity from an
        /// inactive one.
        /// </summary>
        public bool Active
        {
            get => Entity?.Active ?? default;
            set
            {
                if (Entity != null)
                {
                    OnActiveChanging(ref value);
                    if (!object.Equals(Entity.Active, value))
                    {
                        Entity.Active = value;
                        this.AddConditionalIsDirty();
                        OnActiveChanged();
                    }

                    this.RaisePropertyChanged(() => this.Active);
                }
            }
        }

        /// <summary>
        /// Likewise falls back to 0 when no entity is attached, and its Changing hook receives a
        /// plain int.
        /// </summary>
        public int SasId
        {
            get => Entity?.SasId ?? default;
            set
            {
                if (Entity != null)
                {
                    OnSasIdChanging(ref value);
                    if (!object.Equals(Entity.SasId, value))
                    {
                        Entity.SasId = value;
                        this.AddConditionalIsDirty();
                        OnSasIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.SasId);
                }
            }
        }

        public string ContractId
        {
            get => Entity?.ContractId;
            set
            {
                if (Entity != null)
                {
                    OnContractIdChanging(ref value);
                    if (!object.Equals(Entity.ContractId, value))
                    {
                        Entity.ContractId = value;
                        this.AddConditionalIsDirty();
                        OnContractIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.ContractId);
                }
            }
        }

        /// <summary>
        /// PayCentreId and PayCentre are set independently; neither setter updates the other.
        /// </summary>
        public string PayCentreId
        {
            get => Entity?.PayCentreId;
            set
            {
                if (Entity != null)
                {
                    OnPayCentreIdChanging(ref value);
                    if (!object.Equals(Entity.PayCentreId, value))
                    {
                        Entity.PayCentreId = value;
                        this.AddConditionalIsDirty();
                        OnPayCentreIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.PayCentreId);
                }
            }
        }

        /// <summary>
        /// Three states: true, false and null each compare as distinct, so moving from null to
        /// false marks the wrapper dirty.
        /// </summary>
        public bool? IsInAPS
        {
            get => Entity?.IsInAPS;
            set
            {
                if (Entity != null)
                {
                    OnIsInAPSChanging(ref value);
                    if (!object.Equals(Entity.IsInAPS, value))
                    {
                        Entity.IsInAPS = value;
                        this.AddConditionalIsDirty();
                        OnIsInAPSChanged();
                    }

                    this.RaisePropertyChanged(() => this.IsInAPS);
                }
            }
        }

        public string PayCentre
        {
            get => Entity?.PayCentre;
            set
            {
                if (Entity != null)
                {
                    OnPayCentreChanging(ref value);
                    if (!object.Equals(Entity.PayCentre, value))
                    {
                        Entity.PayCentre = value;
                        this.AddConditionalIsDirty();
                        OnPayCentreChanged();
                    }

                    this.RaisePropertyChanged(() => this.PayCentre);
                }
            }
        }

        /// <summary>
        /// From here to GlobalId the setters have no Changing or Changed hooks. The value is stored
        /// exactly as given, followed only by dirty tracking and the change notification.
        /// </summary>
        public string Email
        {
            get => Entity?.Email;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Email, value))
                    {
                        Entity.Email = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Email);
                }
            }
        }

        public string Mobile
        {
            get => Entity?.Mobile;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Mobile, value))
                    {
                        Entity.Mobile = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Mobile);
                }
            }
        }

        /// <summary>
        /// The address lines are independent strings; nothing here trims, joins or checks them
        /// against each other.
        /// </summary>
        public string AddLine1
        {
            get => Entity?.AddLine1;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AddLine1, value))
                    {
                        Entity.AddLine1 = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AddLine1);
                }
            }
        }

        public string AddLine2
        {
            get => Entity?.AddLine2;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AddLine2, value))
                    {
                        Entity.AddLine2 = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AddLine2);
                }
            }
        }

        public string AddLine3
        {
            get => Entity?.AddLine3;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AddLine3, value))
                    {
                        Entity.AddLine3 = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AddLine3);
                }
            }
        }

        public string AddTown
        {
            get => Entity?.AddTown;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AddTown, value))
                    {
                        Entity.AddTown = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AddTown);
                }
            }
        }

        public string AddRegion
        {
            get => Entity?.AddRegion;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AddRegion, value))
                    {
                        Entity.AddRegion = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AddRegion);
                }
            }
        }

        public string AddPostCode
        {
            get => Entity?.AddPostCode;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AddPostCode, value))
                    {
                        Entity.AddPostCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AddPostCode);
                }
            }
        }

        /// <summary>
        /// Code and description are separate properties, and their setters do not keep them in
        /// step; assigning one leaves the other unchanged.
        /// </summary>
        public string SubDivisionISOCode
        {
            get => Entity?.SubDivisionISOCode;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SubDivisionISOCode, value))
                    {
                        Entity.SubDivisionISOCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SubDivisionISOCode);
                }
            }
        }

        public string SubDivisionISODescription
        {
            get => Entity?.SubDivisionISODescription;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SubDivisionISODescription, value))
                    {
                        Entity.SubDivisionISODescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SubDivisionISODescription);
                }
            }
        }

        public string CntDesc
        {
            get => Entity?.CntDesc;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CntDesc, value))
                    {
                        Entity.CntDesc = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CntDesc);
                }
            }
        }

        public string GlobalId
        {
            get => Entity?.GlobalId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GlobalId, value))
                    {
                        Entity.GlobalId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.GlobalId);
                }
            }
        }

        /// <summary>
        /// Backing field kept in this view model, not in the entity. It is 0 until assigned, and
        /// OnInitialised leaves it at 0 when DateOfBirth is null.
        /// </summary>
        private int _age;
        public int Age
        {
            get => _age;
            // Uses the base Set helper with the field by reference. Unlike the entity-backed
            // setters, it does not call AddConditionalIsDirty directly.
            set => Set(() => Age, ref _age, value);
        }

        /// <summary>
        /// A display string built from the name fields; it is a field of this view model and is not
        /// written into the entity.
        /// </summary>
        private string _crewFullName;
        public string CrewFullName
        {
            get => _crewFullName;
            set => Set(() => CrewFullName, ref _crewFullName, value);
        }
        #endregion Property Accessors

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="OnboardCrewPersonalDetailsViewModel"/> class.
        /// </summary>
        /// <param name="context">The navigation context.</param>
        /// <param name="isStartMarkingDirty">Flag indicating whether to start marking as dirty.</param>
        public OnboardCrewPersonalDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new OnboardCrewPersonalDetails(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs first, so anything it prepares is in place before OnInitialised reads
            // DateOfBirth and the names.
            this.OnCreated();
            // Runs in the constructor body, after the base constructor has received the new
            // entity, so the property reads inside it go to that entity. Both calls run once per
            // instance.
            this.OnInitialised();
        }
        #endregion Constructors

        /// <summary>
        /// Called when the view model is initialized.
        /// </summary>
        private void OnInitialised()
        {
            // With no date of birth the age calculation is skipped, and Age keeps its current
            // value, which is 0 right after construction.
            if (DateOfBirth != null)
            {
                // DateTime.Now is local time, so the age turns over at local midnight on the
                // birthday.
                var date = DateTime.Now;
                // Value can be read safely below because DateOfBirth was checked for null above.
                // Age is counted in calendar years and drops by one until this year's birthday is
                // reached. For a date of birth in the future Age comes out as zero or less.
                var dob = DateOfBirth.Value.Date;
                // The plain year difference is one too high until this year's birthday has passed.
                // Example: with a year difference of 40 and the birthday falling next month, age
                // is 40 at this point.
                var age = date.Year - dob.Year;
                // Subtracting age years from today shows whether the birthday has passed. In the
                // example, today minus 40 years falls a month before the birth date, so the test
                // is true and age becomes 39; on or after the birthday the test is false and 40
                // stands.
                if (dob > date.Date.AddYears(-age))
                {
                    // For a birth on 29 February, on 28 February of a non-leap year today minus
                    // age years is 28 February of the birth year. That is still before the birth
                    // date, so one is subtracted, and the new age starts on 1 March.
                    age--;
                }

                // Age is assigned once with the final adjusted value, never with the intermediate
                // year difference.
                this.Age = age;
            }

            // Builds "Last, First Middle" from the current entity values. Null parts become empty
            // strings in concatenation, so a missing middle name leaves a trailing space, and a
            // record with no names gives a comma followed by two spaces.
            this.CrewFullName = this.LastName + ", " + this.FirstName + " " + this.MiddleName;
        }
        /// <summary>
        /// Hook declarations, one pair per setter above. The Changing hook runs before the
        /// comparison and takes the value by reference; the Changed hook runs only after a real
        /// change was stored. Any part of this partial class may implement them, and an
        /// unimplemented hook is a no-op whose call arguments are not evaluated.
        /// </summary>
        partial void OnCrewIdChanging(ref string value);
        partial void OnCrewIdChanged();
        partial void OnRankChanging(ref string value);
        partial void OnRankChanged();
        /// <summary>
        /// The date hooks receive DateTime? by reference, so a hook can replace the incoming date
        /// with null or drop its time part before it is compared.
        /// </summary>
        partial void OnDateOfBirthChanging(ref DateTime? value);
        partial void OnDateOfBirthChanged();
        partial void OnNationalityChanging(ref string value);
        partial void OnNationalityChanged();
        partial void OnPCNChanging(ref string value);
        partial void OnPCNChanged();
        partial void OnCrewStatusChanging(ref string value);
        partial void OnCrewStatusChanged();
        partial void OnFirstNameChanging(ref string value);
        partial void OnFirstNameChanged();
        partial void OnLastNameChanging(ref string value);
        partial void OnLastNameChanged();
        partial void OnMiddleNameChanging(ref string value);
        partial void OnMiddleNameChanged();
        partial void OnTitleChanging(ref string value);
        partial void OnTitleChanged();
        partial void OnPlaceOfBirthChanging(ref string value);
        partial void OnPlaceOfBirthChanged();
        partial void OnCountryOfOriginChanging(ref string value);
        partial void OnCountryOfOriginChanged();
        partial void OnGenderChanging(ref string value);
        partial void OnGenderChanged();
        partial void OnNearestAirportChanging(ref string value);
        partial void OnNearestAirportChanged();
        partial void OnCompanyJoinedChanging(ref DateTime? value);
        partial void OnCompanyJoinedChanged();
        partial void OnCrewingOfficeChanging(ref string value);
        partial void OnCrewingOfficeChanged();
        partial void OnHeightChanging(ref int? value);
        partial void OnHeightChanged();
        partial void OnWeightChanging(ref int? value);
        partial void OnWeightChanged();
        partial void OnShoeSizeChanging(ref int? value);
        partial void OnShoeSizeChanged();
        /// <summary>
        /// The hook uses the fully qualified enumeration type name so that its parameter matches
        /// the BoilerSuit property type.
        /// </summary>
        partial void OnBoilerSuitChanging(ref EvraTo.DataServices.Shared.Enumerations.Crew.ClothingSize? value);
        partial void OnBoilerSuitChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnNatIdChanging(ref string value);
        partial void OnNatIdChanged();
        /// <summary>
        /// The Active and SasId hooks take non-nullable value types by reference, so a Changing
        /// hook can alter them but cannot make them null.
        /// </summary>
        partial void OnActiveChanging(ref bool value);
        partial void OnActiveChanged();
        partial void OnSasIdChanging(ref int value);
        partial void OnSasIdChanged();
        partial void OnContractIdChanging(ref string value);
        partial void OnContractIdChanged();
        partial void OnPayCentreIdChanging(ref string value);
        partial void OnPayCentreIdChanged();
        /// <summary>
        /// The IsInAPS hook keeps the nullable bool, so null passes through it as a third state.
        /// </summary>
        partial void OnIsInAPSChanging(ref bool? value);
        partial void OnIsInAPSChanged();
        /// <summary>
        /// PayCentre is the last property with hooks; the contact and address properties from Email
        /// onward are declared without any.
        /// </summary>
        partial void OnPayCentreChanging(ref string value);
        partial void OnPayCentreChanged();
    }
}
