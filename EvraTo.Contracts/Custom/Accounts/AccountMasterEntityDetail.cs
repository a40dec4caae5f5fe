/*
 * Pairs one AccId with its list of ChartDetDetail rows.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class AccountMasterEntityDetail
    {
        [DataMember]
        public string AccId { get; set; }
        /// <summary>
        /// The initializer gives new instances an empty list, but DataContractSerializer skips
        /// initializers when reading, so a message without this member yields null.
        /// </summary>
        [DataMember]
        public List<ChartDetDetail> ChartDetails { get; set; } = new List<ChartDetDetail>();
    }
}
