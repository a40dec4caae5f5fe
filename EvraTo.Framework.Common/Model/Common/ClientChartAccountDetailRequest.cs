/*
 * Pairs a free-text search parameter with a sort specification of the core paging-sort type.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Common
{
    [DataContract]
    public class ClientChartAccountDetailRequest
    {
        [DataMember]
        public string SearchParameter { get; set; }
        [DataMember]
        public global::EvraTo.Framework.Common.Model.PagingSortsFieldCore SortDetail { get; set; }
    }
}
