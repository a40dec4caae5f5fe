/*
 * Pairs a CompanyId with a CoyId; they are separate string fields and both are sent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.EntityPurchasing
{
    [DataContract]
    public class CustomerContactRequest
    {
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
    }
}
