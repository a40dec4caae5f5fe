/*
 * Wraps a CrewDebriefingPreview entity for data binding. Each MO property reads through to the
 * matching entity field and writes back to it, marking the wrapper dirty only when the stored
 * value actually changes and raising a change notification on every write that reaches an entity.
 * All of these reads and writes go through the Entity held by BaseEntityWrapper, so nothing is
 * kept locally except CrewFullName, which lives on the view model itself. Both constructors hand
 * an entity to the base class first and then call OnInitialised, so that hook always runs after
 * the base is set up.
 */
using System;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewDebriefingPreviewViewModel : BaseEntityWrapper<CrewDebriefingPreview>
    {

        /// <summary>
        /// Backing store for CrewFullName. It is never written to the entity, so changing it leaves
        /// the entity untouched and marks nothing dirty.
        /// </summary>
        private string _crewFullName;


        /// <summary>
        /// Builds the wrapper around a brand-new, empty CrewDebriefingPreview rather than an
        /// existing one. It passes true as the third base argument where the entity-taking
        /// constructor passes false; both pass true as the last argument.
        /// </summary>
        public CrewDebriefingPreviewViewModel(INavigationContext context, bool isStartMarkingDirty) :
            base(new Contracts.Custom.Crew.CrewDebriefingPreview(), context, true, isStartMarkingDirty, true)
        {
            // Runs only after the base constructor has finished, so Entity is already assigned
            // when this executes.
            OnInitialised();
        }


        #region Custom Methods

        /// <summary>
        /// Builds the display name in the form "last, fore" from the entity's two name fields. For
        /// example, CrewLastName "Last" and CrewForeName "First" give "Last, First". A null, empty
        /// or whitespace-only last name such as "  " gives an empty string whatever the forename
        /// is. A null forename with last name "Last" gives "Last, " because C# concatenation treats
        /// null as empty.
        /// </summary>
        private void SetMoCrewDebriefingPreviewDetails()
        {
            // Assigning through the CrewFullName property, not the field, is what raises the
            // change notification for the recomputed text.
            CrewFullName = (!string.IsNullOrWhiteSpace(CrewLastName)) ? CrewLastName + ", " + CrewForeName : "";
        }

        #endregion

        #region MO Properties
        /// <summary>
        /// Every MO property below follows this same shape: the getter yields null when there is no
        /// entity, and the setter only acts when an entity exists.
        /// </summary>
        public string CdbId
        {
            get => Entity?.CdbId;
            set
            {
                // Without an entity the assignment is dropped silently: no value is stored,
                // nothing is marked dirty and no notification is raised.
                if (Entity != null)
                {
                    // Static object.Equals compares by value and treats two nulls as equal, so
                    // assigning the same string content leaves the dirty state alone. Only a real
                    // change reaches AddConditionalIsDirty.
                    if (!Equals(Entity.CdbId, value))
                    {
                        Entity.CdbId = value;
                        // Called only after the entity already holds the new value.
                        this.AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bound controls are refreshed on
                    // every assignment while an entity exists.
                    RaisePropertyChanged(() => this.CdbId);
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
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselName);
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
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RankDescription);
                }
            }
        }

        /// <summary>
        /// DateTime? values are boxed before comparison. Two nulls count as equal, and two dates
        /// are equal only when their tick values match, so the same day with a different time of
        /// day counts as a change.
        /// </summary>
        public DateTime? StartDate
        {
            get => Entity?.StartDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StartDate);
                }
            }
        }

        public DateTime? EndDate
        {
            get => Entity?.EndDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EndDate);
                }
            }
        }
        public DateTime? AvailabilityDate
        {
            get => Entity?.AvailabilityDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AvailabilityDate, value))
                    {
                        Entity.AvailabilityDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AvailabilityDate);
                }
            }
        }

        /// <summary>
        /// int? is compared by value after boxing, so assigning 3 over 3 is not a change but 3 over
        /// null is.
        /// </summary>
        public int? StatusId
        {
            get => Entity?.StatusId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StatusId);
                }
            }
        }

        public string StatusDescription
        {
            get => Entity?.StatusDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StatusDescription);
                }
            }
        }
        /// <summary>
        /// Stored as nullable, so null and 0 are distinct values, and switching between them marks
        /// the wrapper dirty.
        /// </summary>
        public int? NoOfAttachment
        {
            get => Entity?.NoOfAttachment;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NoOfAttachment, value))
                    {
                        Entity.NoOfAttachment = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NoOfAttachment);
                }
            }
        }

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
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewId);
                }
            }
        }

        public string CrewPCN
        {
            get => Entity?.CrewPCN;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewPCN, value))
                    {
                        Entity.CrewPCN = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewPCN);
                }
            }
        }

        /// <summary>
        /// Changing the forename here leaves CrewFullName as it was; the full name is only rebuilt
        /// when SetMoCrewDebriefingPreviewDetails runs.
        /// </summary>
        public string CrewForeName
        {
            get => Entity?.CrewForeName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewForeName, value))
                    {
                        Entity.CrewForeName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewForeName);
                }
            }
        }

        /// <summary>
        /// Same as the forename: this setter does not touch CrewFullName, so the displayed full
        /// name can lag behind a new last name until SetMoCrewDebriefingPreviewDetails is called.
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
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewLastName);
                }
            }
        }

        public string NationalityId
        {
            get => Entity?.NationalityId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NationalityId, value))
                    {
                        Entity.NationalityId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NationalityId);
                }
            }
        }
        public string NationalityDescription
        {
            get => Entity?.NationalityDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NationalityDescription, value))
                    {
                        Entity.NationalityDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NationalityDescription);
                }
            }
        }
        public string SetId {
            get => Entity?.SetId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SetId, value))
                    {
                        Entity.SetId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SetId);
                }
            }
        }

        public string StatusUpdatedByUserId
        {
            get => Entity?.StatusUpdatedByUserId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusUpdatedByUserId, value))
                    {
                        Entity.StatusUpdatedByUserId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StatusUpdatedByUserId);
                }
            }
        }

        public string StatusUpdatedByUserName
        {
            get => Entity?.StatusUpdatedByUserName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusUpdatedByUserName, value))
                    {
                        Entity.StatusUpdatedByUserName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StatusUpdatedByUserName);
                }
            }
        }
        public DateTime? StatusUpdatedOn
        {
            get => Entity?.StatusUpdatedOn;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusUpdatedOn, value))
                    {
                        Entity.StatusUpdatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StatusUpdatedOn);
                }
            }
        }

        public string ContactedBy
        {
            get => Entity?.ContactedBy;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ContactedBy, value))
                    {
                        Entity.ContactedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ContactedBy);
                }
            }
        }
        public DateTime? ContactedOn
        {
            get => Entity?.ContactedOn;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ContactedOn, value))
                    {
                        Entity.ContactedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ContactedOn);
                }
            }
        }
        /// <summary>
        /// Unlike the nullable members, the two flags cannot signal a missing entity: the getter
        /// returns false both when Entity is null and when the stored flag is false.
        /// </summary>
        public bool IsContactDeleted
        {
            get => Entity != null  && Entity.IsContactDeleted ;
            set
            {
                if (Entity != null )
                {
                    // Both bools are boxed for object.Equals, which gives the same result as plain
                    // value equality, so only a true/false flip marks the wrapper dirty.
                    if (!Equals(Entity.IsContactDeleted, value))
                    {
                        Entity.IsContactDeleted = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsContactDeleted);
                }
            }
        }
        /// <summary>
        /// Follows the IsContactDeleted pattern, so a missing entity reads as false and a write
        /// without an entity is ignored.
        /// </summary>
        public bool IsCrewLock
        {
            get => Entity != null && Entity.IsCrewLock;
            set
            {
                if (Entity != null )
                {
                    if (!Equals(Entity.IsCrewLock, value))
                    {
                        Entity.IsCrewLock = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsCrewLock);
                }
            }
        }
        #endregion

        /// <summary>
        /// Holds a display value rather than an entity field. Its setter has no Entity check, so it
        /// can be assigned and notified even when Entity is null.
        /// </summary>
        public string CrewFullName
        {
            get { return _crewFullName; }
            set
            {
                // Stored and announced unconditionally, with no equality check and no dirty
                // marking, so reassigning the same text still raises a notification.
                _crewFullName = value;
                RaisePropertyChanged(() => CrewFullName);
            }
        }

        /// <summary>
        /// Wraps an entity supplied by the caller and passes false as the third base argument,
        /// unlike the constructor that creates its own empty entity.
        /// </summary>
        public CrewDebriefingPreviewViewModel(CrewDebriefingPreview entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Called last, once the supplied entity has been handed to the base class and is
            // reachable through Entity.
            OnInitialised();
        }
    }
}
