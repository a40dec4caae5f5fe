/*
 * Asks for the serial-number details of one vessel together with a gas type id and an EnzId, all
 * as plain strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class UniqueIdentifierSerialNumberDetailRequest
    {
        [DataMember]
        public string OdsGasTypeId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string EnzId { get; set; }
    }
}
