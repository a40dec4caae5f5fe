/*
 * Plain data holder for a company's service record, with its IDs, type, vetting flag, category,
 * status and remarks.
 */
using System;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    public class CompanyServiceResponse
    {
        public string CmpId { get; set; }
        public string CmsId { get; set; }
        public string CssId { get; set; }
        public string CmsUpdatedBy { get; set; }
        public string CmtId { get; set; }
        public string CompType { get; set; }
        public bool IsVettingRequired { get; set; }
        /// <summary>
        /// The start and end dates are nullable, so readers must check for an unset date.
        /// </summary>
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string Category { get; set; }
        public string Status { get; set; }
        public string Remarks { get; set; }
    }
}
