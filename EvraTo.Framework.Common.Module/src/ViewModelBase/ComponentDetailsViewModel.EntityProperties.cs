/*
 * Binds one ComponentDetails record to a screen, covering component naming, type and interval ids,
 * parent links, receipt state, cumulative running hours and landing form references. Of the
 * constructors that take a context, two wrap a supplied entity and two create a new
 * ComponentDetails. The shorter form in each pair passes true for isStartMarkingDirty. The
 * parameterless constructor passes nothing to the base.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Linq.Expressions;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Contracts.Custom.PlannedMaintenance;

    /// <summary>
    /// Wraps a ComponentDetails record with landing and receipt data. Each getter reads through to
    /// Entity, and each setter is ignored without one. A setter marks the wrapper dirty only when
    /// Object.Equals finds a difference, and it notifies the screen on every accepted set.
    /// </summary>
    public partial class ComponentDetailsViewModel : BaseEntityWrapper<ComponentDetails>
    {
        /// <summary>
        /// Getter and setter both go through Entity, so this wrapper keeps no copy of the name;
        /// whatever Entity holds is what the screen shows.
        /// </summary>
        public string ComponentName
        {
            get
            {
                return this.Entity?.ComponentName;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Strings compare ordinally and case-sensitively, and null is not equal to "".
                    // Clearing a field that held null to an empty box therefore counts as a
                    // change.
                    if (Object.Equals(this.Entity.ComponentName, value) == false)
                    {
                        // The store comes before AddConditionalIsDirty, so the entity already
                        // holds the new name when dirty handling runs.
                        this.Entity.ComponentName = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised inside the Entity guard, so without an entity no notification is sent
                    // either.
                    this.RaisePropertyChanged(() => this.ComponentName);
                }
            }
        }
                      
        /// <summary>
        /// Type and TypeId are stored separately; setting one never changes the other, so the text
        /// and the id can disagree unless both are set.
        /// </summary>
        public string Type
        {
            get
            {
                return this.Entity?.Type;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (Object.Equals(this.Entity.Type, value) == false)
                    {
                        this.Entity.Type = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Type);
                }
            }
        }
                      
        /// <summary>
        /// Free text with no check against the parent; an empty string is kept as empty and is not
        /// turned into null.
        /// </summary>
        public string Position
        {
            get
            {
                return this.Entity?.Position;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (Object.Equals(this.Entity.Position, value) == false)
                    {
                        this.Entity.Position = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Position);
                }
            }
        }
                      
        /// <summary>
        /// Stored as given; no lookup confirms that the interval type id exists.
        /// </summary>
        public string IntervalTypeId
        {
            get
            {
                return this.Entity?.IntervalTypeId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (Object.Equals(this.Entity.IntervalTypeId, value) == false)
                    {
                        this.Entity.IntervalTypeId = value;
                        this.AddConditionalIsDirty();
                    }
                    // The notification runs after the optional store, so listeners read the
                    // updated id.
                    this.RaisePropertyChanged(() => this.IntervalTypeId);
                }
            }
        }
                      
        /// <summary>
        /// PtrId and ParentPtrId are plain strings; nothing here compares them or checks that
        /// either refers to an existing record.
        /// </summary>
        public string PtrId
        {
            get
            {
                return this.Entity?.PtrId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (Object.Equals(this.Entity.PtrId, value) == false)
                    {
                        this.Entity.PtrId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PtrId);
                }
            }
        }
                      
        public string ParentPtrId
        {
            get
            {
                return this.Entity?.ParentPtrId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (Object.Equals(this.Entity.ParentPtrId, value) == false)
                    {
                        this.Entity.ParentPtrId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ParentPtrId);
                }
            }
        }
                      
        /// <summary>
        /// Changing TypeId leaves Type untouched; for example, switching the id keeps the old type
        /// text until Type is set too.
        /// </summary>
        public string TypeId
        {
            get
            {
                return this.Entity?.TypeId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (Object.Equals(this.Entity.TypeId, value) == false)
                    {
                        this.Entity.TypeId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TypeId);
                }
            }
        }
                      
        /// <summary>
        /// The parent name is stored on its own and is not fetched from ParentPtrId or ParentPprId.
        /// </summary>
        public string ParentComponentName
        {
            get
            {
                return this.Entity?.ParentComponentName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (Object.Equals(this.Entity.ParentComponentName, value) == false)
                    {
                        this.Entity.ParentComponentName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ParentComponentName);
                }
            }
        }
                      
        /// <summary>
        /// ParentPprId is a separate field from ParentPtrId; each has its own setter and its own
        /// dirty check.
        /// </summary>
        public string ParentPprId
        {
            get
            {
                return this.Entity?.ParentPprId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (Object.Equals(this.Entity.ParentPprId, value) == false)
                    {
                        this.Entity.ParentPprId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ParentPprId);
                }
            }
        }
                      
        /// <summary>
        /// IsReceived and CumulativeRunningHours are the only non-nullable properties here, so
        /// their getters fall back to false and 0.
        /// </summary>
        public bool IsReceived
        {
            get
            {
                // Reads false when there is no entity, so the bound value is never null. The
                // setter still ignores input until an entity is set.
                return this.Entity?.IsReceived ?? false;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Comparing the boxed bools means setting false on a record that already holds
                    // false leaves the dirty state alone but still notifies.
                    if (Object.Equals(this.Entity.IsReceived, value) == false)
                    {
                        this.Entity.IsReceived = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsReceived);
                }
            }
        }
                      
        public int CumulativeRunningHours
        {
            get
            {
                // Reads 0 without an entity, the same as a genuine zero reading. Check Entity when
                // the difference matters.
                return this.Entity?.CumulativeRunningHours ?? 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Any int is stored, zero and negatives included; for example, setting 0 on a
                    // record holding 0 is no change, while 0 on 1500 marks the wrapper dirty.
                    if (Object.Equals(this.Entity.CumulativeRunningHours, value) == false)
                    {
                        this.Entity.CumulativeRunningHours = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CumulativeRunningHours);
                }
            }
        }
                      
        /// <summary>
        /// LfiId and LandingFormReferenceNo are kept separately; a reference number is accepted
        /// with no id, and an id is accepted with no reference number.
        /// </summary>
        public string LfiId
        {
            get
            {
                return this.Entity?.LfiId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (Object.Equals(this.Entity.LfiId, value) == false)
                    {
                        this.Entity.LfiId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LfiId);
                }
            }
        }
                      
        /// <summary>
        /// Stored as typed; no format or uniqueness check is made on the reference number.
        /// </summary>
        public string LandingFormReferenceNo
        {
            get
            {
                return this.Entity?.LandingFormReferenceNo;
            }
            set
            {
                if (this.Entity != null)
                {
                    // A null reference and an empty one differ under Object.Equals, so switching
                    // between them counts as a change.
                    if (Object.Equals(this.Entity.LandingFormReferenceNo, value) == false)
                    {
                        this.Entity.LandingFormReferenceNo = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LandingFormReferenceNo);
                }
            }
        }
                      

        /// <summary>
        /// The isStartMarkingDirty flag defaults to true here.
        /// </summary>
        public ComponentDetailsViewModel(ComponentDetails entity, INavigationContext context) 
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps a caller-supplied entity and passes false as the third base argument. If that
        /// entity is null, getters return null, false or 0 and every setter is ignored.
        /// </summary>
        public ComponentDetailsViewModel(ComponentDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Chains to the context-only constructor with true, so a new entity is created and
        /// isStartMarkingDirty is set.
        /// </summary>
        public ComponentDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Supplies a newly created ComponentDetails and passes true as the third base argument.
        /// This is the only path that does so.
        /// </summary>
        public ComponentDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ComponentDetails(), context, true, isStartMarkingDirty, true)
        {
        }

        // important for XAML designer
        public ComponentDetailsViewModel()
        {
        }
    }
}
