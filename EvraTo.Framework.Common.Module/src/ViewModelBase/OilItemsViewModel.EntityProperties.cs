/*
 * Exposes the fields of an OilItems entity as bindable properties, plus an EnoItemDescription
 * label kept in the wrapper itself. Every entity setter follows one pattern. With no entity, it
 * does nothing. Otherwise it writes and marks the record dirty only when object.Equals finds a
 * difference, and then notifies even when the value was unchanged. The typed constructors hand the
 * entity and flags to the base and then call OnInitialised. The parameterless constructor does
 * neither.
 */
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region OilItemsViewModel
    /// <summary>
    /// View model for one oil record item. Besides the entity fields, it exposes a display label
    /// made of the item number and description.
    /// </summary>
    public partial class OilItemsViewModel : BaseEntityWrapper<OilItems>
    {
        /// <summary>
        /// Held in a wrapper field rather than the entity, and never passed to
        /// AddConditionalIsDirty, so changing the label leaves dirty tracking alone.
        /// </summary>
        public string EnoItemDescription
        {
            get { return _enoItemDesciption; }
            set { Set(() => EnoItemDescription, ref _enoItemDesciption, value); }
        }
        #region Entity Fields
        /// <summary>
        /// Example: with the entity holding "A1", assigning "A1" skips the write and
        /// AddConditionalIsDirty but still raises PropertyChanged, while assigning "B2" does all
        /// three.
        /// </summary>
        public string EnoId
        {
            get { return this.Entity?.EnoId; }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals treats two nulls as equal and null against a string as
                    // different, and it compares strings by value, ordinal and case-sensitive.
                    if (!object.Equals(this.Entity.EnoId, value))
                    {
                        this.Entity.EnoId = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised even when the value was equal, so bound controls refresh.
                    this.RaisePropertyChanged(() => EnoId);
                }
            }
        }
        public string EnoParentId
        {
            get { return this.Entity?.EnoParentId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EnoParentId, value))
                    {
                        this.Entity.EnoParentId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => EnoParentId);
                }
            }
        }
        /// <summary>
        /// With no entity, the flags read false and every setter in this region does nothing.
        /// </summary>
        public bool ApplicableAtport
        {
            // The ?. turns the result into bool?, and ?? turns a null result back into false.
            get { return (this.Entity?.ApplicableAtport) ?? default(bool); }
            set
            {
                if (this.Entity != null)
                {
                    // Both bools are boxed, and the check still compares their values, so
                    // reassigning the current flag marks nothing dirty.
                    if (!object.Equals(this.Entity.ApplicableAtport, value))
                    {
                        this.Entity.ApplicableAtport = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ApplicableAtport);
                }
            }
        }
        public bool ApplicableAtSea
        {
            get { return (this.Entity?.ApplicableAtSea) ?? default(bool); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ApplicableAtSea, value))
                    {
                        this.Entity.ApplicableAtSea = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ApplicableAtSea);
                }
            }
        }
        /// <summary>
        /// IsOptionType and IsValueType are stored independently, and neither setter clears or
        /// checks the other flag.
        /// </summary>
        public bool IsOptionType
        {
            get { return (this.Entity?.IsOptionType) ?? default(bool); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsOptionType, value))
                    {
                        this.Entity.IsOptionType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsOptionType);
                }
            }
        }
        public bool IsValueType
        {
            get { return (this.Entity?.IsValueType) ?? default(bool); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsValueType, value))
                    {
                        this.Entity.IsValueType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsValueType);
                }
            }
        }
        /// <summary>
        /// This setter does not check IsOptionType, so a value can be stored whatever that flag
        /// holds.
        /// </summary>
        public string EalIdOptionType
        {
            get { return this.Entity?.EalIdOptionType; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EalIdOptionType, value))
                    {
                        this.Entity.EalIdOptionType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => EalIdOptionType);
                }
            }
        }
        public string EnoDescription
        {
            get { return this.Entity?.EnoDescription; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EnoDescription, value))
                    {
                        this.Entity.EnoDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => EnoDescription);
                }
            }
        }
        public string EnoCode
        {
            get { return this.Entity?.EnoCode; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EnoCode, value))
                    {
                        this.Entity.EnoCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => EnoCode);
                }
            }
        }
        #endregion
        #region - Form bind Fields -

        #endregion

        #region - Common -

        /// <summary>
        /// The entity constructors open in view mode. The context-only ones wrap a new blank item
        /// in edit mode.
        /// </summary>
        public OilItemsViewModel(OilItems entity, INavigationContext context) : this(entity, context, true) { }
        /// <summary>
        /// Wraps the caller's entity and passes false as the third base argument, where the
        /// context-only overload passes true. The last base argument is true in both.
        /// </summary>
        public OilItemsViewModel(OilItems entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnInitialised runs only after the base constructor has finished, so it sees the
            // wrapped entity.
            this.OnInitialised();
        }
        /// <summary>
        /// isStartMarkingDirty is true when it is omitted, as in the entity overload above.
        /// </summary>
        public OilItemsViewModel(INavigationContext context) : this(context, true) { }
        /// <summary>
        /// Each call builds a fresh OilItems, so two wrappers made this way never share an entity.
        /// </summary>
        public OilItemsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new OilItems(), context, true, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }
        /// <summary>
        /// Skips the base setup, so there is no entity and no label.
        /// </summary>
        public OilItemsViewModel() { }
        #endregion

    }
    #endregion
}
