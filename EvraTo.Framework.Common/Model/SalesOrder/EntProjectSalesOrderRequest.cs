/*
 * Request data contract with company, project and stage identifiers, nullable FromDate and ToDate
 * values, and a PagedRequest for paging. Either date may be left null.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class EntProjectSalesOrderRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public string ProjectId { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public PagedRequest PageRequest { get; set; }
        [DataMember]
        public string StageId { get; set; }
    }
}
