/*
 * Data contract for one row that carries a Count with a system area and its group, each as an id
 * plus text, keyed by VesselId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DefectManager
{
    [DataContract]
    public class DefectSystemArea
    {
        [DataMember]
        public int Count { get; set; }
        /// <summary>
        /// The group's short code, id and name are three independent strings; nothing here keeps
        /// them consistent.
        /// </summary>
        [DataMember]
        public string SystemAreaGroupShortCode { get; set; }
        [DataMember]
        public string SystemAreaGroupId { get; set; }
        [DataMember]
        public string SystemAreaGroup { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string SystemArea { get; set; }
    }
}
