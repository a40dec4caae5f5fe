/*
 * Search criteria for budget analysis: VesTypeID and VesSubGrpID filters, and budget-year,
 * built-year and deadweight ranges given as From/To pairs. It also carries ClientId, ViewId,
 * DefaultCurId and ChartOfAccountId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class BudgetAnalysisSearchRequest
    {
        [DataMember]
        public string VesTypeID { get; set; }
        [DataMember]
        public string VesSubGrpID { get; set; }
        [DataMember]
        public int? BudgetFromYear { get; set; }
        [DataMember]
        public int? BudgetToYear { get; set; }
        [DataMember]
        public int? FromVesBuiltYear { get; set; }
        [DataMember]
        public int? ToVesBuiltYear { get; set; }
        /// <summary>
        /// Deadweight bounds are single-precision floats, unlike the integer year bounds. Each
        /// bound is nullable, so either end of a range can be left unset.
        /// </summary>
        [DataMember]
        public float? FromDeadWeight { get; set; }
        [DataMember]
        public float? ToDeadWeight { get; set; }
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string ViewId { get; set; }
        [DataMember]
        public string DefaultCurId { get; set; }
        [DataMember]
        public string ChartOfAccountId { get; set; }
    }
}
