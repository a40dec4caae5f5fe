/*
 * Flat invoice summary with supplier, vessel, currency, date and nullable amounts for goods,
 * freight, VAT, three taxes and total.
 */
using System;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class InvoiceComparatorEntity : EntityBase2
    {
        public string Currency { get; set; }
        public string SupplierName { get; set; }
        public decimal? TotalAmount { get; set; }
        /// <summary>
        /// Nullable amounts mean a missing tax is null, not 0; sums over them must handle null
        /// first.
        /// </summary>
        public decimal? Vat { get; set; }
        public decimal? Freight { get; set; }
        public decimal? GoodsValue { get; set; }
        public DateTime? InvoiceDate { get; set; }
        public decimal? Tax1 { get; set; }
        public decimal? Tax2 { get; set; }
        public decimal? Tax3 { get; set; }
        public string VesselName { get; set; }
    }
}
