/*
 * Request data contract asking for the authorisation reasons of several voucher numbers within one
 * company at once.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.GlobalSettings
{
    [DataContract]
    public class AuthorisationReasonsRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public List<string> VoucherNo { get; set; }
    }
}
