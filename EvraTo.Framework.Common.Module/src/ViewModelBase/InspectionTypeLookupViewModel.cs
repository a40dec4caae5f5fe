/*
 * Wraps an InspectionTypeLookup so that seven nullable fields can be bound and edited, with each
 * property passing reads and writes straight through to Entity. Getters return null when no Entity
 * is attached. Setters do nothing without an Entity. With one, they write the value and call
 * AddConditionalIsDirty only when Object.Equals finds it differs, then notify for that property
 * either way. It shares five accessors with the detail-response wrapper, lacks InitialInterval and
 * SortOrder, and adds the bool? flags VrpNextDueDateEditable and VrpRequiredNextDueDate.
 */
using System;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InspectionTypeLookupViewModel : BaseEntityWrapper<InspectionTypeLookup>
    {
        /// <summary>
        /// A null result here can mean either no Entity or an unset interval; the value alone does
        /// not tell the two apart.
        /// </summary>
        public int? DefaultInterval
        {
            get => Entity?.DefaultInterval;
            set
            {
                if (Entity != null)
                {
                    // Comparing before writing means that repeating the same value, including null
                    // over null, leaves the dirty state untouched.
                    if (!Object.Equals(Entity.DefaultInterval, value))
                    {
                        Entity.DefaultInterval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DefaultInterval);
                }
            }
        }

        public bool? IsInternalType
        {
            get => Entity?.IsInternalType;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsInternalType, value))
                    {
                        Entity.IsInternalType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsInternalType);
                }
            }
        }

        /// <summary>
        /// True, false and null are three distinct states here, so changing null to false goes
        /// through the dirty path.
        /// </summary>
        public bool? VrpNextDueDateEditable
        {
            get => Entity?.VrpNextDueDateEditable;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VrpNextDueDateEditable, value))
                    {
                        Entity.VrpNextDueDateEditable = value;
                        AddConditionalIsDirty();
                    }
                    // The notification fires on every assignment once an Entity is attached, not
                    // only on real changes.
                    RaisePropertyChanged(() => VrpNextDueDateEditable);
                }
            }
        }

        public int? VrpOther1
        {
            get => Entity?.VrpOther1;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VrpOther1, value))
                    {
                        Entity.VrpOther1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VrpOther1);
                }
            }
        }

        public int? VrpOther2
        {
            get => Entity?.VrpOther2;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VrpOther2, value))
                    {
                        Entity.VrpOther2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VrpOther2);
                }
            }
        }

        public bool? VrpRequiredNextDueDate
        {
            get => Entity?.VrpRequiredNextDueDate;
            set
            {
                // Without an Entity this setter returns without writing, dirtying or notifying.
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VrpRequiredNextDueDate, value))
                    {
                        Entity.VrpRequiredNextDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VrpRequiredNextDueDate);
                }
            }
        }

        public int? VrpType2
        {
            get => Entity?.VrpType2;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VrpType2, value))
                    {
                        Entity.VrpType2 = value;
                        // This runs only after a real change has been written, so the entity
                        // already holds the new value when it is called.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VrpType2);
                }
            }
        }
    }
}
