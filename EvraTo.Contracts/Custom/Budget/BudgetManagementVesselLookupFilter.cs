/*
 * Holds the criteria for a budget management vessel lookup: an optional vessel name and accounting
 * company, plus flags choosing which companies and vessels to include and whether to fetch
 * technical office and fleet details.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class BudgetManagementVesselLookupFilter
    {
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public bool IsVesselsCurrentlyInManagement { get; set; }
        [DataMember]
        public bool IsQuickSearch { get; set; }
        /// <summary>
        /// FetchOnlyActivatedAccountingCompanies is a plain bool while FetchOnlyActivatedCoys is
        /// nullable, so only the latter can be left unset.
        /// </summary>
        [DataMember]
        public bool FetchOnlyActivatedAccountingCompanies { get; set; }
        [DataMember]
        public bool IsFetchForAllCompanies { get; set; }
        [DataMember]
        public bool IsFetchForAllLocalCompanies { get; set; }
        [DataMember]
        public bool? FetchOnlyActivatedCoys { get; set; }
        [DataMember]
        public bool IsBudget { get; set; }
        [DataMember]
        public bool IsFetchResponsibleVessels { get; set; }
        /// <summary>
        /// BudgetYear is nullable, so a lookup need not name a year.
        /// </summary>
        [DataMember]
        public int? BudgetYear { get; set; }
        [DataMember]
        public bool IsFetchTechnicalOfficeDetails { get; set; }
        [DataMember]
        public bool IsFetchFleetDetails { get; set; }
    }
}
