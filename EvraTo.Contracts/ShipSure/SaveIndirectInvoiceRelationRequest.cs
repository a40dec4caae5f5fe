/*
 * Wraps an INVCFGIndirectRequestMain detail with an IsRechargePrecoding flag that is false unless
 * set.
 */
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Contracts.ShipSure
{
    [DataContract]
    public class SaveIndirectInvoiceRelationRequest
    {
        [DataMember]
        public INVCFGIndirectRequestMain InvCfgDetail { get; set; }
        [DataMember]
        public bool IsRechargePrecoding { get; set; }
    }
}
