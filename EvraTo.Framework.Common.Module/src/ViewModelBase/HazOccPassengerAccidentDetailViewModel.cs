/*
 * Wraps a passenger accident detail entity so it can be edited and saved. Every public property
 * reads from and writes to the wrapped Entity, and this class keeps no separate copy of the
 * values. Both constructors hand an entity and flags to BaseEntityWrapper and then register the
 * required-field validation rules. Setters call AddConditionalIsDirty only when a value really
 * changes and raise a property-changed notification after any write. ExecuteSave is the save hook
 * overridden from the base; it forwards the entity to the vessel hazardous-occurrence data
 * service.
 */
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// View model for passenger accident detail entity.
    /// </summary>
    public class HazOccPassengerAccidentDetailViewModel : BaseEntityWrapper<HazOccPassengerAccidentDetail>
    {
        #region Constructor

        /// <summary>
        /// Builds a new, empty HazOccPassengerAccidentDetail and passes true as the base's third
        /// argument. The entity-taking constructor passes false there, and that flag and the new
        /// entity are the only differences between the two. isStartMarkingDirty is forwarded
        /// unchanged and defaults to true.
        /// </summary>
        public HazOccPassengerAccidentDetailViewModel(INavigationContext context, bool isStartMarkingDirty = true)
            : base(new HazOccPassengerAccidentDetail(), context, true, isStartMarkingDirty)
        {
            // Both constructors register the same rules, so every instance validates the same
            // fields however it was built.
            OnInitialised();
        }

        /// <summary>
        /// Wraps an entity supplied by the caller, and nothing here checks it for null. If Entity
        /// is null, every getter returns null through Entity?, and every setter ignores the write.
        /// </summary>
        public HazOccPassengerAccidentDetailViewModel(HazOccPassengerAccidentDetail entity, INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        #endregion

        /// <summary>
        /// Returns the service task directly instead of awaiting it, so any fault or cancellation
        /// reaches whoever awaits the result. The second argument is always the constant true, and
        /// the token is passed through so callers can cancel the save.
        /// </summary>
        protected override Task<UpdateResponse<HazOccPassengerAccidentDetail>> ExecuteSave(HazOccPassengerAccidentDetail entity, CancellationToken token)
        {
            return VMService.DataService.VesselHazoccService.SavePassengerAccidentDetail(entity, true, token);
        }

        /// <summary>
        /// Kept separate from the constructors so that both run one shared initialisation step; it
        /// currently only registers validations.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();
        }

        /// <summary>
        /// Each rule pairs a property selector with a function that returns an empty string when
        /// the value is acceptable and a message otherwise. The functions are lambdas, so they read
        /// the current property values each time they run, not the values at registration. Six
        /// fields are required here: last name, first name, date of birth, address, nationality and
        /// gender. Every other property may stay empty.
        /// </summary>
        private void CreateValidations()
        {
            // Whitespace-only text counts as blank. For example, LastName "   " gives "Last name
            // cannot be blank.", while "Ng" gives an empty string.
            AddPropertyValidation(() => LastName, () => string.IsNullOrWhiteSpace(LastName) ? "Last name cannot be blank." : string.Empty);
            AddPropertyValidation(() => FirstName, () => string.IsNullOrWhiteSpace(FirstName) ? "First name cannot be blank." : string.Empty);
            // Only presence is checked, not range. A null date yields the message, and any
            // DateTime passes, including one in the future.
            AddPropertyValidation(() => DateOfBirth, () => DateOfBirth.HasValue && DateOfBirth.HasValue ? string.Empty : "Date of birth cannot be blank.");
            AddPropertyValidation(() => Address, () => string.IsNullOrWhiteSpace(Address) ? "Address cannot be blank" : string.Empty);
            // Nationality and Gender are plain strings with no list of allowed values, so any
            // non-blank text passes, even a single character.
            AddPropertyValidation(() => Nationality, () => string.IsNullOrWhiteSpace(Nationality) ? "Nationality cannot be blank." : string.Empty);
            AddPropertyValidation(() => Gender, () => string.IsNullOrWhiteSpace(Gender) ? "Gender cannot be blank." : string.Empty);
        }


        /// <summary>
        /// Pattern shared by every property below. The getter returns null when Entity is null, and
        /// the setter then does nothing at all, not even a notification. Otherwise the setter
        /// compares old and new values with object.Equals. Setting "" over null counts as a change
        /// and calls AddConditionalIsDirty, while writing the same value again skips that call.
        /// </summary>
        public string VesselId
        {
            get => Entity?.VesselId;
            set
            {
                if (Entity != null)
                {
                    // For strings, object.Equals compares by ordinal value, so a change of case
                    // alone, such as "abc" to "ABC", counts as a change.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised outside the change check, so bindings are notified on every write to
                    // a non-null Entity, including writes that change nothing.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        /// <summary>
        /// Identifier properties such as this one take any string, including null or blank, with no
        /// format or existence check.
        /// </summary>
        public string ImrId
        {
            get => Entity?.ImrId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ImrId, value))
                    {
                        Entity.ImrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImrId);
                }
            }
        }
        public string MedicalManagerId
        {
            get => Entity?.MedicalManagerId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MedicalManagerId, value))
                    {
                        Entity.MedicalManagerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MedicalManagerId);
                }
            }
        }
        public string IdpId
        {
            get => Entity?.IdpId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IdpId, value))
                    {
                        Entity.IdpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IdpId);
                }
            }
        }
        /// <summary>
        /// FirstName and LastName feed the validation rules through these getters. With a null
        /// Entity they return null, and the rules then report the blank message.
        /// </summary>
        public string FirstName
        {
            get => Entity?.FirstName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FirstName, value))
                    {
                        Entity.FirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FirstName);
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
                    if (!Equals(Entity.LastName, value))
                    {
                        Entity.LastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastName);
                }
            }
        }
        /// <summary>
        /// With DateTime? the boxed comparison treats two nulls as equal and compares set dates by
        /// ticks. Moving 00:00 to 12:00 on the same day therefore still counts as a change and
        /// calls AddConditionalIsDirty.
        /// </summary>
        public DateTime? DateOfBirth
        {
            get => Entity?.DateOfBirth;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DateOfBirth, value))
                    {
                        Entity.DateOfBirth = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateOfBirth);
                }
            }
        }
        /// <summary>
        /// Required by the validation rules; apart from that, its setter behaves like any other.
        /// </summary>
        public string Nationality
        {
            get => Entity?.Nationality;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Nationality, value))
                    {
                        Entity.Nationality = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Nationality);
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
                    if (!Equals(Entity.Gender, value))
                    {
                        Entity.Gender = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Gender);
                }
            }
        }
        /// <summary>
        /// Not validated, so a record with a blank passport number still passes the rules
        /// registered above.
        /// </summary>
        public string PassportNumber
        {
            get => Entity?.PassportNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PassportNumber, value))
                    {
                        Entity.PassportNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PassportNumber);
                }
            }
        }
        /// <summary>
        /// Required by the validation rules. Note that its blank message is the one returned for
        /// null, empty or whitespace-only text.
        /// </summary>
        public string Address
        {
            get => Entity?.Address;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Address, value))
                    {
                        Entity.Address = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Address);
                }
            }
        }
        public string CabinNumber
        {
            get => Entity?.CabinNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CabinNumber, value))
                    {
                        Entity.CabinNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CabinNumber);
                }
            }
        }
        public string Occupation
        {
            get => Entity?.Occupation;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Occupation, value))
                    {
                        Entity.Occupation = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Occupation);
                }
            }
        }
        public string MaritalStatus
        {
            get => Entity?.MaritalStatus;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MaritalStatus, value))
                    {
                        Entity.MaritalStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MaritalStatus);
                }
            }
        }
        public string TelephoneNumber
        {
            get => Entity?.TelephoneNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TelephoneNumber, value))
                    {
                        Entity.TelephoneNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TelephoneNumber);
                }
            }
        }
        public string BookingNumber
        {
            get => Entity?.BookingNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BookingNumber, value))
                    {
                        Entity.BookingNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BookingNumber);
                }
            }
        }
        /// <summary>
        /// The port id, port name and country code for embarkation are three separate properties.
        /// Setting one does not change the others; each value is stored only when it is assigned
        /// directly.
        /// </summary>
        public string EmbarkedInPortId
        {
            get => Entity?.EmbarkedInPortId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EmbarkedInPortId, value))
                    {
                        Entity.EmbarkedInPortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EmbarkedInPortId);
                }
            }
        }
        public string EmbarkedInPortName
        {
            get => Entity?.EmbarkedInPortName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EmbarkedInPortName, value))
                    {
                        Entity.EmbarkedInPortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EmbarkedInPortName);
                }
            }
        }
        public string EmbarkedInCountryCode
        {
            get => Entity?.EmbarkedInCountryCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EmbarkedInCountryCode, value))
                    {
                        Entity.EmbarkedInCountryCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EmbarkedInCountryCode);
                }
            }
        }
        /// <summary>
        /// Nothing in this class ties EmbarkedDate to DisembarkedDate. Either may be null, and
        /// their order is not checked.
        /// </summary>
        public DateTime? EmbarkedDate
        {
            get => Entity?.EmbarkedDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EmbarkedDate, value))
                    {
                        Entity.EmbarkedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EmbarkedDate);
                }
            }
        }
        /// <summary>
        /// Disembarkation fields follow the same independent pattern as the embarkation ones: the
        /// id, name and country code are each set on their own.
        /// </summary>
        public string DisembarkedAtPortId
        {
            get => Entity?.DisembarkedAtPortId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DisembarkedAtPortId, value))
                    {
                        Entity.DisembarkedAtPortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DisembarkedAtPortId);
                }
            }
        }
        public string DisembarkedInPortName
        {
            get => Entity?.DisembarkedInPortName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DisembarkedInPortName, value))
                    {
                        Entity.DisembarkedInPortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DisembarkedInPortName);
                }
            }
        }
        public string DisembarkedAtCountryCode
        {
            get => Entity?.DisembarkedAtCountryCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DisembarkedAtCountryCode, value))
                    {
                        Entity.DisembarkedAtCountryCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DisembarkedAtCountryCode);
                }
            }
        }
        public DateTime? DisembarkedDate
        {
            get => Entity?.DisembarkedDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DisembarkedDate, value))
                    {
                        Entity.DisembarkedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DisembarkedDate);
                }
            }
        }
        public string TravelAgent
        {
            get => Entity?.TravelAgent;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TravelAgent, value))
                    {
                        Entity.TravelAgent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelAgent);
                }
            }
        }
        /// <summary>
        /// Companion fields live on the same entity as the passenger's own details, and none of
        /// them is validated, so a companion record can be partly filled.
        /// </summary>
        public string CompanionFirstName
        {
            get => Entity?.CompanionFirstName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanionFirstName, value))
                    {
                        Entity.CompanionFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanionFirstName);
                }
            }
        }
        public string CompanionLastName
        {
            get => Entity?.CompanionLastName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanionLastName, value))
                    {
                        Entity.CompanionLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanionLastName);
                }
            }
        }
        public string Relationship
        {
            get => Entity?.Relationship;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Relationship, value))
                    {
                        Entity.Relationship = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Relationship);
                }
            }
        }
        public string CompanionNationality
        {
            get => Entity?.CompanionNationality;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanionNationality, value))
                    {
                        Entity.CompanionNationality = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanionNationality);
                }
            }
        }
        public string CompanionTelephoneNumber
        {
            get => Entity?.CompanionTelephoneNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanionTelephoneNumber, value))
                    {
                        Entity.CompanionTelephoneNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanionTelephoneNumber);
                }
            }
        }
        public string CompanionAddress
        {
            get => Entity?.CompanionAddress;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanionAddress, value))
                    {
                        Entity.CompanionAddress = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanionAddress);
                }
            }
        }
        /// <summary>
        /// Stored like any other field. Nothing in this class sets it, so it keeps whatever value
        /// the entity already had until a caller assigns one.
        /// </summary>
        public string ParentReportId
        {
            get => Entity?.ParentReportId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentReportId, value))
                    {
                        Entity.ParentReportId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentReportId);
                }
            }
        }
    }
}
