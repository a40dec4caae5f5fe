/*
 * One unit of measure as an identifier and a description, both plain strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Port
{
    [DataContract]
    public class UnitOfMeasureResponse
    {
        [DataMember]
        public string UomId { get; set; }
        [DataMember]
        public string UomDesc { get; set; }
    }
}
