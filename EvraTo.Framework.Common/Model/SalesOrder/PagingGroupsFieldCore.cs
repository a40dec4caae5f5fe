/*
 * Data contract naming one grouping field by column, entity and query alias, together with a
 * FieldValue. EntitySalesOrderFilter carries it as GroupDetail.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class PagingGroupsFieldCore
    {
        [DataMember]
        public string ColumnName { get; set; }
        [DataMember]
        public string EntityName { get; set; }
        [DataMember]
        public string FieldValue { get; set; }
        [DataMember]
        public string QueryAlias { get; set; }
    }
}
