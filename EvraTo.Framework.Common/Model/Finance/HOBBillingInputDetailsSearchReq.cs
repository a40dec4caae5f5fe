/*
 * Billing input detail filter made of supplier company, customer company, customer CMP and vessel
 * ids; each is null when not sent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class HOBBillingInputDetailsSearchReq
    {
        [DataMember]
        public string SupplierCoyId { get; set; }
        [DataMember]
        public string CustomerCoyId { get; set; }
        [DataMember]
        public string CustomerCmpId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
