/*
 * Carries a CoyId and two order-number strings, SloCustOrderNumber and SloOrderNo, as one
 * serialized save request. None of them is checked here.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer
{
    [DataContract]
    public class SaveCustomerPoNumberRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string SloCustOrderNumber { get; set; }
        [DataMember]
        public string SloOrderNo { get; set; }
    }
}
