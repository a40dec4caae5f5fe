/*
 * Serializable data contract for one node in a vessel component mapping. It links a parent id and
 * a child count with system area, category and type ids and names, plus PgrId and TcmId.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.ProcurementTOM
{
    [DataContract]
    public class PTOMPPMVesselComponentMappingDetail
    {
        [DataMember]
        public string ParentId { get; set; }
        /// <summary>
        /// Non-nullable Int32, so zero children and an unset count both arrive as 0.
        /// </summary>
        [DataMember]
        public Int32 CountOfChildren { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string SystemAreaName { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string CategoryName { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string TcmId { get; set; }
        [DataMember]
        public string TypeId { get; set; }
        [DataMember]
        public string TypeName { get; set; }
    }
}
