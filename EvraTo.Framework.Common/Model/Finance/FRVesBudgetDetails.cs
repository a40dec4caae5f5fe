/*
 * Describes one vessel budget line of a fund request, tied to FrmId and keyed by FvbId, with an
 * account, a description and a nullable amount.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FRVesBudgetDetails
    {
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string FrmId { get; set; }
        [DataMember]
        public string FvbId { get; set; }
    }
}
