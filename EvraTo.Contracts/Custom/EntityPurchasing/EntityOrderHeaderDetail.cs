/*
 * Carries an order's header fields, including status ids, dates and an AuxiliaryDetail, as a data
 * contract.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityOrderHeaderDetail
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string PatIdOrderType { get; set; }
        /// <summary>
        /// IsTracking and IsLongTermStorage default to false when the sender omits them.
        /// </summary>
        [DataMember]
        public bool IsTracking { get; set; }
        [DataMember]
        public string OrderNotes { get; set; }
        [DataMember]
        public string SopId { get; set; }
        [DataMember]
        public string SopDesc { get; set; }
        [DataMember]
        public string OrderTitle { get; set; }
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string AccDescription { get; set; }
        [DataMember]
        public string EosId { get; set; }
        [DataMember]
        public string PsoId { get; set; }
        [DataMember]
        public string PatIdPriority { get; set; }
        /// <summary>
        /// ExpectedDeliveryDate and POConfirmationDate are nullable, so an unknown date stays null
        /// instead of becoming DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? ExpectedDeliveryDate { get; set; }
        /// <summary>
        /// PreviousStatus is a plain string. This class does not track changes, so the code that
        /// fills it must supply the earlier value itself.
        /// </summary>
        [DataMember]
        public string PreviousStatus { get; set; }
        [DataMember]
        public AuxiliaryDetail AuxiliaryDetail { get; set; }
        [DataMember]
        public DateTime? POConfirmationDate { get; set; }
        [DataMember]
        public bool IsLongTermStorage { get; set; }
    }
}
