using System;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.PositionList.ViewModel.Start.Wrappers
{
	/// <summary>
	/// The warehouse order details view model.
	/// </summary>
	public class WarehouseOrderDetailsViewModel : BaseWrapper<WarehouseOrderDetails>
	{
		#region Fields

		/// <summary>
		/// The _is selected.
		/// </summary>
		private bool _isOrderSelected;

		/// <summary>
		/// The _navigate to order command.
		/// </summary>
		private RelayCommand _navigateOrderCommand;

		#endregion Fields

		#region Constructor/Destructor

		/// <summary>
		/// Initializes a new instance of the <see cref="WarehouseOrderDetailsViewModel"/> class.
		/// </summary>
		/// <param name="entity">The entity.</param>
		/// <param name="context">The context.</param>
		public WarehouseOrderDetailsViewModel(WarehouseOrderDetails entity, INavigationContext context)
			: base(entity, context)
		{
		}
		#endregion Constructor/Destructor
		#region Properties

		/// <summary>
		/// Gets or sets a value indicating whether is selected.
		/// </summary>
		public bool IsOrderSelected
		{
			get
			{
				return _isOrderSelected;
			}
			set
			{
				Set(() => IsOrderSelected, ref _isOrderSelected, value);
			}
		}

		/// <summary>
		/// Gets the Order Urgency KPI
		/// </summary>
		public KPI OrderUrgencyKPI
		{
			get
			{
				// High and Normal both map to green and Low maps to orange, so only Urgent shows
				// red; a priority outside these cases also falls back to green.
				switch (OrderPriority)
				{
					case PurchaseOrderPriority.High:
					case PurchaseOrderPriority.Normal:
						return KPI.Green;
					case PurchaseOrderPriority.Low:
						return KPI.Orange;
					case PurchaseOrderPriority.Urgent:
						return KPI.Red;
					default:
						return KPI.Green;
				}
			}
		}

		/// <summary>
		/// Gets the OrderPriority 
		/// </summary>
		/// <value>
		/// The Order Priority.
		/// </value>
		public PurchaseOrderPriority OrderPriority
		{
			get
			{
				// With no entity the order is treated as Normal priority, which the urgency colour
				// shows as green.
				return (Entity != null) ? Entity.OrderPriority : PurchaseOrderPriority.Normal;
			}
		}

        public DateTime? WarehouseExpectedDate 
        {
            get
            {
                // The expected warehouse date is shown only while the order is in the dispatched
                // state; in any other status this returns null even if the entity holds a date.
                return Entity != null && Entity.OrderStatus == PurchaseOrderStatus.WarehouseOrderDispatched ? Entity.WarehouseExpectedDate : null;
            }
        }

        public DateTime? SupplierDeliveredDate
        {
            get
            {
                // The delivered date is shown only for the DeliveredP status; in every other
                // status this returns null.
                return Entity != null && Entity.OrderStatus == PurchaseOrderStatus.DeliveredP ? Entity.SupplierDeliveredDate : null;
            }
        }
        
        public Boolean IsStatusDW
        {
            get
            {
                // True only for the same dispatched status that makes WarehouseExpectedDate
                // non-null.
                return Entity != null && Entity.OrderStatus == PurchaseOrderStatus.WarehouseOrderDispatched;
            }
        }

        /// <summary>
        /// Gets the Navigate to order command.
        /// </summary>
        public RelayCommand NavigateOrderCommand
        {
            get
            {
                // The command is created once on first read and then reused, so CanNavigateOrder
                // is the same predicate the binding queries each time.
                return _navigateOrderCommand ?? (_navigateOrderCommand = new RelayCommand(NavigateOrder, CanNavigateOrder));
            }
        }
        #endregion
        #region Methods

        /// <summary>
        /// Determines whether this instance [can navigate order].
        /// </summary>
        /// <returns><c>true</c> if this instance [can navigate order]; otherwise, <c>false</c>.</returns>
        private bool CanNavigateOrder()
        {
            // Both the order number and the accounting company are passed to navigation, so either
            // one being null or empty disables the command.
            return Entity != null && !string.IsNullOrEmpty(Entity.OrderNumber) && !string.IsNullOrEmpty(Entity.AccountingCompanyId);
        }

        /// <summary>
        /// Navigates the order.
        /// </summary>
        private void NavigateOrder()
        {
            // The check is repeated here because Execute can be called directly without the
            // binding first asking CanExecute.
            if (CanNavigateOrder())
            {
                VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(Entity.OrderNumber, Entity.AccountingCompanyId);
            }
        }

        #endregion Methods
    }
}
