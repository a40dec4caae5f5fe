/*
 * Exposes a purchase-order cost summary record to bound views through one property per field, each
 * reading from and writing to the wrapped Entity supplied by the base wrapper. Every setter
 * follows the same sequence: do nothing while Entity is null, compare the incoming value with the
 * stored one, write and call AddConditionalIsDirty only on a difference, then raise a change
 * notification for that property alone. No property is computed from another, so totals and
 * outstanding amounts change only when assigned directly. Entity must be set before any assignment
 * here takes effect.
 */
#region Using Directives
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
#endregion
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The generic argument fixes the type of Entity, so every property below reads and writes
    /// EntitySummaryPurchaseOrderCost fields directly, with no conversion or local copy of its own.
    /// </summary>
    public class EntitySummaryPurchaseOrderCostViewModel : BaseEntityWrapper<EntitySummaryPurchaseOrderCost>
    {
        #region Properties
        /// <summary>
        /// Serves as the pattern for all properties in this class: the getter uses the
        /// null-conditional operator, so it yields null rather than throwing while no Entity is
        /// attached.
        /// </summary>
        public string CoyId
        {
            get
            {
                return Entity?.CoyId;
            }

            set
            {
                // With no Entity the assigned value is discarded and no notification is raised, so
                // a view bound before Entity is set keeps showing the getter's null.
                if (Entity != null)
                {
                    // Writing an equal value is not treated as an edit; of two identical
                    // assignments in a row, only the first can reach AddConditionalIsDirty.
                    if (!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        // Runs after the write, so the entity already holds the new value when the
                        // dirty handling is invoked.
                        this.AddConditionalIsDirty();
                    }
                    // Raised whenever Entity exists, even when the value was equal and nothing was
                    // written; the lambda supplies the property name from the expression, so
                    // renaming the property keeps the notification in step.
                    RaisePropertyChanged(() => this.CoyId);
                }
            }
        }

        public string OrderNo
        {
            get
            {
                return Entity?.OrderNo;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderNo, value))
                    {
                        Entity.OrderNo = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OrderNo);
                }
            }
        }

        public string SupplierReference
        {
            get
            {
                return Entity?.SupplierReference;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierReference, value))
                    {
                        Entity.SupplierReference = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierReference);
                }
            }
        }

        public string Currency
        {
            get
            {
                return Entity?.Currency;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Currency);
                }
            }
        }

        /// <summary>
        /// Nullable amounts distinguish no value from zero: moving from null to 0 counts as a
        /// change and reaches AddConditionalIsDirty, and reading with no Entity also gives null.
        /// </summary>
        public decimal? DeliveryAmount
        {
            get
            {
                return Entity?.DeliveryAmount;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeliveryAmount, value))
                    {
                        Entity.DeliveryAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DeliveryAmount);
                }
            }
        }

        /// <summary>
        /// Setting this amount does not touch TotalOrderAmount; only this property's own
        /// notification is raised, so a view showing the total is not refreshed by it.
        /// </summary>
        public decimal? GoodsServiceAmount
        {
            get
            {
                return Entity?.GoodsServiceAmount;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GoodsServiceAmount, value))
                    {
                        Entity.GoodsServiceAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.GoodsServiceAmount);
                }
            }
        }

        public decimal? OutstandingGoodsServicesAmount
        {
            get
            {
                return Entity?.OutstandingGoodsServicesAmount;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OutstandingGoodsServicesAmount, value))
                    {
                        Entity.OutstandingGoodsServicesAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OutstandingGoodsServicesAmount);
                }
            }
        }

        public decimal? OutstandingDeliveryAmount
        {
            get
            {
                return Entity?.OutstandingDeliveryAmount;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OutstandingDeliveryAmount, value))
                    {
                        Entity.OutstandingDeliveryAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OutstandingDeliveryAmount);
                }
            }
        }

        /// <summary>
        /// Stored rather than calculated: it is not summed from GoodsServiceAmount and
        /// DeliveryAmount here, so callers must assign it themselves to keep it consistent with
        /// them.
        /// </summary>
        public decimal? TotalOrderAmount
        {
            get
            {
                return Entity?.TotalOrderAmount;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalOrderAmount, value))
                    {
                        Entity.TotalOrderAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TotalOrderAmount);
                }
            }
        }

        /// <summary>
        /// Likewise independent of the two outstanding amounts above; setting either of those
        /// leaves this value and its binding unchanged.
        /// </summary>
        public decimal? TotalOutstandingAmount
        {
            get
            {
                return Entity?.TotalOutstandingAmount;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalOutstandingAmount, value))
                    {
                        Entity.TotalOutstandingAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TotalOutstandingAmount);
                }
            }
        }

        /// <summary>
        /// Holds whatever text is assigned; the setter compares whole strings, so a change of case
        /// alone counts as a new value and marks the wrapper dirty.
        /// </summary>
        public string LastPOCurrencyChangeLog
        {
            get
            {
                return Entity?.LastPOCurrencyChangeLog;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastPOCurrencyChangeLog, value))
                    {
                        Entity.LastPOCurrencyChangeLog = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LastPOCurrencyChangeLog);
                }
            }
        }

        /// <summary>
        /// The received and invoiced totals from here on follow the same pattern with no
        /// cross-updates among them, so each must be assigned individually when the whole summary
        /// is refreshed.
        /// </summary>
        public decimal? TotalReceivedGoodsAmount
        {
            get
            {
                return Entity?.TotalReceivedGoodsAmount;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalReceivedGoodsAmount, value))
                    {
                        Entity.TotalReceivedGoodsAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TotalReceivedGoodsAmount);
                }
            }
        }

        public decimal? TotalReceivedDeliveryAmount
        {
            get
            {
                return Entity?.TotalReceivedDeliveryAmount;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalReceivedDeliveryAmount, value))
                    {
                        Entity.TotalReceivedDeliveryAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TotalReceivedDeliveryAmount);
                }
            }
        }

        public decimal? TotalInvoicedGoodsAmount
        {
            get
            {
                return Entity?.TotalInvoicedGoodsAmount;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalInvoicedGoodsAmount, value))
                    {
                        Entity.TotalInvoicedGoodsAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TotalInvoicedGoodsAmount);
                }
            }
        }

        public decimal? TotalInvoicedDeliveryAmount
        {
            get
            {
                return Entity?.TotalInvoicedDeliveryAmount;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalInvoicedDeliveryAmount, value))
                    {
                        Entity.TotalInvoicedDeliveryAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TotalInvoicedDeliveryAmount);
                }
            }
        }

        /// <summary>
        /// Last property of the summary; a new field needs the full getter and setter pattern,
        /// including the Entity null check, or it will throw on a missing Entity or skip dirty
        /// tracking.
        /// </summary>
        public decimal? TotalInvoicedTaxAmount
        {
            get
            {
                return Entity?.TotalInvoicedTaxAmount;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalInvoicedTaxAmount, value))
                    {
                        Entity.TotalInvoicedTaxAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TotalInvoicedTaxAmount);
                }
            }
        }
        #endregion
    }
}
