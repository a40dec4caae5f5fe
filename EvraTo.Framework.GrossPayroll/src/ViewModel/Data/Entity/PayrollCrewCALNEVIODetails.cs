using System;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data.Entity
{
    /// <summary>
    /// To hold all crew details related to seniority calculation.
    /// </summary>
    public class PayrollCrewCALNEVIODetails
    {
         /// <summary>
        /// Gets or sets the Payroll Period Crew Identification.
        /// </summary>
        /// <value>
        /// The PPC identifier.
        /// </value>
        public string PpcId { get; set; }

        /// <summary>
        /// Gets or sets the PHA identifier.
        /// </summary>
        /// <value>
        /// The PHA identifier.
        /// </value>
        public string PhaId { get; set; }

        /// <summary>
        /// Gets or sets the RNK identifier.
        /// </summary>
        /// <value>
        /// The RNK identifier.
        /// </value>
        public string RnkId { get; set; }

        /// <summary>
        /// Gets or sets the Crew first name.
        /// </summary>
        /// <value>
        /// The crew first name.
        /// </value>
        public string CrewFirstName { get; set; }

        /// <summary>
        /// Gets or sets the rank short code.
        /// </summary>
        /// <value>
        /// The rank short code.
        /// </value>
        public string RankShortCode { get; set; }

        /// <summary>
        /// Gets or sets the rank start date.
        /// </summary>
        /// <value>
        /// The rank start date.
        /// </value>
        public DateTime? RankStartDate { get; set; }

        /// <summary>
        /// Gets or sets the rank year.
        /// </summary>
        /// <value>
        /// The rank year.
        /// </value>
        public int? RankYear { get; set; }

        /// <summary>
        /// Gets or sets the next rank anniversary.
        /// </summary>
        /// <value>
        /// The next rank anniversary.
        /// </value>
        public DateTime? NextRankAnniversary { get; set; }

        /// <summary>
        /// Gets or sets the company start date.
        /// </summary>
        /// <value>
        /// The company start date.
        /// </value>
        public DateTime? CompanyStartDate { get; set; }

        /// <summary>
        /// Gets or sets the company year.
        /// </summary>
        /// <value>
        /// The company year.
        /// </value>
        public int? CompanyYear { get; set; }

        /// <summary>
        /// Gets or sets the next company anniversary.
        /// </summary>
        /// <value>
        /// The next company anniversary.
        /// </value>
        public DateTime? NextCompanyAnniversary { get; set; }

        /// <summary>
        /// Gets or sets the total contractual seniority
        /// </summary>
        /// <value>
        /// The total contractual seniority.
        /// </value>
        public decimal TotalContractualSeniority { get; set; }

        /// <summary>
        /// Gets or sets the rank rate.
        /// </summary>
        /// <value>
        /// The rank rate.
        /// </value>
        public decimal RankRate { get; set; }

        /// <summary>
        /// Gets or sets the company rate.
        /// </summary>
        /// <value>
        /// The company rate.
        /// </value>
        public decimal CompanyRate { get; set; }

        /// <summary>
        /// Gets or sets the max seniority.
        /// </summary>
        /// <value>
        /// The max seniority.
        /// </value>
        public decimal MaxSeniority { get; set; }

        /// <summary>
        /// Gets or sets the rank seniority.
        /// </summary>
        /// <value>
        /// The rank seniority.
        /// </value>
        public decimal? RankSeniority { get; set; }

        /// <summary>
        /// Gets or sets the company seniority.
        /// </summary>
        /// <value>
        /// The company seniority.
        /// </value>
        public decimal? CompanySeniority { get; set; }

        /// <summary>
        /// Gets or sets the total rate seniority.
        /// </summary>
        /// <value>
        /// The total rate seniority.
        /// </value>
        public decimal TotalRateSeniority { get; set; }

        /// <summary>
        /// Gets or sets the max seniority rank years.
        /// </summary>
        /// <value>
        /// The max seniority rank years.
        /// </value>
        public int? MaxSeniorityRankYears { get; set; }

         /// <summary>
        /// Gets or sets the max seniority company years.
        /// </summary>
        /// <value>
        /// The max seniority company years.
        /// </value>
        public int? MaxSeniorityCompanyYears { get; set; }
    }
}
