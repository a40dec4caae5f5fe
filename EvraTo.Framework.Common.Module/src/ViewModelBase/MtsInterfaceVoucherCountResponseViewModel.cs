/*
 * Wraps an MtsInterfaceVoucherCountResponse entity and exposes its two nullable counts as bindable
 * properties. The properties read from and write to the entity directly, mark the wrapper dirty
 * only when a count actually changes, and notify on every assignment made while an entity is
 * attached.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Represents the Mts_Interface_VoucherCountResponse entity class.
    /// </summary>
    public class MtsInterfaceVoucherCountResponseViewModel : BaseEntityWrapper<MtsInterfaceVoucherCountResponse>
    {
        #region EVRATO generated
        /// <summary>This property represents the PendingVouchersCount property for MtsInterfaceVoucherCountResponse</summary>
        /// <remarks>Int32 (Integer) field, True is nullable </remarks>
        public Nullable<System.Int32> PendingVouchersCount
        {
            get
            {
                // A null count, or a missing entity, reads as null rather than 0, so a view can
                // tell an absent count from zero.
                return this.Entity != null ? this.Entity.PendingVouchersCount : default(Nullable<System.Int32>);
            }
            set
            {
                if (this.Entity != null)
                {
                    // For example, stored 3 with new 3 is no change and gets no dirty mark; stored
                    // null with new 0 is a change.
                    if (!Object.Equals(this.Entity.PendingVouchersCount, value))
                    {
                        this.Entity.PendingVouchersCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PendingVouchersCount);
                }
            }
        }

        /// <summary>This property represents the ErrorVouchersCount property for MtsInterfaceVoucherCountResponse</summary>
        /// <remarks>Int32 (Integer) field, True is nullable </remarks>
        public Nullable<System.Int32> ErrorVouchersCount
        {
            get
            {
                return this.Entity != null ? this.Entity.ErrorVouchersCount : default(Nullable<System.Int32>);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ErrorVouchersCount, value))
                    {
                        this.Entity.ErrorVouchersCount = value;
                        this.AddConditionalIsDirty();
                    }
                    // The notification still fires when the value is equal, but only while an
                    // entity is attached.
                    this.RaisePropertyChanged(() => this.ErrorVouchersCount);
                }
            }
        }
        #endregion EVRATO generated
    }
}
