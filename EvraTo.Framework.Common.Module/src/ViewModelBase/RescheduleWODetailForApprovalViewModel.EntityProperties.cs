/*
 * Exposes the fields of a RescheduleWODetailForApproval entity as bindable properties and tracks
 * edits to them. Each getter reads straight through to Entity and returns null, or false for
 * IsCritical, when there is none. Each setter writes to Entity only when the value differs, then
 * calls AddConditionalIsDirty. It raises a change notification whenever an Entity exists, and
 * ignores the assignment when it does not. The constructors either wrap an existing entity or
 * create a new one, and both paths call OnInitialised once the base constructor has run.
 * ReviewType is held on the view model itself rather than on the entity.
 */
using System;
using System.Linq;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel;
using GalaSoft.MvvmLight;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class RescheduleWODetailForApprovalViewModel : BaseEntityWrapper<RescheduleWODetailForApproval>
    {
        /// <summary>
        /// Mirrors Entity.VesId and sets the pattern every entity-backed property below follows:
        /// the getter and setter touch only the matching entity member, so the view model holds no
        /// copy that could drift.
        /// </summary>
        public string VesId
        {
            // Reading before an entity is attached yields null rather than throwing, so bindings
            // evaluated early are harmless.
            get { return Entity==null ? null : Entity.VesId; }
            set
            {
                // With no entity the assignment is dropped silently: nothing is stored and no
                // notification fires, so the value is lost rather than deferred.
                if (Entity!=null)
                {
                    // object.Equals treats two nulls as equal and otherwise uses string value
                    // equality, so reassigning the same text does not mark the record dirty. For
                    // example, setting "V1" when Entity.VesId is already "V1" skips the write and
                    // AddConditionalIsDirty.
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        // Dirty marking happens only after the entity has actually changed, so a
                        // no-op assignment never flags unsaved edits.
                        AddConditionalIsDirty();
                    }
                    // Notification is raised even when the value was unchanged, so a bound control
                    // that pushed an equal value still gets refreshed.
                    RaisePropertyChanged(() => VesId);
                }
            }
        }
        public string PwoId
        {
            get { return Entity==null ? null : Entity.PwoId; }
            set
            {
                if (Entity!=null)
                {
                    if (!object.Equals(Entity.PwoId, value))
                    {
                        Entity.PwoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PwoId);
                }
            }
        }
        public string PtrId
        {
            get { return Entity==null ? null : Entity.PtrId; }
            set
            {
                if (Entity!=null)
                {
                    if (!object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }
        public string PstId
        {
            get { return Entity==null ? null : Entity.PstId; }
            set
            {
                if (Entity!=null)
                {
                    if (!object.Equals(Entity.PstId, value))
                    {
                        Entity.PstId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PstId);
                }
            }
        }
        public string PjbId
        {
            get { return Entity==null ? null : Entity.PjbId; }
            set
            {
                if (Entity!=null)
                {
                    if (!object.Equals(Entity.PjbId, value))
                    {
                        Entity.PjbId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PjbId);
                }
            }
        }
        /// <summary>
        /// VesselName, JobName and ComponentName are stored on the entity like the ids. Editing
        /// them marks the record dirty the same way, even though they read as display text.
        /// </summary>
        public string VesselName
        {
            get { return Entity==null ? null : Entity.VesselName; }
            set
            {
                if (Entity!=null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        public string JobName
        {
            get { return Entity==null ? null : Entity.JobName; }
            set
            {
                if (Entity!=null)
                {
                    if (!object.Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobName);
                }
            }
        }
        public string ComponentName
        {
            get { return Entity==null ? null : Entity.ComponentName; }
            set
            {
                if (Entity!=null)
                {
                    if (!object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }
        /// <summary>
        /// JobStatusId is an ordinary string here, so the setter accepts any text and applies no
        /// check against a set of known statuses.
        /// </summary>
        public string JobStatusId
        {
            get { return Entity==null ? null : Entity.JobStatusId; }
            set
            {
                if (Entity!=null)
                {
                    if (!object.Equals(Entity.JobStatusId, value))
                    {
                        Entity.JobStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobStatusId);
                }
            }
        }
        /// <summary>
        /// Reason follows the same compare, write, mark-dirty and notify sequence as VesId. An edit
        /// made while Entity is null is discarded.
        /// </summary>
        public string Reason
        {
            get { return Entity==null ? null : Entity.Reason; }
            set
            {
                if (Entity!=null)
                {
                    if (!object.Equals(Entity.Reason, value))
                    {
                        Entity.Reason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Reason);
                }
            }
        }
        public string Comment
        {
            get { return Entity==null ? null : Entity.Comment; }
            set
            {
                if (Entity!=null)
                {
                    // Null and the empty string are different values to object.Equals. Clearing a
                    // null Comment to "" therefore counts as a change and marks the record dirty,
                    // although both may look blank in the UI.
                    if (!object.Equals(Entity.Comment, value))
                    {
                        Entity.Comment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Comment);
                }
            }
        }
        public string PorId
        {
            get { return Entity==null ? null : Entity.PorId; }
            set
            {
                if (Entity!=null)
                {
                    if (!object.Equals(Entity.PorId, value))
                    {
                        Entity.PorId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PorId);
                }
            }
        }
        public string PorRequestId
        {
            get { return Entity==null ? null : Entity.PorRequestId; }
            set
            {
                if (Entity!=null)
                {
                    if (!object.Equals(Entity.PorRequestId, value))
                    {
                        Entity.PorRequestId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PorRequestId);
                }
            }
        }
        public string PjiId
        {
            get { return Entity==null ? null : Entity.PjiId; }
            set
            {
                if (Entity!=null)
                {
                    if (!object.Equals(Entity.PjiId, value))
                    {
                        Entity.PjiId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PjiId);
                }
            }
        }
        /// <summary>
        /// RescheduleStatusId is stored as plain text on the entity. Changing it goes through the
        /// same dirty tracking as the descriptive fields.
        /// </summary>
        public string RescheduleStatusId
        {
            get { return Entity==null ? null : Entity.RescheduleStatusId; }
            set
            {
                if (Entity!=null)
                {
                    if (!object.Equals(Entity.RescheduleStatusId, value))
                    {
                        Entity.RescheduleStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RescheduleStatusId);
                }
            }
        }
        public string RescheduleRequestNumber
        {
            get { return Entity==null ? null : Entity.RescheduleRequestNumber; }
            set
            {
                if (Entity!=null)
                {
                    // String comparison is ordinal and case-sensitive, so changing "rr-1" to
                    // "RR-1" is treated as an edit and flags the record dirty.
                    if (!object.Equals(Entity.RescheduleRequestNumber, value))
                    {
                        Entity.RescheduleRequestNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RescheduleRequestNumber);
                }
            }
        }
        public string PgrId
        {
            get { return Entity==null ? null : Entity.PgrId; }
            set
            {
                if (Entity!=null)
                {
                    if (!object.Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PgrId);
                }
            }
        }
        public bool IsCritical
        {
            // false stands in for a missing entity, so a view bound before an entity is attached
            // shows the item as not critical.
            get { return Entity==null ? false : Entity.IsCritical; }
            set
            {
                if (Entity!=null)
                {
                    // Both bools are boxed for object.Equals, which still compares them by value.
                    // Setting true over true leaves the record clean, while setting false over
                    // true marks it dirty.
                    if (!object.Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }
		/// <summary>
		/// Constructor that creates a ViewModel from an existing Model and with a navigation context
		/// </summary>
        public RescheduleWODetailForApprovalViewModel(RescheduleWODetailForApproval entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

		/// <summary>
		/// Constructor that creates a ViewModel from an existing Model and with a navigation context
		/// </summary>
        public RescheduleWODetailForApprovalViewModel(RescheduleWODetailForApproval entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has received the existing entity. This path passes
            // false as the third base argument, where the new-entity path passes true; the last
            // two arguments are the same in both.
            OnInitialised();
		}
		/// <summary>
		/// Constructor that creates a new Model and the ViewModel with a navigation context
		/// </summary>
        public RescheduleWODetailForApprovalViewModel(INavigationContext context)
            : this(context, true)
        {
        }

		/// <summary>
		/// Constructor that creates a new Model and the ViewModel with a navigation context
		/// </summary>
        public RescheduleWODetailForApprovalViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new RescheduleWODetailForApproval(), context, true, isStartMarkingDirty, true)
        {
            // The new entity is created before the base constructor runs, so Entity is non-null
            // here and setters called from OnInitialised are stored. The parameterless constructor
            // neither passes an entity nor calls OnInitialised.
            OnInitialised();
		}
		/// <summary>
		/// Constructor that creates a ViewModel from nothing
		/// </summary>
        public RescheduleWODetailForApprovalViewModel()
        {
        }
        /// <summary>
        /// Unlike the properties above, ReviewType lives in the view model's _reviewType field.
        /// Changing it neither writes to the entity nor calls AddConditionalIsDirty.
        /// </summary>
        public string ReviewType
        {
            get { return _reviewType; }
            // Set assigns _reviewType and raises the notification for ReviewType, so no explicit
            // RaisePropertyChanged is needed here.
            set { Set(() => ReviewType, ref _reviewType, value); }
        }
    }

}
