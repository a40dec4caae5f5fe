/*
 * Holds paging values as plain ints, so an absent PageNumber, PageSize or TotalRecords reads as 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.BaseContracts
{
    [DataContract]
    public class BasePagedRequest
    {
        [DataMember]
        public int PageNumber { get; set; }
        [DataMember]
        public int PageSize { get; set; }
        [DataMember]
        public int TotalRecords { get; set; }
    }
}
