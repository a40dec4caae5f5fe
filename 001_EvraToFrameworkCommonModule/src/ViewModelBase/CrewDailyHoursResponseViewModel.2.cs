using System;
using System.Linq.Expressions;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.ShipSure.Types;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Utilities.Extensions;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a CrewDailyHoursResponse for binding. Every setter writes straight to Entity and does
    /// nothing when Entity is null, and the getters then return null, false or a default value.
    /// Each instance built with a context also owns a CrewHoursStatHistory child wrapper for the
    /// month history.
    /// </summary>
    public class CrewDailyHoursResponseViewModel : BaseEntityWrapper<CrewDailyHoursResponse>
    {
        #region [Private Variables]

        private CrewMonthHistoryResponseViewModel _crewHoursStatHistory;
        private Action _onIsWorkAndRestRecordUpdated;
        #endregion [Private Variables]
        #region [Public Properties]

        #region DB field properties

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
        public DateTime StartDate
        {
            // With no Entity this reads DateTime.MinValue, the default of DateTime.
            get { return Entity != null ? Entity.StartDate : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }
        public DateTime EndDate
        {
            get { return Entity != null ? Entity.EndDate : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndDate);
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
        public Nullable<Boolean> IsWeekError
        {
            // Nullable here, so with no Entity the getter returns null rather than false.
            // CrewErrorsViewModel.IsWeekError is a plain bool.
            get { return Entity != null ? Entity.IsWeekError : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsWeekError, value))
                    {
                        Entity.IsWeekError = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsWeekError);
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
                    if (!object.Equals(Entity.CrewMonthHistory, value))
                    {
                        Entity.CrewMonthHistory = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewMonthHistory);
                }
            }
        }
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
        public CrewDailyHoursResponseViewModel(CrewDailyHoursResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, enableAutoClone: true)
        {
            OnInitialised();
        }

        public CrewDailyHoursResponseViewModel(INavigationContext context)
            : this(context, true)
        { }
        /// <summary>
        /// Starts from a newly created CrewDailyHoursResponse. OnInitialised still runs, so the
        /// history wrapper exists even for a new record.
        /// </summary>
        public CrewDailyHoursResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewDailyHoursResponse() { }, context, true, isStartMarkingDirty, enableAutoClone: true)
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

        /// <summary>
        /// Always leaves CrewHoursStatHistory set. An existing month history is wrapped as is.
        /// Otherwise a placeholder is wrapped with no approval date, an empty comment and all 48
        /// counters at zero, one per half hour of a day (48 × 30 min = 24 h).
        /// </summary>
        private void OnInitialised()
        {
            if (CrewMonthHistory != null)
            {
                // The method OnIsWorkAndRestRecordUpdated is passed, not the field. The
                // constructor that takes a callback stores it only after this runs. The method
                // reads the field at call time, so the child still reaches that callback.
                CrewHoursStatHistory = new CrewMonthHistoryResponseViewModel(CrewMonthHistory, NavigationContext, OnIsWorkAndRestRecordUpdated, false);
            }
            else
            {
                // The placeholder is not written back to Entity, so CrewMonthHistory keeps
                // returning null and the record holds no reference to it.
                CrewHoursStatHistory = new CrewMonthHistoryResponseViewModel(new CrewMonthHistoryResponse
                {
                    ApprovedDate = null,
                    Comment = string.Empty,
                    CommentCount = 0,
                    HourCount1 = 0,
                    HourCount2 = 0,
                    HourCount3 = 0,
                    HourCount4 = 0,
                    HourCount5 = 0,
                    HourCount6 = 0,
                    HourCount7 = 0,
                    HourCount8 = 0,
                    HourCount9 = 0,
                    HourCount10 = 0,
                    HourCount11 = 0,
                    HourCount12 = 0,
                    HourCount13 = 0,
                    HourCount14 = 0,
                    HourCount15 = 0,
                    HourCount16 = 0,
                    HourCount17 = 0,
                    HourCount18 = 0,
                    HourCount19 = 0,
                    HourCount20 = 0,
                    HourCount21 = 0,
                    HourCount22 = 0,
                    HourCount23 = 0,
                    HourCount24 = 0,
                    HourCount25 = 0,
                    HourCount26 = 0,
                    HourCount27 = 0,
                    HourCount28 = 0,
                    HourCount29 = 0,
                    HourCount30 = 0,
                    HourCount31 = 0,
                    HourCount32 = 0,
                    HourCount33 = 0,
                    HourCount34 = 0,
                    HourCount35 = 0,
                    HourCount36 = 0,
                    HourCount37 = 0,
                    HourCount38 = 0,
                    HourCount39 = 0,
                    HourCount40 = 0,
                    HourCount41 = 0,
                    HourCount42 = 0,
                    HourCount43 = 0,
                    HourCount44 = 0,
                    HourCount45 = 0,
                    HourCount46 = 0,
                    HourCount47 = 0,
                    HourCount48 = 0,

                    IsWatch = false
                }
                , NavigationContext, OnIsWorkAndRestRecordUpdated, false);
            }
        }

        #region DATAGRID COLLECTIONS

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
            _onIsWorkAndRestRecordUpdated = onIsWorkAndRestRecordUpdated;
        }
        /// <summary>
        /// Calls the parent view model's callback when the work and rest record has been modified
        /// </summary>
        private void OnIsWorkAndRestRecordUpdated()
        {
            // The field is null for instances built without a callback and after Cleanup.
            if (_onIsWorkAndRestRecordUpdated != null)
            {
                _onIsWorkAndRestRecordUpdated();
            }
        }
        #endregion

        ///<summary>
        /// Override Cleanup() method To Free Up weak action and Underlying Viewmodel
        /// Crew Monthly History View Model
        /// </summary>
        public override void Cleanup()
        {
            // Cleanup on Crew History ViewModel
            if (_crewHoursStatHistory != null)
            {
                // Cleaned before base.Cleanup. The field is nulled so a repeated Cleanup call
                // skips the child.
                _crewHoursStatHistory.Cleanup();
                _crewHoursStatHistory = null;
            }

            // Clean up the record updated callback
            if (_onIsWorkAndRestRecordUpdated != null)
                _onIsWorkAndRestRecordUpdated = null;

            base.Cleanup();
        }
    }
}
