/*
 * Wraps an embark/disembark detail entity so a view can bind to it, passing each property straight
 * through to the entity with change notification and a dirty check on real changes. Both
 * constructors hand the entity to the base wrapper first and then call OnInitialised. That method
 * fills blank defaults through the property setters and builds three display strings: full name,
 * contract length text and availability text. These strings live in this class's own fields, not
 * on the entity, and are computed only at construction. Editing the source properties afterwards
 * leaves them as they were.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MOEmbarkDisembarkDetailViewModel : BaseEntityWrapper<MOEmbarkDisembarkDetail>
    {
        #region Properties
        /// <summary>
        /// All properties here share one rule. Without an entity, a set is dropped and no
        /// notification is raised. A differing value is written through and the dirty check runs.
        /// Notification is raised even when the value is the same.
        /// </summary>
        public string CrewId
        {
            get
            {
                // The null-conditional read makes a wrapper with no entity show blank instead of
                // throwing. OnInitialised relies on this when it reads properties.
                return this.Entity?.CrewId;
            }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals treats null and null as equal, so clearing an already null id
                    // skips the dirty check. Strings compare ordinally and case-sensitively, so
                    // changing "ab" to "AB" counts as a change.
                    if (!object.Equals(this.Entity.CrewId, value))
                    {
                        this.Entity.CrewId = value;
                        // The entity is written before this call, so anything the call reads from
                        // the entity already holds the new value.
                        this.AddConditionalIsDirty();
                    }
                    // This sits outside the equality test, so rebinding an identical value still
                    // notifies listeners even though nothing was marked dirty.
                    RaisePropertyChanged(() => this.CrewId);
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
                    if (!object.Equals(this.Entity.FirstName, value))
                    {
                        // FirstName is read only when OnInitialised builds CrewFullName, so an
                        // edit here does not update the displayed full name.
                        this.Entity.FirstName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FirstName);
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
                    if (!object.Equals(this.Entity.LastName, value))
                    {
                        // LastName alone decides whether CrewFullName is built. A later edit,
                        // including clearing it, does not change the text already built.
                        this.Entity.LastName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LastName);
                }
            }
        }

        public string MiddleName
        {
            get
            {
                return this.Entity?.MiddleName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MiddleName, value))
                    {
                        // A null MiddleName is concatenated as empty, which leaves two spaces in
                        // CrewFullName between the comma and the first name.
                        this.Entity.MiddleName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MiddleName);
                }
            }
        }

        public string RankShortCode
        {
            get
            {
                return this.Entity?.RankShortCode;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankShortCode, value))
                    {
                        this.Entity.RankShortCode = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RankShortCode);
                }
            }
        }

        public string PersonalCompanyNumber
        {
            get
            {
                return this.Entity?.PersonalCompanyNumber;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PersonalCompanyNumber, value))
                    {
                        this.Entity.PersonalCompanyNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PersonalCompanyNumber);
                }
            }
        }

        public string VesselName
        {
            get
            {
                return this.Entity?.VesselName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        public DateTime? StartDate
        {
            get
            {
                return this.Entity?.StartDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Boxed nullable dates compare through DateTime.Equals, which looks at ticks
                    // and ignores Kind. A Local and a Utc value with the same ticks are therefore
                    // not a change.
                    if (!object.Equals(this.Entity.StartDate, value))
                    {
                        this.Entity.StartDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StartDate);
                }
            }
        }

        public string PortName
        {
            get
            {
                return this.Entity?.PortName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PortName, value))
                    {
                        this.Entity.PortName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PortName);
                }
            }
        }

        public DateTime? AvailableFrom
        {
            get
            {
                // OnInitialised reads this through SetAvailibility to build CrewAvailibility. A
                // null here is what produces the "N/A" text.
                return this.Entity?.AvailableFrom;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AvailableFrom, value))
                    {
                        // Setting a new availability date after construction leaves
                        // CrewAvailibility showing the old formatted date or "N/A", because
                        // nothing here calls SetAvailibility again.
                        this.Entity.AvailableFrom = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AvailableFrom);
                }
            }
        }

        public DateTime? EndDate
        {
            get
            {
                return this.Entity?.EndDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EndDate, value))
                    {
                        this.Entity.EndDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EndDate);
                }
            }
        }

        public DateTime? DebriefingDate
        {
            get
            {
                return this.Entity?.DebriefingDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DebriefingDate, value))
                    {
                        this.Entity.DebriefingDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DebriefingDate);
                }
            }
        }

        public DateTime? ContractSignedDate
        {
            get
            {
                return this.Entity?.ContractSignedDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ContractSignedDate, value))
                    {
                        this.Entity.ContractSignedDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ContractSignedDate);
                }
            }
        }

        /// <summary>
        /// A nullable length. When null, the combined contract text built at initialisation is
        /// null, not "0".
        /// </summary>
        public int? ContractLength
        {
            get
            {
                // Read once by OnInitialised. HasValue decides whether CrewContractLength gets
                // text or stays null.
                return this.Entity?.ContractLength;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ContractLength, value))
                    {
                        // A later length change does not rebuild CrewContractLength. The displayed
                        // contract text keeps the value from construction.
                        this.Entity.ContractLength = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ContractLength);
                }
            }
        }

        /// <summary>
        /// May be empty on a new entity. Initialisation then defaults it to the month key so that
        /// the contract text always carries a unit.
        /// </summary>
        public string ContractLengthUnit
        {
            get
            {
                // OnInitialised reads this first. If it is null, empty or whitespace, the month
                // key is written back through the setter below.
                return this.Entity?.ContractLengthUnit;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ContractLengthUnit, value))
                    {
                        // Only the constructor path defaults a blank unit. Blanking it later is
                        // stored as given and is not replaced.
                        this.Entity.ContractLengthUnit = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ContractLengthUnit);
                }
            }
        }

        public string ContractSigningManager
        {
            get
            {
                return this.Entity?.ContractSigningManager;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ContractSigningManager, value))
                    {
                        this.Entity.ContractSigningManager = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ContractSigningManager);
                }
            }
        }

        public string Lineup
        {
            get
            {
                return this.Entity?.Lineup;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Lineup, value))
                    {
                        this.Entity.Lineup = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Lineup);
                }
            }
        }

        public int? DaysOnboard
        {
            get
            {
                // Unlike the derived text, nothing in this class reads DaysOnboard, so edits here
                // affect only the entity and its notification.
                return this.Entity?.DaysOnboard;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DaysOnboard, value))
                    {
                        this.Entity.DaysOnboard = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DaysOnboard);
                }
            }
        }

        public bool? IsCriticalDebreifing
        {
            get
            {
                // This is a nullable flag and is not coalesced. With no entity it reads null,
                // whereas IsEstimated and IsCrewLock read false.
                return this.Entity?.IsCriticalDebreifing;
            }
            set
            {
                if (this.Entity != null)
                {
                    // With boxed nullable booleans, null and false are different. Moving from null
                    // to false is a change and reaches the dirty check.
                    if (!object.Equals(this.Entity.IsCriticalDebreifing, value))
                    {
                        this.Entity.IsCriticalDebreifing = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsCriticalDebreifing);
                }
            }
        }

        public DateTime? LastContactedDate
        {
            get
            {
                return this.Entity?.LastContactedDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LastContactedDate, value))
                    {
                        this.Entity.LastContactedDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LastContactedDate);
                }
            }
        }

        public DateTime? ReturnedHomeDate
        {
            get
            {
                return this.Entity?.ReturnedHomeDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReturnedHomeDate, value))
                    {
                        this.Entity.ReturnedHomeDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ReturnedHomeDate);
                }
            }
        }

        public int? DebreifingDueIn
        {
            get
            {
                // Passed straight through as a nullable count. Nothing in this class derives text
                // from it.
                return this.Entity?.DebreifingDueIn;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DebreifingDueIn, value))
                    {
                        this.Entity.DebreifingDueIn = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DebreifingDueIn);
                }
            }
        }

        public string PlanningCellDescription
        {
            get
            {
                return this.Entity?.PlanningCellDescription;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PlanningCellDescription, value))
                    {
                        this.Entity.PlanningCellDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PlanningCellDescription);
                }
            }
        }

        public string CrewStatusDescription
        {
            get
            {
                return this.Entity?.CrewStatusDescription;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewStatusDescription, value))
                    {
                        this.Entity.CrewStatusDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewStatusDescription);
                }
            }
        }

        public string MobilisationCellDescription
        {
            get
            {
                return this.Entity?.MobilisationCellDescription;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MobilisationCellDescription, value))
                    {
                        this.Entity.MobilisationCellDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MobilisationCellDescription);
                }
            }
        }

        public string SupplyOfficeId
        {
            get
            {
                return this.Entity?.SupplyOfficeId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SupplyOfficeId, value))
                    {
                        this.Entity.SupplyOfficeId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplyOfficeId);
                }
            }
        }

        public string SupplyOfficeDescription
        {
            get
            {
                return this.Entity?.SupplyOfficeDescription;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SupplyOfficeDescription, value))
                    {
                        this.Entity.SupplyOfficeDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplyOfficeDescription);
                }
            }
        }

        /// <summary>
        /// When there is no entity, this reads as false.
        /// </summary>
        public bool IsEstimated
        {
            get
            {
                // The coalesce only matters when the entity is null. A present entity returns its
                // stored flag as is.
                return this.Entity?.IsEstimated ?? false;
            }
            set
            {
                if (this.Entity != null)
                {
                    // value is a plain bool and the entity value is compared boxed. Because the
                    // types match, equal flags skip the write.
                    if (!object.Equals(this.Entity.IsEstimated, value))
                    {
                        this.Entity.IsEstimated = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsEstimated);
                }
            }
        }

        /// <summary>
        /// When there is no entity, this reads as false.
        /// </summary>
        public bool IsCrewLock
        {
            get
            {
                return this.Entity?.IsCrewLock ?? false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsCrewLock, value))
                    {
                        this.Entity.IsCrewLock = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsCrewLock);
                }
            }
        }

        /// <summary>
        /// A null, empty or whitespace status is replaced with "Pending" at initialisation, so the
        /// value shown is never blank after construction.
        /// </summary>
        public string DebriefingStatus
        {
            get
            {
                // Read by OnInitialised to decide whether the "Pending" default applies. Any
                // non-blank text, even a single letter, is kept.
                return this.Entity?.DebriefingStatus;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DebriefingStatus, value))
                    {
                        // Besides user edits, this write is also reached at construction when
                        // OnInitialised replaces a blank status with "Pending".
                        this.Entity.DebriefingStatus = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DebriefingStatus);
                }
            }
        }

        public string LastContactedBy
        {
            get
            {
                return this.Entity?.LastContactedBy;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LastContactedBy, value))
                    {
                        this.Entity.LastContactedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LastContactedBy);
                }
            }
        }
        /// <summary>
        /// Backing fields for text derived in OnInitialised. They are not refreshed when the source
        /// properties change later.
        /// </summary>
        private string _crewFullName;
        /// <summary>
        /// Holds either a date formatted with the application date format or the literal "N/A". It
        /// is set only through CrewAvailibility.
        /// </summary>
        private string _crewAvailibility;
        /// <summary>
        /// Holds the length and unit joined by one space, or null when the entity has no length.
        /// </summary>
        private string _crewContractLength;

        #endregion

        #region Constructor(s)

        /// <summary>
        /// Wraps a fresh entity and immediately applies the defaults and derived text. Because the
        /// defaults are assigned through the property setters, they go through the same dirty check
        /// as user edits.
        /// </summary>
        public MOEmbarkDisembarkDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new MOEmbarkDisembarkDetail(), context, true, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has stored the new entity, so every property read
            // inside OnInitialised sees that entity and not null.
            this.OnInitialised();
        }
        #endregion

        #region Method(s)
        /// <summary>
        /// Shared by both constructors. The steps run in order: unit default, full name, contract
        /// text, status default, then availability. The contract text depends on the unit step
        /// having run first.
        /// </summary>
        private void OnInitialised()
        {
            // The unit default has to run before the contract text is built. Otherwise a length
            // would be shown with no unit, for example "6 " instead of "6" followed by the month
            // key.
            if (string.IsNullOrWhiteSpace(ContractLengthUnit))
            {
                // Stores the enum's key value, not display text, so the combined contract text
                // shows that key.
                ContractLengthUnit = EnumsHelper.GetKeyValue<ContractLengthUnit>(EvraTo.DataServices.Shared.Enumerations.Crew.ContractLengthUnit.Months);
            }

            // Unlike the presence view, only the last name is required here. With "Doe", a null
            // middle name and a null first name, the result is "Doe,  ". A blank last name yields
            // an empty string.
            CrewFullName = !string.IsNullOrWhiteSpace(LastName) ? LastName + ", " + MiddleName + " " + FirstName : "";
            // A length of 6 with unit key U gives "6 U". A missing length gives null, even though
            // a unit is always present after the default above.
            CrewContractLength = ContractLength.HasValue ? ContractLength.Value.ToString() + " " + ContractLengthUnit : null;

            // Assigning through the property means a blank status changing to "Pending" counts as
            // an edit for the dirty check.
            DebriefingStatus = string.IsNullOrWhiteSpace(DebriefingStatus) ? "Pending" : DebriefingStatus;

            // Called last so that it sees the entity's final AvailableFrom value at construction.
            SetAvailibility();
        }

        /// <summary>
        /// Kept as a separate method from the rest of initialisation. It is called only from
        /// OnInitialised, so the availability text is computed once per wrapper.
        /// </summary>
        private void SetAvailibility()
        {
            // A missing date shows "N/A". Otherwise the date is formatted with the
            // application-wide date format, so the display follows that constant rather than the
            // current culture's default.
            CrewAvailibility = AvailableFrom.HasValue ? AvailableFrom.Value.ToString(Constants.ApplicationDateFormat) : "N/A";
        }
        #endregion

        /// <summary>
        /// Display-only value. The setter writes just the private field, so assigning it never
        /// changes the entity or calls the dirty check.
        /// </summary>
        public string CrewFullName
        {
            get { return _crewFullName; }
            // There is no equality test here, so every assignment raises a notification, including
            // the single assignment made at construction.
            set
            {
                _crewFullName = value;
                RaisePropertyChanged(() => CrewFullName);
            }
        }

        /// <summary>
        /// The availability text is kept in this class rather than on the entity, so it reflects
        /// the date as it was at construction.
        /// </summary>
        public string CrewAvailibility
        {
            get { return _crewAvailibility; }
            // Always notifies and never marks dirty. Assigning "N/A" by hand is indistinguishable
            // from a missing date.
            set
            {
                _crewAvailibility = value;
                RaisePropertyChanged(() => CrewAvailibility);
            }
        }

        /// <summary>
        /// Null rather than empty when there is no length, so bindings receive null for that case.
        /// </summary>
        public string CrewContractLength
        {
            get { return _crewContractLength; }
            // Like the other derived setters, this only replaces the field and raises a
            // notification. The entity's length and unit are left untouched.
            set
            {
                _crewContractLength = value;
                RaisePropertyChanged(() => CrewContractLength);
            }
        }

        /// <summary>
        /// Wraps an existing entity and passes false as the third base argument, where the
        /// new-entity constructor passes true. isStartMarkingDirty is forwarded unchanged.
        /// </summary>
        public MOEmbarkDisembarkDetailViewModel(MOEmbarkDisembarkDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // The same initialisation runs on a loaded entity. A stored blank unit or blank status
            // is therefore overwritten through the setters during construction, and each of those
            // writes reaches the dirty check.
            OnInitialised();
        }
    }
}
