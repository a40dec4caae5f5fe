/*
 * Wraps a FindingActionSummary entity for binding. Its nine fields, including a nested Inspection
 * object and a byte IsClear, are exposed as pass-through properties. Getters return the type's
 * default when no entity is wrapped. Setters write to Entity, call AddConditionalIsDirty only when
 * object.Equals reports a difference, and raise a notification while an entity exists. The
 * constructors wrap a supplied entity or a new FindingActionSummary, forwarding
 * isStartMarkingDirty, which defaults to true. A typed Equals overload matches wrappers by
 * ActionId.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.DtoClasses;
using FindingActionSummaryTypes = EvraTo.Contracts.DtoClasses.FindingActionSummaryTypes;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModel of FindingActionSummary
    /// </summary>
    public partial class FindingActionSummaryViewModel : BaseEntityWrapper<FindingActionSummary>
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
                // A missing entity gives null, so bindings show an empty field.
                return Entity == null ? default : Entity.ActionDescription;
            }
            set
            {
                if (Entity != null)
                {
                    // Strings are compared by content, so re-entering the same text leaves the
                    // dirty state as it was.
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
        /// Gets or Sets ActionId
        /// </summary>
        public string ActionId
        {
            get
            {
                // ActionId is the identity that Equals uses for this view model.
                return Entity == null ? default : Entity.ActionId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActionId, value))
                    {
                        Entity.ActionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActionId);
                }
            }
        }

        /// <summary>
        /// Gets or Sets Inspection
        /// </summary>
        public FindingActionSummaryTypes.Inspection Inspection
        {
            get
            {
                // Returns the entity's Inspection object itself, so edits made to that object's
                // members bypass this setter and are not tracked here.
                return Entity == null ? default : Entity.Inspection;
            }
            set
            {
                if (Entity != null)
                {
                    // Comparison uses the equality defined by the Inspection type, which is
                    // reference equality unless that type overrides Equals. Assigning a different
                    // but identical-looking object can therefore count as a change.
                    if (!Equals(Entity.Inspection, value))
                    {
                        Entity.Inspection = value;
                        // Fires only when the comparison above reports a different Inspection.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Inspection);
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
            get
            {
                // With no entity wrapped this yields 0.
                return Entity== null ? default : Entity.IsClear;
            }
            set
            {
                if (Entity != null)
                {
                    // Compared as boxed bytes by value; any 0 to 255 value is accepted unchanged.
                    if (!Equals(Entity.IsClear, value))
                    {
                        Entity.IsClear = value;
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
                    // The user id is stored as given; nothing here keeps it consistent with
                    // ReportedBy.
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
        /// Gets or Sets InspectionFindingType
        /// </summary>
        public string InspectionFindingType
        {
            get
            {
                // The type is held as a plain string, so any text is accepted without checking
                // against a fixed set.
                return Entity == null ? default : Entity.InspectionFindingType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InspectionFindingType, value))
                    {
                        Entity.InspectionFindingType = value;
                        AddConditionalIsDirty();
                    }
                    // This notification is raised even for an unchanged value, while an entity is
                    // wrapped.
                    RaisePropertyChanged(() => InspectionFindingType);
                }
            }
        }

        #endregion



        #region Constructors

        /// <summary>
        /// Constructor for a FindingActionSummaryViewModel
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="context"></param>
        public FindingActionSummaryViewModel(FindingActionSummary entity,
            INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Constructor for a FindingActionSummaryViewModel
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="context"></param>
        /// <param name="isStartMarkingDirty"></param>
        public FindingActionSummaryViewModel(FindingActionSummary entity,
            INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// Constructor for a FindingActionSummaryViewModel
        /// </summary>
        /// <param name="context"></param>
        public FindingActionSummaryViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Constructor for a FindingActionSummaryViewModel
        /// </summary>
        /// <param name="context"></param>
        /// <param name="isStartMarkingDirty"></param>
        public FindingActionSummaryViewModel(INavigationContext context,
            bool isStartMarkingDirty) : base(new FindingActionSummary(), context, true, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// Constructor for a FindingActionSummaryViewModel
        /// </summary>
        public FindingActionSummaryViewModel()
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// This overload applies only when the argument is typed as FindingActionSummaryViewModel.
        /// Two wrappers are equal when their ActionId strings match, including when both are null,
        /// and the other fields are ignored. The vm argument must be non-null because vm.ActionId
        /// is read directly.
        /// </summary>
        public bool Equals(FindingActionSummaryViewModel vm)
        {
            // Static object.Equals keeps the comparison working when either ActionId is null.
            return Equals(vm.ActionId, ActionId);
        }



        #endregion
    }
}
