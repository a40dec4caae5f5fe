/*
 * Wraps a supplier quote entity for a screen, combining values stored on the wrapped entity with
 * values kept only on the wrapper. Each entity-backed setter follows the same steps when Entity is
 * non-null: it calls its Changing hook, compares the result with the stored value, writes it and
 * marks the model dirty only on a real change, then raises PropertyChanged. The subtotals and
 * HasQuoted are recomputed from quantity and unit costs on every read, so no cached value can go
 * stale. The wrapper-only properties go through the base Set helper instead.
 */
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Belvito;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class BelvitoProductSupplierQuoteViewModel : BaseEntityWrapper<BelvitoProductSupplierQuote>
    {
        /// <summary>
        /// Passes no entity to the base, so the entity-backed getters fall back to null, or to 0
        /// for BelvitoProductId, while Entity is unset.
        /// </summary>
        public BelvitoProductSupplierQuoteViewModel()
        {
        }

        /// <summary>
        /// Wraps an existing entity and passes none of the extra flags that the new-quote
        /// constructor gives the base.
        /// </summary>
        public BelvitoProductSupplierQuoteViewModel(BelvitoProductSupplierQuote entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Wraps a new, empty quote.
        /// </summary>
        public BelvitoProductSupplierQuoteViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new BelvitoProductSupplierQuote(), context, true, true, true)
        {
        }

        /// <summary>
        /// SubTotalKPI, IsLowestPrice, OrderLineQuantity, OrderLineSubTolal, SequenceNumber and
        /// LeadTime are screen-only state held on this wrapper. They are never written to Entity.
        /// </summary>
        private KPI _subTotalKPI;
        public KPI SubTotalKPI
        {
            get { return _subTotalKPI; }
            set
            {
                // The lambda names the property for the change notification, and the value is
                // stored in the backing field, never on Entity.
                this.Set(() => SubTotalKPI, ref _subTotalKPI, value, true);
            }
        }

        private bool _isLowestPrice;
        public bool IsLowestPrice
        {
            get { return _isLowestPrice; }
            set
            {
                this.Set(() => IsLowestPrice, ref _isLowestPrice, value, true);
            }
        }

        /// <summary>
        /// A null quantity makes both computed subtotals 0, whatever the unit costs are.
        /// </summary>
        private int? _orderLineQuantity;
        /// <summary>
        /// Feeds both subtotal getters, which read this field directly on each access.
        /// </summary>
        public int? OrderLineQuantity
        {
            get { return _orderLineQuantity; }
            set
            {
                // Setting the quantity raises no change notification for BaseSubTotal or
                // SupplierLocalSubTotal, so bindings to those need a separate refresh.
                this.Set(() => OrderLineQuantity, ref _orderLineQuantity, value, true);
            }
        }

        private decimal _orderLineSubTolal;
        public decimal OrderLineSubTolal
        {
            get { return _orderLineSubTolal; }
            set
            {
                this.Set(() => OrderLineSubTolal, ref _orderLineSubTolal, value, true);
            }
        }

        private int _sequenceNumber;

        public int SequenceNumber
        {
            get { return this._sequenceNumber; }
            set { Set(() => SequenceNumber, ref _sequenceNumber, value, true); }
        }

        private string _leadTime;

        public string LeadTime
        {
            get { return this._leadTime; }
            set { Set(() => LeadTime, ref _leadTime, value, true); }
        }

        #region Entity Properties

        /// <summary>
        /// Entity properties call the partial Changing hook before the comparison, and that hook
        /// may rewrite the incoming value. The Changed hook runs only when the stored value
        /// actually differs.
        /// </summary>
        public string VivId
        {
            // Returns null when no entity is wrapped.
            get { return this.Entity?.VivId; }
            set
            {
                // With no entity, the assignment is dropped and no notification is raised.
                if (this.Entity != null)
                {
                    // The hook receives the value by reference, so whatever it leaves in value is
                    // what gets compared and stored.
                    this.OnVivIdChanging(ref value);
                    // object.Equals compares strings by content, and null equals null, so
                    // assigning the current text does nothing beyond the notification.
                    if (!object.Equals(this.Entity.VivId, value))
                    {
                        this.Entity.VivId = value;
                        AddConditionalIsDirty();
                        this.OnVivIdChanged();
                    }
                    // Raised on every assignment, including one that changed nothing.
                    RaisePropertyChanged(() => VivId);
                }
            }
        }
        public int BelvitoProductId
        {
            // Falls back to 0 because the property is a non-nullable int.
            get { return this.Entity?.BelvitoProductId ?? 0; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnBelvitoProductIdChanging(ref value);
                    // Both ints are boxed and compared by value.
                    if (!object.Equals(this.Entity.BelvitoProductId, value))
                    {
                        this.Entity.BelvitoProductId = value;
                        AddConditionalIsDirty();
                        this.OnBelvitoProductIdChanged();
                    }
                    RaisePropertyChanged(() => BelvitoProductId);
                }
            }
        }
        public System.Nullable<decimal> BaseCurrencyUnitCost
        {
            get { return this.Entity?.BaseCurrencyUnitCost; }
            set
            {
                if (this.Entity != null)
                {
                    // The Changing hook can adjust the cost before it is compared and stored.
                    // HasQuoted and BaseSubTotal depend on this value but are not notified here.
                    this.OnBaseCurrencyUnitCostChanging(ref value);
                    // Boxed decimals compare by numeric value, so replacing 1.0 with 1.00 counts
                    // as no change and the stored scale stays as it was.
                    if (!object.Equals(this.Entity.BaseCurrencyUnitCost, value))
                    {
                        this.Entity.BaseCurrencyUnitCost = value;
                        AddConditionalIsDirty();
                        // Runs after the new cost is stored and the model is marked dirty, so the
                        // hook sees the updated Entity.
                        this.OnBaseCurrencyUnitCostChanged();
                    }
                    RaisePropertyChanged(() => BaseCurrencyUnitCost);
                }
            }
        }
        public System.Nullable<decimal> SupplierLocalCurrencyUnitCost
        {
            get { return this.Entity?.SupplierLocalCurrencyUnitCost; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnSupplierLocalCurrencyUnitCostChanging(ref value);
                    // Same rule as the base cost: a null matches only null, and equal amounts with
                    // a different scale are not stored.
                    if (!object.Equals(this.Entity.SupplierLocalCurrencyUnitCost, value))
                    {
                        this.Entity.SupplierLocalCurrencyUnitCost = value;
                        AddConditionalIsDirty();
                        this.OnSupplierLocalCurrencyUnitCostChanged();
                    }
                    RaisePropertyChanged(() => SupplierLocalCurrencyUnitCost);
                }
            }
        }
        public string CatalogItemId
        {
            get { return this.Entity?.CatalogItemId; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCatalogItemIdChanging(ref value);
                    if (!object.Equals(this.Entity.CatalogItemId, value))
                    {
                        this.Entity.CatalogItemId = value;
                        AddConditionalIsDirty();
                        this.OnCatalogItemIdChanged();
                    }
                    RaisePropertyChanged(() => CatalogItemId);
                }
            }
        }

        /// <summary>
        /// The sub total for this order line
        /// </summary>
        public decimal BaseSubTotal
        {
            // A null cost counts as 0, so 3 units with no quoted cost give 0. A negative quantity
            // is not clamped: -2 at 10 gives -20.
            get
            {
                // E.g. 5 @ $235 = $1175
                decimal result = OrderLineQuantity.HasValue ? OrderLineQuantity.GetValueOrDefault() * BaseCurrencyUnitCost.GetValueOrDefault() : 0;
                // The int quantity is widened to decimal before multiplying, so the product cannot
                // overflow as an int.
                return result;
            }
        }

        public decimal SupplierLocalSubTotal
        {
            // Uses the same quantity as BaseSubTotal, so a null quantity zeroes both subtotals
            // together.
            get
            {
                // E.g. 5 @ $235 = $1175
                decimal result = OrderLineQuantity.HasValue ? OrderLineQuantity.GetValueOrDefault() * SupplierLocalCurrencyUnitCost.GetValueOrDefault() : 0;
                // With a quantity of 4 and a local cost of 12.50, this returns 50.00.
                return result;
            }
        }

        /// <summary>
        /// Any positive base cost counts, even 0.01. The supplier local cost is never consulted.
        /// </summary>
        public bool HasQuoted
        {
            // A null cost compares false under lifted comparison, so an unquoted line and a zero
            // or negative cost all count as not quoted.
            get { return BaseCurrencyUnitCost > 0; }
        }

        #endregion
        /// <summary>
        /// These private void partial methods are the hooks the entity setters call. Calls to any
        /// that no part of the class implements do nothing, and the value passes through unchanged.
        /// </summary>
        partial void OnVivIdChanging(ref string value);
        partial void OnVivIdChanged();
        partial void OnBelvitoProductIdChanging(ref int value);
        partial void OnBelvitoProductIdChanged();
        partial void OnBaseCurrencyUnitCostChanging(ref System.Nullable<decimal> value);
        partial void OnBaseCurrencyUnitCostChanged();
        partial void OnSupplierLocalCurrencyUnitCostChanging(ref System.Nullable<decimal> value);
        partial void OnSupplierLocalCurrencyUnitCostChanged();
        partial void OnCatalogItemIdChanging(ref string value);
        partial void OnCatalogItemIdChanged();
    }
}
