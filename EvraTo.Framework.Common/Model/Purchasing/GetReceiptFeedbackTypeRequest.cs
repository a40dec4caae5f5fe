/*
 * Request contract that carries one order-type enum.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class GetReceiptFeedbackTypeRequest
    {
        /// <summary>
        /// If this is left unset, it holds and serializes the enum's zero value.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType OrderType { get; set; }
    }
}
