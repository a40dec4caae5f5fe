/*
 * Carries one budget-versus-actual row per template account and year, with level, parent account
 * code and sort order for laying rows out.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class BudgetVesselPerformanceDetail
    {
        [DataMember]
        public string TemplateId { get; set; }
        [DataMember]
        public string TemplateDescription { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public bool? IsPosting { get; set; }
        [DataMember]
        public int? Level { get; set; }
        [DataMember]
        public string ParentAccountCode { get; set; }
        [DataMember]
        public int? TemplateSortOrder { get; set; }
        /// <summary>
        /// Every member of this class is a string or nullable, so any omitted value, including
        /// these amounts, arrives as null rather than 0.
        /// </summary>
        [DataMember]
        public decimal? BudgetAmount { get; set; }
        [DataMember]
        public decimal? ActualAmount { get; set; }
        [DataMember]
        public int? BudgetYear { get; set; }
    }
}
