/*
 * Request contract that asks about several order numbers under one company id.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class PoFrightOrderDetailsReq
    {
        [DataMember]
        public string CoyId { get; set; }
        /// <summary>
        /// A list of order numbers; it may be null or empty.
        /// </summary>
        [DataMember]
        public List<string> OrderNo { get; set; }
    }
}
