/*
 * Wraps a ProjectAuditLogDetails entity for binding, exposing each entity field as a notifying
 * property plus two display strings kept on the view model itself. Reads pass straight through to
 * Entity and yield null while no entity is attached. Writes to entity fields all follow one
 * guarded sequence: skip when Entity is null, compare with the stored value, assign and flag
 * dirtiness only on a real change, then notify. Entity must be attached before these properties
 * are written, because earlier writes are dropped rather than buffered.
 */
using EvraTo.Framework.Common.Model.Marine.Maintainer.Project;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModel.ProjectMaintainer
{
    /// <summary>
    /// Audit entry wrapper: UserName and RoleName are held on this view model and never written to
    /// Entity, so changing them does not mark it dirty.
    /// </summary>
    public class ProjectAuditLogDetailsViewModel : BaseEntityWrapper<ProjectAuditLogDetails>
    {
        /// <summary>
        /// Starts null and, being private, is changed only through UserName; attaching or replacing
        /// Entity leaves it as it was.
        /// </summary>
        private string _userName;
        private string _roleName;

        public string UserName
        {
            get { return _userName; }
            // Goes through the base class Set helper with the backing field passed by ref, unlike
            // the entity-backed properties below, which write through to Entity.
            set { Set(() => UserName, ref _userName, value); }
        }

        public string RoleName
        {
            get { return _roleName; }
            set { Set(() => RoleName, ref _roleName, value); }
        }

        /// <summary>
        /// The entity-backed properties below share one pattern: with no Entity the set is ignored,
        /// a change calls AddConditionalIsDirty, and the notification is raised even when the value
        /// is unchanged.
        /// </summary>
        public string paeId
        {
            // The null-conditional read makes the property read null instead of throwing when no
            // Entity is attached, matching the setter that ignores writes in that state.
            get { return Entity?.paeId; }
            set
            {
                if (Entity != null)
                {
                    // Static object.Equals handles nulls and uses string value equality, so null
                    // to null is no change, while "abc" to "ABC" differs by case and counts as a
                    // change.
                    if (!Equals(Entity.paeId, value))
                    {
                        Entity.paeId = value;
                        // Runs only after the entity already holds the new value.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => paeId);
                }
            }
        }

        public string eventName
        {
            get { return Entity?.eventName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.eventName, value))
                    {
                        Entity.eventName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => eventName);
                }
            }
        }
        public string paeDescription
        {
            get { return Entity?.paeDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.paeDescription, value))
                    {
                        Entity.paeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => paeDescription);
                }
            }
        }
        public string paeOldValue
        {
            get { return Entity?.paeOldValue; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.paeOldValue, value))
                    {
                        Entity.paeOldValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => paeOldValue);
                }
            }
        }
        public string paeNewValue
        {
            get { return Entity?.paeNewValue; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.paeNewValue, value))
                    {
                        Entity.paeNewValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => paeNewValue);
                }
            }
        }
        public string paeUpdatedBy
        {
            get { return Entity?.paeUpdatedBy; }
            set
            {
                if (Entity != null)
                {
                    // Null and an empty string differ under this comparison, so replacing null
                    // with empty text marks the entity dirty.
                    if (!Equals(Entity.paeUpdatedBy, value))
                    {
                        Entity.paeUpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => paeUpdatedBy);
                }
            }
        }
        public string roleIdentifier
        {
            get { return Entity?.roleIdentifier; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.roleIdentifier, value))
                    {
                        Entity.roleIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => roleIdentifier);
                }
            }
        }
        /// <summary>
        /// Equals on boxed nullable DateTime compares values, so assigning the same time again does
        /// not mark the entity dirty.
        /// </summary>
        public DateTime? paeUpdatedOn
        {
            get { return Entity?.paeUpdatedOn; }
            set
            {
                if (Entity != null)
                {
                    // Going from a time to null, or from null to a time, counts as a change and
                    // marks the entity dirty; null to null does not.
                    if (!Equals(Entity.paeUpdatedOn, value))
                    {
                        Entity.paeUpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => paeUpdatedOn);
                }
            }
        }
        public DateTime? paeUpdatedUTC
        {
            // Held separately from paeUpdatedOn; setting one leaves the other untouched, so code
            // that keeps both in step must set each.
            get { return Entity?.paeUpdatedUTC; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.paeUpdatedUTC, value))
                    {
                        Entity.paeUpdatedUTC = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => paeUpdatedUTC);
                }
            }
        }
        public string projectId
        {
            get { return Entity?.projectId; }
            set
            {
                if (Entity != null)
                {
                    // Assigning null to a projectId that is already null is no change: only the
                    // notification is raised and nothing is marked dirty.
                    if (!Equals(Entity.projectId, value))
                    {
                        Entity.projectId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => projectId);
                }
            }
        }
        public string petId
        {
            get { return Entity?.petId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.petId, value))
                    {
                        Entity.petId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => petId);
                }
            }
        }
    }
}
