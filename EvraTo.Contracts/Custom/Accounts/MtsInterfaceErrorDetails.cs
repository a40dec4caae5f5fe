/*
 * Holds one interface row together with its check results for the posting side and the
 * customer/supplier side, as a data contract. Every member is serialized under its own property
 * name, so renaming a property changes the name clients read and write. The members fall into row
 * and invoice identifiers, invoice amounts and dates, nullable validity flags, and text fields for
 * the matching error messages. Nullable types let a value stay unset: it arrives as null rather
 * than as false, zero or a minimum date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class MtsInterfaceErrorDetails
    {
        /// <summary>
        /// A null flag means no value was supplied, so only true and false are real outcomes; a
        /// test such as == true treats null and false the same way.
        /// </summary>
        [DataMember]
        public bool? CusSupAccountValid { get; set; }
        [DataMember]
        public bool? CusSupEntityValid { get; set; }
        [DataMember]
        public string CusSupp { get; set; }
        [DataMember]
        public bool? PostingAccountValid { get; set; }
        [DataMember]
        public bool? PostingEntityValid { get; set; }
        [DataMember]
        public string RowId { get; set; }
        [DataMember]
        public string PostingEntity { get; set; }
        [DataMember]
        public string PostingCmpId { get; set; }
        [DataMember]
        public string PostingAccount { get; set; }
        [DataMember]
        public string CusSuppCmpId { get; set; }
        [DataMember]
        public string CusSuppAccount { get; set; }
        [DataMember]
        public string InvoiceNo { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
        /// <summary>
        /// TotalValue, LineValue and VatValue are separate nullable decimals, and nothing here
        /// computes one from the others.
        /// </summary>
        [DataMember]
        public decimal? TotalValue { get; set; }
        [DataMember]
        public decimal? LineValue { get; set; }
        [DataMember]
        public decimal? VatValue { get; set; }
        [DataMember]
        public string DepartmentAux1 { get; set; }
        [DataMember]
        public string TaskTypeAux2 { get; set; }
        [DataMember]
        public string AreaAux3 { get; set; }
        [DataMember]
        public string TaskCodeAux { get; set; }
        [DataMember]
        public string InvType { get; set; }
        [DataMember]
        public string SupOrderNo { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public DateTime? ServiceDate { get; set; }
        [DataMember]
        public bool? IsFreight { get; set; }
        [DataMember]
        public string LineText { get; set; }
        [DataMember]
        public string InvText { get; set; }
        [DataMember]
        public string Currency { get; set; }
        /// <summary>
        /// The error texts are stored apart from the validity flags, and nothing in this contract
        /// requires a false flag to come with a message.
        /// </summary>
        [DataMember]
        public string PostingEnityError { get; set; }
        [DataMember]
        public string CussupEnityError { get; set; }
        [DataMember]
        public string PostingAccountError { get; set; }
        [DataMember]
        public string CusssupAccountError { get; set; }
        /// <summary>
        /// This is the one numeric error member; as a nullable int, a missing number stays null
        /// instead of reading as 0.
        /// </summary>
        [DataMember]
        public int? CusSupEntityErrorNo { get; set; }
        [DataMember]
        public string APType { get; set; }
    }
}
