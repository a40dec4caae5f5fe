using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Payroll;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    /// <summary>
    /// Nav parameter for invalid contracts list
    /// </summary>
    public class InvalidContractsNavParameter
    {
        /// <summary>
        /// Overdue Tab Visibility
        /// </summary>
        public bool IsOverdueTabVisible { get; set; }

        /// <summary>
        /// To track whether call from Offsigner
        /// </summary>
        public bool IsCalledForOffsigner { get; set; }

        /// <summary>
        /// Client name
        /// </summary>
        public string ClientName { get; set; }

        /// <summary>
        /// Payrol Period Start Date
        /// </summary>
        public DateTime PayrollPeriodStartDate { get; set; }

        /// <summary>
        /// Payrol Period end Date
        /// </summary>
        public DateTime PayrollPeriodEndDate { get; set; }
        
        /// <summary>
        /// PPC Ids
        /// </summary>
        public List<string> PayIds { get; set; }

        /// <summary>
        /// Payroll Status Color Code
        /// </summary>
        public KPI PayrollStatusColorCode { get; set; }

        /// <summary>
        /// SM/ OP/ PG/ PC/ VF
        /// </summary>
        public string PayrollStatusShortCode { get; set; }

        /// <summary>
        /// Draft/ Open/ Payroll Generated/ Payroll Completed/ Verified
        /// </summary>
        public string PayrollStatusDescription { get; set; }

        /// <summary>
        /// Flag to track overdue tab selection
        /// </summary>
        public bool IsOverdueTabSelected { get; set; }
        
        /// <summary>
        /// Flag to track service validation tab selection
        /// </summary>
        public bool IsServiceTabSelected { get; set; }

        /// <summary>
        /// Dialog Summary Additional Information
        /// </summary>
        public List<InvalidCrewContractResponse> InvalidCrewContracts { get; set; }

        /// <summary>
        /// OverdueCrewContracts
        /// </summary>
        public List<OverdueContractResponse> OverdueCrewContractsList { get; set; }

        /// <summary>
        /// If payroll in Direct Employment Page
        /// </summary>
        public bool IsForDirectEmployment { get; set; }

        /// <summary>
        /// Must for direct employment
        /// </summary>
        public Action OnClosed { get; set; }

        /// <summary>
        /// While call from close payroll
        /// </summary>
        public Func<PayrollProcessRequest_MV, Task> ProcessPayroll { get; set; }

        /// <summary>
        /// Number of overdue contracts
        /// </summary>
        public int OverDueContractCount { get; set; }

        /// <summary>
        /// Number of service validation errors
        /// </summary>
        public int ServiceValidationCount { get; set; }

        /// <summary>
        /// If syncing is already done ,then flag to hide sync button 
        /// </summary>
        public bool IsSyncDisabled { get; set; }

        /// <summary>
        /// Flag is true if called for close payroll
        /// </summary>
        public bool IsForClosePayroll { get; set; }

        /// <summary>
        /// Get Invalid Crew Services
        /// </summary>
        public ServiceValidationErrorCollectionViewModel InvalidCrewServices { get; set; }

        /// <summary>
        /// While opening overdue page from Grosspayroll directly ,we need to pass the loaded PpcIds
        /// </summary>
        public List<string> PpcIds { get; set; }
    }
}
