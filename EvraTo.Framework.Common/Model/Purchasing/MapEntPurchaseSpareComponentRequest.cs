/*
 * Request contract that wraps one spare-component mapping, along with a refetch flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class MapEntPurchaseSpareComponentRequest
    {
        [DataMember]
        public MapEntSpareComponent Item { get; set; }
        /// <summary>
        /// A plain bool, so it is false unless the caller sets it.
        /// </summary>
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
