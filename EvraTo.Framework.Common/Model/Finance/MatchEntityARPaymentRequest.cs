/*
 * Wraps one MatchEntityARDetail with a refetch-after-save flag that stays false unless set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class MatchEntityARPaymentRequest
    {
        [DataMember]
        public bool RefetchAfterSave { get; set; }
        [DataMember]
        public MatchEntityARDetail Request { get; set; }
    }
}
