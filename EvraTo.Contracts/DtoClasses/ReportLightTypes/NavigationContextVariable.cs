/*
 * Data contract for one variable: its NcvId, a description and the variable's name, all strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.ReportLightTypes
{
    [DataContract]
    public class NavigationContextVariable
    {
        [DataMember]
        public string NcvId { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string VariableName { get; set; }
    }
}
