/*
 * A serializable request that pairs one account code and a set of Aux dimension strings with a
 * list of InvoiceHdrReq items from the Model.Accounts namespace.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Accounts;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts
{
    [DataContract]
    public class MultiAllocateAccountRequest
    {
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string AuxClaims { get; set; }
        [DataMember]
        public string AuxGeneral1 { get; set; }
        [DataMember]
        public string AuxGeneral3 { get; set; }
        [DataMember]
        public string AuxNationality { get; set; }
        [DataMember]
        public string AuxRank { get; set; }
        [DataMember]
        public string AuxSeasonal { get; set; }
        [DataMember]
        public string AuxVessel { get; set; }
        /// <summary>
        /// This starts null. The account code and Aux values sit on the request itself, not on each
        /// list item.
        /// </summary>
        [DataMember]
        public List<InvoiceHdrReq> InvoiceHdrRequest { get; set; }
    }
}
