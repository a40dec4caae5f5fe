/*
 * Returns one catalogue header with its id and name, a type id and type text, maker fields, serial
 * and model numbers, nullable dates, a URL, an equipment name and two flags.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityCatalogue
{
    [DataContract]
    public class EntCatalogueHeaderDetail
    {
        [DataMember]
        public string EchId { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string TypeId { get; set; }
        [DataMember]
        public string Type { get; set; }
        /// <summary>
        /// Plain bools, so IsActive and ReplicateToAllCoy are false when not sent.
        /// </summary>
        [DataMember]
        public bool ReplicateToAllCoy { get; set; }
        /// <summary>
        /// EchMaker and Maker are two separate strings, and this type does not relate one to the
        /// other.
        /// </summary>
        [DataMember]
        public string EchMaker { get; set; }
        [DataMember]
        public string Maker { get; set; }
        [DataMember]
        public string SerialNo { get; set; }
        [DataMember]
        public string ModelNo { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string CatalogueURL { get; set; }
        [DataMember]
        public string EquipmentName { get; set; }
    }
}
