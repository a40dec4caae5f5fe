/*
 * Identifies one invoice schedule rate detail to delete by three string keys: ArAccId, IndRank and
 * IsrId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class DeleteInvScheduleRateDetailRequest
    {
        [DataMember]
        public string ArAccId { get; set; }
        [DataMember]
        public string IndRank { get; set; }
        [DataMember]
        public string IsrId { get; set; }
    }
}
