/*
 * Holds one bank detail record as plain auto-properties on an LLBLGen EntityBase2 subclass: string
 * account and routing fields, nullable count, type and update time, string ids for related
 * lookups, and object references to the matching related entities. No property checks its value.
 */
using System;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class BankDetailEntity : EntityBase2
    {
        public string BadAccountNo { get; set; }
        public string BadAddress { get; set; }
        public string BadBeneficiary { get; set; }
        /// <summary>
        /// Nullable, so an unset count reads null rather than zero.
        /// </summary>
        public int? BadChequeCount { get; set; }
        public string BadDesc { get; set; }
        public string BadIban { get; set; }
        public string BadId { get; set; }
        public string BadIfsc { get; set; }
        public string BadName { get; set; }
        public string BadNote { get; set; }
        public string BadPostCode { get; set; }
        public string BadSortCode { get; set; }
        public string BadState { get; set; }
        public string BadSwiftCode { get; set; }
        public string BadTown { get; set; }
        public int? BadType { get; set; }
        public string BadUpdatedBy { get; set; }
        public DateTime? BadUpdatedOn { get; set; }
        public string CntId { get; set; }
        public string CurId { get; set; }
        public string IbanrequestHistoryId { get; set; }
        public string IbanvalidationStatusId { get; set; }
        public string PpcId { get; set; }
        /// <summary>
        /// Not nullable; a new instance holds Guid.Empty until assigned.
        /// </summary>
        public Guid Rowguid { get; set; }
        /// <summary>
        /// Independent of PpcId; assigning either one leaves the other unchanged.
        /// </summary>
        public PurposeCodeEntity PurposeCode { get; set; }
        public CountryEntity Country { get; set; }
        public CurrencyEntity Currency { get; set; }
        public BankPaymentTypeEntity BankPaymentType { get; set; }
        public bool ByPassAutoAuditing { get; set; }
    }
}
