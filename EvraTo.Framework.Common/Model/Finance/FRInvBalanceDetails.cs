/*
 * Describes one invoice balance line of a fund request, tied to FrmId and FnlId and keyed by
 * IbdId, with a nullable amount and a description.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FRInvBalanceDetails
    {
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string FnlId { get; set; }
        [DataMember]
        public string FrmId { get; set; }
        [DataMember]
        public string IbdId { get; set; }
    }
}
