/*
 * Wraps an OverdueOrderSummary so a view can show a user's counts of overdue and non-confirmed
 * purchase orders, total and urgent, and jump from each count to the matching order list. The
 * count properties write through to the entity with the usual pattern: defaults with no entity, a
 * change check, then notification. Four lazily built commands each assemble a
 * PurchasingStartParameter at order stage, add their own overdue or non-confirmed flag and, for
 * the urgent pair, AOG urgency, then narrow by OrderType and BuyerId before handing it to the
 * purchasing navigation service. BuyerId and OrderType are view-model state, not entity fields,
 * and must be set before a command runs for their filters to apply.
 */
#region Usings
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.ModuleNavigation.Purchasing;
using EvraTo.Framework.Common.ViewModel;
#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OverdueOrderSummaryViewModel : BaseEntityWrapper<OverdueOrderSummary>
    {
        #region fields
        /// <summary>
        /// Employee identifier used only to narrow navigation; its setter does not call
        /// AddConditionalIsDirty, so changing it never marks the wrapper dirty.
        /// </summary>
        private string _buyerId;
        /// <summary>
        /// Holds whatever list the caller assigns, by reference; Cleanup clears it in place, which
        /// empties that same list for anyone else holding it.
        /// </summary>
        private List<PurchaseOrderType> _orderType;

        private bool _isAllBuyer;
        #endregion
        #region Entity Properties
        #region UserId

        public string UserId
        {
            get { return Entity == null ? default(string) : Entity.UserId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UserId, value))
                    {
                        Entity.UserId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserId);
                }
            }
        }

        #endregion
        #region UserDisplayName

        public string UserDisplayName
        {
            get { return Entity == null ? default(string) : Entity.UserDisplayName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UserDisplayName, value))
                    {
                        Entity.UserDisplayName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserDisplayName);
                }
            }
        }

        #endregion
        #region TotalOrdersOverdue

        /// <summary>
        /// Counts read 0 with no entity, the same as a real zero count.
        /// </summary>
        public Int32 TotalOrdersOverdue
        {
            get { return Entity == null ? default(Int32) : Entity.TotalOrdersOverdue; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TotalOrdersOverdue, value))
                    {
                        Entity.TotalOrdersOverdue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalOrdersOverdue);
                }
            }
        }

        #endregion
        #region UrgentOrdersOverdue

        public Int32 UrgentOrdersOverdue
        {
            get { return Entity == null ? default(Int32) : Entity.UrgentOrdersOverdue; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UrgentOrdersOverdue, value))
                    {
                        Entity.UrgentOrdersOverdue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UrgentOrdersOverdue);
                }
            }
        }

        #endregion
        #region TotalOrdersNonConfirmed

        public Int32 TotalOrdersNonConfirmed
        {
            get { return Entity == null ? default(Int32) : Entity.TotalOrdersNonConfirmed; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TotalOrdersNonConfirmed, value))
                    {
                        Entity.TotalOrdersNonConfirmed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalOrdersNonConfirmed);
                }
            }
        }

        #endregion
        #region UrgentOrdersNonConfirmed

        public Int32 UrgentOrdersNonConfirmed
        {
            get { return Entity == null ? default(Int32) : Entity.UrgentOrdersNonConfirmed; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UrgentOrdersNonConfirmed, value))
                    {
                        Entity.UrgentOrdersNonConfirmed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UrgentOrdersNonConfirmed);
                }
            }
        }

        #endregion
        #endregion
        #region Commands

        /// <summary>
        /// Created on first access of NavigateOverdueOrderCommand and reused after; Cleanup nulls
        /// it, so a later access builds a fresh command. The other three command fields work the
        /// same way.
        /// </summary>
        private RelayCommand _navigateOverdueOrderCommand;

        public RelayCommand NavigateOverdueOrderCommand
        {
            get
            {
                return _navigateOverdueOrderCommand ?? (_navigateOverdueOrderCommand = new RelayCommand(NavigateOverdueOrder));
            }
        }

        private RelayCommand _navigateUrgentOverdueOrderCommand;

        public RelayCommand NavigateUrgentOverdueOrderCommand
        {
            get
            {
                return _navigateUrgentOverdueOrderCommand ?? (_navigateUrgentOverdueOrderCommand = new RelayCommand(NavigateUrgentOverdueOrder));
            }
        }

        private RelayCommand _navigateNonConfirmedOrderCommand;

        public RelayCommand NavigateNonConfirmedOrderCommand
        {
            get
            {
                return _navigateNonConfirmedOrderCommand ?? (_navigateNonConfirmedOrderCommand = new RelayCommand(NavigateNonConfirmedOrder));
            }
        }

        private RelayCommand _navigateUrgentNonConfirmedOrderCommand;

        public RelayCommand NavigateUrgentNonConfirmedOrderCommand
        {
            get
            {
                return _navigateUrgentNonConfirmedOrderCommand ?? (_navigateUrgentNonConfirmedOrderCommand = new RelayCommand(NavigateUrgentNonConfirmedOrder));
            }
        }

        /// <summary>
        /// Builds a new parameter on every call, so filters from one navigation never carry into
        /// the next.
        /// </summary>
        private void NavigateOverdueOrder()
        {
            var navigateParam = new PurchasingStartParameter();
            navigateParam.SetStatus(PurchaseOrderStage.Order);
            navigateParam.Filter.IsShowOverdueOrder = true;

            // An empty list is treated like null: PurchaseOrderTypes is left unassigned rather
            // than set to a list that names no types.
            if (OrderType != null && OrderType.Any())
            {
                navigateParam.Filter.PurchaseOrderTypes = OrderType;
            }
            // Whitespace-only ids count as no buyer, so an id of two spaces skips the buyer filter
            // entirely.
            if (!string.IsNullOrWhiteSpace(BuyerId))
            {
                // BuyerOrders and MenuItem are assigned only together, so BuyerOrders is never set
                // without a menu item naming the buyer as an employee.
                navigateParam.Filter.BuyerOrders = true;
                navigateParam.Filter.MenuItem = new UserMenuItem {Identifier = BuyerId, UserMenuItemType = UserMenuItemType.Employee};
            }
            
            VMService.ModuleNavigationService.Purchasing.PurchasingNavigateStart(navigateParam);
        }

        private void NavigateUrgentOverdueOrder()
        {
            var navigateParam = new PurchasingStartParameter();
            navigateParam.SetStatus(PurchaseOrderStage.Order);
            navigateParam.Filter.IsShowOverdueOrder = true;
            // The only difference from NavigateOverdueOrder is this SetUrgency call limiting to
            // AOG priority; a change to the shared filter steps has to be repeated in all four
            // navigate methods.
            navigateParam.SetUrgency(PurchaseOrderPriority.AOG);

            if (OrderType != null && OrderType.Any())
            {
                navigateParam.Filter.PurchaseOrderTypes = OrderType;
            }
            if (!string.IsNullOrWhiteSpace(BuyerId))
            {
                navigateParam.Filter.BuyerOrders = true;
                navigateParam.Filter.MenuItem = new UserMenuItem { Identifier = BuyerId, UserMenuItemType = UserMenuItemType.Employee };
            }
            
            VMService.ModuleNavigationService.Purchasing.PurchasingNavigateStart(navigateParam);
        }

        private void NavigateNonConfirmedOrder()
        {
            var navigateParam = new PurchasingStartParameter();
            navigateParam.SetStatus(PurchaseOrderStage.Order);
            // Uses IsNonConfirmedOrder in place of IsShowOverdueOrder; the stage stays Order.
            navigateParam.Filter.IsNonConfirmedOrder = true;

            if (OrderType != null && OrderType.Any())
            {
                navigateParam.Filter.PurchaseOrderTypes = OrderType;
            }
            if (!string.IsNullOrWhiteSpace(BuyerId))
            {
                navigateParam.Filter.BuyerOrders = true;
                navigateParam.Filter.MenuItem = new UserMenuItem { Identifier = BuyerId, UserMenuItemType = UserMenuItemType.Employee };
            }
            
            VMService.ModuleNavigationService.Purchasing.PurchasingNavigateStart(navigateParam);
        }

        private void NavigateUrgentNonConfirmedOrder()
        {
            var navigateParam = new PurchasingStartParameter();
            navigateParam.SetStatus(PurchaseOrderStage.Order);
            navigateParam.Filter.IsNonConfirmedOrder = true;
            // Combines the non-confirmed flag with AOG urgency, the non-confirmed counterpart of
            // NavigateUrgentOverdueOrder.
            navigateParam.SetUrgency(PurchaseOrderPriority.AOG);

            if (OrderType != null && OrderType.Any())
            {
                navigateParam.Filter.PurchaseOrderTypes = OrderType;
            }
            if (!string.IsNullOrWhiteSpace(BuyerId))
            {
                navigateParam.Filter.BuyerOrders = true;
                navigateParam.Filter.MenuItem = new UserMenuItem { Identifier = BuyerId, UserMenuItemType = UserMenuItemType.Employee };
            }
            
            VMService.ModuleNavigationService.Purchasing.PurchasingNavigateStart(navigateParam);
        }

        #endregion Commands
        #region Cleanup

        /// <summary>
        /// Releases the order-type list and the cached commands before the base cleanup; the
        /// commands are rebuilt if their properties are read again afterwards.
        /// </summary>
        public override void Cleanup()
        {
            // Dispose/Cleanup
            if (OrderType != null)
            {
                OrderType.Clear();
                // Assigning through the property rather than the field raises PropertyChanged for
                // OrderType during cleanup.
                OrderType = null;
            }

            _navigateOverdueOrderCommand = null;
            _navigateNonConfirmedOrderCommand = null;
            _navigateUrgentNonConfirmedOrderCommand = null;
            _navigateUrgentOverdueOrderCommand = null;

            // Base Dispose/Cleanup
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Raises a notification on every assignment with no equality check, unlike the
        /// entity-backed properties.
        /// </summary>
        public string BuyerId
        {
            get { return _buyerId; }
            set
            {
                _buyerId = value;
                RaisePropertyChanged(() => BuyerId);
            }
        }

        /// <summary>
        /// Stores the list as given, without copying; navigation reads it at the moment a command
        /// runs, so later edits to the list affect later navigations.
        /// </summary>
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
