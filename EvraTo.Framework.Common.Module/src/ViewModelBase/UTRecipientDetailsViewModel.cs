/*
 * Wraps a UTRecipientDetails entity so that its recipient fields can be bound and edited: several
 * string ids, a remarks text and two flags. Each property reads through to the current Entity and
 * falls back to null or false when none is wrapped, and each setter ignores assignments until an
 * Entity exists. A setter flags the wrapper dirty through AddConditionalIsDirty only when
 * object.Equals finds a real difference, yet it raises PropertyChanged on every assignment to a
 * live entity.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Crew;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// View model wrapper for UTRecipientDetails entity class.
    /// </summary>
    public class UTRecipientDetailsViewModel : BaseEntityWrapper<UTRecipientDetails>
    {
		#region " Entity Properties "
		/// <summary>
		/// Compared as an exact string; with no entity this reads as null rather than an empty
		/// string, so callers testing for a blank id should check both.
		/// </summary>
		public string TaskID
        {
            get
            {
                return Entity == null ? null : Entity.TaskID;
            }
            set
            {
                if (Entity != null)
                {
                    // Guards the dirty flag only; the notification below fires whether or not the
                    // value moved, e.g. setting TaskID from "A" to "A" raises PropertyChanged but
                    // leaves the dirty state untouched.
                    if (!Equals(Entity.TaskID, value))
                    {
                        Entity.TaskID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TaskID);
                }
            }
        }

        public string UserID
        {
            get
            {
                return Entity == null ? null : Entity.UserID;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UserID, value))
                    {
                        Entity.UserID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserID);
                }
            }
        }

        public string CplID
        {
            get
            {
                return Entity == null ? null : Entity.CplID;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CplID, value))
                    {
                        Entity.CplID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CplID);
                }
            }
        }

        public string PotID
        {
            get
            {
                return Entity == null ? null : Entity.PotID;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PotID, value))
                    {
                        Entity.PotID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PotID);
                }
            }
        }

        public string CrewID
        {
            get
            {
                return Entity == null ? null : Entity.CrewID;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewID, value))
                    {
                        Entity.CrewID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewID);
                }
            }
        }

        /// <summary>
        /// Free text; null and an empty string are different under Equals, so switching between
        /// them counts as a change and marks the entity dirty.
        /// </summary>
        public string Remarks
        {
            get
            {
                return Entity == null ? null : Entity.Remarks;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Remarks);
                }
            }
        }

        /// <summary>
        /// Reads false without an entity; a true here only records the request on the entity, and
        /// nothing in this wrapper acts on it.
        /// </summary>
        public bool IsForUnassign
        {
            get
            {
                return Entity == null ? false : Entity.IsForUnassign;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsForUnassign, value))
                    {
                        Entity.IsForUnassign = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsForUnassign);
                }
            }
        }

        /// <summary>
        /// Same bool pattern as IsForUnassign; the two flags are independent, and the wrapper does
        /// not keep them mutually exclusive.
        /// </summary>
        public bool IsChangeOwner
        {
            get
            {
                return Entity == null ? false : Entity.IsChangeOwner;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsChangeOwner, value))
                    {
                        Entity.IsChangeOwner = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsChangeOwner);
                }
            }
        }
        #endregion

	  }
}
