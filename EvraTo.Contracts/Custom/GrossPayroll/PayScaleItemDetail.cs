/*
 * Describes one pay scale item: naming and output codes, a formula with a lock flag, formatting
 * sizes, many behaviour flags, and a list of transaction type mappings from the CrewOnBoard
 * contracts namespace. As a data contract, each DataMember is serialized under its property name.
 * The first group of flags is nullable and may be null, while the later group, from
 * IsRequiredForLetter on, is plain bool and reads false when unset.
 */
using System.Collections.Generic;
using EvraTo.Contracts.Custom.CrewOnBoard;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayScaleItemDetail
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string PsnId { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string PaySlipName { get; set; }
        [DataMember]
        public string AccountingName { get; set; }
        [DataMember]
        public string OutputCode { get; set; }
        [DataMember]
        public bool? IsCalculatedPayment { get; set; }
        [DataMember]
        public bool? IsRateMultiplier { get; set; }
        [DataMember]
        public bool? IsAccumulator { get; set; }
        [DataMember]
        public bool? IsActive { get; set; }
        /// <summary>
        /// Formulae holds the formula text as a plain string; nothing in this type parses or
        /// validates it.
        /// </summary>
        [DataMember]
        public string Formulae { get; set; }
        [DataMember]
        public bool? IsFormulaeLock { get; set; }
        /// <summary>
        /// DecimalPoints and FieldSize are nullable ints, so a missing setting is null rather than
        /// 0.
        /// </summary>
        [DataMember]
        public int? DecimalPoints { get; set; }
        [DataMember]
        public int? FieldSize { get; set; }
        [DataMember]
        public string PayAttributeType { get; set; }
        [DataMember]
        public bool? IsMutiTransAllow { get; set; }
        [DataMember]
        public int? AvailableAttributes { get; set; }
        [DataMember]
        public bool? IsDeduction { get; set; }
        [DataMember]
        public bool? IsConfigurableAtClient { get; set; }
        [DataMember]
        public bool? IsApplicableForTimeSheet { get; set; }
        [DataMember]
        public string PsnColId { get; set; }
        [DataMember]
        public bool IsRequiredForLetter { get; set; }
        [DataMember]
        public bool IsDate { get; set; }
        [DataMember]
        public bool IsStatic { get; set; }
        [DataMember]
        public bool IsTimeAttribute { get; set; }
        [DataMember]
        public bool SeniorityPay { get; set; }
        [DataMember]
        public bool IsNotInPayScaleTotal { get; set; }
        /// <summary>
        /// The list is not created here, so it is null unless the producer assigns it; readers see
        /// either null or a list, possibly empty.
        /// </summary>
        [DataMember]
        public List<OBAccountTransactionMapping> TransactionTypes { get; set; }
        [DataMember]
        public string ClientPayScaleMappingId { get; set; }
        [DataMember]
        public bool IsOfficeApprovalRequired { get; set; }
        [DataMember]
        public bool IsOnLoad { get; set; }
        [DataMember]
        public bool IsPayscaleItemSelected { get; set; }
        [DataMember]
        public bool IsRequiredOnBoard { get; set; }
    }
}
