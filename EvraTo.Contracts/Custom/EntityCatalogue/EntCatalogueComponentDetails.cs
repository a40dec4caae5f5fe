/*
 * Describes one component row: alternative name and number, catalogue id, class code, component
 * name, company id and name, EppId, maker, model, position and serial number.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityCatalogue
{
    [DataContract]
    public class EntCatalogueComponentDetails
    {
        [DataMember]
        public string AlternativeName { get; set; }
        [DataMember]
        public string AlternativeNumber { get; set; }
        [DataMember]
        public string CatalogueId { get; set; }
        [DataMember]
        public string ClassCode { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CoyName { get; set; }
        [DataMember]
        public string EppId { get; set; }
        /// <summary>
        /// The only non-string member in this type; a plain bool that deserializes as false when
        /// absent.
        /// </summary>
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string Maker { get; set; }
        [DataMember]
        public string Model { get; set; }
        [DataMember]
        public string Position { get; set; }
        [DataMember]
        public string SerialNumber { get; set; }
    }
}
