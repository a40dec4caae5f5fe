/*
 * Wraps a FindingActionLite entity so that its action fields can be bound and edited. Nine of its
 * fields are exposed as pass-through properties. Getters return the type's default when no entity
 * is wrapped, and setters write to Entity, call AddConditionalIsDirty only on a real change, and
 * raise a notification whenever an entity exists. The constructors either wrap a supplied entity
 * or create a new FindingActionLite, forwarding isStartMarkingDirty, which defaults to true. A
 * typed Equals overload compares two wrappers by DacId alone.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModel of FindingActionLite
    /// </summary>
    public partial class FindingActionLiteViewModel : BaseEntityWrapper<FindingActionLite>
	{

        #region Fields
        #endregion
        #region Properties

        /// <summary>
        /// Gets or Sets ActionDescription
        /// </summary>
        public string ActionDescription
        {
            get
            {
                // Returns null when nothing is wrapped, so callers should not assume text.
                return Entity == null ? default : Entity.ActionDescription;
            }
            set
            {
                if (Entity != null)
                {
                    // Content comparison through object.Equals: equal strings from different
                    // sources do not mark the wrapper dirty.
                    if (!Equals(Entity.ActionDescription, value))
                    {
                        Entity.ActionDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActionDescription);
                }
            }
        }

        /// <summary>
        /// Gets or Sets DacId
        /// </summary>
        public string DacId
        {
            get
            {
                return Entity == null ? default : Entity.DacId;
            }
            set
            {
                if (Entity != null)
                {
                    // DacId is also the key used by Equals below, so changing it changes which
                    // other view models this one matches.
                    if (!Equals(Entity.DacId, value))
                    {
                        Entity.DacId = value;
                        AddConditionalIsDirty();
                    }
                    // The notification is raised on each write, even an unchanged one, so views
                    // bound to DacId re-read it.
                    RaisePropertyChanged(() => DacId);
                }
            }
        }

        /// <summary>
        /// Gets or Sets FindingId
        /// </summary>
        public string FindingId
        {
            get
            {
                return Entity == null ? default : Entity.FindingId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FindingId, value))
                    {
                        Entity.FindingId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FindingId);
                }
            }
        }

        /// <summary>
        /// Gets or Sets InspectionId
        /// </summary>
        public string InspectionId
        {
            get
            {
                return Entity == null ? default : Entity.InspectionId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InspectionId, value))
                    {
                        Entity.InspectionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionId);
                }
            }
        }

        /// <summary>
        /// Gets or Sets IsClear
        /// </summary>
        public byte IsClear
        {
            // IsClear is a byte, not a bool, so it can hold any value from 0 to 255, and the
            // wrapper does not restrict it.
            get
            {
                // With no entity wrapped this yields 0.
                return Entity== null ? default : Entity.IsClear;
            }
            set
            {
                if (Entity != null)
                {
                    // Both bytes are boxed and compared by value, so writing 1 over a stored 1 is
                    // treated as unchanged.
                    if (!Equals(Entity.IsClear, value))
                    {
                        Entity.IsClear = value;
                        // Only a different byte, for example 0 to 1, reaches the dirty step.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsClear);
                }
            }
        }

        /// <summary>
        /// Gets or Sets ReportedBy
        /// </summary>
        public string ReportedBy
        {
            get
            {
                return Entity == null ? default : Entity.ReportedBy;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportedBy, value))
                    {
                        // ReportedBy and ReportedByUserId are independent fields; setting one
                        // never fills in the other.
                        Entity.ReportedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportedBy);
                }
            }
        }

        /// <summary>
        /// Gets or Sets ReportedByUserId
        /// </summary>
        public string ReportedByUserId
        {
            get
            {
                return Entity == null ? default : Entity.ReportedByUserId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportedByUserId, value))
                    {
                        Entity.ReportedByUserId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportedByUserId);
                }
            }
        }

        /// <summary>
        /// Gets or Sets UpdatedBy
        /// </summary>
        public string UpdatedBy
        {
            get
            {
                return Entity == null ? default : Entity.UpdatedBy;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        // Like every entity-backed setter here, this marks the wrapper dirty only
                        // on an actual content change.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }

        /// <summary>
        /// Gets or Sets VesselId
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity == null ? default : Entity.VesselId;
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
        /// Gets or Sets VesselName
        /// </summary>
        public string VesselName
        {
            get
            {
                // The name is not derived from VesselId; each value is read and written separately
                // on the entity.
                return Entity == null ? default : Entity.VesselName;
            }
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

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for a FindingActionLiteViewModel
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="context"></param>
        public FindingActionLiteViewModel(FindingActionLite entity,
            INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Constructor for a FindingActionLiteViewModel
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="context"></param>
        /// <param name="isStartMarkingDirty"></param>
        public FindingActionLiteViewModel(FindingActionLite entity,
            INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// Constructor for a FindingActionLiteViewModel
        /// </summary>
        /// <param name="context"></param>
        public FindingActionLiteViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Constructor for a FindingActionLiteViewModel
        /// </summary>
        /// <param name="context"></param>
        /// <param name="isStartMarkingDirty"></param>
        public FindingActionLiteViewModel(INavigationContext context,
            bool isStartMarkingDirty) : base(new FindingActionLite(), context, true, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// Constructor for a FindingActionLiteViewModel
        /// </summary>
        public FindingActionLiteViewModel()
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// This overloads Equals for this type only; it does not override object.Equals(object).
        /// Two wrappers match when their DacId strings are equal, including when both are null, and
        /// no other field is compared. The vm argument must not be null because vm.DacId is read
        /// directly.
        /// </summary>
        public bool Equals(FindingActionLiteViewModel vm)
        {
            // Static object.Equals is used so that a null DacId on either side compares without a
            // method call on null.
            return Equals(vm.DacId, DacId);
        }



        #endregion
    }
}
