/*
 * Presents one sales shipment line to bound views, reading and writing the wrapped Entity for its
 * fields while keeping a computed net amount of its own. The field setters share one pattern:
 * nothing happens without an Entity, a real change writes and marks dirty, and every set that has
 * an Entity raises its notification. OnInitialised derives the net amount from unit price,
 * discount and shipped quantity and stores it in _netAmount, which NetAmount exposes and callers
 * may also overwrite. The status indicator is computed on each read from SorStatusId. No setter
 * here calls OnInitialised, so callers run it once price and quantity are in place.
 */
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.SalesOrder;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using System;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SalesshipmentLineDetailsViewModel : BaseEntityWrapper<SalesshipmentLineDetails>
    {
        /// <summary>
        /// Cached by OnInitialised and not recomputed when price, discount or quantity change
        /// afterwards.
        /// </summary>
        private decimal? _netAmount;
        /// <summary>
        /// Derived from SorStatusId and never notified on its own, so bindings update only when
        /// something raises this name explicitly.
        /// </summary>
        public KPI SalesOrderLineStatus
        {
            // EnumsHelper.GetKeyValue turns the enum member into the key that is compared with
            // SorStatusId; string == compares content, not reference.
            get
            {
                // Only the partially delivered status maps to Partial. Every other status,
                // including null with no Entity, shows as Open.
                if (SorStatusId == EnumsHelper.GetKeyValue(EntitySalesOrderLineStatus.PartiallyDelivered)) { return KPI.Partial; }

                // Any status that is not partially delivered falls through to here.
                return KPI.Open;
            }
        }
        public string SorId
        {
            get { return Entity?.SorId; }
            set
            {
                if (Entity != null)
                {
                    // Equals compares string content, so rewriting the same id leaves the dirty
                    // state alone while the notification below still fires.
                    if (!Equals(Entity.SorId, value))
                    {
                        Entity.SorId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorId);
                }
            }
        }

        /// <summary>
        /// A change here does not update the cached net amount; OnInitialised must be called again
        /// for that.
        /// </summary>
        public decimal? SorUnitPrice
        {
            get { return Entity?.SorUnitPrice; }
            set
            {
                if (Entity != null)
                {
                    // Equals on nullable decimals compares by value, so 5.0 and 5.00 count as the
                    // same price and do not mark the record dirty.
                    if (!Equals(Entity.SorUnitPrice, value))
                    {
                        Entity.SorUnitPrice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorUnitPrice);
                }
            }
        }

        /// <summary>
        /// A percentage: 10 means 10 percent off the unit price. Zero, negative and null all give
        /// the undiscounted amount.
        /// </summary>
        public decimal? SorDiscount
        {
            get { return Entity?.SorDiscount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SorDiscount, value))
                    {
                        Entity.SorDiscount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorDiscount);
                }
            }
        }

        /// <summary>
        /// Null means either no Entity or a line with no number set.
        /// </summary>
        public int? SorLineNo
        {
            get { return Entity?.SorLineNo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SorLineNo, value))
                    {
                        Entity.SorLineNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorLineNo);
                }
            }
        }

        /// <summary>
        /// EpiId and EppId differ by one letter and are separate fields, so bindings must use the
        /// exact name.
        /// </summary>
        public string EpiId
        {
            get { return Entity?.EpiId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EpiId, value))
                    {
                        Entity.EpiId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EpiId);
                }
            }
        }

        public string InventoryName
        {
            get { return Entity?.InventoryName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InventoryName, value))
                    {
                        Entity.InventoryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InventoryName);
                }
            }
        }

        public string MunId
        {
            get { return Entity?.MunId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MunId, value))
                    {
                        Entity.MunId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MunId);
                }
            }
        }

        public string MakerReferenceNo
        {
            get { return Entity?.MakerReferenceNo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakerReferenceNo, value))
                    {
                        Entity.MakerReferenceNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerReferenceNo);
                }
            }
        }

        public string EppId
        {
            get { return Entity?.EppId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EppId, value))
                    {
                        Entity.EppId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EppId);
                }
            }
        }

        public string ComponentName
        {
            get { return Entity?.ComponentName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        public string SorText
        {
            get { return Entity?.SorText; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SorText, value))
                    {
                        Entity.SorText = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorText);
                }
            }
        }

        /// <summary>
        /// This setter raises only SorStatusId, so a bound SalesOrderLineStatus indicator keeps its
        /// old value after a status change.
        /// </summary>
        public string SorStatusId
        {
            get { return Entity?.SorStatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SorStatusId, value))
                    {
                        Entity.SorStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorStatusId);
                }
            }
        }

        /// <summary>
        /// The name and description are set on their own; changing SorStatusId does not look them
        /// up or refresh them.
        /// </summary>
        public string SorStatusName
        {
            get { return Entity?.SorStatusName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SorStatusName, value))
                    {
                        Entity.SorStatusName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorStatusName);
                }
            }
        }

        public string SorStatusDesc
        {
            get { return Entity?.SorStatusDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SorStatusDesc, value))
                    {
                        Entity.SorStatusDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorStatusDesc);
                }
            }
        }

        /// <summary>
        /// The ordered quantity plays no part in the net amount; only ShipQty does.
        /// </summary>
        public int? OrderedQty
        {
            get { return Entity?.OrderedQty; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderedQty, value))
                    {
                        Entity.OrderedQty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderedQty);
                }
            }
        }

        /// <summary>
        /// A change in shipped quantity leaves the cached net amount stale until OnInitialised runs
        /// again.
        /// </summary>
        public int? ShipQty
        {
            get { return Entity?.ShipQty; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShipQty, value))
                    {
                        Entity.ShipQty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipQty);
                }
            }
        }

        /// <summary>
        /// DateTime equality compares ticks only, so a date that differs just in Kind is not
        /// treated as a change.
        /// </summary>
        public DateTime? ShipDate
        {
            get { return Entity?.ShipDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShipDate, value))
                    {
                        Entity.ShipDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipDate);
                }
            }
        }

        /// <summary>
        /// Computes the net amount once from price, discount and shipped quantity. Unless price and
        /// quantity both have values, the cache keeps its previous value and no notification is
        /// raised.
        /// </summary>
        public void OnInitialised()
        {
            // If either value is null, _netAmount is left untouched, including any value assigned
            // earlier through the NetAmount setter.
            if (SorUnitPrice.HasValue && ShipQty.HasValue)
            {
                // A discount of zero or below is treated as no discount rather than a surcharge.
                if (SorDiscount.HasValue && SorDiscount.Value > 0)
                {
                    // Price 200, discount 10, quantity 3 gives (200 - 20) * 3 = 540.
                    _netAmount = (SorUnitPrice.Value -
                                  SorUnitPrice.Value * ((decimal)SorDiscount) / 100) * ShipQty.Value;
                }
                else
                {
                    // Price 200, quantity 3 with no discount gives 600.
                    _netAmount = SorUnitPrice.Value * ShipQty.Value;
                }

                // Raised only when a value was computed.
                RaisePropertyChanged(() => NetAmount);
            }
        }

        /// <summary>
        /// Setting NetAmount replaces the cached value and notifies even when the value is the
        /// same; it writes nothing to the Entity and does not mark the record dirty.
        /// </summary>
        public decimal? NetAmount
        {
            get { return _netAmount; }
            set
            {
                // Decimal arithmetic in OnInitialised keeps every fraction: price 19.99, discount
                // 15, quantity 2 gives (19.99 - 2.9985) * 2 = 33.983, and neither that method nor
                // this setter rounds it.
                _netAmount = value;
                RaisePropertyChanged(() => NetAmount);
            }
        }

        /// <summary>
        /// The overloads without the flag pass true for isStartMarkingDirty.
        /// </summary>
        public SalesshipmentLineDetailsViewModel(SalesshipmentLineDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument for an existing record, where the new-record
        /// overload passes true.
        /// </summary>
        public SalesshipmentLineDetailsViewModel(SalesshipmentLineDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Chains to the overload that creates a new SalesshipmentLineDetails, with
        /// isStartMarkingDirty true.
        /// </summary>
        public SalesshipmentLineDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new SalesshipmentLineDetails.
        /// </summary>
        public SalesshipmentLineDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SalesshipmentLineDetails(), context, true, isStartMarkingDirty, true)
        {
        }

        // important for XAML designer
        public SalesshipmentLineDetailsViewModel()
        {
        }
    }
}
