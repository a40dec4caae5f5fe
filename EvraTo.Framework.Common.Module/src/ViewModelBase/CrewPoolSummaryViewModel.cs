/*
 * Wraps a CrewPoolSummary entity for binding. Each entity-backed property reads through to the
 * entity, writes back only when the value differs, marks the wrapper dirty through
 * AddConditionalIsDirty and raises PropertyChanged. OnInitialised derives PoolTypeDescription and
 * IsShowVesselCount from CrewPoolType. It runs from the constructors that take a context, and
 * again from the CrewPoolType setter when the value changes. PlanningCrewPoolUserDetailCommand
 * starts GetPlanningCrewPoolUserDetail, which replaces PlanningCrewPoolUserDetailList with a fresh
 * collection and fills it from the crewing data service, sorted by display name. Cleanup releases
 * that list, the detail and the cached command before handing over to the base class.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using CrewPoolTypes = EvraTo.DataServices.Shared.Enumerations.Crew.CrewPoolType;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewPoolSummaryViewModel : BaseEntityWrapper<CrewPoolSummary>
    {
        /// <summary>
        /// Leaves construction to the base class's parameterless constructor and does not run
        /// OnInitialised. PoolTypeDescription therefore stays null and IsShowVesselCount false
        /// until a changing CrewPoolType set runs it.
        /// </summary>
        public CrewPoolSummaryViewModel()
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CrewPoolSummaryViewModel(CrewPoolSummary entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CrewPoolSummaryViewModel(CrewPoolSummary entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor, so OnInitialised reads the pool type of the wrapped
            // entity. The third base argument is false here and true in the new-entity
            // constructor.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public CrewPoolSummaryViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Both fields are set only by OnInitialised, so they reflect the current pool type.
        /// </summary>
        private bool _isShowVesselCount;
        private string _poolTypeDescription;
        /// <summary>
        /// Replaced wholesale on every load by GetPlanningCrewPoolUserDetail, and released and
        /// nulled in Cleanup.
        /// </summary>
        private SpecialisedObservableCollection<CrewPoolUserDetail> _planningCrewPoolUserDetailList;
        /// <summary>
        /// Created lazily by PlanningCrewPoolUserDetailCommand and cached. Cleanup sets it back to
        /// null, so a later access builds a new command.
        /// </summary>
        private RelayCommand _planningCrewPoolUserDetailCommand;

        #region Properties

        /// <summary>
        /// Every entity-backed property below follows this pattern. With a null Entity the getter
        /// returns the type default and the setter does nothing, not even raise PropertyChanged.
        /// With an entity, the value is written and AddConditionalIsDirty is called only when
        /// object.Equals reports a difference, but PropertyChanged is raised either way. Setting
        /// "A" over "A" notifies bindings without marking anything dirty.
        /// </summary>
        public string CrewPoolId
        {
            get
            {
                return Entity != null ? Entity.CrewPoolId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPoolId, value))
                    {
                        Entity.CrewPoolId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPoolId);
                }
            }
        }
        public string CrewPoolDescription
        {
            get
            {
                return Entity != null ? Entity.CrewPoolDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPoolDescription, value))
                    {
                        Entity.CrewPoolDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPoolDescription);
                }
            }
        }
        /// <summary>
        /// Returns 0 when there is no entity; with an entity, a changed value also re-runs
        /// OnInitialised.
        /// </summary>
        public int CrewPoolType
        {
            get
            {
                return Entity != null ? Entity.CrewPoolType : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPoolType, value))
                    {
                        Entity.CrewPoolType = value;
                        AddConditionalIsDirty();
                        // Runs after the entity holds the new type and before the CrewPoolType
                        // notification, so PoolTypeDescription and IsShowVesselCount raise their
                        // own notifications first. Setting the same type again skips it.
                        OnInitialised();
                    }
                    RaisePropertyChanged(() => CrewPoolType);
                }
            }
        }
        /// <summary>
        /// Stored and compared independently of CrewPoolType, and changing one does not update the
        /// other. OnInitialised writes PoolTypeDescription, not this property.
        /// </summary>
        public string CrewPoolTypeDescription
        {
            get
            {
                return Entity != null ? Entity.CrewPoolTypeDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPoolTypeDescription, value))
                    {
                        Entity.CrewPoolTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPoolTypeDescription);
                }
            }
        }
        public string SiteId
        {
            get
            {
                return Entity != null ? Entity.SiteId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SiteId, value))
                    {
                        Entity.SiteId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SiteId);
                }
            }
        }
        public string SiteName
        {
            get
            {
                return Entity != null ? Entity.SiteName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SiteName, value))
                    {
                        Entity.SiteName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SiteName);
                }
            }
        }
        public bool IsActive
        {
            get
            {
                return Entity != null ? Entity.IsActive : false;
            }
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
        public int NumberOfVessels
        {
            get
            {
                return Entity != null ? Entity.NumberOfVessels : 0;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals boxes both ints, so setting 3 over 3 counts as equal and does
                    // not mark the wrapper dirty.
                    if (!object.Equals(Entity.NumberOfVessels, value))
                    {
                        Entity.NumberOfVessels = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NumberOfVessels);
                }
            }
        }
        public string ManagerName
        {
            get
            {
                return Entity != null ? Entity.ManagerName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ManagerName, value))
                    {
                        Entity.ManagerName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManagerName);
                }
            }
        }
        public bool CellDefault
        {
            get
            {
                return Entity != null ? Entity.CellDefault : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CellDefault, value))
                    {
                        Entity.CellDefault = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CellDefault);
                }
            }
        }
        public string MemberRole
        {
            get
            {
                return Entity != null ? Entity.MemberRole : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MemberRole, value))
                    {
                        Entity.MemberRole = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MemberRole);
                }
            }
        }
        public string UserLocation
        {
            get
            {
                return Entity != null ? Entity.UserLocation : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserLocation, value))
                    {
                        Entity.UserLocation = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserLocation);
                }
            }
        }
        public string UserEmailId
        {
            get
            {
                return Entity != null ? Entity.UserEmailId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserEmailId, value))
                    {
                        Entity.UserEmailId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserEmailId);
                }
            }
        }
        public string UserMobileNumber
        {
            get
            {
                return Entity != null ? Entity.UserMobileNumber : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserMobileNumber, value))
                    {
                        Entity.UserMobileNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserMobileNumber);
                }
            }
        }
        public string UserId
        {
            get
            {
                return Entity != null ? Entity.UserId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserId, value))
                    {
                        Entity.UserId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserId);
                }
            }
        }
        public string PoolEmailAddress
        {
            get
            {
                return Entity != null ? Entity.PoolEmailAddress : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PoolEmailAddress, value))
                    {
                        Entity.PoolEmailAddress = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PoolEmailAddress);
                }
            }
        }
        public string TeamsEmailAddress
        {
            get
            {
                return Entity != null ? Entity.TeamsEmailAddress : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TeamsEmailAddress, value))
                    {
                        Entity.TeamsEmailAddress = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TeamsEmailAddress);
                }
            }
        }
        public bool IsVesselAllocationRestricted
        {
            get
            {
                return Entity != null ? Entity.IsVesselAllocationRestricted : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsVesselAllocationRestricted, value))
                    {
                        Entity.IsVesselAllocationRestricted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsVesselAllocationRestricted);
                }
            }
        }
        #endregion

        #region  Constructor
        /// <summary>
        /// The wrapper always starts from a new, empty CrewPoolSummary. OnInitialised runs here
        /// and again whenever CrewPoolType changes.
        /// </summary>
        public CrewPoolSummaryViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewPoolSummary(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        #endregion

        #region Methods
        /// <summary>
        /// This runs from the constructor and whenever CrewPoolType changes, recomputing
        /// PoolTypeDescription and IsShowVesselCount.
        /// </summary>
        private void OnInitialised()
        {
            // Cleared first so that only the Planning and CMP branches leave it true. Every other
            // type, including one that matches no branch, ends with false.
            IsShowVesselCount = false;
            // The integer type is turned into its decimal text and compared as a string with the
            // key EnumsHelper.GetKeyValue gives for each CrewPoolTypes member. The branches are
            // tried in order and the first match wins. No branch resets PoolTypeDescription, so a
            // type that matches none of the four keeps the previous description, or null on the
            // first run.
            if (CrewPoolType.ToString() == EnumsHelper.GetKeyValue(CrewPoolTypes.Mobilisation))
            {
                PoolTypeDescription = "Mobilisation Cell Manager";
            }
            else if (CrewPoolType.ToString() == EnumsHelper.GetKeyValue(CrewPoolTypes.Planning))
            {
                PoolTypeDescription = "Planning Cell Manager";
                // Planning and CMP are the two types that set IsShowVesselCount; Mobilisation and
                // Queue keep the false set above.
                IsShowVesselCount = true;
            }
            else if (CrewPoolType.ToString() == EnumsHelper.GetKeyValue(CrewPoolTypes.Queue))
            {
                PoolTypeDescription = "Queue Cell Manager";
            }
            else if (CrewPoolType.ToString() == EnumsHelper.GetKeyValue(CrewPoolTypes.CMP))
            {
                PoolTypeDescription = "CMP Cell Manager";
                IsShowVesselCount = true;
            }
        }
        #endregion

        #region commands
        public RelayCommand PlanningCrewPoolUserDetailCommand
        {
            get
            {
                // The ?? assignment builds the command on first access and returns the same
                // instance afterwards, until Cleanup clears the field.
                return _planningCrewPoolUserDetailCommand ?? (_planningCrewPoolUserDetailCommand = new RelayCommand(ShowPoolTeamMembers));
            }
        }
        #endregion
        #region Functions
        /// <summary>
        /// Loads the pool's team members into the list that shows them.
        /// </summary>
        private void ShowPoolTeamMembers()
        {
            // The returned task is discarded, so the command returns at once and progress shows
            // through the list's busy state. Any exception other than the cancellation caught
            // inside is not observed here.
            _ = GetPlanningCrewPoolUserDetail();
        }

        public async Task GetPlanningCrewPoolUserDetail()
        {
            // Releases any earlier token before this call creates its own. The new token goes to
            // the service call, and the OperationCanceledException it can raise is swallowed
            // below, so a cancelled load ends with the busy mark removed.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // Assigning null first raises a PropertyChanged with no list before the new list is
            // raised. The old collection is only dereferenced here.
            if (PlanningCrewPoolUserDetailList != null)
            {
                PlanningCrewPoolUserDetailList = null;
            }
            PlanningCrewPoolUserDetailList = new SpecialisedObservableCollection<CrewPoolUserDetail>(NavigationContext);
            // Marked busy before the try so the finally below always balances it, including when
            // CrewPoolId is blank and no call is made.
            PlanningCrewPoolUserDetailList.AddIsBusy();
            try
            {
                // A null, empty or whitespace id skips the service call and leaves an empty list.
                if (!string.IsNullOrWhiteSpace(CrewPoolId))
                {
                    List<CrewPoolUserDetail> tempList = await VMService.DataService.CrewingDataserviceAPI.GetCrewPoolUserDetailsByCplId(CrewPoolId, token);
                    // A null or empty result leaves the list empty. The list is checked again
                    // because it is read after the await, when Cleanup may have set it to null.
                    if (tempList != null && tempList.Any() && PlanningCrewPoolUserDetailList != null)
                    {
                        // Sorted ascending by UserDisplayName with the default string comparer, so
                        // users arriving as "b", "a", "c" are added as "a", "b", "c".
                        PlanningCrewPoolUserDetailList.AddRange(tempList.OrderBy(user => user.UserDisplayName).ToList());
                    }
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Reads the property again after the await, so RemoveIsBusy goes to whichever list
                // it holds now. The call is skipped when Cleanup has set the list to null
                // meanwhile.
                if (PlanningCrewPoolUserDetailList != null)
                {
                    PlanningCrewPoolUserDetailList.RemoveIsBusy();
                }
            }

        }
        /// <summary>
        /// Item cleanup runs before Clear so the items are still reachable; then the collection
        /// itself is cleaned and dropped. base.Cleanup runs last, after this wrapper's own members
        /// are released.
        /// </summary>
        public override void Cleanup()
        {
            if (PlanningCrewPoolUserDetailList != null)
            {
                PlanningCrewPoolUserDetailList.CleanupItems();
                PlanningCrewPoolUserDetailList.Clear();
                PlanningCrewPoolUserDetailList.Cleanup();
                PlanningCrewPoolUserDetailList = null;
            }
            if (CrewPoolDetail != null)
            {
                CrewPoolDetail = null;
            }
            // Dropping the cached command means a later read of PlanningCrewPoolUserDetailCommand
            // creates a new one.
            _planningCrewPoolUserDetailCommand = null;
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// This and the following notifying properties live on the wrapper only. Setting them
        /// raises PropertyChanged every time, even for an unchanged value, and never marks the
        /// wrapper dirty.
        /// </summary>
        public bool IsShowVesselCount
        {
            get { return _isShowVesselCount; }
            set
            {
                _isShowVesselCount = value;
                RaisePropertyChanged(() => IsShowVesselCount);
            }
        }

        /// <summary>
        /// Written by OnInitialised with one of four fixed texts, chosen by matching CrewPoolType.
        /// </summary>
        public string PoolTypeDescription
        {
            get { return _poolTypeDescription; }
            set
            {
                _poolTypeDescription = value;
                RaisePropertyChanged(() => PoolTypeDescription);
            }
        }

        /// <summary>
        /// Assigned twice per load by GetPlanningCrewPoolUserDetail (null, then the new list) and
        /// nulled by Cleanup, each time raising PropertyChanged.
        /// </summary>
        public SpecialisedObservableCollection<CrewPoolUserDetail> PlanningCrewPoolUserDetailList
        {
            get { return _planningCrewPoolUserDetailList; }
            set
            {
                _planningCrewPoolUserDetailList = value;
                RaisePropertyChanged(() => PlanningCrewPoolUserDetailList);
            }
        }

        /// <summary>
        /// Set to null by Cleanup. It is not part of the entity, so changing it does not affect
        /// dirty state.
        /// </summary>
        private CrewPoolDetail _crewPoolDetail;

        /// <summary>
        /// The detail of the pool, with its users.
        /// </summary>
        public CrewPoolDetail CrewPoolDetail
        {
            get { return _crewPoolDetail; }
            set
            {
                _crewPoolDetail = value;
                RaisePropertyChanged(() => CrewPoolDetail);
            }
        }
    }
}
