/*
 * Carries a vessel's id, name and accounting company, along with the dates of its management
 * period and its purchasing period, for use in lookups.
 */
using System;
namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    /// <summary>
    /// Used for sending details of a vessel for Lookup purpose.
    /// </summary>
    public class VesselDetailsForLookup
    {
        public VesselDetailsForLookup() { }

        public string VesselId { get; set; }

        public string VesselName { get; set; }

        public string AccountingCompanyId { get; set; }

        /// <summary>
        /// These dates are nullable, so either end of a period may be absent.
        /// </summary>
        public DateTime? ManagementStartDate { get; set; }

        public DateTime? ManagementEndDate { get; set; }

        public string VesselManagementId { get; set; }

        public DateTime? VesselManagementPurchasingDateEnd { get; set; }

        public DateTime? VesselManagementPurchasingDateStart { get; set; }
    }
}
