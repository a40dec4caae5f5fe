/*
 * Presents a RecruitmentMemoHeaderDetails entity for binding: an integer recruitment status and
 * six text fields pass through to the entity, and AddConditionalIsDirty is called only on real
 * changes. Two read-only values are computed from these fields: a display description for the
 * status and a flag for whether a nationality is set. Constructors that wrap an existing entity
 * pass false in the third base position, while the ones that create the entity here pass true. The
 * forms without a marking-dirty flag chain with true for it.
 */
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Only the two constructors that take no entity create one. The parameterless form supplies
    /// none, in which case the getters return 0 or null and the setters do nothing.
    /// </summary>
    public class RecruitmentMemoHeaderDetailsViewModel : BaseEntityWrapper<RecruitmentMemoHeaderDetails>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public RecruitmentMemoHeaderDetailsViewModel(RecruitmentMemoHeaderDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public RecruitmentMemoHeaderDetailsViewModel(RecruitmentMemoHeaderDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public RecruitmentMemoHeaderDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public RecruitmentMemoHeaderDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new RecruitmentMemoHeaderDetails(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>[For WCF]Default constructor.</summary>
        public RecruitmentMemoHeaderDetailsViewModel()
        {
        }

        #region Properties

        public int RecruitmentStatus
        {
            get
            {
                // Reads as 0 without an entity, so RecruitmentStatusDesc then looks up the id "0".
                return Entity == null ? 0 : Entity.RecruitmentStatus;
            }
            set
            {
                if (Entity != null)
                {
                    // Boxed ints compare by value, so setting the same status again skips both the
                    // entity write and the dirty call.
                    if (!Equals(Entity.RecruitmentStatus, value))
                    {
                        Entity.RecruitmentStatus = value;
                        AddConditionalIsDirty();
                    }
                    // Raised for every write while an entity exists, whether or not the value
                    // changed.
                    RaisePropertyChanged(() => RecruitmentStatus);
                }
            }
        }
        public string Rank
        {
            get
            {
                return Entity == null ? null : Entity.Rank;
            }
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
            get
            {
                return Entity == null ? null : Entity.Nationality;
            }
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
        /// Vessel and Client follow the same pattern; nothing here trims or validates the strings.
        /// </summary>
        public string Vessel
        {
            get
            {
                return Entity == null ? null : Entity.Vessel;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Vessel, value))
                    {
                        Entity.Vessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Vessel);
                }
            }
        }
        public string Client
        {
            get
            {
                return Entity == null ? null : Entity.Client;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Client, value))
                    {
                        Entity.Client = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Client);
                }
            }
        }
        public string RecruiterCell
        {
            get
            {
                return Entity == null ? null : Entity.RecruiterCell;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecruiterCell, value))
                    {
                        Entity.RecruiterCell = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecruiterCell);
                }
            }
        }
        public string Recruiter
        {
            get
            {
                return Entity == null ? null : Entity.Recruiter;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Recruiter, value))
                    {
                        Entity.Recruiter = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Recruiter);
                }
            }
        }
        public string RecruitmentStatusDesc
        {
            get
            {
                // Turns the number into its string form, resolves the RecruitmentStatus enum
                // member for that id, and returns its description; for example, status 3 is looked
                // up as "3". The value is recomputed on each read. The RecruitmentStatus setter
                // raises a notification only for RecruitmentStatus itself, not for this property.
                return EnumsHelper.GetDescription(EnumsHelper.GetEnumById<RecruitmentStatus>(RecruitmentStatus.ToString()));
            }
        }

        /// <summary>
        /// False for a null or empty Nationality, which includes the case where no entity is
        /// attached. A whitespace-only value such as " " counts as set.
        /// </summary>
        public bool HasRecruitmentNationality => !string.IsNullOrEmpty(Nationality);
        #endregion
    }

}
