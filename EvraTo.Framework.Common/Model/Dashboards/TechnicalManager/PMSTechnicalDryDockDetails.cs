using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.TechnicalManager
{
    [DataContract]
    public class PMSTechnicalDryDockDetails
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
