/*
 * Presents one pending order spare line to the UI by wrapping a PendingEntityOrderSpareDetail
 * entity and exposing its fields as bindable properties. Each setter writes straight through to
 * the entity and asks the base wrapper to mark it dirty only when the value differs. It then
 * raises a change notification. The company id is held on the view model rather than the entity,
 * so changing it is never a dirty edit. ViewOrderCommand is created on first read and runs
 * ViewOrder, which hands the order number and that company id to the purchasing navigation
 * service.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PendingEntityOrderSpareDetailViewModel : BaseEntityWrapper<PendingEntityOrderSpareDetail>
    {
        /// <summary>
        /// Backing store for CoyId; it lives only here, not in the wrapped entity, and ViewOrder
        /// reads it directly.
        /// </summary>
        private string _coyId;

        /// <summary>
        /// isStartMarkingDirty goes to the base unchanged, while the other two flags are fixed at
        /// false and true for every instance.
        /// </summary>
        public PendingEntityOrderSpareDetailViewModel(PendingEntityOrderSpareDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public string OrderNumber
        {
            get => Entity?.OrderNumber;
            set
            {
                // With no entity the assignment is dropped and no notification is raised, while
                // the getter above returns null.
                if (Entity != null)
                {
                    // object.Equals compares strings by value and case-sensitively, so "A1" to
                    // "a1" counts as a change, while writing the same text again leaves the dirty
                    // state alone.
                    if (!object.Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged, so bindings refresh on every
                    // assignment while an entity is present.
                    RaisePropertyChanged(() => this.OrderNumber);
                }
            }
        }

        public string PsoId
        {
            get => Entity?.PsoId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PsoId, value))
                    {
                        Entity.PsoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PsoId);
                }
            }
        }

        public string PsoDescription
        {
            get => Entity?.PsoDescription;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PsoDescription, value))
                    {
                        Entity.PsoDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PsoDescription);
                }
            }
        }

        public string PatIdPriority
        {
            get => Entity?.PatIdPriority;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PatIdPriority, value))
                    {
                        Entity.PatIdPriority = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PatIdPriority);
                }
            }
        }

        public int RequestedQty
        {
            // Without an entity the quantity reads as 0, since the property is a plain int.
            get => Entity?.RequestedQty ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequestedQty, value))
                    {
                        Entity.RequestedQty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RequestedQty);
                }
            }
        }

        public DateTime? ExpectedDeliveryDate
        {
            // Yields null both when there is no entity and when the entity's date is unset, so a
            // binding cannot tell the two apart.
            get => Entity == null ? default(DateTime?) : Entity.ExpectedDeliveryDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExpectedDeliveryDate, value))
                    {
                        Entity.ExpectedDeliveryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ExpectedDeliveryDate);
                }
            }
        }

        /// <summary>
        /// The accounting company that placed the order; the order opens under it.
        /// </summary>
        public string CoyId
        {
            get { return _coyId; }
            set
            {
                // There is no equality check and no dirty mark, so every assignment stores the
                // value and notifies, even if the id is the same.
                _coyId = value;
                RaisePropertyChanged(() => this.CoyId);
            }
        }

        /// <summary>
        /// Opens the order in purchasing. Nothing happens unless both the order number and the
        /// company id are present.
        /// </summary>
        private void ViewOrder()
        {
            // Whitespace-only values count as missing, so an order number of "   " or a null
            // company id does nothing.
            if (!string.IsNullOrWhiteSpace(OrderNumber) && !string.IsNullOrWhiteSpace(_coyId))
            {
                VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(OrderNumber, _coyId);
            }
        }

        private RelayCommand _viewOrderCommand;

        public RelayCommand ViewOrderCommand
        {
            get
            {
                // Built on first access and cached, so every binding shares one command; with no
                // can-execute predicate it stays enabled, and the checks in ViewOrder decide
                // whether anything happens.
                if (_viewOrderCommand == null)
                {
                    _viewOrderCommand = new RelayCommand(this.ViewOrder);
                }

                return _viewOrderCommand;
            }
        }
    }
}
