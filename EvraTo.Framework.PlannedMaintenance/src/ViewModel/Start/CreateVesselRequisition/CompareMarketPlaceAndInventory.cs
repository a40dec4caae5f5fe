/*
 * Holds one row of the table that compares an inventory spare with a marketplace product; image
 * rows use the two image flags instead of text values.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public class CompareMarketPlaceAndInventory
    {
        public string Attribute { get; set; }
        public string CurrentInventoryDetail { get; set; }
        public string MarketPlaceDetail { get; set; }
        /// <summary>
        /// Null means the values were not compared.
        /// </summary>
        public bool? IsAttributeValueDifferent { get; set; }
        public bool PartHasImage { get; set; }
        public bool MarketPlaceProductImageAvailable { get; set; }
        public bool IsImageRow { get; set; }
    }
}
