/*
 * Full company record: contact and address fields, registration, tax and invoice numbers,
 * CmpImonumber, social ids, activity dates, B2B option flags, deletion and supplier flags, and
 * vessel ids.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CompanyMaintainer
{
    [DataContract]
    public class CompanyResponse
    {
        [DataMember]
        public string CmpAddr { get; set; }
        /// <summary>
        /// The five CmpB2B flags are nullable bools, so null (not set) differs from false, while
        /// CmpBelvito and CmpDeleted are plain bools that default to false.
        /// </summary>
        [DataMember]
        public bool? CmpB2Baccess { get; set; }
        [DataMember]
        public bool? CmpB2Bcatering { get; set; }
        [DataMember]
        public bool? CmpB2Bfreight { get; set; }
        [DataMember]
        public bool? CmpB2Binvoice { get; set; }
        [DataMember]
        public bool? CmpB2Bquotes { get; set; }
        [DataMember]
        public bool CmpBelvito { get; set; }
        /// <summary>
        /// Both activity dates are nullable, so either may be sent as null.
        /// </summary>
        [DataMember]
        public DateTime? CmpDateActive { get; set; }
        [DataMember]
        public DateTime? CmpDateExpiry { get; set; }
        [DataMember]
        public bool CmpDeleted { get; set; }
        [DataMember]
        public string CmpEcommerceId { get; set; }
        [DataMember]
        public string CmpEmail { get; set; }
        [DataMember]
        public string CmpFacebookId { get; set; }
        [DataMember]
        public string CmpFax { get; set; }
        /// <summary>
        /// A string key; members serialize alphabetically by name because no Order is given, so
        /// renaming a property changes both its wire name and its position.
        /// </summary>
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string CmpImonumber { get; set; }
        [DataMember]
        public string CmpInvoiceNo { get; set; }
        [DataMember]
        public string CmpMobile { get; set; }
        [DataMember]
        public string CmpName { get; set; }
        [DataMember]
        public string CmpNote { get; set; }
        [DataMember]
        public string CmpPostCode { get; set; }
        [DataMember]
        public string CmpPreferredCom { get; set; }
        [DataMember]
        public string CmpReason { get; set; }
        [DataMember]
        public string CmpRegno { get; set; }
        [DataMember]
        public string CmpRfqreference { get; set; }
        [DataMember]
        public string CmpSkypeId { get; set; }
        [DataMember]
        public string CmpState { get; set; }
        [DataMember]
        public string CmpSupportInformation { get; set; }
        [DataMember]
        public string CmpTaxnumber { get; set; }
        [DataMember]
        public string CmpTelephone { get; set; }
        [DataMember]
        public string CmpTitle { get; set; }
        [DataMember]
        public string CmpTown { get; set; }
        [DataMember]
        public string CmpWww { get; set; }
        [DataMember]
        public string CntId { get; set; }
        /// <summary>
        /// Defaults to false, while NonMarine is nullable.
        /// </summary>
        [DataMember]
        public bool IsOneTimeSupplier { get; set; }
        [DataMember]
        public bool? NonMarine { get; set; }
        [DataMember]
        public string PucId { get; set; }
        [DataMember]
        public string VcId { get; set; }
        /// <summary>
        /// Plain strings, with no link to the company fields checked here.
        /// </summary>
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
