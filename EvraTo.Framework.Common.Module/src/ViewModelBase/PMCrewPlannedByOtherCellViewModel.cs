/*
 * Wraps a PMCrewPlannedByOtherCell entity as a bindable view model. Each property reads from and
 * writes to the wrapped entity through the same guarded pattern, and the base wrapper is used for
 * dirty tracking and change notification. The entity's own fields only change when Entity is
 * non-null and the new value differs. CrewFullName is separate: it is held only in this view
 * model, and SetCrewFullName can fill it from the last and first names.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PMCrewPlannedByOtherCellViewModel : BaseEntityWrapper<PMCrewPlannedByOtherCell>
    {
        /// <summary>
        /// Backing store for CrewFullName. It lives only in this view model, so it is never copied
        /// into the entity and never marks the wrapper dirty.
        /// </summary>
        private string _crewFullName;

        #region Properties
        /// <summary>
        /// Every entity-backed property below follows this pattern. With no entity, the getter
        /// yields null and the setter does nothing. Otherwise the value is written, and
        /// AddConditionalIsDirty is called, only when static Equals reports a change. The change
        /// notification is raised on every assignment, even when the value is unchanged.
        /// </summary>
        public string CrewId
        {
            get => Entity?.CrewId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }
        public string CrewFirstName
        {
            get => Entity?.CrewFirstName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewFirstName, value))
                    {
                        Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }
        /// <summary>
        /// SetCrewFullName reads this value, but assigning it does not rebuild CrewFullName. That
        /// method has to run afterwards for the full name to follow.
        /// </summary>
        public string CrewLastName
        {
            get => Entity?.CrewLastName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewLastName, value))
                    {
                        Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewLastName);
                }
            }
        }
        public string CrewPoolDescription
        {
            get => Entity?.CrewPoolDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewPoolDescription, value))
                    {
                        Entity.CrewPoolDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPoolDescription);
                }
            }
        }
        public string CMPCellDescription
        {
            get => Entity?.CMPCellDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CMPCellDescription, value))
                    {
                        Entity.CMPCellDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CMPCellDescription);
                }
            }
        }
        public string CrewPoolManager
        {
            get => Entity?.CrewPoolManager;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewPoolManager, value))
                    {
                        Entity.CrewPoolManager = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPoolManager);
                }
            }
        }
        public string VesselName
        {
            get => Entity?.VesselName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        /// <summary>
        /// Equals on nullable dates treats null and null as equal. Clearing a date that is already
        /// empty therefore neither writes to the entity nor marks it dirty.
        /// </summary>
        public DateTime? JoiningDate
        {
            get => Entity?.JoiningDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JoiningDate, value))
                    {
                        Entity.JoiningDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JoiningDate);
                }
            }
        }
        public string PersonalCompanyNumber
        {
            get => Entity?.PersonalCompanyNumber;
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
        public string CrewStatus
        {
            get => Entity?.CrewStatus;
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

        public string RankDescription
        {
            get => Entity?.RankDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        /// <summary>
        /// Returns 0 when there is no entity, so a contract length of 0 looks the same as a missing
        /// entity to bindings.
        /// </summary>
        public int LengthOfContract
        {
            get => Entity?.LengthOfContract ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LengthOfContract, value))
                    {
                        Entity.LengthOfContract = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LengthOfContract);
                }
            }
        }

        /// <summary>
        /// Holds the unit for LengthOfContract as a separate string. The two values are stored
        /// independently and are never checked against each other here.
        /// </summary>
        public string LengthOfContractUnit
        {
            get => Entity?.LengthOfContractUnit;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LengthOfContractUnit, value))
                    {
                        Entity.LengthOfContractUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LengthOfContractUnit);
                }
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Wraps a newly created, empty entity and passes the caller's isStartMarkingDirty flag to
        /// the base constructor along with fixed true flags. OnInitialised runs only after the base
        /// constructor has finished.
        /// </summary>
        public PMCrewPlannedByOtherCellViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PMCrewPlannedByOtherCell(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        #endregion

        /// <summary>
        /// Builds "Last, First" from the entity names. For example, last name "L" and first name
        /// "F" give "L, F". A blank or whitespace last name gives an empty string even when a first
        /// name exists. A null first name with last name "L" gives "L, ", because concatenating
        /// null adds nothing.
        /// </summary>
        private void SetCrewFullName()
        {
            CrewFullName = string.IsNullOrWhiteSpace(CrewLastName) ? string.Empty : CrewLastName + ", " + CrewFirstName;
        }

        /// <summary>
        /// Plain notifying property with no link to the entity. Every assignment raises the
        /// notification, whether or not the value changed.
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
    }
}
