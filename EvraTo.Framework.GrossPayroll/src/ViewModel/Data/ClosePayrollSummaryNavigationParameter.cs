using System;
using System.Collections.Generic;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    /// <summary>
    /// this class is used to get the parameter from close payroll to summary close payroll.
    /// </summary>
    public class ClosePayrollSummaryNavigationParameter
    {
        #region [Constructor]

        public ClosePayrollSummaryNavigationParameter() { }



        #endregion [Constructor]

        #region [Properties]

        /// <summary>
        ///Gets /sets the Crew Summary  Details.
        /// </summary>
        public List<ValidateConfirmedPaymentModesResponse> CrewSummaryDetails { get; set; }


        /// <summary>
        /// Gets or sets the Accounting Company.
        /// </summary>
        public string AccountingCompany { get; set; }


        /// <summary>
        /// Gets or sets the FetchAdditionalDetails.
        /// </summary>
        public bool FetchAdditionalDetails { get; set; }


        /// <summary>
        /// Gets or sets the vessel name
        /// </summary>
        public string VesselName { get; set; }

        /// <summary>
        /// Gets or sets the selected pay Period for Summary.
        /// </summary>
        public PayrollPeriodHeaderViewModel PayPeriodListSelectedItem { get; set; }

        /// <summary>
        /// Gets or sets the vessel Currency.
        /// </summary>
        public string VesselCurrency { get; set; }

        /// <summary>
        /// close payroll period function
        /// </summary>
        public Action ClosePayrollPeriods { get; set; }

        #endregion [Properties]
    }
}
