/*
 * Carries one order's details for quote authorisation. It has ids for the order, accounting
 * company, vessel, vessel currency and account, plus a title, an update date, an optional
 * expenditure limit, an AuxiliaryDetail, an optional order type and two accruals.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.DataServices.ShipSure.DAL.HelperClasses
{
    public class OrderDetailsForQuoteAuthorization
    {
        public string OrderId { get; set; }
        public string AccountingCompanyId { get; set; }
        public string OrderNumber { get; set; }
        public string OrderTitle { get; set; }
        public string VesselId { get; set; }
        public string VesselCurrencyId { get; set; }
        public string AccountId { get; set; }
        public string AccountDescription { get; set; }
        public DateTime? DateUpdated { get; set; }
        public decimal? VesselExpenditureLimit { get; set; }
        public AuxiliaryDetail Auxiliaries { get; set; }
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType? OrderType { get; set; }
        /// <summary>
        /// Non-nullable, so an unset accrual reads 0 rather than null.
        /// </summary>
        public decimal FreightAccrual { get; set; }
        public decimal PackagingAccrual { get; set; }
    }
}
