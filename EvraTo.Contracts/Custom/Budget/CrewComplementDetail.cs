/*
 * Carries one crew complement entry: rank, nationality, pay scale year and an optional contract
 * length that stays null when unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class CrewComplementDetail
    {
        [DataMember]
        public int? ContractLength { get; set; }
        [DataMember]
        public string NationalityId { get; set; }
        [DataMember]
        public string PayScaleYearId { get; set; }
        [DataMember]
        public string RankId { get; set; }
    }
}
