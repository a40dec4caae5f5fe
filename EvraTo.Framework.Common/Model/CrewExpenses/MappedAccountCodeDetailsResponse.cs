/*
 * Account-code mapping result with company, chart and account strings plus nullable ActivityId and
 * CategoryId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewExpenses
{
    [DataContract]
    public class MappedAccountCodeDetailsResponse
    {
        [DataMember]
        public string Coyid { get; set; }
        [DataMember]
        public string CoyName { get; set; }
        [DataMember]
        public string Chhid { get; set; }
        /// <summary>
        /// RechargeType is a nullable decimal here but an int on ExpenseCategoryMappingDetails, so
        /// converting needs a null check and a narrowing cast.
        /// </summary>
        [DataMember]
        public decimal? RechargeType { get; set; }
        [DataMember]
        public string AccDescription { get; set; }
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public int? ActivityId { get; set; }
        [DataMember]
        public int? CategoryId { get; set; }
    }
}
