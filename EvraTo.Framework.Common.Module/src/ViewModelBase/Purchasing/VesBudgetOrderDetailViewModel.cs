/*
 * Exposes six fields of a budget order line as bindable properties over the wrapped entity: the
 * order date, three decimal amounts, a status and a priority. Each getter reads straight through
 * to the entity. Each setter writes only when an entity is present, and calls
 * AddConditionalIsDirty only when object.Equals finds the new value different. It then raises
 * change notification whether or not anything changed. No state is kept here apart from the base
 * Entity.
 */
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    /// <summary>
    /// Wraps one budget order line. All values are nullable and read as null when no entity is
    /// wrapped, so bindings show blanks, not zeros.
    /// </summary>
    public partial class VesBudgetOrderDetailViewModel : BaseEntityWrapper<VesBudgetOrderDetail>
    {
        #region Properties

        public DateTime? OrderDate
        {
            // The conditional expression has type DateTime?, so a missing entity gives null rather
            // than DateTime.MinValue.
            get { return Entity != null ? Entity.OrderDate : null; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals on two boxed DateTime values compares ticks only, so the same
                    // instant with a different Kind counts as unchanged and is not written back.
                    if (!object.Equals(Entity.OrderDate, value))
                    {
                        Entity.OrderDate = value;
                        AddConditionalIsDirty();
                    }
                    // This is raised even for an equal value, so a binding that pushed it still
                    // re-reads the stored value. With no entity there is no notification at all.
                    this.RaisePropertyChanged(() => OrderDate);
                }
            }
        }

        /// <summary>
        /// Comparison uses boxed equality, so 1.0m and 1.00m are equal and are not treated as an
        /// edit, even though their scale differs.
        /// </summary>
        public decimal? LocalCost
        {
            get { return Entity != null ? Entity.LocalCost : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LocalCost, value))
                    {
                        Entity.LocalCost = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => LocalCost);
                }
            }
        }

        public decimal? OrdBaseAmount
        {
            get { return Entity != null ? Entity.OrdBaseAmount : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrdBaseAmount, value))
                    {
                        Entity.OrdBaseAmount = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => OrdBaseAmount);
                }
            }
        }
        /// <summary>
        /// Null and 0 are different values here. Setting 0 over a null total writes 0 and marks the
        /// record dirty, and setting null over 0 does the same.
        /// </summary>
        public decimal? InvBaseTotal
        {
            get { return Entity != null ? Entity.InvBaseTotal : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvBaseTotal, value))
                    {
                        Entity.InvBaseTotal = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => InvBaseTotal);
                }
            }
        }

        /// <summary>
        /// Nullable enums compare by value. Setting null over null, or the same status again,
        /// leaves IsDirty unchanged.
        /// </summary>
        public PurchaseOrderStatus? OrderStatus
        {
            get { return Entity != null ? Entity.OrderStatus : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderStatus, value))
                    {
                        Entity.OrderStatus = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => OrderStatus);
                }
            }
        }

        public PurchaseOrderPriority? OrderPriority
        {
            get { return Entity != null ? Entity.OrderPriority : null; }
            set
            {
                if (Entity != null)
                {
                    // Follows the same rule as OrderStatus: nullable enums compare by value, so
                    // re-selecting the current priority leaves the dirty state alone.
                    if (!object.Equals(Entity.OrderPriority, value))
                    {
                        Entity.OrderPriority = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => OrderPriority);
                }
            }
        }
        #endregion
    }
}
