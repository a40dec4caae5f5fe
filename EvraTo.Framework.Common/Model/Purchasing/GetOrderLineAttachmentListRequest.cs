/*
 * Request contract with a view flag and a VviId string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class GetOrderLineAttachmentListRequest
    {
        /// <summary>
        /// A plain bool, so it is false when not supplied.
        /// </summary>
        [DataMember]
        public bool IsVesselView { get; set; }
        [DataMember]
        public string VviId { get; set; }
    }
}
