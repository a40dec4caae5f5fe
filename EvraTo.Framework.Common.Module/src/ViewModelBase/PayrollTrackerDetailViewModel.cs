/*
 * Wraps a PayrollTrackerDetail entity so that its status, date, completion flag and sort order can
 * be bound. Each property reads from and writes straight to the entity. With no entity, a read
 * yields null or the default and a write has no effect. A changed value calls
 * AddConditionalIsDirty, and every write made while an entity is present calls
 * RaisePropertyChanged.
 */
using GalaSoft.MvvmLight;
using System;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The only constructor requires an entity, so this class has no way to create its own empty
    /// entity.
    /// </summary>
    public class PayrollTrackerDetailViewModel : BaseEntityWrapper<PayrollTrackerDetail>
    {
        public string PalIdStatus
        {
            get
            {
                return Entity == null ? null : Entity.PalIdStatus;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PalIdStatus, value))
                    {
                        Entity.PalIdStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PalIdStatus);
                }
            }
        }

        public DateTime? PalTrackerDate
        {
            get
            {
                // Nullable date. Null comes back both when the entity has no date and when there
                // is no entity.
                return Entity == null ? null : Entity.PalTrackerDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PalTrackerDate, value))
                    {
                        Entity.PalTrackerDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PalTrackerDate);
                }
            }
        }
        public bool IsCompleted
        {
            get
            {
                // With no entity this reads false, the same as an entity that is not completed.
                return Entity == null ? default(bool) : Entity.IsCompleted;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCompleted, value))
                    {
                        Entity.IsCompleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsCompleted);
                }
            }
        }

        public int SortOrderNumber
        {
            get
            {
                // With no entity this reads 0, which cannot be told apart from a real sort
                // position of 0.
                return Entity == null ? default(int) : Entity.SortOrderNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SortOrderNumber, value))
                    {
                        Entity.SortOrderNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.SortOrderNumber);
                }
            }
        }


        /// <summary>
        /// Uses the two-argument base constructor, so any flags the base takes keep their base-side
        /// defaults.
        /// </summary>
        public PayrollTrackerDetailViewModel(PayrollTrackerDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }
    }
}
