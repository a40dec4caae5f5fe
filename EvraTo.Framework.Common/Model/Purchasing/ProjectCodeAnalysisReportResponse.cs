/*
 * Holds one order's row in a project code report, with dates, identifiers, supplier, vessel and
 * amounts, as a serializable contract. All dates and amounts are nullable, and stage, status, type
 * and priority are plain strings.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class ProjectCodeAnalysisReportResponse
    {
        /// <summary>
        /// These five dates are nullable, so a missing one stays null rather than
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? EnteredDate { get; set; }
        [DataMember]
        public DateTime? OrdAuthDate { get; set; }
        [DataMember]
        public DateTime? OrdDate { get; set; }
        [DataMember]
        public DateTime? OrdReceiveDate { get; set; }
        [DataMember]
        public DateTime? DeliveryDate { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        [DataMember]
        public string OrderName { get; set; }
        [DataMember]
        public string OrdStatus { get; set; }
        [DataMember]
        public string OrdStage { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        /// <summary>
        /// Order currency and vessel base currency are separate strings; no conversion happens
        /// here.
        /// </summary>
        [DataMember]
        public string OrdCurrency { get; set; }
        [DataMember]
        public string OrdProjectNo { get; set; }
        [DataMember]
        public string VesBaseCurrency { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string OrdPriority { get; set; }
        [DataMember]
        public string OrderType { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string VesName { get; set; }
        [DataMember]
        public string ProjectDesc { get; set; }
        /// <summary>
        /// OrdAmount and OrdAmountBase are both nullable and stored independently; this type does
        /// not link them through a rate.
        /// </summary>
        [DataMember]
        public decimal? OrdAmount { get; set; }
        [DataMember]
        public decimal? OrdAmountBase { get; set; }
    }
}
