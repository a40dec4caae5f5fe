/*
 * Presents one crew member linked to an expense. Six text fields (CrewId, FirstName, LastName,
 * PersonalCompanyNumber, Nationality and CrewStatus) read from and write to the wrapped
 * ExpenseLinkedCrewsResponse. FullName and PcnForegroundColor are held in backing fields on the
 * view model and never reach the entity. Every constructor that takes a navigation context runs
 * OnInitialised once the base call has returned. The entity-taking constructors pass false as the
 * third base argument, while the context-only ones build an empty entity and pass true.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewExpenses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;
using System.Windows;

namespace EvraTo.Framework.Common.Module.ViewModelBase.CrewMaintenance
{
    /// <summary>
    /// Wraps an ExpenseLinkedCrewsResponse for display. Entity-backed setters mark the view model
    /// dirty only when the value actually changes. When Entity is null, assignments are dropped and
    /// getters return null.
    /// </summary>
    public partial class ExpenseLinkedCrewsResponseViewModel : BaseEntityWrapper<ExpenseLinkedCrewsResponse>
    {
        #region crewID
        public string CrewId
        {
            // A missing entity and a stored null CrewId both read as null, so a binding cannot
            // tell them apart.
            get { return Entity == null ? null : Entity.CrewId; }
            set
            {
                if (Entity != null)
                {
                    // Strings compare by content and case-sensitively. Null and an empty string
                    // count as different values, so replacing null with "" marks the record dirty.
                    if (!Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value is unchanged, so bindings refresh on every
                    // assignment while an entity is present.
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }
        #endregion

        #region First Name

        public string FirstName
        {
            get { return Entity == null ? null : Entity.FirstName; }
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

        #endregion
        /// <summary>
        /// FullName is held on the view model only. It is not written to the entity, and the
        /// FirstName and LastName setters never update it, so it keeps whatever was last assigned.
        /// </summary>
        public string FullName
        {
            get
            {
                return this._fullName;
            }
            set
            {
                Set(() => this.FullName, ref this._fullName, value);
            }
        }

        #region Last Name

        public string LastName
        {
            get { return Entity == null ? null : Entity.LastName; }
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

        #endregion

        #region PersonalCompanyNumber

        public string PersonalCompanyNumber
        {
            get { return Entity == null ? null : Entity.PersonalCompanyNumber; }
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

        #endregion
        /// <summary>
        /// PcnForegroundColor is a display value stored here. The PersonalCompanyNumber setter does
        /// not touch it, and assigning it neither changes the entity nor marks the record dirty.
        /// </summary>
        public KPI PcnForegroundColor
        {
            get
            {
                return _pcnForegroundColor;
            }
            set
            {
                Set(() => PcnForegroundColor, ref _pcnForegroundColor, value);
            }
        }

        #region Nationality

        public string Nationality
        {
            get { return Entity == null ? null : Entity.Nationality; }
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

        #endregion

        #region CrewStatus

        public string CrewStatus
        {
            get { return Entity == null ? null : Entity.CrewStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewStatus, value))
                    {
                        Entity.CrewStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewStatus);
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Chains to the three-argument constructor with isStartMarkingDirty set to true.
        /// </summary>
        public ExpenseLinkedCrewsResponseViewModel(ExpenseLinkedCrewsResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument for an entity supplied by the caller, then runs
        /// OnInitialised after the base constructor has finished.
        /// </summary>
        public ExpenseLinkedCrewsResponseViewModel(ExpenseLinkedCrewsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        public ExpenseLinkedCrewsResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Builds a new ExpenseLinkedCrewsResponse and passes true as the third base argument, the
        /// reverse of the entity-taking constructor.
        /// </summary>
        public ExpenseLinkedCrewsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ExpenseLinkedCrewsResponse(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, so FullName stays null and PcnForegroundColor keeps its default.
        /// </summary>
        public ExpenseLinkedCrewsResponseViewModel()
            : base()
        {
        }

        #endregion
    }
}
