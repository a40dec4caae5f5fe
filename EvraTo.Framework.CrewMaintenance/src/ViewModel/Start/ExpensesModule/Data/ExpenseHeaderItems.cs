/*
 * Holds the header values for an expense as plain settable properties: vessel, company, crew and
 * currency details, an optional submission date, and a flag for whether a payment method is
 * selected.
 */
using System;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ExpensesModule.Data
{
    public class ExpenseHeaderItems
    {
        #region Properties

        public int HeaderId { get; set; }
        public string VesId { get; set; }
        public string VesName { get; set; }
        public string CoyId { get; set; }
        public string CrewName { get; set; }
        public string CrewId { get; set; }
        public string CurrencyName { get; set; }
        public DateTime? SubmittedOn { get; set; }
        public string CrewNationality { get; set; }
        public string CrewMobisationCell { get; set; }
        /// <summary>
        /// The flag defaults to false until it is set.
        /// </summary>
        public bool IsHeaderPaymentMethodSelected { get; set; }
        #endregion
    }
}
