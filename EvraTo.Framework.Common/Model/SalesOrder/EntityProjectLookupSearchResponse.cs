/*
 * Response data contract for one lookup result, giving SopId, CoyId, SopCode and the SopDesc text.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class EntityProjectLookupSearchResponse
    {
        [DataMember]
        public string SopId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string SopDesc { get; set; }
        [DataMember]
        public string SopCode { get; set; }
    }
}
