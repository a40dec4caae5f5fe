/*
 * Data contract pairing an IctId with its description text, both serialized as strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.ReportLightTypes
{
    [DataContract]
    public class InputControlType
    {
        [DataMember]
        public string IctId { get; set; }
        [DataMember]
        public string IctDescription { get; set; }
    }
}
