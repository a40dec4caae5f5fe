/*
 * One purchase order of a project, covering order number, name, priority, dates and amount. It
 * also carries the company, stage, status, Pat and Sop values, each as an id with its name or
 * description. Two currency strings, CoyCurr and PoCurr, travel with it.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class EntProjectPurchaseOrderResponse
    {
        [DataMember]
        public DateTime? OrderDate { get; set; }
        [DataMember]
        public DateTime? DateEntered { get; set; }
        /// <summary>
        /// Amount is a nullable decimal with no currency of its own, and nothing here states
        /// whether CoyCurr or PoCurr applies, so read both before formatting or summing.
        /// </summary>
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string SopCode { get; set; }
        [DataMember]
        public string EpoId { get; set; }
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        [DataMember]
        public string OrderName { get; set; }
        [DataMember]
        public string OrderPriority { get; set; }
        [DataMember]
        public string CoyName { get; set; }
        [DataMember]
        public string CoyCurr { get; set; }
        [DataMember]
        public string StageId { get; set; }
        [DataMember]
        public string StageDesc { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusDesc { get; set; }
        [DataMember]
        public string PatId { get; set; }
        [DataMember]
        public string PatName { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string SopId { get; set; }
        [DataMember]
        public string SopDesc { get; set; }
        [DataMember]
        public string PoCurr { get; set; }
    }
}
