/*
 * Returns EntityVoucherDetailLine rows, a BalanceDifference, a CoyCurrency and an IsError flag.
 * BalanceDifference is nullable, so null marks an unsent value rather than a zero difference.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class ValidateEntityVoucherDetailsResponse
    {
        [DataMember]
        public List<EntityVoucherDetailLine> DetailsList { get; set; }
        [DataMember]
        public decimal? BalanceDifference { get; set; }
        [DataMember]
        public string CoyCurrency { get; set; }
        [DataMember]
        public bool IsError { get; set; }
    }
}
