/*
 * Wraps one onboard crew search row as a bindable view model, with most public properties reading
 * through Entity and writing back to it. View-only state such as SrNo, the built names and the
 * selection flags lives in private fields instead and is not written to the entity. The
 * constructors that receive an entity build FullName, FullNameWithRank and CrewFullName once, from
 * LastName, FirstName, MiddleName and RankShortCode. The constructors that create their own empty
 * entity skip that step, so those three names start as null. Every entity setter follows the same
 * order: compare, write and mark dirty on a real change, then notify.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Framework.Common.Services;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OnboardCrewSearchResponseViewModel : BaseEntityWrapper<OnboardCrewSearchResponse>
    {

        /// <summary>
        /// SrNo is held in _srNo rather than on the entity, so a row number given for display is
        /// never copied into the OnboardCrewSearchResponse; its write goes through the base Set
        /// helper, unlike the name properties lower down.
        /// </summary>
        public int SrNo
        {
            get { return _srNo; }
            set { Set(() => SrNo, ref _srNo, value); }
        }

        /// <summary>
        /// No navigation context is passed, and the name-building methods are not called, so
        /// FullName, FullNameWithRank and CrewFullName read null on an instance made this way.
        /// </summary>
        public OnboardCrewSearchResponseViewModel()
            : base(new OnboardCrewSearchResponse(), null, true)
        {
        }

        /// <summary>
        /// The base call passes false where the constructors that create their own entity pass
        /// true, and it forwards isStartMarkingDirty unchanged. Should Entity be null, every name
        /// reads null, so FullName stays null, FullNameWithRank becomes a single space and
        /// CrewFullName becomes an empty string.
        /// </summary>
        public OnboardCrewSearchResponseViewModel(OnboardCrewSearchResponse entity, Services.INavigationContext context, bool isStartMarkingDirty = true, bool isReadOnly = false)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // IsReadOnly is get-only, so this assignment is the only place its value can be given;
            // it is set before the names are built.
            IsReadOnly = isReadOnly;
            // SetFullName and SetCrewFullName read only entity values and write separate fields,
            // so swapping their order gives the same result.
            SetFullName();
            SetCrewFullName();
        }

        /// <summary>
        /// Whether the crew member's details are only shown, not edited; given by the creator.
        /// </summary>
        public bool IsReadOnly { get; }

        /// <summary>
        /// The literal true fills isStartMarkingDirty, and isReadOnly takes its default of false,
        /// so this overload also builds the three names.
        /// </summary>
        public OnboardCrewSearchResponseViewModel(OnboardCrewSearchResponse entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// A public Action field rather than an event, so assigning with = replaces any handler
        /// already stored, and outside code can invoke it directly.
        /// </summary>
        public Action IsSelctionChanged;

        /// <summary>
        /// Same kind of field as the one above with a similar name; each holds its own delegate,
        /// and setting one leaves the other untouched.
        /// </summary>
        public Action IsSelctionChange;

        #region Public Entity properties

        public string CrewId
        {
            // Every property reads through Entity; with no entity attached, reference and nullable
            // values read as null and int values read as 0.
            get => Entity != null ? Entity.CrewId : null;
            set
            {
                // With no entity attached the setter does nothing at all: the value is dropped and
                // no change notification is raised.
                if (Entity != null)
                {
                    // Only a real change marks the wrapper dirty, so writing back the value it
                    // already holds leaves it clean.
                    if (!Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }

                    // The notification is raised even when the value did not change, so bindings
                    // re-read it on every write while an entity is attached.
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        public string SetId
        {
            get => Entity != null ? Entity.SetId : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SetId, value))
                    {
                        Entity.SetId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SetId);
                }
            }
        }

        public string PersonalCompanyNumber
        {
            get => Entity != null ? Entity.PersonalCompanyNumber : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PersonalCompanyNumber, value))
                    {
                        Entity.PersonalCompanyNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PersonalCompanyNumber);
                }
            }
        }

        /// <summary>
        /// Changing LastName through this setter does not rebuild FullName, FullNameWithRank or
        /// CrewFullName; those keep the text built in the constructor until something assigns them.
        /// </summary>
        public string LastName
        {
            get => Entity != null ? Entity.LastName : null;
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
        /// As with LastName, a new FirstName reaches the entity only, and the built names keep
        /// their old text.
        /// </summary>
        public string FirstName
        {
            get => Entity != null ? Entity.FirstName : null;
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

        /// <summary>
        /// MiddleName feeds only CrewFullName, and only when the constructor builds it; later
        /// changes here leave CrewFullName as it was.
        /// </summary>
        public string MiddleName
        {
            get => Entity != null ? Entity.MiddleName : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MiddleName, value))
                    {
                        Entity.MiddleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MiddleName);
                }
            }
        }

        public string RankId
        {
            get => Entity != null ? Entity.RankId : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        public string Rank
        {
            get => Entity != null ? Entity.Rank : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Rank, value))
                    {
                        Entity.Rank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Rank);
                }
            }
        }

        /// <summary>
        /// RankShortCode is appended to FullNameWithRank only at construction, so a rank change
        /// here is not reflected there.
        /// </summary>
        public string RankShortCode
        {
            get => Entity != null ? Entity.RankShortCode : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        public string Nationality
        {
            get => Entity != null ? Entity.Nationality : null;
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

        public DateTime? ServiceStartDate
        {
            // Date and SasId properties use the null-conditional read, which gives the same null
            // result as the explicit checks on the string properties.
            get => Entity?.ServiceStartDate;
            set
            {
                if (Entity != null)
                {
                    // Nullable DateTime values compare by exact value, so two dates on the same
                    // day but with different times count as a change and mark the wrapper dirty.
                    if (!Equals(Entity.ServiceStartDate, value))
                    {
                        Entity.ServiceStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceStartDate);
                }
            }
        }

        public string VesselId
        {
            get => Entity != null ? Entity.VesselId : null;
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

        public string DepId
        {
            get => Entity != null ? Entity.DepId : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepId, value))
                    {
                        Entity.DepId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepId);
                }
            }
        }
        public string DepartmentDescription
        {
            get => Entity != null ? Entity.DepartmentDescription : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartmentDescription, value))
                    {
                        Entity.DepartmentDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentDescription);
                }
            }
        }

        public string DepartmentShortCode
        {
            get => Entity != null ? Entity.DepartmentShortCode : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartmentShortCode, value))
                    {
                        Entity.DepartmentShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentShortCode);
                }
            }
        }

        public DateTime? ServiceEndDate
        {
            get => Entity?.ServiceEndDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ServiceEndDate, value))
                    {
                        Entity.ServiceEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceEndDate);
                }
            }
        }

        public DateTime? BirthDate
        {
            get => Entity?.BirthDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BirthDate, value))
                    {
                        Entity.BirthDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BirthDate);
                }
            }
        }

        public int? SasId
        {
            get => Entity?.SasId;
            set
            {
                if (Entity != null)
                {
                    // Two nulls compare equal, and a null compared with a number does not, so
                    // clearing a SasId that holds a value marks the wrapper dirty.
                    if (!Equals(Entity.SasId, value))
                    {
                        Entity.SasId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SasId);
                }
            }
        }

        public string CrewTempId
        {
            get => Entity != null ? Entity.CrewTempId : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewTempId, value))
                    {
                        Entity.CrewTempId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewTempId);
                }
            }
        }

        public int RankSequenceNumber
        {
            // The value 0 is returned when no entity is attached, so callers cannot tell a missing
            // entity from a real zero.
            get => Entity != null ? Entity.RankSequenceNumber : 0;
            set
            {
                if (Entity != null)
                {
                    // The int is boxed for Equals and compared by value, so setting the same
                    // number leaves the wrapper clean.
                    if (!Equals(Entity.RankSequenceNumber, value))
                    {
                        Entity.RankSequenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankSequenceNumber);
                }
            }
        }

        public string RoleId
        {
            get => Entity != null ? Entity.RoleId : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RoleId, value))
                    {
                        Entity.RoleId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RoleId);
                }
            }
        }

        public string RoleName
        {
            get => Entity != null ? Entity.RoleName : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RoleName, value))
                    {
                        Entity.RoleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RoleName);
                }
            }
        }
        public string RankActualShortCode
        {
            get => Entity != null ? Entity.RankActualShortCode : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankActualShortCode, value))
                    {
                        Entity.RankActualShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankActualShortCode);
                }
            }
        }

        public string AssignedTeamNames
        {
            get => Entity != null ? Entity.AssignedTeamNames : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AssignedTeamNames, value))
                    {
                        Entity.AssignedTeamNames = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AssignedTeamNames);
                }
            }
        }
        
        /// <summary>
        /// TotalRecords sits on each search row, so a list of rows can carry the same total on
        /// every row.
        /// </summary>
        public int TotalRecords
        {
            // With no entity attached this reads 0, so an empty wrapper looks like a search that
            // found no records.
            get => Entity != null ? Entity.TotalRecords : 0;
            set
            {
                if (Entity != null)
                {
                    // As with RankSequenceNumber, the ints are compared by value, so writing back
                    // the same total leaves the wrapper clean.
                    if (!Equals(Entity.TotalRecords, value))
                    {
                        Entity.TotalRecords = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalRecords);
                }
            }
        }

        #endregion Public Entity properties

        /// <summary>
        /// The backing field is written directly, skipping the IsSelected setter and anything it
        /// triggers, while still notifying bindings of the new state.
        /// </summary>
        public void SetIsSelectedInternally(bool isSelected)
        {
            // The field is written even when the value is unchanged, and the notification always
            // fires afterwards.
            _isSelected = isSelected;
            // Callers can use this to update the selection shown for a row without running
            // whatever the IsSelected setter does, for example when a whole list is selected at
            // once.
            RaisePropertyChanged(() => IsSelected);
        }

        /// <summary>
        /// A blank last name drops the comma part; a blank first name falls back to MiddleName
        /// alone. For example, "Doe", "John", "Lee" gives "Doe, John Lee", and "Doe", blank, "Lee"
        /// gives "Doe, Lee".
        /// </summary>
        private void SetCrewFullName()
        {
            // A null MiddleName concatenates as empty, so "Doe", "John", null gives "Doe, John "
            // with a trailing space.
            CrewFullName = (!string.IsNullOrWhiteSpace(LastName) ? LastName + ", " : string.Empty)
                           + (!string.IsNullOrWhiteSpace(FirstName) ? FirstName + " " + MiddleName : MiddleName);
        }

        private string _payCentreId;
        private string _contractId;
        private bool? _isInAPS;
        private string _payCentre;
        private bool? _isExcluded;
        private int _srNo;
        private string _fullName;
        private string _fullNameWithRank;
        private bool _isCrewGeometryVisible;
        private string _crewFullName;
        private string _crewStatus;
        private bool _isSelected;
        /// <summary>
        /// Selection starts enabled because this field starts true; the other flags start false, or
        /// null for the nullable ones, until something assigns them.
        /// </summary>
        private bool _isCrewSelectionEnable = true;

        /// <summary>
        /// FullName keeps its old value when both names are blank, because no branch assigns it in
        /// that case.
        /// </summary>
        private void SetFullName()
        {
            // Both names present gives "Last, First", for example "Doe, John"; MiddleName is never
            // part of FullName.
            if (!string.IsNullOrWhiteSpace(LastName) && !string.IsNullOrWhiteSpace(FirstName))
            {
                // Only a name that is not blank is used, so a whitespace-only FirstName falls to
                // the LastName-only branch below.
                FullName = LastName + ", " + FirstName;
            }
            else if (!string.IsNullOrWhiteSpace(LastName))
            {
                // For example, "Doe" with a blank FirstName gives "Doe" with no comma.
                FullName = LastName;
            }
            else if (!string.IsNullOrWhiteSpace(FirstName))
            {
                // For example, a blank LastName with "John" gives "John".
                FullName = FirstName;
            }

            // FullNameWithRank skips the blank checks, so a missing name leaves a leading or
            // trailing space, for example " John" when LastName is null.
            FullNameWithRank = LastName + @" " + FirstName;
            // The rank is appended only when the short code is not blank. For example, "Doe",
            // "John", "CPT" gives "Doe John, CPT".
            if (!string.IsNullOrWhiteSpace(RankShortCode))
            {
                FullNameWithRank = FullNameWithRank + @", " + RankShortCode;
            }
        }

        /// <summary>
        /// FullName, like the other built names, is stored only in a field; its setter has no
        /// equality check and no dirty marking, so assigning it never changes the entity.
        /// </summary>
        public string FullName
        {
            get { return _fullName; }
            set
            {
                _fullName = value;
                RaisePropertyChanged(() => FullName);
            }
        }

        /// <summary>
        /// Assigning FullNameWithRank always raises a notification, even when the same text is
        /// written again.
        /// </summary>
        public string FullNameWithRank
        {
            get { return _fullNameWithRank; }
            set
            {
                _fullNameWithRank = value;
                RaisePropertyChanged(() => FullNameWithRank);
            }
        }

        /// <summary>
        /// CrewFullName is the only built name that can include MiddleName; its setter behaves like
        /// FullName's.
        /// </summary>
        public string CrewFullName
        {
            get { return _crewFullName; }
            set
            {
                _crewFullName = value;
                RaisePropertyChanged(() => CrewFullName);
            }
        }
        /// <summary>
        /// The setter raises a notification on every write and never touches the entity or the
        /// dirty state.
        /// </summary>
        public bool IsCrewSelectionEnable
        {
            get { return _isCrewSelectionEnable; }
            set
            {
                _isCrewSelectionEnable = value;
                RaisePropertyChanged(() => IsCrewSelectionEnable);
            }
        }

        /// <summary>
        /// The empty entity comes with a navigation context, and true is passed for
        /// isStartMarkingDirty. The names are not built, so CrewFullName stays null rather than
        /// empty.
        /// </summary>
        public OnboardCrewSearchResponseViewModel(INavigationContext context)
            : base(new OnboardCrewSearchResponse(), context, true, true, true)
        {
        }

        /// <summary>
        /// Same as the context-only constructor, except that the caller chooses
        /// isStartMarkingDirty; the names are again not built.
        /// </summary>
        public OnboardCrewSearchResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new OnboardCrewSearchResponse(), context, true, isStartMarkingDirty, true)
        {
        }
    }
}
