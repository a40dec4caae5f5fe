/*
 * Describes one vessel mapped to a project: its id, name, IMO number, type and office id, all kept
 * as strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.ProjectList
{
    [DataContract]
    public class ProjectMappedVesselDetail
    {
        [DataMember]
        public string vesselId { get; set; }
        [DataMember]
        public string vesselName { get; set; }
        [DataMember]
        public string imoNumber { get; set; }
        [DataMember]
        public string vesselType { get; set; }
        [DataMember]
        public string officeId { get; set; }
    }
}
