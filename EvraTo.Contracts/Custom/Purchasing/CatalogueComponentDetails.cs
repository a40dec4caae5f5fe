/*
 * Describes a vessel component linked to a catalogue, with its maker, model, serial and class
 * data, alternative name and number, position and active state.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class CatalogueComponentDetails
    {
        [DataMember]
        public string CatalogueId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string SerialNumber { get; set; }
        [DataMember]
        public string Maker { get; set; }
        [DataMember]
        public string Model { get; set; }
        [DataMember]
        public string ClassCode { get; set; }
        [DataMember]
        public string AlternativeName { get; set; }
        [DataMember]
        public string AlternativeNumber { get; set; }
        [DataMember]
        public string Position { get; set; }
        /// <summary>
        /// Non-nullable, so a message lacking IsActive deserializes the component as inactive.
        /// </summary>
        [DataMember]
        public bool IsActive { get; set; }
    }
}
