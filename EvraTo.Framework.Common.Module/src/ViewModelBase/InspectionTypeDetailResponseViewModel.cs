/*
 * Exposes seven nullable fields of a wrapped InspectionTypeDetailResponse as bindable properties,
 * each reading and writing straight through to Entity. Every getter returns null while no Entity
 * is attached, so null can mean either no entity or an unset field. Every setter drops the
 * assignment when Entity is null. Otherwise it writes the value and calls AddConditionalIsDirty
 * only when the value differs, then raises a change notification for that property whether or not
 * anything changed.
 */
using System;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InspectionTypeDetailResponseViewModel : BaseEntityWrapper<InspectionTypeDetailResponse>
    {
        /// <summary>
        /// The value lives only on Entity; this wrapper keeps no copy, so edits made directly on
        /// the entity show up here on the next read.
        /// </summary>
        public int? DefaultInterval
        {
            get => Entity?.DefaultInterval;
            set
            {
                // With no Entity the value is discarded and no notification is raised, so the
                // getter still returns null afterwards.
                if (Entity != null)
                {
                    // Object.Equals compares the boxed nullables: null against null counts as
                    // equal, so reassigning null does not mark dirty, while writing 5 over null
                    // does.
                    if (!Object.Equals(Entity.DefaultInterval, value))
                    {
                        Entity.DefaultInterval = value;
                        AddConditionalIsDirty();
                    }
                    // This sits outside the change check, so listeners are told about every
                    // assignment to an attached entity, even one with the same value.
                    RaisePropertyChanged(() => DefaultInterval);
                }
            }
        }

        /// <summary>
        /// For this tri-state flag, assigning false over null counts as a change because null and
        /// false are not equal.
        /// </summary>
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
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VrpType2);
                }
            }
        }

        public int? InitialInterval
        {
            get => Entity?.InitialInterval;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InitialInterval, value))
                    {
                        Entity.InitialInterval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InitialInterval);
                }
            }
        }

        /// <summary>
        /// SortOrder follows the same compare, write, mark-dirty and notify sequence as the other
        /// properties, in that order.
        /// </summary>
        public int? SortOrder
        {
            get => Entity?.SortOrder;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SortOrder, value))
                    {
                        Entity.SortOrder = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SortOrder);
                }
            }
        }
    }
}
