/*
 * Describes one component listed on a system area by id, name, code and maker, along with its
 * system area, parent component, vessel, and a PptId with its type.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.PMSBuilder
{
    [DataContract]
    public class OfficeComponentsOnSystemAreaResponse
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string ComponentCode { get; set; }
        [DataMember]
        public string Maker { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string ParentComponentId { get; set; }
        /// <summary>
        /// The maker arrives twice, as the name in Maker and the id in MakerId, in separate
        /// members.
        /// </summary>
        [DataMember]
        public string MakerId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string PptId { get; set; }
        [DataMember]
        public string PptType { get; set; }
    }
}
