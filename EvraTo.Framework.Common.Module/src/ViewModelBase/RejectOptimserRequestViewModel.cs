/*
 * Exposes a RejectOptimserRequest entity's identifier and reason strings and its one-time flag as
 * bindable properties that forward to the entity. Without an attached entity, reads return null or
 * false and writes are ignored. With one, a write that alters the stored value updates the entity
 * and calls AddConditionalIsDirty, and every write raises property-changed. No constructor is
 * declared, so an instance is built through the base class's parameterless constructor.
 */
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class RejectOptimserRequestViewModel : BaseEntityWrapper<RejectOptimserRequest>
    {
        #region Properties

        /// <summary>
        /// Identifiers are kept as strings and stored as given. Under the Equals check an empty
        /// string and null are different, so replacing one with the other counts as a change and
        /// reaches AddConditionalIsDirty.
        /// </summary>
        public string IncompatibilityTypeId
        {
            get
            {
                return Entity == null ? null : Entity.IncompatibilityTypeId;
            }
            set
            {
                // The entity guard comes first, so with no entity the value is discarded and
                // listeners hear nothing.
                if (Entity != null)
                {
                    if (!Equals(Entity.IncompatibilityTypeId, value))
                    {
                        Entity.IncompatibilityTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IncompatibilityTypeId);
                }
            }
        }
        public string OptimiserResponseBerthId
        {
            get
            {
                return Entity == null ? null : Entity.OptimiserResponseBerthId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OptimiserResponseBerthId, value))
                    {
                        Entity.OptimiserResponseBerthId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OptimiserResponseBerthId);
                }
            }
        }
        public bool IsOneTimeRejection
        {
            get
            {
                // A missing entity reads as false, the same as an entity whose flag is off.
                return Entity == null ? false : Entity.IsOneTimeRejection;
            }
            set
            {
                if (Entity != null)
                {
                    // Booleans box and compare by value, so setting true over true does nothing
                    // except the notification below.
                    if (!Equals(Entity.IsOneTimeRejection, value))
                    {
                        Entity.IsOneTimeRejection = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when nothing changed, as long as an entity exists.
                    RaisePropertyChanged(() => IsOneTimeRejection);
                }
            }
        }
        public string CrewId
        {
            get
            {
                return Entity == null ? null : Entity.CrewId;
            }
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
        /// <summary>
        /// The reason text passes through unchecked; no length or emptiness rule is enforced here.
        /// </summary>
        public string RejectionReason
        {
            get
            {
                return Entity == null ? null : Entity.RejectionReason;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RejectionReason, value))
                    {
                        Entity.RejectionReason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RejectionReason);
                }
            }
        }
        /// <summary>
        /// As with the other ids, a null CompanyId is returned both when the id is unset and when
        /// no entity exists.
        /// </summary>
        public string CompanyId
        {
            get
            {
                return Entity == null ? null : Entity.CompanyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyId);
                }
            }
        }
        /// <summary>
        /// IncompatibleCrewID and IncompatibleUserID are independent fields; setting one does not
        /// clear or check the other.
        /// </summary>
        public string IncompatibleCrewID
        {
            get
            {
                return Entity == null ? null : Entity.IncompatibleCrewID;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IncompatibleCrewID, value))
                    {
                        Entity.IncompatibleCrewID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IncompatibleCrewID);
                }
            }
        }
        public string IncompatibleUserID
        {
            get
            {
                return Entity == null ? null : Entity.IncompatibleUserID;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IncompatibleUserID, value))
                    {
                        Entity.IncompatibleUserID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IncompatibleUserID);
                }
            }
        }
        public string VesselId
        {
            get
            {
                return Entity == null ? null : Entity.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        /// <summary>
        /// VesselTypeId is not derived from VesselId; each is written separately.
        /// </summary>
        public string VesselTypeId
        {
            get
            {
                return Entity == null ? null : Entity.VesselTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselTypeId, value))
                    {
                        Entity.VesselTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselTypeId);
                }
            }
        }
        #endregion
    }
}
