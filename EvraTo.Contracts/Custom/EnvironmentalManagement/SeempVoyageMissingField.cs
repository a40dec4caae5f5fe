/*
 * Names one field of a voyage record by enum, with nullable flags for port and sea passage; null
 * means the flag was not sent.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class SeempVoyageMissingField
    {
        [DataMember]
        public SeempMissingField FieldType { get; set; }
        [DataMember]
        public bool? IsPort { get; set; }
        [DataMember]
        public bool? IsSeapassage { get; set; }
    }
}
