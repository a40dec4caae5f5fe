/*
 * Serializable reply row giving one EpiId its pending order count, which is null if no count came
 * back.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.ModelBase.Item
{
    [DataContract]
    public class EntPendingOrdCountResponse
    {
        [DataMember]
        public string EpiId { get; set; }
        [DataMember]
        public int? PendingOrderCount { get; set; }
    }
}
