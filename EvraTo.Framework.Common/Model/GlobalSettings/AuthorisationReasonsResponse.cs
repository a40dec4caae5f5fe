/*
 * Data contract carrying the reason and the comment recorded for one voucher number of one
 * company, all as strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.GlobalSettings
{
    [DataContract]
    public class AuthorisationReasonsResponse
    {
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string Reason { get; set; }
        [DataMember]
        public string VoucherNo { get; set; }
    }
}
