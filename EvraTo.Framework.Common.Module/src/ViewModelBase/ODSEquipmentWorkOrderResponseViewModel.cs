/*
 * Wraps an equipment work order response as a bindable row: every entity-backed property reads
 * from and writes to the wrapped entity, and returns null, 0 or false when no entity is attached.
 * Each setter compares the stored value with the new one using object.Equals, stores it and calls
 * AddConditionalIsDirty only when they differ, then raises change notification whenever an entity
 * exists. Writes made with no entity do nothing at all. Four constructors either wrap a supplied
 * entity or create a new empty one, and those that omit isStartMarkingDirty pass true. A selection
 * callback field and a private selection flag sit beside the entity properties.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Bindable row for an ODSEquipmentWorkOrderResponse. All entity-backed properties pass
    /// through, mark the record dirty only on a real change and always notify.
    /// </summary>
    public class ODSEquipmentWorkOrderResponseViewModel : BaseEntityWrapper<ODSEquipmentWorkOrderResponse>
    {
        /// <summary>
        /// A public field, not an event, so assigning it replaces any earlier handler. It stays
        /// null until a caller assigns it.
        /// </summary>
        public Action OnItemSelectionChange;

        /// <summary>
        /// Selection state lives only on this wrapper and is never written to the entity.
        /// </summary>
        private bool _isSelected;

        /// <summary>
        /// Example: with PsaId holding "A", writing "A" only raises notification, while writing "B"
        /// stores it, calls AddConditionalIsDirty and then notifies.
        /// </summary>
        public string PsaId 
        {
            get { return this.Entity != null ? this.Entity.PsaId : null; }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals on strings compares characters ordinally, so a different
                    // string instance with the same text is not a change, but "a" against "A" is.
                    if (!object.Equals(this.Entity.PsaId, value))
                    {
                        this.Entity.PsaId = value;
                        // The call comes after the store, so the entity already holds the new
                        // value when AddConditionalIsDirty runs.
                        this.AddConditionalIsDirty();
                    }
                    // The lambda names the property, so renaming PsaId keeps the notification in
                    // step with no string to update.
                    this.RaisePropertyChanged(() => this.PsaId);
                }
            }
        }

        public string PjbId 
        {
            get { return this.Entity != null ? this.Entity.PjbId : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Null against null counts as equal here, so clearing an already empty PjbId
                    // raises notification without a dirty call.
                    if (!object.Equals(this.Entity.PjbId, value))
                    {
                        this.Entity.PjbId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PjbId);
                }
            }
        }

        public string PstId 
        {
            get { return this.Entity != null ? this.Entity.PstId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PstId, value))
                    {
                        this.Entity.PstId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PstId);
                }
            }
        }

        public string PwoId 
        {
            get { return this.Entity != null ? this.Entity.PwoId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PwoId, value))
                    {
                        this.Entity.PwoId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PwoId);
                }
            }
        }

        /// <summary>
        /// The short code and WOTypeDescription are separate entity fields, and setting one never
        /// changes the other.
        /// </summary>
        public string WOTypeShortCode 
        {
            get { return this.Entity != null ? this.Entity.WOTypeShortCode : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.WOTypeShortCode, value))
                    {
                        this.Entity.WOTypeShortCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.WOTypeShortCode);
                }
            }
        }

        public string WOTypeDescription 
        {
            get { return this.Entity != null ? this.Entity.WOTypeDescription : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.WOTypeDescription, value))
                    {
                        this.Entity.WOTypeDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.WOTypeDescription);
                }
            }
        }

        /// <summary>
        /// The existing entity-null and Kind behaviour apply to every read and write of this
        /// property.
        /// </summary>
        public DateTime? DueDate 
        {
            // Null means no due date. The getter also returns null with no entity, so a missing
            // entity reads the same as an undated order.
            get { return this.Entity != null ? this.Entity.DueDate : default(DateTime?); }
            set
            {
                // Setting null clears the due date, and that counts as an edit only when a date
                // was stored.
                if (this.Entity != null)
                {
                    // Boxed DateTime values compare by ticks only, so two equal instants with
                    // different Kind still count as unchanged.
                    if (!object.Equals(this.Entity.DueDate, value))
                    {
                        // The value is stored as given, time part and Kind included, with no
                        // rounding to a date.
                        this.Entity.DueDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DueDate);
                }
            }
        }

        public string JobName 
        {
            get { return this.Entity != null ? this.Entity.JobName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.JobName, value))
                    {
                        this.Entity.JobName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.JobName);
                }
            }
        }

        /// <summary>
        /// Kept as a separate field from IntervalName, with no check that the two agree. With no
        /// entity it reads 0.
        /// </summary>
        public int IntervalValue 
        {
            // Reads 0 with no entity, the same as an entity whose interval value is 0.
            get { return this.Entity != null ? this.Entity.IntervalValue : 0; }
            set
            {
                if (this.Entity != null)
                {
                    // Boxed ints compare by value: with 6 stored, writing 6 only notifies, while
                    // writing 12 stores it and calls AddConditionalIsDirty.
                    if (!object.Equals(this.Entity.IntervalValue, value))
                    {
                        this.Entity.IntervalValue = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IntervalValue);
                }
            }
        }

        public string IntervalName 
        {
            get { return this.Entity != null ? this.Entity.IntervalName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IntervalName, value))
                    {
                        this.Entity.IntervalName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IntervalName);
                }
            }
        }

        /// <summary>
        /// Like the work order type pair, the short code and ResponsibilityDescription are stored
        /// independently with no cross-check.
        /// </summary>
        public string ResponsibilityShortCode 
        {
            get { return this.Entity != null ? this.Entity.ResponsibilityShortCode : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ResponsibilityShortCode, value))
                    {
                        this.Entity.ResponsibilityShortCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ResponsibilityShortCode);
                }
            }
        }

        public string ResponsibilityDescription 
        {
            get { return this.Entity != null ? this.Entity.ResponsibilityDescription : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ResponsibilityDescription, value))
                    {
                        this.Entity.ResponsibilityDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ResponsibilityDescription);
                }
            }
        }

        /// <summary>
        /// False with no entity, so an order with no entity attached never shows as critical.
        /// </summary>
        public bool IsCritical 
        {
            get { return this.Entity != null ? this.Entity.IsCritical : false; }
            set
            {
                if (this.Entity != null)
                {
                    // A bool write counts as an edit only when it flips the stored flag.
                    if (!object.Equals(this.Entity.IsCritical, value))
                    {
                        this.Entity.IsCritical = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsCritical);
                }
            }
        }

        /// <summary>
        /// This is a flag on the entity. Setting it removes nothing and only marks the record
        /// dirty.
        /// </summary>
        public bool IsDeleted 
        {
            get { return this.Entity != null ? this.Entity.IsDeleted : false; }
            set
            {
                if (this.Entity != null)
                {
                    // This setter never clears dirtiness, so flipping IsDeleted to true and back
                    // to false makes two AddConditionalIsDirty calls and does not restore the
                    // clean state here.
                    if (!object.Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        public string MlaIdAttribute 
        {
            get { return this.Entity != null ? this.Entity.MlaIdAttribute : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Stored as a plain string, with no lookup or format check against
                    // AttributeValue.
                    if (!object.Equals(this.Entity.MlaIdAttribute, value))
                    {
                        this.Entity.MlaIdAttribute = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.MlaIdAttribute);
                }
            }
        }

        public string AttributeValue 
        {
            get { return this.Entity != null ? this.Entity.AttributeValue : null; }
            set
            {
                if (this.Entity != null)
                {
                    // The value stays a string whatever DataType says, so a numeric or date value
                    // is kept as text.
                    if (!object.Equals(this.Entity.AttributeValue, value))
                    {
                        this.Entity.AttributeValue = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AttributeValue);
                }
            }
        }

        /// <summary>
        /// Nullable, so that "no data type" stays distinct from the enum's default member. Nothing
        /// here checks AttributeValue against it.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Vessel.ComponentParameterDataType? DataType 
        {
            // Returns null with no entity, so a missing entity reads the same as an attribute with
            // no data type.
            get { return this.Entity != null ? this.Entity.DataType : default(EvraTo.DataServices.Shared.Enumerations.Vessel.ComponentParameterDataType?); }
            set
            {
                if (this.Entity != null)
                {
                    // Boxed nullable enums compare by underlying value, and null equals null, so
                    // re-selecting the same type, or leaving it empty, is not an edit.
                    if (!object.Equals(this.Entity.DataType, value))
                    {
                        // The enum value is stored unchecked, so an undefined value cast into the
                        // enum type is kept as given.
                        this.Entity.DataType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DataType);
                }
            }
        }


        /// <summary>
        /// Wraps a supplied entity and passes true for isStartMarkingDirty, so `new
        /// ODSEquipmentWorkOrderResponseViewModel(e, ctx)` behaves like passing `(e, ctx, true)`.
        /// </summary>
        public ODSEquipmentWorkOrderResponseViewModel(ODSEquipmentWorkOrderResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument because the entity comes from the caller, where
        /// the constructors that build a new entity pass true.
        /// </summary>
        public ODSEquipmentWorkOrderResponseViewModel(ODSEquipmentWorkOrderResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Builds its own empty entity through the overload below, again passing true for
        /// isStartMarkingDirty.
        /// </summary>
        public ODSEquipmentWorkOrderResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// A new ODSEquipmentWorkOrderResponse is created here, so every property starts at its
        /// default: null strings and dates, 0 for IntervalValue and false for the flags.
        /// </summary>
        public ODSEquipmentWorkOrderResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ODSEquipmentWorkOrderResponse(), context, true, isStartMarkingDirty, true)
        {
        }
    }
}
