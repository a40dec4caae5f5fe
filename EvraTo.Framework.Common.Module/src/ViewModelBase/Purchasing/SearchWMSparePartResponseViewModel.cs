/*
 * Wraps one row of a spare-part search result, exposing its stock quantities and critical flag
 * with dirty tracking. It also validates the order quantity and remark while the row is being
 * added to a purchase basket. Setters write through to the entity only when the value changes. A
 * real change to RequestedOrderQty also runs OnRequestedOrderQtyChanged. A parent can hook
 * selection and quantity changes through two public delegate fields, which Cleanup clears before
 * base cleanup.
 */
using System;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    public partial class SearchWMSparePartResponseViewModel : BaseEntityWrapper<SearchWMSparePartResponse>
    {
        /// <summary>
        /// Plain delegate fields rather than events, so any holder can assign or invoke them, and
        /// assigning replaces whatever handler was there.
        /// </summary>
        public Action SelectionChanged;
        public Action RequestedQuantityChanged;
        private bool _isSelected;
        /// <summary>
        /// Gates both validation rules in CreateValidations: while it is false, neither rule ever
        /// reports an error.
        /// </summary>
        private bool _isAddToPurchaseBasket;

        #region Properties

        public int? ROB
        {
            get { return Entity?.ROB; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ROB, value))
                    {
                        Entity.ROB = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ROB);
                }
            }
        }

        public int? TotalAllocatedQty
        {
            get { return Entity?.TotalAllocatedQty; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TotalAllocatedQty, value))
                    {
                        Entity.TotalAllocatedQty = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => TotalAllocatedQty);
                }
            }
        }

        public int? PendingOrderQty
        {
            get { return Entity?.PendingOrderQty; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PendingOrderQty, value))
                    {
                        Entity.PendingOrderQty = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => PendingOrderQty);
                }
            }
        }

        public int? RequestedOrderQty
        {
            get { return Entity?.RequestedOrderQty; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RequestedOrderQty, value))
                    {
                        Entity.RequestedOrderQty = value;
                        AddConditionalIsDirty();
                        // Runs only after a real change has been stored and marked dirty, and
                        // before the RequestedOrderQty notification is raised.
                        OnRequestedOrderQtyChanged();
                    }
                    this.RaisePropertyChanged(() => RequestedOrderQty);
                }
            }
        }

        public bool? VivCritical
        {
            get { return Entity?.VivCritical; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VivCritical, value))
                    {
                        Entity.VivCritical = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VivCritical);
                }
            }
        }

        #endregion

        /// <summary>
        /// Acts only when the row is selected: it resets the backing field directly, without going
        /// through the IsSelected setter, and then notifies. An unselected row is left untouched.
        /// </summary>
        private void OnIsSelectedChanged()
        {
            if (_isSelected)
            {
                _isSelected = false;

                this.RaisePropertyChanged(() => IsSelected);
            }
        }

        #region Other methods

        private void RaiseRequestedQuantityChanged()
        {
            // Without this check, invoking the field with no handler attached would throw a
            // NullReferenceException.
            if (RequestedQuantityChanged != null)
            {
                RequestedQuantityChanged();
            }
        }

        private void CreateValidations()
        {
            // Rules are checked in order. With the basket flag set, a remark of "x" and no
            // quantity gives "Order quantity cannot be blank." A quantity of 0 gives "Order
            // quantity should be greater than zero." No quantity with a blank remark gives an
            // empty string, meaning no error.
            AddPropertyValidation(() => RequestedOrderQty, () => _isAddToPurchaseBasket && !string.IsNullOrWhiteSpace(Remark) && !RequestedOrderQty.HasValue ? "Order quantity cannot be blank." : _isAddToPurchaseBasket && RequestedOrderQty.HasValue && RequestedOrderQty.Value <= 0 ? "Order quantity should be greater than zero." : string.Empty);

            // Remark is required only when the basket flag is set and a quantity is present. For
            // example, a quantity of 5 with a whitespace remark yields "Remarks cannot be blank",
            // while no quantity passes regardless of the remark.
            AddPropertyValidation(() => Remark, () => !(_isAddToPurchaseBasket && RequestedOrderQty.HasValue && string.IsNullOrWhiteSpace(Remark)) ? string.Empty : "Remarks cannot be blank");
        }

        public override void Cleanup()
        {
            // Dropping both handlers releases the references this row holds to their targets
            // before base cleanup runs.
            if (SelectionChanged != null)
            {
                SelectionChanged = null;
            }

            if (RequestedQuantityChanged != null)
            {
                RequestedQuantityChanged = null;
            }

            base.Cleanup();
        }
        #endregion
    }


}
