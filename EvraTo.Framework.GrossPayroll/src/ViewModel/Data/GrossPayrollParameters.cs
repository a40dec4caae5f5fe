using System;
using EvraTo.Contracts.Custom.GrossPayroll;
namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    /// <summary>
    /// Class for goto payroll
    /// </summary>
    public class GrossPayrollParameters
    {
        /// <summary>
        /// Selected date from Home page
        /// </summary>
        public DateTime? SelectedDate { get; set; }
        /// <summary>
        /// Selected Menu from Home Page
        /// </summary>
        public PayrollMenuHierarchyItem SelectedMenu { get; set; }
    }
}
