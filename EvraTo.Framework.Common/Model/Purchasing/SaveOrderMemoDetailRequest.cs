/*
 * Wraps an OrderMemoDetail item together with a RefetchAfterSave flag in one serializable request.
 * The flag defaults to false.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class SaveOrderMemoDetailRequest
    {
        [DataMember]
        public OrderMemoDetail Item { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
