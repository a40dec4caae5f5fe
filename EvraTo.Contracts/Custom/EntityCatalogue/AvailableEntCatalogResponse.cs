/*
 * Returns one available catalogue with its EchId, name, nullable from and to dates, and a URL
 * carried as a plain string.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityCatalogue
{
    [DataContract]
    public class AvailableEntCatalogResponse
    {
        [DataMember]
        public string EchId { get; set; }
        [DataMember]
        public string CatalogName { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string CatalogURL { get; set; }
    }
}
