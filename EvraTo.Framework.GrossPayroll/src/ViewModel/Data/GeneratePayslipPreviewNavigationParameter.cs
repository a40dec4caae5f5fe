using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    /// <summary>
    /// Navigation parameter for the payslip preview.
    /// </summary>
    public class GeneratePayslipPreviewNavigationParameter
    {
        /// <summary>
        /// Gets or sets the name of the vessel.
        /// </summary>
        /// <value>
        /// The name of the vessel.
        /// </value>
        public string VesselName { get; set; }
        /// <summary>
        /// Gets or sets the pay period list selected item.
        /// </summary>
        /// <value>
        /// The pay period list selected item.
        /// </value>
        public PayrollPeriodHeaderViewModel PayPeriodListSelectedItem { get; set; }
        /// <summary>
        /// Gets or sets the generate payslip.
        /// </summary>
        /// <value>
        /// The generate payslip.
        /// </value>
        public Action GeneratePayslip { get; set; }
        /// <summary>
        /// Gets or sets the accounting company.
        /// </summary>
        /// <value>
        /// The accounting company.
        /// </value>
        public string AccountingCompany { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [fetch additional details].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [fetch additional details]; otherwise, <c>false</c>.
        /// </value>
        public bool FetchAdditionalDetails { get; set; }
        /// <summary>
        /// Gets or sets the payslip generation flag.
        /// </summary>
        /// <value>
        /// The payslip generation flag.
        /// </value>
        public PayslipGenerationStage PayslipGenerationFlag { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is offsigners.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is offsigners; otherwise, <c>false</c>.
        /// </value>
        public bool IsForOffsigners { get; set; }
        /// <summary>
        /// Gets or sets the payroll period request.
        /// </summary>
        /// <value>
        /// The payroll period request.
        /// </value>
        public List<PayrollPeriodRequest> PayrollPeriodRequest { get; set; }
    }
}
