/*
 * Data contract for one validation result about a crew member's confirmed payment mode. It carries
 * crew, rank, nationality and vessel fields alongside the outcome of the checks.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.GrossPayroll
{
    [DataContract]
    public class ValidateConfirmedPaymentModesResponse
    {
        /// <summary>
        /// IsError and IsWarning are independent flags, and Remark beside them is free text.
        /// </summary>
        [DataMember]
        public bool IsError { get; set; }
        [DataMember]
        public string VesselPaymentCard { get; set; }
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string PpcId { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string CrwForeName { get; set; }
        [DataMember]
        public string CrwLastName { get; set; }
        [DataMember]
        public string RnkShortCode { get; set; }
        [DataMember]
        public string RnkDescription { get; set; }
        [DataMember]
        public string NatId { get; set; }
        [DataMember]
        public string NatDescription { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string ClientCurrency { get; set; }
        [DataMember]
        public string PayName { get; set; }
        /// <summary>
        /// SalaryAccountExists and PaymentCardExists are plain bools, false when omitted.
        /// VesselPaymentCard holds a separate string value.
        /// </summary>
        [DataMember]
        public bool SalaryAccountExists { get; set; }
        [DataMember]
        public bool PaymentCardExists { get; set; }
        /// <summary>
        /// FinalBalance is a non-nullable decimal, 0 when omitted.
        /// </summary>
        [DataMember]
        public decimal FinalBalance { get; set; }
        [DataMember]
        public bool IsWarning { get; set; }
        [DataMember]
        public string Remark { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
