/*
 * Describes one component on a vessel as plain strings: vessel id, name and status, component
 * code, name and id, position, designer, model and serial number.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.MakerMaintainer
{
    [DataContract]
    public class MappedMakerComponentDetail
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselStatus { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string ComponentCode { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string Position { get; set; }
        /// <summary>
        /// Designer and Model are single strings here, not the separate id and name pairs found in
        /// MakerDesignerDetail and MakerModelDetail.
        /// </summary>
        [DataMember]
        public string Designer { get; set; }
        [DataMember]
        public string Model { get; set; }
        [DataMember]
        public string SerialNumber { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
    }
}
