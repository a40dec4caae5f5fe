/*
 * Holds component search criteria: string identifiers and names for vessel, system area,
 * component, class code, designer, maker, model, module and alternatives, plus three nullable
 * flags. Each member serializes under its property name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class SearchComponentReq
    {
        /// <summary>
        /// IsCritical, IsAssigned and OnlyWithClassCode are nullable, so a request can leave them
        /// null, which is distinct from false. This class does not interpret them.
        /// </summary>
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string TopSystemAreaId { get; set; }
        /// <summary>
        /// This member is serialized under the name SyatemAreaId exactly as declared, so senders
        /// must use that spelling.
        /// </summary>
        [DataMember]
        public string SyatemAreaId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string ClassCode { get; set; }
        [DataMember]
        public string DesignerId { get; set; }
        [DataMember]
        public string MakerId { get; set; }
        [DataMember]
        public string ModelId { get; set; }
        [DataMember]
        public bool? IsAssigned { get; set; }
        [DataMember]
        public string AlternativeNumber { get; set; }
        [DataMember]
        public string AlternateName { get; set; }
        [DataMember]
        public bool? OnlyWithClassCode { get; set; }
        [DataMember]
        public string ModuleId { get; set; }
        [DataMember]
        public string Identifier { get; set; }
    }
}
