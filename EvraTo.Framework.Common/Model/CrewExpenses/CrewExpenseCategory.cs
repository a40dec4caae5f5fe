using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewExpenses
{
    [DataContract]
    public class CrewExpenseCategory
    {
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public string CategoryType { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string ShortCode { get; set; }
    }
}
