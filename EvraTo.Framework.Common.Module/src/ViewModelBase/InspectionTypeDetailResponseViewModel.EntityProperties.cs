/*
 * Exposes fields of an InspectionTypeDetailResponse entity as bindable properties that read from
 * and write to the Entity held by BaseEntityWrapper, with no copy kept here. Every accessor
 * follows one pattern. The getter falls back to null or false when Entity is null. The setter
 * writes only when an entity exists, calls AddConditionalIsDirty only when the new value differs,
 * then raises PropertyChanged for that property. Because the entity is the only store, a change
 * made to it directly shows on the next read but raises no notification. The constructors choose
 * between wrapping an existing entity and a fresh one, and whether dirty marking starts at once.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.Contracts.Custom;
    using EvraTo.Contracts.Custom.Inspections;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource;


    public partial class InspectionTypeDetailResponseViewModel : BaseEntityWrapper<InspectionTypeDetailResponse>
    {
        /// <summary>
        /// Pass-through for the entity's VRP_Abbr, and the trace here holds for every property
        /// below. With Entity.VRP_Abbr = "x", setting "x" again skips AddConditionalIsDirty but
        /// still raises PropertyChanged. Setting "y" writes the entity, calls
        /// AddConditionalIsDirty, then raises the event.
        /// </summary>
        public string VRP_Abbr
        {
            // The null guard lets a binding read the property before an entity is attached: it
            // yields null instead of throwing.
            get { return (Entity == null) ? null : Entity.VRP_Abbr; }
            set
            {
                // With no entity the assignment is dropped silently and no PropertyChanged is
                // raised, so a bound control keeps showing the fallback value.
                if (Entity != null)
                {
                    // object.Equals compares strings by value, ordinally and case-sensitively.
                    // Changing "ab" to "AB" therefore counts as a change, while null to null
                    // counts as equal.
                    if (!object.Equals(Entity.VRP_Abbr, value))
                    {
                        Entity.VRP_Abbr = value;
                        // This runs only on a real change and after the entity already holds the
                        // new value. Repeated same-value assignments, such as a binding refresh,
                        // never reach dirty tracking.
                        AddConditionalIsDirty();
                    }
                    // This is raised outside the equality check, so even an unchanged assignment
                    // notifies listeners. Keep it inside the Entity != null block so nothing fires
                    // when there is no entity.
                    RaisePropertyChanged(() => VRP_Abbr);
                }
            }
        }
        public string InspectionType
        {
            get { return (Entity == null) ? null : Entity.InspectionType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InspectionType, value))
                    {
                        Entity.InspectionType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionType);
                }
            }
        }
        public string VrpApplicableFor
        {
            get { return (Entity == null) ? null : Entity.VrpApplicableFor; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VrpApplicableFor, value))
                    {
                        Entity.VrpApplicableFor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VrpApplicableFor);
                }
            }
        }
        public string InspectiontypeId
        {
            get { return (Entity == null) ? null : Entity.InspectiontypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InspectiontypeId, value))
                    {
                        Entity.InspectiontypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectiontypeId);
                }
            }
        }
        /// <summary>
        /// VrpAbbr maps to a separate entity member from VRP_Abbr above. The two are read and
        /// written independently, and setting one raises no notification for the other.
        /// </summary>
        public string VrpAbbr
        {
            get { return (Entity == null) ? null : Entity.VrpAbbr; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VrpAbbr, value))
                    {
                        Entity.VrpAbbr = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VrpAbbr);
                }
            }
        }
        public string VrpOther3
        {
            get { return (Entity == null) ? null : Entity.VrpOther3; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VrpOther3, value))
                    {
                        Entity.VrpOther3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VrpOther3);
                }
            }
        }
        public string VrpType3
        {
            get { return (Entity == null) ? null : Entity.VrpType3; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VrpType3, value))
                    {
                        Entity.VrpType3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VrpType3);
                }
            }
        }
        /// <summary>
        /// Boolean properties fall back to false, not null, when no entity is wrapped, so a binding
        /// cannot tell a missing entity from an explicit false.
        /// </summary>
        public bool IsNextDueDateEditable
        {
            get { return (Entity == null) ? false : Entity.IsNextDueDateEditable; }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed for object.Equals, which compares their values, so true
                    // replacing true is not treated as a change.
                    if (!object.Equals(Entity.IsNextDueDateEditable, value))
                    {
                        Entity.IsNextDueDateEditable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsNextDueDateEditable);
                }
            }
        }
        /// <summary>
        /// IsRequiredNextDueDate and IsNextDueDateEditable are set independently, and no rule here
        /// ties one to the other.
        /// </summary>
        public bool IsRequiredNextDueDate
        {
            get { return (Entity == null) ? false : Entity.IsRequiredNextDueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsRequiredNextDueDate, value))
                    {
                        Entity.IsRequiredNextDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRequiredNextDueDate);
                }
            }
        }
        public bool HasMappedQuestions
        {
            get { return (Entity == null) ? false : Entity.HasMappedQuestions; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasMappedQuestions, value))
                    {
                        Entity.HasMappedQuestions = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasMappedQuestions);
                }
            }
        }
        public bool HasOverallSummary
        {
            get { return (Entity == null) ? false : Entity.HasOverallSummary; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasOverallSummary, value))
                    {
                        Entity.HasOverallSummary = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasOverallSummary);
                }
            }
        }
        /// <summary>
        /// Each ApplicableFor flag is a separate entity member, so office, third party and ship
        /// staff can all be true at once. Nothing here keeps them exclusive.
        /// </summary>
        public bool ApplicableForOffice
        {
            get { return (Entity == null) ? false : Entity.ApplicableForOffice; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApplicableForOffice, value))
                    {
                        Entity.ApplicableForOffice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApplicableForOffice);
                }
            }
        }
        public bool ApplicableForThirdParty
        {
            get { return (Entity == null) ? false : Entity.ApplicableForThirdParty; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApplicableForThirdParty, value))
                    {
                        Entity.ApplicableForThirdParty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApplicableForThirdParty);
                }
            }
        }
        public bool ApplicableForShipStaff
        {
            get { return (Entity == null) ? false : Entity.ApplicableForShipStaff; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApplicableForShipStaff, value))
                    {
                        Entity.ApplicableForShipStaff = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApplicableForShipStaff);
                }
            }
        }
        /// <summary>
        /// Interval values are kept as strings and copied through unchanged. This wrapper does no
        /// parsing or validation on them.
        /// </summary>
        public string IalIdDefInterval
        {
            get { return (Entity == null) ? null : Entity.IalIdDefInterval; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IalIdDefInterval, value))
                    {
                        Entity.IalIdDefInterval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IalIdDefInterval);
                }
            }
        }
        public string IalIdInitialInterval
        {
            get { return (Entity == null) ? null : Entity.IalIdInitialInterval; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IalIdInitialInterval, value))
                    {
                        Entity.IalIdInitialInterval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IalIdInitialInterval);
                }
            }
        }

        #region Constructor
        /// <summary>
        /// Initialize a viewmodel that wraps the entity.
        /// </summary>
        /// <param name="entity">Entity to wrap.</param>
        /// <param name="context">Context which allow you to know what kind of goal that this entity will be display.</param>
        public InspectionTypeDetailResponseViewModel(InspectionTypeDetailResponse entity, INavigationContext context)
                : this(entity, context, true)
        {
        }

        /// <summary>
        /// Initialize a viewmodel that wraps the entity.
        /// </summary>
        /// <param name="entity">Entity to wrap.</param>
        /// <param name="context">Context which allow you to know what kind of goal that this entity will be display.</param>
        /// <param name="isStartMarkingDirty">Start marking the viewmodel as dirty when value changed.</param>
        public InspectionTypeDetailResponseViewModel(InspectionTypeDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Initialize a new viewmodel with a new instance of the entity.
        /// </summary>
        /// <param name="context">Context which allow you to know what kind of goal that this entity will be display.</param>
        public InspectionTypeDetailResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Initialize a new viewmodel with a new instance of the entity.
        /// </summary>
        /// <param name="context">Context which allow you to know what kind of goal that this entity will be display.</param>
        /// <param name="isStartMarkingDirty">Start marking the viewmodel as dirty when value changed.</param>
        public InspectionTypeDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new InspectionTypeDetailResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// This passes no entity or context to the base constructor. The null guards in each
        /// accessor then decide what reads and writes do until an entity is in place.
        /// </summary>
        public InspectionTypeDetailResponseViewModel()
        {
        }
        #endregion

    }
}
