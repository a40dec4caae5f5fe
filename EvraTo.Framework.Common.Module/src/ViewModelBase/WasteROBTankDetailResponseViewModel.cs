/*
 * Wraps a single waste tank detail response entity for binding, exposing its identifiers, tank
 * names, remaining-on-board figures, capacity and deleted flag as properties that read from and
 * write through to the entity. Every setter follows the same pattern: it does nothing without an
 * entity, writes and calls AddConditionalIsDirty only when the value differs, and then raises a
 * change notification. Both constructors register one validation rule, which checks current ROB
 * against tank capacity.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EnvironmentalManagement;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds no state of its own beyond the base wrapper, so every value lives on Entity, and
    /// replacing or clearing Entity changes what all properties report.
    /// </summary>
    public class WasteROBTankDetailResponseViewModel : BaseEntityWrapper<WasteROBTankDetailResponse>
    {
        public string EidId
        {
            // With no entity the getter yields null instead of throwing, so bindings stay quiet
            // until an entity is attached.
            get => Entity == null ? null : Entity.EidId;
            set
            {
                // A set with no entity is dropped entirely: nothing is stored and no change
                // notification is raised.
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by value, so
                    // setting the same text again skips the write and the AddConditionalIsDirty
                    // call.
                    if (!object.Equals(Entity.EidId, value))
                    {
                        Entity.EidId = value;
                        AddConditionalIsDirty();
                    }
                    // The notification is raised even when the value was unchanged, so bound views
                    // refresh on every set while an entity is present.
                    RaisePropertyChanged(() => EidId);
                }
            }
        }
        public string EnhId
        {
            get => Entity == null ? null : Entity.EnhId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EnhId, value))
                    {
                        Entity.EnhId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EnhId);
                }
            }
        }
        public string TankTypeId
        {
            get => Entity == null ? null : Entity.TankTypeId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TankTypeId, value))
                    {
                        Entity.TankTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TankTypeId);
                }
            }
        }
        public string TankType
        {
            get => Entity == null ? null : Entity.TankType;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TankType, value))
                    {
                        Entity.TankType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TankType);
                }
            }
        }
        public string TankId
        {
            get => Entity == null ? null : Entity.TankId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TankId, value))
                    {
                        Entity.TankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TankId);
                }
            }
        }
        public string TankName
        {
            get => Entity == null ? null : Entity.TankName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TankName, value))
                    {
                        Entity.TankName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TankName);
                }
            }
        }
        public Decimal? PreviousROB
        {
            get => Entity == null ? null : Entity.PreviousROB;
            set
            {
                if (Entity != null)
                {
                    // Nullable decimals compare by numeric value, so setting 5.00 over a stored
                    // 5.0 counts as unchanged and the entity keeps the original 5.0.
                    if (!object.Equals(Entity.PreviousROB, value))
                    {
                        Entity.PreviousROB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PreviousROB);
                }
            }
        }
        public Decimal? CurrentROB
        {
            get => Entity == null ? null : Entity.CurrentROB;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurrentROB, value))
                    {
                        Entity.CurrentROB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrentROB);
                }
            }
        }
        public Decimal? TankCapacity
        {
            get => Entity == null ? null : Entity.TankCapacity;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TankCapacity, value))
                    {
                        Entity.TankCapacity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TankCapacity);
                }
            }
        }
        public Boolean IsDeleted
        {
            // Without an entity this reports false, since the bool property cannot be null.
            get => Entity == null ? false : Entity.IsDeleted;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        /// <summary>
        /// Shared by both constructors so the validation rule is registered once per instance,
        /// after the base constructor has run.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidation();
        }

        private void CreateValidation()
        {
            // A missing capacity counts as zero through GetValueOrDefault, and a missing current
            // ROB always passes. For example, current 120 with capacity 100 gives the message,
            // current 5 with no capacity also gives it, and no current value gives an empty
            // string.
            AddPropertyValidation(() => CurrentROB, () => CurrentROB.HasValue && CurrentROB.Value > TankCapacity.GetValueOrDefault() ? "Current ROB cannot be greater than Tank capacity." : string.Empty);
        }

        public WasteROBTankDetailResponseViewModel(WasteROBTankDetailResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            // Runs after base(entity, context), so the rule is in place before any caller can set
            // properties.
            OnInitialised();
        }

        public WasteROBTankDetailResponseViewModel(WasteROBTankDetailResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
            // Same as the other constructor but passes isNew through to the base wrapper.
            OnInitialised();
        }
    }
}
