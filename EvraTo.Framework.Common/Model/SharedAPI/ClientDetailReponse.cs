/*
 * Client details as four strings: ClientId, PayId, PayPeriod and PrlStatusId, with PayPeriod held
 * as text rather than as a date.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SharedAPI
{
    [DataContract]
    public class ClientDetailReponse
    {
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public string PayPeriod { get; set; }
        [DataMember]
        public string PrlStatusId { get; set; }
    }
}
