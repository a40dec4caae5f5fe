/*
 * Describes a navigation context variable by NcvId, variable name and description.
 * VesselReportParameter embeds it and also carries its own NcvId string beside it.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Reporting
{
    [DataContract]
    public class VesselNavigationContextVariable
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string NcvId { get; set; }
        [DataMember]
        public string VariableName { get; set; }
    }
}
