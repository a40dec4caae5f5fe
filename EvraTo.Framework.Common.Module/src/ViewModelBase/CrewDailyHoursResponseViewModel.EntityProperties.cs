/*
 * Presents one CrewDailyHoursResponse record, with its crew, department, rank, regime, set and
 * team fields, as properties a view can bind to. A setter stores the value and calls
 * AddConditionalIsDirty only when object.Equals sees a difference. CrewMonthHistory is kept on the
 * entity, while CrewHoursStatHistory is a separate wrapper held in a field of its own that never
 * marks the record dirty. Every constructor except the parameterless one reaches OnInitialised,
 * and the Action overload stores its callback only after that chain has finished.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a CrewDailyHoursResponse for binding. Every setter writes straight to Entity and does
    /// nothing when Entity is null, and the getters then return null, false or a default value.
    /// Each instance built with a context also owns a CrewHoursStatHistory child wrapper for the
    /// month history.
    /// </summary>
    public partial class CrewDailyHoursResponseViewModel : BaseEntityWrapper<CrewDailyHoursResponse>
    {

        #region [Private Variables]
        #endregion [Private Variables]
        #region [Public Properties]

        #region DB field properties

        /// <summary>
        /// The getter reads null both for a missing Entity and for a stored null, so a binding
        /// cannot tell the two apart.
        /// </summary>
        public string WrkId
        {
            get { return Entity != null ? Entity.WrkId : null; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares by value, also for boxed DateTime and bool values, so
                    // assigning the same value does not call AddConditionalIsDirty.
                    if (!object.Equals(Entity.WrkId, value))
                    {
                        Entity.WrkId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised on every set while Entity exists, even when the value was unchanged,
                    // so bindings refresh without the record being marked changed.
                    RaisePropertyChanged(() => WrkId);
                }
            }
        }
        /// <summary>
        /// Example: with CrewId "C7" stored, assigning a new string "C7" compares equal by content,
        /// so nothing is marked dirty. Assigning null over "C7" is a change, so it is stored and
        /// marks the record dirty.
        /// </summary>
        public string CrewId
        {
            get { return Entity != null ? Entity.CrewId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }
        /// <summary>
        /// Compared and stored apart from CrewId. Changing CrewId leaves CrewIdTp as it was, and
        /// each property notifies only for itself.
        /// </summary>
        public string CrewIdTp
        {
            get { return Entity != null ? Entity.CrewIdTp : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewIdTp, value))
                    {
                        Entity.CrewIdTp = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewIdTp);
                }
            }
        }
        /// <summary>
        /// DepId, Department and DepartmentShortCode are independent. For example, changing DepId
        /// from "D1" to "D2" marks dirty and notifies DepId only, so a label bound to Department
        /// keeps its old text until Department is also set.
        /// </summary>
        public string DepId
        {
            get { return Entity != null ? Entity.DepId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepId, value))
                    {
                        Entity.DepId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepId);
                }
            }
        }
        /// <summary>
        /// RnkId, RankDescription and RankShortCode follow the same rule, and each setter touches
        /// only its own field.
        /// </summary>
        public string RnkId
        {
            get { return Entity != null ? Entity.RnkId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RnkId, value))
                    {
                        Entity.RnkId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RnkId);
                }
            }
        }
        /// <summary>
        /// RgmId and RegimeName are likewise separate, so changing one leaves the other as it was.
        /// </summary>
        public string RgmId
        {
            get { return Entity != null ? Entity.RgmId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RgmId, value))
                    {
                        Entity.RgmId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RgmId);
                }
            }
        }
        public string RegimeName
        {
            get { return Entity != null ? Entity.RegimeName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RegimeName, value))
                    {
                        Entity.RegimeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RegimeName);
                }
            }
        }
        /// <summary>
        /// Each name part has its own setter and notification. Setting FirstName raises a change
        /// only for FirstName, never for MiddleName, Surname or any joined name.
        /// </summary>
        public string FirstName
        {
            get { return Entity != null ? Entity.FirstName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FirstName, value))
                    {
                        Entity.FirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FirstName);
                }
            }
        }
        public string MiddleName
        {
            get { return Entity != null ? Entity.MiddleName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MiddleName, value))
                    {
                        Entity.MiddleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MiddleName);
                }
            }
        }
        public string Surname
        {
            get { return Entity != null ? Entity.Surname : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Surname, value))
                    {
                        Entity.Surname = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Surname);
                }
            }
        }
        public string Department
        {
            get { return Entity != null ? Entity.Department : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Department, value))
                    {
                        Entity.Department = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Department);
                }
            }
        }
        public string DepartmentShortCode
        {
            get { return Entity != null ? Entity.DepartmentShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepartmentShortCode, value))
                    {
                        Entity.DepartmentShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentShortCode);
                }
            }
        }
        /// <summary>
        /// This is a case-sensitive string compare, so changing only the letter case, such as
        /// "Master" to "MASTER", counts as a change and marks the record dirty.
        /// </summary>
        public string RankDescription
        {
            get { return Entity != null ? Entity.RankDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }
        /// <summary>
        /// An empty string and null differ under object.Equals, so clearing a stored null to ""
        /// marks the record dirty, although both may look blank in a view.
        /// </summary>
        public string RankShortCode
        {
            get { return Entity != null ? Entity.RankShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }
        /// <summary>
        /// Reads false with no Entity, the same as a stored false.
        /// </summary>
        public Boolean IsSyncedCrewMember
        {
            get { return Entity != null ? Entity.IsSyncedCrewMember : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsSyncedCrewMember, value))
                    {
                        Entity.IsSyncedCrewMember = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSyncedCrewMember);
                }
            }
        }
        /// <summary>
        /// Assigning a new history here does not rebuild CrewHoursStatHistory. That wrapper keeps
        /// the object chosen in OnInitialised at construction.
        /// </summary>
        public CrewMonthHistoryResponse CrewMonthHistory
        {
            get { return Entity != null ? Entity.CrewMonthHistory : null; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals falls back to CrewMonthHistoryResponse's own Equals. Unless
                    // that type overrides it, this is a reference check, so assigning a new but
                    // identical-looking instance marks the record dirty.
                    if (!object.Equals(Entity.CrewMonthHistory, value))
                    {
                        Entity.CrewMonthHistory = value;
                        AddConditionalIsDirty();
                    }
                    // Notifies only for CrewMonthHistory, and nothing here raises a change for
                    // CrewHoursStatHistory.
                    RaisePropertyChanged(() => CrewMonthHistory);
                }
            }
        }
          /// <summary>
          /// Like IsSyncedCrewMember, this reads false both with no Entity and for a stored false.
          /// </summary>
          public Boolean IsActive
        {
            get { return Entity != null ? Entity.IsActive : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }
         public string SetId
        {
            get { return Entity != null ? Entity.SetId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SetId, value))
                    {
                        Entity.SetId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SetId);
                }
            }
        }
         public string SvlId
        {
            get { return Entity != null ? Entity.SvlId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvlId, value))
                    {
                        Entity.SvlId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SvlId);
                }
            }
        }
         public string TeamName
        {
            get { return Entity != null ? Entity.TeamName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TeamName, value))
                    {
                        Entity.TeamName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TeamName);
                }
            }
        }
        #endregion

        #region Non DB field properties

        #endregion

        #endregion [Public Properties]

        #region CONSTRUCTORS

        /// <summary>
        /// The entity constructors default isStartMarkingDirty to true. They run OnInitialised, so
        /// CrewHoursStatHistory is set once construction ends.
        /// </summary>
        public CrewDailyHoursResponseViewModel(CrewDailyHoursResponse entity, INavigationContext context) : this(entity, context, true) { }
        /// <summary>
        /// Passes false as the third base argument for a supplied entity, where the new-entity
        /// constructor passes true. Both pass true for validateOnPropertyChanged.
        /// </summary>
        public CrewDailyHoursResponseViewModel(CrewDailyHoursResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            // Runs after the base constructor has taken the entity. The two-argument and Action
            // overloads chain here, so each of them runs it exactly once too.
            OnInitialised();
        }

        /// <summary>
        /// Chains with isStartMarkingDirty true, so a view model made from a context alone starts
        /// from a new record.
        /// </summary>
        public CrewDailyHoursResponseViewModel(INavigationContext context)
            : this(context, true)
        { }
        /// <summary>
        /// Starts from a newly created CrewDailyHoursResponse. OnInitialised still runs, so the
        /// history wrapper exists even for a new record.
        /// </summary>
        public CrewDailyHoursResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewDailyHoursResponse() { }, context, true, isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            OnInitialised();
        }

        /// <summary>
        /// OnInitialised is not called here, so CrewHoursStatHistory stays null for instances made
        /// this way.
        /// </summary>
        public CrewDailyHoursResponseViewModel()
        { }

        #endregion CONSTRUCTORS

        #region DATAGRID COLLECTIONS

        /// <summary>
        /// Not backed by Entity, so setting it never calls AddConditionalIsDirty and it is not one
        /// of the record's stored fields. It reads null until something assigns it.
        /// </summary>
        public CrewMonthHistoryResponseViewModel CrewHoursStatHistory
        {
            get { return _crewHoursStatHistory; }
            // MVVM Light's Set raises PropertyChanged only when the new reference differs from the
            // stored one.
            set { Set(() => CrewHoursStatHistory, ref _crewHoursStatHistory, value); }
        }
        #endregion

        #region CRUD COMMANDS


        #endregion CRUD COMMANDS

        #region CUSTOM COMMANDS


        #endregion CUSTOM COMMANDS

        #region VALIDATION RULES


        #endregion VALIDATION RULES

        #region CUSTOM METHODS

        #endregion
        #region SERVICE METHODS

        /// <summary>
        /// Chains to the two-argument constructor first, so OnInitialised has already built the
        /// child before the callback is stored. See OnInitialised for how the child still reaches
        /// it.
        /// </summary>
        public CrewDailyHoursResponseViewModel(CrewDailyHoursResponse entity, INavigationContext context, Action onIsWorkAndRestRecordUpdated)
            : this(entity, context)
        {
            // Stored after the chained constructors finish, so this field is still unassigned
            // while OnInitialised runs. No other constructor sets it, so only instances built
            // through this overload carry the callback.
            _onIsWorkAndRestRecordUpdated = onIsWorkAndRestRecordUpdated;
        }

        #endregion
    }
}
