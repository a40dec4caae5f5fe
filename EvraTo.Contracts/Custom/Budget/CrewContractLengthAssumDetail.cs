/*
 * Carries one contract length assumption keyed by header, rank category, sub-vessel and
 * nationality, with its own detail id and a nullable length.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class CrewContractLengthAssumDetail
    {
        [DataMember]
        public string HeaderId { get; set; }
        [DataMember]
        public string RankCategoryId { get; set; }
        [DataMember]
        public string SubVesselId { get; set; }
        [DataMember]
        public string NationalityId { get; set; }
        [DataMember]
        public int? ContractLength { get; set; }
        [DataMember]
        public string ContractLengthDetId { get; set; }
    }
}
