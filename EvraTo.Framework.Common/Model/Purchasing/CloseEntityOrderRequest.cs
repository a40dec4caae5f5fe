/*
 * Wraps an EntityCloseOrderDetail as Item together with a RefetchAfterSave flag that reads false
 * when unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class CloseEntityOrderRequest
    {
        [DataMember]
        public EntityCloseOrderDetail Item { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
