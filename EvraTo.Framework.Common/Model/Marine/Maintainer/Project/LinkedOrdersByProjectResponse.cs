/*
 * Data contract for one order row linked to a project. It carries order number, name, type,
 * priority and status, account, company and department keys, expected and received delivery
 * details, and vessel and component keys.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Maintainer.Project
{
    [DataContract]
    public class LinkedOrdersByProjectResponse
    {
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string DeptId { get; set; }
        [DataMember]
        public string DeptName { get; set; }
        [DataMember]
        public DateTime? ExpectDeliveryDate { get; set; }
        [DataMember]
        public string ExpectLocation { get; set; }
        [DataMember]
        public string ExpectedDeliveryPort { get; set; }
        /// <summary>
        /// OrderDate, RequestedDate and ExpectDeliveryDate are nullable, so any of them can be
        /// absent.
        /// </summary>
        [DataMember]
        public DateTime? OrderDate { get; set; }
        [DataMember]
        public string OrderId { get; set; }
        [DataMember]
        public string OrderName { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        [DataMember]
        public string OrderPriority { get; set; }
        [DataMember]
        public string OrderStatus { get; set; }
        [DataMember]
        public string OrderType { get; set; }
        [DataMember]
        public string ParentComponentId { get; set; }
        [DataMember]
        public string PortReceived { get; set; }
        [DataMember]
        public string ReceivedAtPortName { get; set; }
        [DataMember]
        public DateTime? RequestedDate { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        /// <summary>
        /// TotalRecords sits on each row rather than in a wrapper, so a reader gets no value for it
        /// when a page holds no rows.
        /// </summary>
        [DataMember]
        public int TotalRecords { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesName { get; set; }
    }
}
