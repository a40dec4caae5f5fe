/*
 * Describes one sea-passage event as a data contract. It carries ids, a description, a distance,
 * an event date, and a position split into two numeric parts and a text part for each of latitude
 * and longitude.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class SeaPassageEventDetail
    {
        [DataMember]
        public List<SeaPassageEventAttributeDetail> AttributeDetails { get; set; }
        [DataMember]
        public decimal Distance { get; set; }
        /// <summary>
        /// EntryDetails is of this same type, so events can nest. With default settings
        /// DataContractSerializer does not track references, so a chain that loops back to an
        /// earlier instance cannot be serialized and must end in null.
        /// </summary>
        [DataMember]
        public SeaPassageEventDetail EntryDetails { get; set; }
        [DataMember]
        public DateTime? EventDate { get; set; }
        [DataMember]
        public decimal Lat1 { get; set; }
        [DataMember]
        public decimal Lat2 { get; set; }
        [DataMember]
        public string Lat3 { get; set; }
        [DataMember]
        public decimal Long1 { get; set; }
        [DataMember]
        public decimal Long2 { get; set; }
        [DataMember]
        public string Long3 { get; set; }
        [DataMember]
        public string PlaId { get; set; }
        [DataMember]
        public string PlaName { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string SpaDesc { get; set; }
        [DataMember]
        public string SpaId { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
