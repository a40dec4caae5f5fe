using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    /// <summary>
    /// Wraps one spare-part search result row. Property setters do nothing when there is no entity.
    /// Otherwise they write through to the entity and mark the row dirty only on a real change.
    /// </summary>
    public class SearchWMSparePartResponseViewModel : BaseEntityWrapper<SearchWMSparePartResponse>
    {
        #region Events
        /// <summary>
        /// These are plain delegate fields, not events, so assigning one replaces any earlier
        /// handler instead of adding to it. Cleanup sets both to null.
        /// </summary>
        public Action SelectionChanged, RequestedQuantityChanged;
        #endregion

        #region properties
        public string LocationId
        {
            get { return Entity?.LocationId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LocationId, value))
                    {
                        Entity.LocationId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged, so bindings re-read it. Only the
                    // dirty mark depends on an actual change.
                    RaisePropertyChanged(() => LocationId);
                }
            }
        }

        public string LocationDesc
        {
            get { return Entity?.LocationDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LocationDesc, value))
                    {
                        Entity.LocationDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LocationDesc);
                }
            }
        }
        public string ComponentId
        {
            get { return Entity?.ComponentId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentId);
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
        public string PartId
        {
            get { return Entity?.PartId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PartId, value))
                    {
                        Entity.PartId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartId);
                }
            }
        }
        public string PartName
        {
            get { return Entity?.PartName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PartName, value))
                    {
                        Entity.PartName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartName);
                }
            }
        }
        public string VesId
        {
            get { return Entity?.VesId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }
        public string MakersRefNo
        {
            get { return Entity?.MakersRefNo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakersRefNo, value))
                    {
                        Entity.MakersRefNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakersRefNo);
                }
            }
        }
        public string Unit
        {
            get { return Entity?.Unit; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Unit, value))
                    {
                        Entity.Unit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Unit);
                }
            }
        }
        public int? ROB
        {
            get { return Entity?.ROB; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ROB, value))
                    {
                        Entity.ROB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ROB);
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
                    if (!Equals(Entity.TotalAllocatedQty, value))
                    {
                        Entity.TotalAllocatedQty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalAllocatedQty);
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
                    if (!Equals(Entity.PendingOrderQty, value))
                    {
                        Entity.PendingOrderQty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PendingOrderQty);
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
                    if (!Equals(Entity.RequestedOrderQty, value))
                    {
                        Entity.RequestedOrderQty = value;
                        AddConditionalIsDirty();
                        // Runs only on a real change and after the entity holds the new quantity,
                        // so handlers see the updated value.
                        OnRequestedOrderQtyChanged();
                    }
                    RaisePropertyChanged(() => RequestedOrderQty);
                }
            }
        }
        public string Remark
        {
            get { return Entity?.Remark; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Remark, value))
                    {
                        Entity.Remark = value;
                        AddConditionalIsDirty();
                        // A remark change raises the quantity notification too, because the
                        // quantity rule and the remark rule each read the other field.
                        OnRemarkChanged();
                    }
                    RaisePropertyChanged(() => Remark);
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
                    if (!Equals(Entity.VivCritical, value))
                    {
                        Entity.VivCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VivCritical);
                }
            }
        }

        #endregion properties

        public SearchWMSparePartResponseViewModel(SearchWMSparePartResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// An existing entity is passed with false for the base flag, while the context-only
        /// overload passes true with a fresh entity. Both overloads register the validation rules.
        /// </summary>
        public SearchWMSparePartResponseViewModel(SearchWMSparePartResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, useHistory: true)
        {
            OnInitialised();
        }

        public SearchWMSparePartResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public SearchWMSparePartResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SearchWMSparePartResponse(), context, true, isStartMarkingDirty, useHistory: true)
        {
            OnInitialised();
        }

        /// <summary>
        /// This constructor does not call OnInitialised, so an instance built this way has no
        /// validation rules.
        /// </summary>
        public SearchWMSparePartResponseViewModel()
        {
        }

        private void OnInitialised()
        {
            CreateValidations();
        }

        private void OnRequestedOrderQtyChanged()
        {
            RaiseRequestedQuantityChanged();
        }

        private void OnRemarkChanged()
        {
            RaiseRequestedQuantityChanged();
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Set returns false when the value is unchanged, so setting false on an unselected
                // row does nothing.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    OnIsSelectedChanged();
                }
            }
        }

        private bool _isAddToPurchaseBasket;
        public bool IsAddToPurchaseBasket
        {
            get { return _isAddToPurchaseBasket; }
            set
            {
                // Both validation rules read this flag through its field. Setting it raises only
                // its own change notification and does not notify the quantity or remark.
                Set(() => IsAddToPurchaseBasket, ref _isAddToPurchaseBasket, value);
            }
        }

        /// <summary>
        /// A selection is never kept. Setting true raises the change and is then reset to false
        /// with a second notification, so IsSelected always reads false afterwards.
        /// </summary>
        private void OnIsSelectedChanged()
        {
            if (_isSelected)
            {
                _isSelected = false;
                RaisePropertyChanged(() => IsSelected);
            }
        }

        private void RaiseRequestedQuantityChanged()
        {
            // Guards against no handler being attached, which is also the case after Cleanup.
            if (RequestedQuantityChanged != null)
            {
                RequestedQuantityChanged();
            }
        }

        #region Validations
        private void CreateValidations()
        {
            // The rule applies only to rows flagged for the basket. A non-blank remark with no
            // quantity gives the blank error, and any quantity below 1 (0 or -3) gives the zero
            // error. A null quantity with a blank remark is accepted, because that row is not
            // being ordered.
            AddPropertyValidation(() => RequestedOrderQty, () =>
            {
                if (_isAddToPurchaseBasket && !string.IsNullOrWhiteSpace(Remark) && !RequestedOrderQty.HasValue)
                    return "Order quantity cannot be blank.";
                if (_isAddToPurchaseBasket && RequestedOrderQty.HasValue && RequestedOrderQty < 1)
                    return "Order quantity should be greater than zero.";
                // An empty string means the property has no error.
                return string.Empty;
            });

            AddPropertyValidation(() => Remark, () =>
           {
               // Any quantity counts here, including 0 or a negative value, so a flagged row with
               // a quantity and no remark shows both messages.
               if (_isAddToPurchaseBasket && RequestedOrderQty.HasValue && string.IsNullOrWhiteSpace(Remark))
                   return "Remarks cannot be blank";

               return string.Empty;
           });
        }
        #endregion Validations

        /// <summary>
        /// Drops the handler references before the base cleanup, so this row no longer holds on to
        /// its subscribers.
        /// </summary>
        public override void Cleanup()
        {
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
    }
}
