/*
 * Passes account detail rows, typed only as object, together with a control account rights flag
 * that defaults to false.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Fleet
{
    [DataContract]
    public class ValidateEntityTransactionVoucherDetailsRequest
    {
        [DataMember]
        public IEnumerable<object> DetailAccountRequest { get; set; }
        [DataMember]
        public bool HasControlAccountRights { get; set; }
    }
}
