/*
 * Bindable holder for order-status figures: an order count, a statistics text, a flag for showing
 * an info request and a list of status names, each raising change notification through Set when
 * assigned a new value. It adds no logic beyond what BaseViewModel provides.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Collections.Generic;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class OrderStatusEntity : BaseViewModel
    {
        /// <summary>
        /// Starts as null, which stays distinct from a count of zero.
        /// </summary>
        private int? _orderCount;
        private string _statistics;
        private bool _isVisibleInfoReq;
        private List<string> _orderStatuses;
        public int? OrderCount
        {
            get
            {
                return _orderCount;
            }
            set
            {
                Set(() => OrderCount, ref _orderCount, value);
            }
        }

        public string Statistics
        {
            get
            {
                return _statistics;
            }
            set
            {
                Set(() => Statistics, ref _statistics, value);
            }
        }

        public bool IsVisibleInfoReq { get => _isVisibleInfoReq; set => Set(() => IsVisibleInfoReq, ref _isVisibleInfoReq, value); }

        /// <summary>
        /// The list is held by reference; replacing it notifies, but adding to or removing from it
        /// does not.
        /// </summary>
        public List<string> OrderStatuses { get => _orderStatuses; set => Set(() => OrderStatuses, ref _orderStatuses, value); }

        public OrderStatusEntity(INavigationContext navigationContext) : base(navigationContext)
        {

        }



    }
}
