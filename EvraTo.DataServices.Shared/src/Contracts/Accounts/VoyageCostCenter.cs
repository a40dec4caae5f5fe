using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    /// <summary>
    /// Null balances mean not supplied, which is distinct from zero. OriginalBalance and
    /// BaseBalance are set independently.
    /// </summary>
    [DataContract]
    public class VoyageCostCenter
    {
        /// <summary>
        /// Gets or Sets OrderProject Number
        /// </summary>
        [DataMember] public string ShortCode { get; set; }
        /// <summary>
        /// Travels under its property name like the other members.
        /// </summary>
        [DataMember] public string VoyCodes { get; set; }
        /// <summary>
        /// Gets or Sets Accounting Company ID
        /// </summary>
        [DataMember] public string CoyId { get; set; }
        /// <summary>
        /// Gets or Sets Account ID
        /// </summary>
        [DataMember] public string AccountID { get; set; }
        /// <summary>
        /// Gets or Sets Original balance
        /// </summary>
        [DataMember] public Nullable<decimal> OriginalBalance { get; set; }
        /// <summary>
        /// Gets or Sets Base Balance
        /// </summary>
        [DataMember] public Nullable<decimal> BaseBalance { get; set; }
        /// <summary>
        /// Gets or Sets Original Currq
        /// </summary>
        [DataMember] public string OriginalCurr { get; set; }
    }
}
