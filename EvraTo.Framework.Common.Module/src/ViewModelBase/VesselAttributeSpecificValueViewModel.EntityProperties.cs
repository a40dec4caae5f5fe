/*
 * Exposes the string fields of a VesselAttributeSpecificValue as bindable properties for an
 * editing screen. While no entity is wrapped, every getter returns null and every setter returns
 * without writing or notifying. With an entity, a setter writes the field and calls
 * AddConditionalIsDirty only when object.Equals reports a difference, and it raises
 * PropertyChanged either way. The constructors either wrap a caller's entity or build a new one,
 * with the two-argument forms passing isStartMarkingDirty as true.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Wraps a VesselAttributeSpecificValue for editing and registers no validation.
    /// VesselSpecificValue and GlobalValue are separate fields, so setting one never changes the
    /// other.
    /// </summary>
    public partial class VesselAttributeSpecificValueViewModel : BaseEntityWrapper<VesselAttributeSpecificValue>
    {
        #region Properties

        public string VlkId
        {
            get
            {
                return this.Entity != null ? this.Entity.VlkId : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    // Null and an empty string are not equal here, so switching between them
                    // writes the field and counts as an edit.
                    if (!object.Equals(this.Entity.VlkId, value))
                    {
                        this.Entity.VlkId = value;
                        this.AddConditionalIsDirty();
                    }

                    // This sits inside the entity check but outside the equality check, so
                    // bindings are notified on every assignment, even one that repeats the stored
                    // value.
                    this.RaisePropertyChanged(() => this.VlkId);
                }
            }
        }

        public string Description
        {
            get
            {
                return this.Entity != null ? this.Entity.Description : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Description, value))
                    {
                        this.Entity.Description = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Description);
                }
            }
        }

        public string VesselSpecificValue
        {
            get
            {
                return this.Entity != null ? this.Entity.VesselSpecificValue : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    // String equality is ordinal and case-sensitive, so a change of letter case
                    // alone marks the record dirty.
                    if (!object.Equals(this.Entity.VesselSpecificValue, value))
                    {
                        this.Entity.VesselSpecificValue = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselSpecificValue);
                }
            }
        }

        public string GlobalValue
        {
            get
            {
                return this.Entity != null ? this.Entity.GlobalValue : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.GlobalValue, value))
                    {
                        this.Entity.GlobalValue = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.GlobalValue);
                }
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Delegates with isStartMarkingDirty set to true, so wrapping an existing record starts
        /// dirty tracking by default.
        /// </summary>
        public VesselAttributeSpecificValueViewModel(VesselAttributeSpecificValue entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// The third base argument is false here and true only on the constructor that creates its
        /// own entity.
        /// </summary>
        public VesselAttributeSpecificValueViewModel(VesselAttributeSpecificValue entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Uses the same true default, but routes to the constructor that makes a new empty entity
        /// instead of taking one.
        /// </summary>
        public VesselAttributeSpecificValueViewModel(Services.INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Each call hands the base a freshly created entity, never null and never shared with
        /// another instance.
        /// </summary>
        public VesselAttributeSpecificValueViewModel(Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselAttributeSpecificValue(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Supplies no entity, so whether Entity is set depends on the base. If it stays null,
        /// every property reads null and writes are dropped without notification.
        /// </summary>
        public VesselAttributeSpecificValueViewModel()
            : base()
        {
        }

        #endregion
    }
}
