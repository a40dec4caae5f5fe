/*
 * A serializable optional decimal; HasValue is stored on its own and is not derived from whether
 * Value is null.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    [DataContract]
    public class RestrictionOperator
    {
        [DataMember]
        public bool HasValue { get; set; }
        [DataMember]
        public decimal? Value { get; set; }
    }
}
