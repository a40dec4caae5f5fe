/*
 * A bindable entry for one order-line statistic: a count, the statistic it belongs to as an enum,
 * a KPI value used for its foreground colour, and a flag marking the final entry in a list.
 */
using System;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class OrderLineStatsEntity : BaseViewModel
    {
        private KPI _foregroundColor;
        public KPI ForegroundColor
        {
            get { return _foregroundColor; }
            set { Set(() => ForegroundColor, ref _foregroundColor, value); }
        }

        private int? _ordersCount;
        public int? OrdersCount
        {
            get { return _ordersCount; }
            set { Set(() => OrdersCount, ref _ordersCount, value); }
        }

        private Enum _statistics;
        public Enum Statistics
        {
            get { return _statistics; }
            set { Set(() => Statistics, ref _statistics, value); }
        }

        private bool _isLastItem;
        public bool IsLastItem
        {
            get { return _isLastItem; }
            set { Set(() => IsLastItem, ref _isLastItem, value); }
        }

        /// <summary>
        /// Always built on the design navigation context, so it needs no caller-supplied context.
        /// </summary>
        public OrderLineStatsEntity() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {

        }
    }
}
