/*
 * Wraps a ReportCrewControlResponse entity so its crew fields (id, names, rank, nationality, PCN)
 * can be bound as notifying properties that write straight through to the entity. Each
 * entity-backed setter stores the value and adds a dirty mark only when it differs, then raises a
 * change notice either way. FullName is held in the wrapper's own field rather than on the entity.
 * The four constructors chain in pairs: callers either pass an existing entity or get a fresh
 * empty one, and isStartMarkingDirty defaults to true.
 */
using EvraTo.Contracts.Custom.Reporting;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ReportCrewControlResponseViewModel : BaseEntityWrapper<ReportCrewControlResponse>, IDragData
    {
        /// <summary>
        /// _fullName is declared here and not read in this part of the class.
        /// </summary>
        private string _fullName;

        /// <summary>
        /// The crew row wrappers follow the shared pattern: a null Entity gives null on read and
        /// ignores writes.
        /// </summary>
        public string CrewId
        {
            get => Entity == null ? null : Entity.CrewId;
            set
            {
                if (Entity != null)
                {
                    // Equals on strings is ordinal and case-sensitive, so changing only the case
                    // of a name still counts as a change and marks the row dirty.
                    if (!Equals(Entity.CrewId, value))
                    {
                        // The entity is written before AddConditionalIsDirty is called, and both
                        // run only on a real change; setting CrewId from null to "" counts as a
                        // change because Equals treats null and an empty string as different.
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    
                    // The notice is raised outside the change check, so assigning the current
                    // value again, for example CrewId "C100" over "C100", still refreshes bindings
                    // while leaving the dirty state alone.
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        public string ForeName
        {
            get => Entity == null ? null : Entity.ForeName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ForeName, value))
                    {
                        Entity.ForeName = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => ForeName);
                }
            }
        }

        public string SurName
        {
            get => Entity == null ? null : Entity.SurName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SurName, value))
                    {
                        Entity.SurName = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => SurName);
                }
            }
        }

        public string Rank
        {
            get => Entity == null ? null : Entity.Rank;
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

        public string Nationality
        {
            get => Entity == null ? null : Entity.Nationality;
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

        /// <summary>
        /// PCN is kept as a string, so leading zeros or letters are preserved exactly as the
        /// service sends them.
        /// </summary>
        public string PCN
        {
            get => Entity == null ? null : Entity.PCN;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PCN, value))
                    {
                        Entity.PCN = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => PCN);
                }
            }
        }

        public string FullName
        {
            get { return _fullName; }
            // FullName lives in the wrapper's field, not on the entity, so setting it never calls
            // AddConditionalIsDirty and the value is not carried by the ReportCrewControlResponse.
            set { Set(() => FullName, ref _fullName, value); }
        }

        /// <summary>
        /// Chains to the three-argument constructor with isStartMarkingDirty set to true, the
        /// default for callers that pass only an entity and a context.
        /// </summary>
        public ReportCrewControlResponseViewModel(ReportCrewControlResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Hands the caller's entity to the base unchanged, with false as the third base argument
        /// and true as the last.
        /// </summary>
        public ReportCrewControlResponseViewModel(ReportCrewControlResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public ReportCrewControlResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Supplies a new ReportCrewControlResponse instead of a caller's entity and passes true
        /// rather than false as the third base argument; otherwise it matches the entity
        /// constructor.
        /// </summary>
        public ReportCrewControlResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ReportCrewControlResponse(), context, true, isStartMarkingDirty, true)
        {
        }
    }
}
