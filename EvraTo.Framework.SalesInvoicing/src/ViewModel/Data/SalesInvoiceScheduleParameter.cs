using GalaSoft.MvvmLight;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    /// <summary>
    /// Invoice Schedule parameter.
    /// </summary>
    public class SalesInvoiceScheduleParameter
    {
        #region Properties.

        /// <summary>
        /// Gets or sets IST_ID.
        /// </summary>
        public string IST_ID { get; set; }

        /// <summary>
        /// Gets or sets ScheduleName.
        /// </summary>
        public string ScheduleName { get; set; }

        /// <summary>
        /// Gets or sets ScheduleType.
        /// </summary>
        public string ScheduleType { get; set; }

        /// <summary>
        /// Gets or sets DateOfMonth.
        /// </summary>
        public int? DateOfMonth { get; set; }

        /// <summary>
        /// Gets or sets DayOfMonth.
        /// </summary>
        public string DayOfMonth { get; set; }

        /// <summary>
        /// Gets or sets DayCount.
        /// </summary>
        public string DayCount { get; set; }

        #endregion
    }
}
