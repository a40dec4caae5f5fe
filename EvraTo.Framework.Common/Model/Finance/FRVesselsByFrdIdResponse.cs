/*
 * Describes one vessel returned when fund request vessels are looked up by FrdId, with its company
 * id and both of its chart names.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FRVesselsByFrdIdResponse
    {
        [DataMember]
        public string ChartName { get; set; }
        [DataMember]
        public string ClientChartName { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
