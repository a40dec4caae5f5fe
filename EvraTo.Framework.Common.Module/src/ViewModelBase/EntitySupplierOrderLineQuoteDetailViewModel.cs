/*
 * Wraps one quote line of a supplier order for binding: its entity-backed properties write through
 * to the wrapped entity and call AddConditionalIsDirty only when a value really changes. Setting
 * UnitPrice or Discounts recomputes SubTotalBeforeDiscount and SubTotal and then invokes the
 * callback given to the constructor, so the owner can recompute order-level totals. ExWorkDays
 * changes invoke that callback without recomputing anything here. A command loads spare part
 * details once, asynchronously, through the purchasing data service, with busy tracking and
 * cancellation. Cleanup drops the callback, the command and the loaded part details before the
 * base cleanup runs.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EntityPurchasing;
using System.Threading.Tasks;
using System.Threading;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model;
using System.Collections.Generic;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EntitySupplierOrderLineQuoteDetailViewModel : BaseEntityWrapper<EntitySupplierOrderLineQuoteDetail>
    {
        /// <summary>
        /// May be null; every call site checks it before invoking. Cleanup clears it so a
        /// cleaned-up line no longer calls back into its owner.
        /// </summary>
        private Action _updateTotalAction;

        /// <summary>
        /// Wraps a quote line of a supplier order; updateTotalAction recalculates the order totals
        /// when the line's prices change.
        /// </summary>
        public EntitySupplierOrderLineQuoteDetailViewModel(INavigationContext context, EntitySupplierOrderLineQuoteDetail entity, Action updateTotalAction)
            : base(entity, context)
        {
            _updateTotalAction = updateTotalAction;
        }

        public string SupplierOrderLineId
        {
            get
            {
                return Entity?.SupplierOrderLineId;
            }
            set
            {
                // With no entity the setter does nothing and raises no notification. Otherwise the
                // entity is written, and AddConditionalIsDirty is called, only when object.Equals
                // reports a difference. PropertyChanged fires either way. Most of the
                // entity-backed properties below follow this shape.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierOrderLineId, value))
                    {
                        Entity.SupplierOrderLineId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SupplierOrderLineId);
                }
            }
        }

        public int ItemNo
        {
            get
            {
                // Returns 0 when there is no entity, so a real item number of 0 and a missing
                // entity look the same to callers.
                return Entity == null ? default(int) : Entity.ItemNo;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ItemNo, value))
                    {
                        Entity.ItemNo = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ItemNo);
                }
            }
        }

        public string PartName
        {
            get
            {
                return Entity?.PartName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PartName, value))
                    {
                        Entity.PartName = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PartName);
                }
            }
        }

        public string EpiId
        {
            get
            {
                return Entity?.EpiId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EpiId, value))
                    {
                        Entity.EpiId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EpiId);
                }
            }
        }

        public string MakersReference
        {
            get
            {
                return Entity?.MakersReference;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MakersReference, value))
                    {
                        Entity.MakersReference = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MakersReference);
                }
            }
        }

        public int? QuantityEnquired
        {
            get
            {
                return Entity?.QuantityEnquired;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.QuantityEnquired, value))
                    {
                        // Both subtotal calculations read this value, but setting it does not
                        // recompute them. The new quantity is only used at the next UnitPrice or
                        // Discounts change.
                        Entity.QuantityEnquired = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => QuantityEnquired);
                }
            }
        }

        public decimal? UnitPrice
        {
            get
            {
                return Entity?.UnitPrice;
            }
            set
            {
                if (Entity != null)
                {
                    // Rounding happens before the equality check. If the stored price is 10.00,
                    // assigning 10.004 rounds to 10.00, so nothing is marked dirty and the totals
                    // are not recomputed.
                    OnUnitPriceChanging(ref value);
                    if (!object.Equals(Entity.UnitPrice, value))
                    {
                        Entity.UnitPrice = value;

                        AddConditionalIsDirty();
                        // Runs only after the entity already holds the rounded price, because the
                        // recalculation reads Entity.UnitPrice rather than the incoming value.
                        OnUnitPriceChanged();
                    }

                    RaisePropertyChanged(() => UnitPrice);
                }
            }
        }

        public decimal? DiscountPercent
        {
            get
            {
                return Entity?.DiscountPercent;
            }
            set
            {
                if (Entity != null)
                {
                    // This value plays no part in the subtotal math in this class. The
                    // calculations read Discounts, and setting DiscountPercent triggers no
                    // recalculation or callback.
                    if (!object.Equals(Entity.DiscountPercent, value))
                    {
                        Entity.DiscountPercent = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DiscountPercent);
                }
            }
        }

        public int? ExWorkDays
        {
            get
            {
                return Entity?.ExWorkDays;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExWorkDays, value))
                    {
                        Entity.ExWorkDays = value;

                        AddConditionalIsDirty();
                        // The owner is notified, but the subtotals are left untouched because they
                        // do not depend on ex-works days.
                        OnExWorkDaysChanged();
                    }

                    RaisePropertyChanged(() => ExWorkDays);
                }
            }
        }

        public string Notes
        {
            get
            {
                return Entity?.Notes;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Notes);
                }
            }
        }

        public int? Units
        {
            get
            {
                return Entity?.Units;
            }
            set
            {
                if (Entity != null)
                {
                    // IsSupplierQtyMismatch compares this value against QuantityEnquired.
                    if (!object.Equals(Entity.Units, value))
                    {
                        Entity.Units = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Units);
                }
            }
        }

        public string SupplierOrderId
        {
            get
            {
                return Entity?.SupplierOrderId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierOrderId, value))
                    {
                        Entity.SupplierOrderId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SupplierOrderId);
                }
            }
        }

        public string OrderLineId
        {
            get
            {
                return Entity?.OrderLineId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderLineId, value))
                    {
                        Entity.OrderLineId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderLineId);
                }
            }
        }

        public decimal? BaseUnitPrice
        {
            get
            {
                return Entity?.BaseUnitPrice;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BaseUnitPrice, value))
                    {
                        // BaseSubTotal reads this price, rounded to two places, together with
                        // OrderLineQuantity.
                        Entity.BaseUnitPrice = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BaseUnitPrice);
                }
            }
        }

        public string UnitOfMeasurement
        {
            get
            {
                return Entity?.UnitOfMeasurement;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UnitOfMeasurement, value))
                    {
                        Entity.UnitOfMeasurement = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UnitOfMeasurement);
                }
            }
        }

        public int? OrderLineNumber
        {
            get
            {
                return Entity?.OrderLineNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderLineNumber, value))
                    {
                        Entity.OrderLineNumber = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderLineNumber);
                }
            }
        }

        public decimal? Discounts
        {
            get
            {
                return Entity?.Discounts;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Discounts, value))
                    {
                        Entity.Discounts = value;

                        AddConditionalIsDirty();
                        // Recalculates the subtotals using the new Discounts value and the current
                        // UnitPrice and QuantityEnquired.
                        OnDiscountsChanged();
                    }

                    RaisePropertyChanged(() => Discounts);
                }
            }
        }

        public string SupplierCurrency
        {
            get
            {
                return Entity?.SupplierCurrency;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierCurrency, value))
                    {
                        Entity.SupplierCurrency = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SupplierCurrency);
                }
            }
        }

        /// <summary>
        /// Set from outside and read by BaseSubTotal. It is not stored on the entity, so writing it
        /// does not make the wrapper dirty.
        /// </summary>
        private int? _orderLineQuantity = null;
        private bool _hasQuoted = false;
        private KPI? _subTotalKPI = null;
        private bool _isLowestPrice;
        /// <summary>
        /// Both subtotal fields start at 0 and stay there until the first effective change to
        /// UnitPrice or Discounts. They are not loaded from the entity.
        /// </summary>
        private decimal _subTotal;
        private decimal _subTotalBeforeDiscount;

        private void OnUnitPriceChanging(ref decimal? value)
        {
            if (value != null)
            {
                // Math.Round with no mode uses banker's rounding, so 2.345 becomes 2.34 and 2.355
                // becomes 2.36.
                value = Math.Round(value.Value, 2);
            }
        }

        private void OnUnitPriceChanged()
        {
            // A null price or quantity counts as 0. For example, price 12.50, quantity 4 and
            // Discounts 10 give 50.00 before discount and 50.00 × 90 / 100 = 45.00 after. A
            // Discounts value of 100 yields 0, and a value above 100 yields a negative subtotal.
            this.SubTotalBeforeDiscount = (Entity.UnitPrice.GetValueOrDefault() * Entity.QuantityEnquired.GetValueOrDefault());
            this.SubTotal = (Entity.UnitPrice.GetValueOrDefault() * Entity.QuantityEnquired.GetValueOrDefault()) * (100 - this.Discounts.GetValueOrDefault()) / 100;

            // The owner is notified only after both subtotals are updated, so any owner code that
            // sums the lines sees the new values.
            if (_updateTotalAction != null)
            {
                _updateTotalAction();
            }
        }

        private void OnExWorkDaysChanged()
        {
            if (_updateTotalAction != null)
            {
                _updateTotalAction();
            }
        }

        private void OnDiscountsChanged()
        {
            // Uses the same formula as OnUnitPriceChanged. Because the Discounts setter has
            // already written the entity, this.Discounts returns the new percentage here.
            this.SubTotalBeforeDiscount = (Entity.UnitPrice.GetValueOrDefault() * Entity.QuantityEnquired.GetValueOrDefault());
            this.SubTotal = (Entity.UnitPrice.GetValueOrDefault() * Entity.QuantityEnquired.GetValueOrDefault()) * (100 - this.Discounts.GetValueOrDefault()) / 100;
            if (_updateTotalAction != null)
            {
                _updateTotalAction();
            }
        }

        public decimal BaseSubTotal
        {
            get
            {
                int decimalPlaces = 2;
                // Uses OrderLineQuantity rather than QuantityEnquired, and returns 0 when it is
                // null. For example, a quantity of 3 and a base price of 9.999 (rounded to 10.00)
                // give 30.00.
                decimal baseSubTotal = OrderLineQuantity == null ? decimal.Zero : ((decimal)OrderLineQuantity * Math.Round(BaseUnitPrice.GetValueOrDefault(), decimalPlaces));
                // Only a positive discount is applied. Zero, negative or null Discounts return the
                // undiscounted amount. Continuing the example, Discounts of 20 gives 30.00 − 6.00
                // = 24.00.
                if (Discounts.GetValueOrDefault() > decimal.Zero)
                {
                    // Discounts is non-null inside this branch, so .Value on the lifted result
                    // cannot throw.
                    return (baseSubTotal - (baseSubTotal * (Discounts / 100))).Value;
                }
                else
                {
                    return baseSubTotal;
                }
            }
        }

        public bool IsSupplierQtyMismatch
        {
            get
            {
                // Null values on either side count as 0. Null against 0 is therefore not a
                // mismatch, but 5 against null is.
                return this.QuantityEnquired.GetValueOrDefault() != this.Units.GetValueOrDefault();
            }
        }

        private RelayCommand<string> _getSparePartDetailCommand;

        public RelayCommand<string> GetSparePartDetailCommand
        {
            get
            {
                // Created lazily on first access. After Cleanup nulls the field, the next access
                // builds a new command.
                return _getSparePartDetailCommand
                    ?? (_getSparePartDetailCommand = new RelayCommand<string>(GetSparePartDetail));
            }
        }

        private void OnSubTotalChanged()
        {
            if (_updateTotalAction != null)
            {
                _updateTotalAction();
            }
        }

        #region Component PartDetail
        private EntitySparePartDetailViewModel _entityPartDetails;
        private async Task GetPartDetailAsync(string selectedPartId)
        {
            // Loads at most once. After any load completes, including one that yields an empty
            // part view model, later calls with other ids do nothing until Cleanup resets the
            // field.
            if (_entityPartDetails == null)
            {
                EntitySparePartDetail spareDetails = null;

                // Releases the previous cancellation token before a new one is created, so a
                // still-running earlier request for this line can be cancelled while only the
                // newest token is held.
                base.ReleaseCurrentCancelationToken();
                CancellationToken token = base.CreateCurrentCancelationToken();

                // Because the method runs synchronously until its first await, the busy state is
                // raised before the caller regains control.
                base.AddIsBusy();
                try
                {
                    spareDetails = await base.VMService.DataService.PurchasingDataserviceAPI.GetEntitySparePartDetail(selectedPartId, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    // Always runs, so the busy count stays balanced on success, on cancellation
                    // and on failure. Failures other than cancellation still leave the returned
                    // task faulted.
                    base.RemoveIsBusy();
                }

                // Spare details are null when the request was cancelled or the service returned
                // nothing. An empty part view model is still assigned in that case, which also
                // blocks any further loads.
                if (spareDetails != null)
                {
                    EntityPartDetails = new EntitySparePartDetailViewModel(spareDetails, base.NavigationContext);
                }
                else
                {
                    EntityPartDetails = new EntitySparePartDetailViewModel(base.NavigationContext);
                }

            }
        }
        #endregion
        public override void Cleanup()
        {

            // The callback is dropped first, so nothing triggered during the remaining cleanup
            // reaches the owner.
            if (_updateTotalAction != null)
            {
                _updateTotalAction = null;
            }

            if (_entityPartDetails != null)
            {
                // The part details view model is cleaned up before the reference is released.
                _entityPartDetails.Cleanup();
                _entityPartDetails = null;
            }

            if (_getSparePartDetailCommand != null)
            {
                _getSparePartDetailCommand = null;
            }

            // The base cleanup runs last, after this class has released everything it holds.
            base.Cleanup();
        }

        public int? OrderLineQuantity
        {
            get { return _orderLineQuantity; }
            // Unlike the entity-backed properties, there is no equality check here, so every
            // assignment raises PropertyChanged.
            set
            {
                _orderLineQuantity = value;
                RaisePropertyChanged(() => OrderLineQuantity);
            }
        }

        public decimal SubTotal
        {
            get { return _subTotal; }
            // In this class, SubTotal and SubTotalBeforeDiscount are assigned only by the
            // UnitPrice and Discounts recalculations. External writes are not overwritten until
            // the next such change.
            set
            {
                _subTotal = value;
                RaisePropertyChanged(() => SubTotal);
            }
        }

        public decimal SubTotalBeforeDiscount
        {
            get { return _subTotalBeforeDiscount; }
            set
            {
                _subTotalBeforeDiscount = value;
                RaisePropertyChanged(() => SubTotalBeforeDiscount);
            }
        }

        public EntitySparePartDetailViewModel EntityPartDetails
        {
            get { return _entityPartDetails; }
            set
            {
                // Assigning a new value does not clean up the previous instance. Only Cleanup
                // calls Cleanup on the held part details.
                _entityPartDetails = value;
                RaisePropertyChanged(() => EntityPartDetails);
            }
        }

        /// <summary>
        /// Blank ids are ignored. The load is not awaited; the part arrives through the
        /// EntityPartDetails change notification.
        /// </summary>
        private void GetSparePartDetail(string selectedPartId)
        {
            if (!string.IsNullOrWhiteSpace(selectedPartId))
            {
                // The task is held in a local and never awaited, so this method returns right
                // after the load starts.
                Task dummyFuncAsync = GetPartDetailAsync(selectedPartId);
            }
        }

        public bool IsNotQuoted
        {
            // Returns false when there is no entity.
            get { return Entity == null ? default(bool) : Entity.IsNotQuoted; }
            set
            {
                if (Entity != null)
                {
                    // Follows the same rules as the other entity-backed setters: the entity is
                    // only written and AddConditionalIsDirty only called on a real change, but the
                    // notification fires whenever an entity exists.
                    if (!Equals(Entity.IsNotQuoted, value))
                    {
                        Entity.IsNotQuoted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsNotQuoted);
                }
            }
        }
    }
}
