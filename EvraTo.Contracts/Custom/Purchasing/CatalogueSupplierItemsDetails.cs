/*
 * Holds one supplier's offer for a catalogue item. It carries part names and references, unit of
 * measure, cost, minimum order quantity, an ex-works value, drawing and plate references,
 * availability, brand, origin and remarks.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class CatalogueSupplierItemsDetails
    {
        [DataMember]
        public string CatalogueSupplierItemId { get; set; }
        [DataMember]
        public string CatalogueItemId { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string MakersRef { get; set; }
        [DataMember]
        public string UOM { get; set; }
        /// <summary>
        /// Cost, minimum quantity and ExWorks are nullable, so an unpriced or unlimited item stays
        /// null rather than 0.
        /// </summary>
        [DataMember]
        public decimal? UnitCost { get; set; }
        [DataMember]
        public int? MinOrderQty { get; set; }
        [DataMember]
        public int? ExWorks { get; set; }
        [DataMember]
        public string DrawingPos { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        [DataMember]
        public string PartDiscription { get; set; }
        [DataMember]
        public bool IsAvailable { get; set; }
        [DataMember]
        public string Brand { get; set; }
        [DataMember]
        public string Cnt_Id_Origin { get; set; }
        [DataMember]
        public string SupplierRemarks { get; set; }
    }
}
