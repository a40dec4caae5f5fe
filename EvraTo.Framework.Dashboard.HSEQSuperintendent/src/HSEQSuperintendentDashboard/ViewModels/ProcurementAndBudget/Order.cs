/*
 * Describes one procurement order and derives a two-ring doughnut and an overdue flag from its
 * dates. The planned span is ExpectedDeliveryDate minus DateOrdered in days. DaysInTransit is the
 * part already elapsed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace HSEQSuperintendentDashboard.ViewModels.ProcurementAndBudget
{
    public class Order
    {
        public string Code { get; set; }
        public string Category { get; set; }
        public DateTime DateOrdered { get; set; }
        public DateTime ExpectedDeliveryDate { get; set; }

        public int DaysInTransit { get; set; }
        /// <summary>
        /// Builds a new list on each read: days in transit, then the days left, floored at 0. For
        /// example, 10 planned days with 4 in transit gives rings 4 and 6.
        /// </summary>
        public List<DoughnutChartRingSeriesData> DonutSeriesData
        {
            get
            {
                return new List<DoughnutChartRingSeriesData> { new DoughnutChartRingSeriesData
                    {
                        Value = this.DaysInTransit
                    },
                    new DoughnutChartRingSeriesData
                    {
                        Value = Math.Max((this.ExpectedDeliveryDate - this.DateOrdered).TotalDays - this.DaysInTransit, 0)
                    } };
            }
        }
        public DateTime? DateDelivered { get; set; }
        public int Placed { get; set; }
        public int Shiped { get; set; }
        public int Warehouse { get; set; }
        public int Agent { get; set; }
        public int Received { get; set; }
        public bool IsUrgent { get; set; }
        /// <summary>
        /// True once the days left reach zero or below: 10 planned days with 10 or more in transit
        /// counts as overdue.
        /// </summary>
        public bool IsOverdue { get { return (this.ExpectedDeliveryDate - this.DateOrdered).TotalDays - this.DaysInTransit <= 0; } }
    }
}
