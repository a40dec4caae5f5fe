/*
 * One component row returned by a search: ids, names, type, position, system area, parent, class
 * and other codes, maker and designer, serial and alternative numbers, and flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.InspectionComponent
{
    [DataContract]
    public class InspectionComponentSearchResponse
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string ComponentType { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string Position { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string ParentComponentId { get; set; }
        /// <summary>
        /// IsCritical is byte? here but int on the request, so values need converting between the
        /// two; null means none was supplied.
        /// </summary>
        [DataMember]
        public byte? IsCritical { get; set; }
        [DataMember]
        public string ComponentClassCode { get; set; }
        /// <summary>
        /// Maker comes with MakerId, but Designer only as text, so a row cannot feed the request's
        /// DesignerId filter directly.
        /// </summary>
        [DataMember]
        public string Maker { get; set; }
        [DataMember]
        public string Designer { get; set; }
        [DataMember]
        public string SerialNumber { get; set; }
        [DataMember]
        public string AlternativeNumber { get; set; }
        [DataMember]
        public string AlternateName { get; set; }
        [DataMember]
        public string ComponentCode { get; set; }
        [DataMember]
        public string MakerId { get; set; }
    }
}
