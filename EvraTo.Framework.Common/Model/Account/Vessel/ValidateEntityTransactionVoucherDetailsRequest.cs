using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Account.Vessel
{
    [DataContract]
    public class ValidateEntityTransactionVoucherDetailsRequest
    {
        [DataMember]
        public List<object> DetailAccountRequest { get; set; }
        [DataMember]
        public string HasControlAccountRights { get; set; }
    }
}
