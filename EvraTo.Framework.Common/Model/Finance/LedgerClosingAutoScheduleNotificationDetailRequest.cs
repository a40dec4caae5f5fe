/*
 * Notification detail query by company and LceId, with a user-company flag that stays false unless
 * set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class LedgerClosingAutoScheduleNotificationDetailRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public bool IsUserCoyRequired { get; set; }
        [DataMember]
        public string LceId { get; set; }
    }
}
