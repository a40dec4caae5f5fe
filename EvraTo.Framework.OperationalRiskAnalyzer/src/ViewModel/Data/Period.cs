/*
 * Holds a from and to date pair. The constructor stores both exactly as given and does not check
 * their order.
 */
using System;

namespace EvraTo.Framework.OperationalRiskAnalyzer.ViewModel.Data
{
    public class Period
    {
        #region Public Members

        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }

        public Period(DateTime fromDate, DateTime toDate)
        {
            FromDate = fromDate;
            ToDate = toDate;
        }
        #endregion
    }
}
