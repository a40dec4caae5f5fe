/*
 * Carries an AuthoriseComment together with CoyId and OrderNumber, all strings that may be null,
 * as a serializable request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSOrders
{
    [DataContract]
    public class AuthoriseRequisitionRequest
    {
        [DataMember]
        public string AuthoriseComment { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
    }
}
