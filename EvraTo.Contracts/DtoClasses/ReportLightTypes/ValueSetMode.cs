/*
 * Pairs an id and a description as data members; ReportParameter.ValueSetMode nests this type.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.ReportLightTypes
{
    [DataContract]
    public class ValueSetMode
    {
        [DataMember]
        public string PvmId { get; set; }
        [DataMember]
        public string Description { get; set; }
    }
}
