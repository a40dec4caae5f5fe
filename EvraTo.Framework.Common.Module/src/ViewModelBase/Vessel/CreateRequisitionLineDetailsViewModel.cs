/*
 * Exposes a CreateRequisitionLineDetails entity to bindable code, with one property per entity
 * field, and every property follows the same pattern. Each getter reads straight from the wrapped
 * Entity. When there is no entity, a getter returns the type's default instead: null, 0 or false.
 * Each setter does nothing without an entity. Otherwise it writes the field and calls
 * AddConditionalIsDirty only when the value really differs, then calls RaisePropertyChanged
 * whether or not it differed. The class holds no values of its own, so every read shows the
 * entity's current state.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System.ComponentModel;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
    /// <summary>
    /// Entity wrapper class for the <see cref="CreateRequisitionLineDetails" />  class. Notifies when properties are changed and tracks when changes happen.
    /// </summary>
    
    public partial class CreateRequisitionLineDetailsViewModel : BaseEntityWrapper<CreateRequisitionLineDetails>
    {
        /// <summary>
        /// Reads and writes Entity.VesselInventoryId directly, so the view model never holds a
        /// separate copy of the value. Every property below repeats this body, and no shared helper
        /// carries it, so a change to the pattern has to be made in each one.
        /// </summary>
        public System.String VesselInventoryId
        {
            // With no entity the getter yields null rather than throwing.
            get { return Entity == null ? null : Entity.VesselInventoryId; }
            set {
                    // Without an entity the assignment is dropped: there is no write, no dirty
                    // call and no change notification.
                    if (Entity != null)
                    {
                        // object.Equals compares strings by value and by case, so "abc" replaced
                        // by "ABC" counts as a change. Replacing null with "" also counts as a
                        // change and marks the line dirty.
                        if (!object.Equals(Entity.VesselInventoryId, value))
                        {
                            Entity.VesselInventoryId = value;
                            // The dirty call sits inside the comparison, so assigning the value
                            // the entity already holds leaves the dirty state untouched.
                            AddConditionalIsDirty();
                        }
                        // The notification sits outside the comparison, so it fires on every
                        // assignment, including ones that changed nothing.
                        RaisePropertyChanged(()=>VesselInventoryId);
                    }
            }
        }
        public System.Int32 QuantityRequired
        {
            // With no entity a quantity reads as 0, which looks the same as a real zero quantity.
            get { return Entity == null ? 0 : Entity.QuantityRequired; }
            set {
                    if (Entity != null)
                    {
                        // Both sides are boxed Int32 values, so object.Equals compares the
                        // numbers. Setting 5 when the entity already holds 5 skips the write and
                        // the dirty call, but still notifies.
                        if (!object.Equals(Entity.QuantityRequired, value))
                        {
                            Entity.QuantityRequired = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(()=>QuantityRequired);
                    }
            }
        }
        /// <summary>
        /// Stored separately from QuantityRequired and QuantityRemainingOnBoard. No setter here
        /// checks or adjusts one quantity against another, and negative values are stored as given.
        /// </summary>
        public System.Int32 QuantityEnquired
        {
            get { return Entity == null ? 0 : Entity.QuantityEnquired; }
            set {
                    if (Entity != null)
                    {
                        if (!object.Equals(Entity.QuantityEnquired, value))
                        {
                            Entity.QuantityEnquired = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(()=>QuantityEnquired);
                    }
            }
        }
        public System.Int32 QuantityRemainingOnBoard
        {
            get { return Entity == null ? 0 : Entity.QuantityRemainingOnBoard; }
            set {
                    if (Entity != null)
                    {
                        if (!object.Equals(Entity.QuantityRemainingOnBoard, value))
                        {
                            Entity.QuantityRemainingOnBoard = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(()=>QuantityRemainingOnBoard);
                    }
            }
        }
        public System.String EquipmentId
        {
            get { return Entity == null ? null : Entity.EquipmentId; }
            set {
                    if (Entity != null)
                    {
                        if (!object.Equals(Entity.EquipmentId, value))
                        {
                            Entity.EquipmentId = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(()=>EquipmentId);
                    }
            }
        }
        /// <summary>
        /// Like the other identifier strings, any value is stored as given. The only check is the
        /// equality test against the current entity value.
        /// </summary>
        public System.String OrderLineId
        {
            get { return Entity == null ? null : Entity.OrderLineId; }
            set {
                    if (Entity != null)
                    {
                        if (!object.Equals(Entity.OrderLineId, value))
                        {
                            Entity.OrderLineId = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(()=>OrderLineId);
                    }
            }
        }
        public System.String AccountId
        {
            get { return Entity == null ? null : Entity.AccountId; }
            set {
                    if (Entity != null)
                    {
                        if (!object.Equals(Entity.AccountId, value))
                        {
                            Entity.AccountId = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(()=>AccountId);
                    }
            }
        }
        public System.String OrderNumber
        {
            get { return Entity == null ? null : Entity.OrderNumber; }
            set {
                    if (Entity != null)
                    {
                        if (!object.Equals(Entity.OrderNumber, value))
                        {
                            Entity.OrderNumber = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(()=>OrderNumber);
                    }
            }
        }
        public System.String Unit
        {
            get { return Entity == null ? null : Entity.Unit; }
            set {
                    if (Entity != null)
                    {
                        if (!object.Equals(Entity.Unit, value))
                        {
                            Entity.Unit = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(()=>Unit);
                    }
            }
        }
        public System.String ComponentName
        {
            get { return Entity == null ? null : Entity.ComponentName; }
            set {
                    if (Entity != null)
                    {
                        if (!object.Equals(Entity.ComponentName, value))
                        {
                            Entity.ComponentName = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(()=>ComponentName);
                    }
            }
        }
        public System.Nullable<System.DateTime> LastServiceDate
        {
            // Returns null both when there is no entity and when the entity has no date, so a
            // caller cannot tell the two cases apart.
            get { return Entity == null ? null : Entity.LastServiceDate; }
            set {
                    if (Entity != null)
                    {
                        // An empty Nullable<DateTime> boxes to null, so clearing an already empty
                        // date is no change. DateTime equality compares ticks only, so the same
                        // instant with a different DateTimeKind also counts as no change and is
                        // not written.
                        if (!object.Equals(Entity.LastServiceDate, value))
                        {
                            Entity.LastServiceDate = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(()=>LastServiceDate);
                    }
            }
        }
        public System.Nullable<System.DateTime> DueDate
        {
            get { return Entity == null ? null : Entity.DueDate; }
            set {
                    if (Entity != null)
                    {
                        if (!object.Equals(Entity.DueDate, value))
                        {
                            Entity.DueDate = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(()=>DueDate);
                    }
            }
        }
        public System.String Maker
        {
            get { return Entity == null ? null : Entity.Maker; }
            set {
                    if (Entity != null)
                    {
                        if (!object.Equals(Entity.Maker, value))
                        {
                            Entity.Maker = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(()=>Maker);
                    }
            }
        }
        public System.String Model
        {
            get { return Entity == null ? null : Entity.Model; }
            set {
                    if (Entity != null)
                    {
                        if (!object.Equals(Entity.Model, value))
                        {
                            Entity.Model = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(()=>Model);
                    }
            }
        }
        public System.String Designer
        {
            get { return Entity == null ? null : Entity.Designer; }
            set {
                    if (Entity != null)
                    {
                        if (!object.Equals(Entity.Designer, value))
                        {
                            Entity.Designer = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(()=>Designer);
                    }
            }
        }
        public System.String SerialNumber
        {
            get { return Entity == null ? null : Entity.SerialNumber; }
            set {
                    if (Entity != null)
                    {
                        if (!object.Equals(Entity.SerialNumber, value))
                        {
                            Entity.SerialNumber = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(()=>SerialNumber);
                    }
            }
        }
        /// <summary>
        /// Null, true and false are three separate states here. Moving from null to false is a
        /// change and calls AddConditionalIsDirty.
        /// </summary>
        public System.Nullable<System.Boolean> IsCritical
        {
            get { return Entity == null ? null : Entity.IsCritical; }
            set {
                    if (Entity != null)
                    {
                        if (!object.Equals(Entity.IsCritical, value))
                        {
                            Entity.IsCritical = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(()=>IsCritical);
                    }
            }
        }
        public System.String Position
        {
            get { return Entity == null ? null : Entity.Position; }
            set {
                    if (Entity != null)
                    {
                        if (!object.Equals(Entity.Position, value))
                        {
                            Entity.Position = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(()=>Position);
                    }
            }
        }
        /// <summary>
        /// Setting this only flips the entity flag and marks the line dirty. Nothing in this class
        /// removes the line or hides it from the other properties.
        /// </summary>
        public System.Boolean IsDeleted
        {
            get { return Entity == null ? false : Entity.IsDeleted; }
            set {
                    if (Entity != null)
                    {
                        if (!object.Equals(Entity.IsDeleted, value))
                        {
                            Entity.IsDeleted = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(()=>IsDeleted);
                    }
            }
        }
        /// <summary>
        /// Returns false when there is no entity, the same value it returns when the entity's flag
        /// is false.
        /// </summary>
        public System.Boolean IsItemNotValidatedWithMarketPlace
        {
            get { return Entity == null ? false : Entity.IsItemNotValidatedWithMarketPlace; }
            set {
                    if (Entity != null)
                    {
                        if (!object.Equals(Entity.IsItemNotValidatedWithMarketPlace, value))
                        {
                            Entity.IsItemNotValidatedWithMarketPlace = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(()=>IsItemNotValidatedWithMarketPlace);
                    }
            }
        }
        public System.Boolean ItemNotFoundInMarketPlace
        {
            get { return Entity == null ? false : Entity.ItemNotFoundInMarketPlace; }
            set {
                    if (Entity != null)
                    {
                        if (!object.Equals(Entity.ItemNotFoundInMarketPlace, value))
                        {
                            Entity.ItemNotFoundInMarketPlace = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(()=>ItemNotFoundInMarketPlace);
                    }
            }
        }
        #region Constructors
        /// <summary>
        /// Wraps an existing entity and delegates to the three-argument constructor with
        /// isStartMarkingDirty set to true.
        /// </summary>
        public CreateRequisitionLineDetailsViewModel(CreateRequisitionLineDetails entity, INavigationContext context) : this(entity,context,true)
        {
        }

        /// <summary>
        /// For an existing entity the third base argument is false, while the constructors that
        /// build a new entity pass true. The last argument is true in both.
        /// </summary>
        public CreateRequisitionLineDetailsViewModel(CreateRequisitionLineDetails entity, INavigationContext context, Boolean isStartMarkingDirty) : base(entity,context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Builds the view model around a new entity, again with isStartMarkingDirty set to true.
        /// </summary>
        public CreateRequisitionLineDetailsViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Each call creates its own CreateRequisitionLineDetails, so two view models built this
        /// way never share an entity.
        /// </summary>
        public CreateRequisitionLineDetailsViewModel(INavigationContext context, Boolean isStartMarkingDirty) : base(new CreateRequisitionLineDetails(),context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Takes no entity and no context and sets nothing itself. Whatever the base parameterless
        /// constructor leaves in Entity is what the getters and setters use.
        /// </summary>
        public CreateRequisitionLineDetailsViewModel()
        {
        }
        #endregion // Constructors
    }
}
