/*
 * Carries one crew pay transaction line as a serializable data contract: the pay scale item it
 * belongs to, its amounts, its date range, and flags for letters, invoicing and final balance.
 * Every property is a [DataMember] serialized under its own property name, so renaming one changes
 * the wire format.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollCrewTransactionDetail
    {
        [DataMember]
        public int PayScaleItemPayAttribute { get; set; }
        /// <summary>
        /// Cost is a nullable float, while Unit and Value below are non-nullable decimals; a null
        /// Cost is sent as null, whereas unset Unit and Value travel as 0.
        /// </summary>
        [DataMember]
        public float? Cost { get; set; }
        [DataMember]
        public string TransactionName { get; set; }
        [DataMember]
        public string PayscaleId { get; set; }
        [DataMember]
        public bool RequestedForLetter { get; set; }
        [DataMember]
        public string PsnCode { get; set; }
        [DataMember]
        public string TransactionId { get; set; }
        [DataMember]
        public string AllotmentId { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string Center { get; set; }
        [DataMember]
        public int? ColID { get; set; }
        [DataMember]
        public string Formula { get; set; }
        [DataMember]
        public string FormulaValue { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public decimal Unit { get; set; }
        [DataMember]
        public decimal Value { get; set; }
        [DataMember]
        public string FundRequestStatusId { get; set; }
        [DataMember]
        public string CurId { get; set; }
        [DataMember]
        public bool IsInvoiceCreated { get; set; }
        [DataMember]
        public bool IsFinalBalance { get; set; }
    }
}
