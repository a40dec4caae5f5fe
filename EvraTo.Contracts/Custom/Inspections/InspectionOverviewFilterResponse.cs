/*
 * Data contract of one filter option: an int Value, a Description and an IsDefault flag that
 * defaults to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionOverviewFilterResponse
    {
        [DataMember]
        public int Value { get; set; }
        [DataMember]
        public bool IsDefault { get; set; }
        [DataMember]
        public string Description { get; set; }
    }
}
