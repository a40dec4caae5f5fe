/*
 * Wraps a per-vessel summary of overdue and non-confirmed purchase order counts for binding, and
 * lets the user open the purchasing module filtered to those orders. The entity-backed properties
 * read through to the wrapped entity and write back to it, marking the wrapper dirty only on a
 * real change. BuyerId and OrderType are view-only settings that are not stored on the entity. The
 * two navigation commands read them when they run to choose the order types and whether results
 * are scoped by vessel and company or by buyer. Cleanup empties and drops that state.
 */
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.ModuleNavigation.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselOverdueOrderSummaryViewModel : BaseEntityWrapper<VesselOverdueOrderSummary>
    {
        #region Public Properties

        /// <summary>
        /// All entity-backed properties here follow one pattern: the getter falls back to null or 0
        /// when no entity is wrapped, and the setter writes through to the entity.
        /// </summary>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                // With no wrapped entity the setter does nothing at all, not even a change
                // notification, so the bound value stays at its fallback.
                if (Entity != null)
                {
                    // Only a value that differs from the stored one is written and marks the
                    // wrapper dirty, so re-assigning the same value leaves the dirty state alone.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    // The notification is raised even when the value was unchanged, so bindings
                    // refresh on every assignment.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VesName
        {
            get { return Entity != null ? Entity.VesName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesName, value))
                    {
                        Entity.VesName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesName);
                }
            }
        }

        public string CoyId
        {
            get { return Entity != null ? Entity.CoyId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        /// <summary>
        /// The count properties return 0 without an entity, so a missing entity cannot be told
        /// apart from a genuine zero count.
        /// </summary>
        public int TotalOrdersOverdue
        {
            get { return Entity != null ? Entity.TotalOrdersOverdue : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalOrdersOverdue, value))
                    {
                        Entity.TotalOrdersOverdue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalOrdersOverdue);
                }
            }
        }

        public int UrgentOrdersOverdue
        {
            get { return Entity != null ? Entity.UrgentOrdersOverdue : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UrgentOrdersOverdue, value))
                    {
                        Entity.UrgentOrdersOverdue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UrgentOrdersOverdue);
                }
            }
        }

        public int TotalOrdersNonConfirmed
        {
            get { return Entity != null ? Entity.TotalOrdersNonConfirmed : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalOrdersNonConfirmed, value))
                    {
                        Entity.TotalOrdersNonConfirmed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalOrdersNonConfirmed);
                }
            }
        }

        public int UrgentOrdersNonConfirmed
        {
            get { return Entity != null ? Entity.UrgentOrdersNonConfirmed : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UrgentOrdersNonConfirmed, value))
                    {
                        Entity.UrgentOrdersNonConfirmed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UrgentOrdersNonConfirmed);
                }
            }
        }

        #endregion Public Properties


        #region Commands

        /// <summary>
        /// Backing fields for BuyerId and OrderType, which only steer navigation and never touch
        /// the entity or its dirty state.
        /// </summary>
        private string _buyerId;
        private List<PurchaseOrderType> _orderType;

        private RelayCommand _navigateOverdueOrderCommand;
        public RelayCommand NavigateOverdueOrderCommand
        {
            // Created on first access and cached, and Cleanup clears the cache. A later read after
            // Cleanup therefore builds a fresh command.
            get { return _navigateOverdueOrderCommand ?? (_navigateOverdueOrderCommand = new RelayCommand(NavigateOverdueOrder)); }
        }

        private RelayCommand _navigateNonConfirmedOrderCommand;
        public RelayCommand NavigateNonConfirmedOrderCommand
        {
            get { return _navigateNonConfirmedOrderCommand ?? (_navigateNonConfirmedOrderCommand = new RelayCommand(NavigateNonConfirmedOrder)); }
        }

        /// <summary>
        /// Opens purchasing on approved orders flagged as overdue, narrowed by the current
        /// OrderType and BuyerId at the moment the command runs.
        /// </summary>
        private void NavigateOverdueOrder()
        {
            var start = new PurchasingStartParameter();
            start.SetStatus(PurchaseOrderStage.Approved);
            start.Filter.IsShowOverdueOrder = true;

            // A null list and an empty list are handled alike: the filter's order types are left
            // at their default instead of being set to an empty selection.
            if (OrderType != null && OrderType.Any())
            {
                start.Filter.PurchaseOrderTypes = OrderType;
            }

            // A blank or whitespace-only BuyerId scopes by vessel and company. For example,
            // BuyerId "  " takes this branch, while "B1" skips the vessel and company and filters
            // by buyer through a fleet-type menu item.
            if (string.IsNullOrWhiteSpace(BuyerId))
            {
                // This branch reads Entity directly, so it needs an entity to be wrapped.
                start.SetVesselId(Entity.VesselId);
                start.Filter.CoyId = Entity.CoyId;
            }
            else
            {
                start.Filter.BuyerOrders = true;
                start.Filter.MenuItem = new UserMenuItem
                {
                    Identifier = BuyerId,
                    UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.Fleet
                };
            }

            VMService.ModuleNavigationService.Purchasing.PurchasingNavigateStart(start);
        }

        /// <summary>
        /// Same construction as NavigateOverdueOrder, except that it sets the non-confirmed flag
        /// instead of the overdue flag.
        /// </summary>
        private void NavigateNonConfirmedOrder()
        {
            var start = new PurchasingStartParameter();
            start.SetStatus(PurchaseOrderStage.Approved);
            start.Filter.IsNonConfirmedOrder = true;

            if (OrderType != null && OrderType.Any())
            {
                start.Filter.PurchaseOrderTypes = OrderType;
            }

            if (string.IsNullOrWhiteSpace(BuyerId))
            {
                start.SetVesselId(Entity.VesselId);
                start.Filter.CoyId = Entity.CoyId;
            }
            else
            {
                start.Filter.BuyerOrders = true;
                start.Filter.MenuItem = new UserMenuItem
                {
                    Identifier = BuyerId,
                    UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.Fleet
                };
            }

            VMService.ModuleNavigationService.Purchasing.PurchasingNavigateStart(start);
        }

        #endregion Commands


        #region Cleanup

        public override void Cleanup()
        {
            // The setter stores the caller's list by reference, so Clear also empties that list
            // for anyone else holding it. Setting the property to null then raises a notification.
            if (OrderType != null)
            {
                OrderType.Clear();
                OrderType = null;
            }
            _navigateOverdueOrderCommand = null;
            _navigateNonConfirmedOrderCommand = null;

            // Local state is released before the base cleanup runs.
            base.Cleanup();
        }

        #endregion Cleanup

        public string BuyerId
        {
            get { return _buyerId; }
            // No equality check: every assignment raises a notification, and the entity's dirty
            // state is never affected.
            set
            {
                _buyerId = value;
                RaisePropertyChanged(() => BuyerId);
            }
        }

        public List<PurchaseOrderType> OrderType
        {
            get { return _orderType; }
            set
            {
                _orderType = value;
                RaisePropertyChanged(() => OrderType);
            }
        }
    }
}
