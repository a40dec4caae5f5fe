/*
 * Data contract with sales order criteria used by the preview and group-info requests: company,
 * order number, stage, status list and title, plus group and sort details.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class EntitySalesOrderFilter
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string StageId { get; set; }
        [DataMember]
        public List<string> StatusIds { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public PagingGroupsFieldCore GroupDetail { get; set; }
        /// <summary>
        /// The global:: prefix resolves PagingSortsFieldCore from the root namespace, so it picks
        /// the type in EvraTo.Framework.Common.Model.
        /// </summary>
        [DataMember]
        public global::EvraTo.Framework.Common.Model.PagingSortsFieldCore SortDetail { get; set; }
    }
}
