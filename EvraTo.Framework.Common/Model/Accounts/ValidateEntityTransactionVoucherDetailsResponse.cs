/*
 * Returns a list of EntityTransactionVoucherDetailLineRequest lines with an IsError flag as a
 * serializable response; the list is null when not sent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class ValidateEntityTransactionVoucherDetailsResponse
    {
        [DataMember]
        public List<EntityTransactionVoucherDetailLineRequest> DetailsList { get; set; }
        [DataMember]
        public bool IsError { get; set; }
    }
}
