/*
 * Describes one catalogue in summary form: its name, its validity window, its status flags and the
 * user who last updated it.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Catalogue
{
    [DataContract]
    public class CatalogSummaryDetail
    {
        [DataMember]
        public string CatalogName { get; set; }
        [DataMember]
        public string CatId { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public bool IsInContract { get; set; }
        /// <summary>
        /// UpdatedOn, FromDate and ToDate are nullable, so either end of the FromDate to ToDate
        /// window may be missing, whereas the bool flags fall back to false when absent.
        /// </summary>
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string CatType { get; set; }
        [DataMember]
        public string CatalogUrl { get; set; }
        [DataMember]
        public string CatalogEquipmentName { get; set; }
        [DataMember]
        public bool GotoMarketPlace { get; set; }
    }
}
