using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewExpenses
{
    [DataContract]
    public class ExpenseCategoryMappingSearchRequest
    {
        [DataMember]
        public int EacId { get; set; }
        [DataMember]
        public int PageSize { get; set; }
    }
}
