/*
 * Carries the values that pick out a budget option's crew complement: bid request, start year,
 * nationality, option number, rank and vessel sub type.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class BudgetOptionCrewComplementRequest
    {
        [DataMember]
        public string BidRequestId { get; set; }
        /// <summary>
        /// BudgetFromYear is non-nullable, so it is 0 when not supplied, while the string members
        /// can be null.
        /// </summary>
        [DataMember]
        public int BudgetFromYear { get; set; }
        [DataMember]
        public string NationalityId { get; set; }
        [DataMember]
        public string OptionNumber { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string VesselSubTypeId { get; set; }
    }
}
