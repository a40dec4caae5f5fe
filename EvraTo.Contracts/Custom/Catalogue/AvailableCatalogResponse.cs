/*
 * Returns one available catalogue with its component and system area names, catalogue name,
 * validity dates, link and contract flags.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Catalogue
{
    [DataContract]
    public class AvailableCatalogResponse
    {
        [DataMember]
        public string CatId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string SystemAreaName { get; set; }
        [DataMember]
        public string CatalogName { get; set; }
        /// <summary>
        /// FromDate and ToDate are nullable, so a catalogue may have no start or no end date.
        /// </summary>
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        /// <summary>
        /// CatalogURL is a string, not a Uri, so it is not validated as a link here.
        /// </summary>
        [DataMember]
        public string CatalogURL { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        /// <summary>
        /// GoToMarketPlace is bool? and can be null, while IsContracted is a plain bool that is
        /// false unless set.
        /// </summary>
        [DataMember]
        public bool? GoToMarketPlace { get; set; }
        [DataMember]
        public bool IsContracted { get; set; }
    }
}
