/*
 * Exposes the fields of a wrapped DocManCloudFileComments object as properties that read and write
 * through the base class's Entity. The wrapper keeps no values of its own. Getters fall back to
 * null, false or default(DateTime) when no entity is attached. Setters store into Entity and call
 * AddConditionalIsDirty only when the new value differs from the stored one. They then call
 * RaisePropertyChanged for that property, so a wrapper with no entity ignores every assignment.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Every property below repeats one get/set pattern, so a change to the dirty or notification
    /// rule has to be made in each setter of this class separately.
    /// </summary>
    public class DocManCloudFileCommentsViewModel : BaseEntityWrapper<Contracts.DtoClasses.DocManCloudFileComments>
    {
        /// <summary>
        /// Returns null both when no entity is attached and when the entity's value is null, so a
        /// caller cannot tell those two cases apart from this property alone.
        /// </summary>
        public string AcceptedBy
        {
            get
            {
                return Entity?.AcceptedBy;
            }
            set
            {
                // With no entity the assignment is dropped: nothing is stored, the dirty state is
                // untouched and no change notification is raised.
                if (Entity != null)
                {
                    // object.Equals compares strings by value with ordinal, case-sensitive rules.
                    // Changing "abc" to "ABC" counts as a change, while assigning the same text
                    // again does not. Null and an empty string are treated as different.
                    if (!object.Equals(Entity.AcceptedBy, value))
                    {
                        // The entity is updated before the dirty call and the notification, so
                        // anything they trigger that reads this property already sees the new
                        // value.
                        Entity.AcceptedBy = value;
                        // Reached only on a real change, so re-assigning an equal value leaves the
                        // dirty state as it was.
                        AddConditionalIsDirty();
                    }
                    // Sits outside the inequality check, so listeners are notified even when the
                    // assigned value equals the stored one, as long as an entity is attached.
                    RaisePropertyChanged(() => AcceptedBy);
                }
            }
        }

        public string Comment
        {
            get
            {
                return Entity?.Comment;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Comment, value))
                    {
                        Entity.Comment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Comment);
                }
            }
        }

        public string DmcId
        {
            get
            {
                return Entity?.DmcId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DmcId, value))
                    {
                        Entity.DmcId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DmcId);
                }
            }
        }

        public string DmfId
        {
            get
            {
                return Entity?.DmfId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DmfId, value))
                    {
                        Entity.DmfId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DmfId);
                }
            }
        }

        public bool IsAccepted
        {
            get
            {
                // A missing entity reads as false, which looks the same here as an entity whose
                // flag is false.
                return Entity?.IsAccepted ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed and compared by value. With false stored, assigning
                    // true marks dirty, while assigning false again does not.
                    if (!object.Equals(Entity.IsAccepted, value))
                    {
                        Entity.IsAccepted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAccepted);
                }
            }
        }

        public bool IsDeleted
        {
            get
            {
                return Entity?.IsDeleted ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public string UpdatedBy
        {
            get
            {
                return Entity?.UpdatedBy;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }

        public System.DateTime UpdatedOn
        {
            get
            {
                // With no entity this non-nullable property returns default(DateTime), which is
                // DateTime.MinValue rather than null.
                return Entity?.UpdatedOn ?? default(System.DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares tick counts and ignores Kind. Assigning a value
                    // with the same ticks but a different Kind is not seen as a change: the new
                    // Kind is not stored and nothing is marked dirty, though the notification is
                    // still raised.
                    if (!object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }

        public Contracts.DtoClasses.DocManCloudFileCommentsTypes.UserDetail UserDetail
        {
            get
            {
                return Entity?.UserDetail;
            }
            set
            {
                if (Entity != null)
                {
                    // Compared with the UserDetail type's own Equals. Unless that type overrides
                    // it, a different instance holding identical data counts as a change and marks
                    // the wrapper dirty.
                    if (!object.Equals(Entity.UserDetail, value))
                    {
                        Entity.UserDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserDetail);
                }
            }
        }

        /// <summary>
        /// Held and compared separately from UserDetail above; setting one leaves the other
        /// untouched.
        /// </summary>
        public Contracts.DtoClasses.DocManCloudFileCommentsTypes.UserDetail1 UserDetail1
        {
            get
            {
                return Entity?.UserDetail1;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserDetail1, value))
                    {
                        Entity.UserDetail1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserDetail1);
                }
            }
        }

        public string UsrId
        {
            get
            {
                return Entity?.UsrId;
            }
            set
            {
                if (Entity != null)
                {
                    // Same ordinal string comparison as the other text properties, so an
                    // identifier differing only in letter case is stored and marks the wrapper
                    // dirty.
                    if (!object.Equals(Entity.UsrId, value))
                    {
                        Entity.UsrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UsrId);
                }
            }
        }

        /// <summary>
        /// VesId and VesselName are separate entity members; setting either one leaves the other
        /// unchanged.
        /// </summary>
        public string VesId
        {
            get
            {
                return Entity?.VesId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string VesselName
        {
            get
            {
                return Entity?.VesselName;
            }
            set
            {
                if (Entity != null)
                {
                    // As with the other setters, the notification for VesselName is raised whether
                    // or not the name actually changed.
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
    }
}
