/*
 * Paged search request for category mappings that adds EacId to the paging members inherited from
 * BasePagedRequest.
 */
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.BaseContracts;

namespace EvraTo.Framework.Common.Model.CrewExpenses
{
    [DataContract]
    public class ExpenseCategoryMappingSearchRequest : BasePagedRequest
    {
        [DataMember]
        public int EacId { get; set; }
    }
}
