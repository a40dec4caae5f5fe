/*
 * Request data contract naming a customer company and a supplier by string id for withholding
 * validation.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class WithholdingValidationReq
    {
        [DataMember]
        public string CustomerCoyId { get; set; }
        [DataMember]
        public string SupplierId { get; set; }
    }
}
