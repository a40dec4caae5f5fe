/*
 * Holds an order's supplier, vessel, project and accrual details together with its status and
 * stage enums. Taxes use four fixed slots, each pairing an applicability flag with a name. The
 * contract only carries these values and checks none of them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;


namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class CreateInvoiceOrderDetails
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string SupplierId { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        /// <summary>
        /// A single currency sent alongside SupplierCurrencies; nothing here requires it to appear
        /// in that list.
        /// </summary>
        [DataMember]
        public string SupplierCurrency { get; set; }
        [DataMember]
        public List<string> SupplierCurrencies { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        /// <summary>
        /// Tax slots 1 to 4 are parallel flag-and-name pairs, and a name may be set while its flag
        /// is false.
        /// </summary>
        [DataMember]
        public bool IsTax1Applicable { get; set; }
        [DataMember]
        public string Tax1Name { get; set; }
        [DataMember]
        public bool IsTax2Applicable { get; set; }
        [DataMember]
        public string Tax2Name { get; set; }
        [DataMember]
        public bool IsTax3Applicable { get; set; }
        [DataMember]
        public string Tax3Name { get; set; }
        [DataMember]
        public bool IsTax4Applicable { get; set; }
        [DataMember]
        public string Tax4Name { get; set; }
        /// <summary>
        /// Nullable, so "no accrual" (null) stays distinct from an accrual of 0.
        /// </summary>
        [DataMember]
        public Nullable<Decimal> PurchaseOrderAccrual { get; set; }
        [DataMember]
        public string PurchaseOrderCurrency { get; set; }
        /// <summary>
        /// Both enums must hold defined member values for DataContractSerializer to write them.
        /// </summary>
        [DataMember]
        public PurchaseOrderStatus OrderStatus { get; set; }
        [DataMember]
        public PurchaseOrderStage OrderStage { get; set; }
        [DataMember]
        public string Project { get; set; }

    }
}
