/*
 * Wraps a crew status-tracker step entity so a view can bind to its crew and rank fields, and adds
 * a display name, CrewFullName, built from the crew's last and first names. Each entity-backed
 * property reads straight from Entity and writes through one pattern: a Changing hook that may
 * rewrite the value, then an equality check, the write, dirty marking and a Changed hook, then a
 * change notification. Both constructors end in OnInitialised, which builds the display name once
 * from whatever names the entity holds at that moment.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.WorkPlanning
{
    using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Specialised version of the <see cref="WorkPlanningStatusTrackerStepDetailResponse"/> entity wrapper.
    /// </summary>
    public partial class WorkPlanningStatusTrackerStepDetailResponseViewModel : BaseEntityWrapper<WorkPlanningStatusTrackerStepDetailResponse>
    {
        #region Public properties

        /// <summary>
        /// Will give the details for crwid
        /// </summary>
        public string CrwId
        {
            // Returns null while no entity is wrapped, so bindings see an empty value rather than
            // an exception.
            get => Entity?.CrwId;
            // All eight entity-backed setters follow this shape; a change made here should be
            // copied to the others to keep them consistent.
            set
            {
                // With no entity the assignment is dropped without error and no notification is
                // raised.
                if (Entity != null)
                {
                    // The hook receives the value by ref, so it can replace it before the
                    // comparison and the write below.
                    OnCrwIdChanging(ref value);
                    // Equal values skip the write, the dirty marking and the Changed hook, so
                    // assigning the same value again leaves the wrapper clean.
                    if (!Equals(Entity.CrwId, value))
                    {
                        Entity.CrwId = value;
                        AddConditionalIsDirty();
                        OnCrwIdChanged();
                    }

                    // Raised even when the value was equal, so bound views re-read the property
                    // after every assignment made while an entity is present.
                    RaisePropertyChanged(() => CrwId);
                }
            }
        }

        /// <summary>
        /// Will give the details for crwidtp
        /// </summary>
        public string CrwIdTp
        {
            get => Entity?.CrwIdTp;
            set
            {
                if (Entity != null)
                {
                    OnCrwIdTpChanging(ref value);
                    if (!Equals(Entity.CrwIdTp, value))
                    {
                        Entity.CrwIdTp = value;
                        AddConditionalIsDirty();
                        OnCrwIdTpChanged();
                    }

                    RaisePropertyChanged(() => CrwIdTp);
                }
            }
        }

        /// <summary>
        /// Will give the details for crewfirstname
        /// </summary>
        public string CrewFirstName
        {
            get => Entity?.CrewFirstName;
            set
            {
                if (Entity != null)
                {
                    OnCrewFirstNameChanging(ref value);
                    if (!Equals(Entity.CrewFirstName, value))
                    {
                        Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                        OnCrewFirstNameChanged();
                    }

                    RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }

        /// <summary>
        /// Will give the details for crewmiddlename
        /// </summary>
        public string CrewMiddleName
        {
            get => Entity?.CrewMiddleName;
            set
            {
                if (Entity != null)
                {
                    OnCrewMiddleNameChanging(ref value);
                    if (!Equals(Entity.CrewMiddleName, value))
                    {
                        Entity.CrewMiddleName = value;
                        AddConditionalIsDirty();
                        OnCrewMiddleNameChanged();
                    }

                    RaisePropertyChanged(() => CrewMiddleName);
                }
            }
        }

        /// <summary>
        /// Will give the details for crewlastname
        /// </summary>
        public string CrewLastName
        {
            get => Entity?.CrewLastName;
            set
            {
                if (Entity != null)
                {
                    OnCrewLastNameChanging(ref value);
                    if (!Equals(Entity.CrewLastName, value))
                    {
                        Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                        OnCrewLastNameChanged();
                    }

                    RaisePropertyChanged(() => CrewLastName);
                }
            }
        }

        /// <summary>
        /// Will give the details for rnkid
        /// </summary>
        public string RnkId
        {
            get => Entity?.RnkId;
            set
            {
                if (Entity != null)
                {
                    OnRnkIdChanging(ref value);
                    if (!Equals(Entity.RnkId, value))
                    {
                        Entity.RnkId = value;
                        AddConditionalIsDirty();
                        OnRnkIdChanged();
                    }

                    RaisePropertyChanged(() => RnkId);
                }
            }
        }

        /// <summary>
        /// Will give the details for rnkname
        /// </summary>
        public string RnkName
        {
            get => Entity?.RnkName;
            set
            {
                if (Entity != null)
                {
                    OnRnkNameChanging(ref value);
                    if (!Equals(Entity.RnkName, value))
                    {
                        Entity.RnkName = value;
                        AddConditionalIsDirty();
                        OnRnkNameChanged();
                    }

                    RaisePropertyChanged(() => RnkName);
                }
            }
        }

        /// <summary>
        /// Will give the details for rnkshortcode
        /// </summary>
        public string RnkShortCode
        {
            get => Entity?.RnkShortCode;
            set
            {
                if (Entity != null)
                {
                    OnRnkShortCodeChanging(ref value);
                    if (!Equals(Entity.RnkShortCode, value))
                    {
                        Entity.RnkShortCode = value;
                        AddConditionalIsDirty();
                        OnRnkShortCodeChanged();
                    }

                    RaisePropertyChanged(() => RnkShortCode);
                }
            }
        }

        /// <summary>
        /// Not stored on the entity; it lives only in this wrapper and is filled by OnInitialised
        /// or by assigning CrewFullName.
        /// </summary>
        private string _crewFullName;
        /// <summary>
        /// Will give the details for CrewFullName
        /// </summary>
        public string CrewFullName
        {
            get => _crewFullName;
            set => Set(() => CrewFullName, ref _crewFullName, value);
        }


        #endregion Public properties


        #region Constructors

        /// <summary>
        /// Wraps an entity that already exists; the third base argument is false here and true in
        /// the constructor that creates a new entity.
        /// </summary>
        public WorkPlanningStatusTrackerStepDetailResponseViewModel(WorkPlanningStatusTrackerStepDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Creates a fresh, empty entity, so OnInitialised finds no names and CrewFullName stays
        /// null until it is assigned.
        /// </summary>
        public WorkPlanningStatusTrackerStepDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty) :
            base(new WorkPlanningStatusTrackerStepDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        #endregion Constructors



        /// <summary>
        /// Runs only from the constructors, so later edits to CrewFirstName or CrewLastName do not
        /// rebuild CrewFullName; the middle name is never used.
        /// </summary>
        private void OnInitialised()
        {
            // With last name "Smith" and first name "Ann" the result is "Smith, Ann"; with only
            // "Smith" it is "Smith"; with only "Ann" it is "Ann"; if both are blank the field
            // keeps its current value.
            if (!string.IsNullOrWhiteSpace(CrewLastName) && !string.IsNullOrWhiteSpace(CrewFirstName))
            {
                // Writes the field directly instead of going through the property setter, so one
                // notification is raised below whichever branch was taken.
                _crewFullName = $"{CrewLastName}, {CrewFirstName}";
            }
            else if (!string.IsNullOrWhiteSpace(CrewLastName))
                _crewFullName = CrewLastName;
            else if (!string.IsNullOrWhiteSpace(CrewFirstName))
                _crewFullName = CrewFirstName;

            RaisePropertyChanged(() => CrewFullName);
        }
        /// <summary>
        /// Per-property hooks called by the setters above; each Changing hook can alter the
        /// incoming value by ref, and each Changed hook runs only after a real change has been
        /// written to the entity.
        /// </summary>
        partial void OnCrwIdChanging(ref string value);
        partial void OnCrwIdChanged();
        partial void OnCrwIdTpChanging(ref string value);
        partial void OnCrwIdTpChanged();
        partial void OnCrewFirstNameChanging(ref string value);
        partial void OnCrewFirstNameChanged();
        partial void OnCrewMiddleNameChanging(ref string value);
        partial void OnCrewMiddleNameChanged();
        partial void OnCrewLastNameChanging(ref string value);
        partial void OnCrewLastNameChanged();
        partial void OnRnkIdChanging(ref string value);
        partial void OnRnkIdChanged();
        partial void OnRnkNameChanging(ref string value);
        partial void OnRnkNameChanged();
        partial void OnRnkShortCodeChanging(ref string value);
        partial void OnRnkShortCodeChanged();
    }
}
