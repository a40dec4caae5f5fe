using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    /// <summary>
    /// The types that a <see cref="CompanyCurrency"/> record nests.
    /// </summary>
    public static class CompanyCurrencyTypes
    {
        [DataContract]
        public class Currency
        {
            [DataMember]
            public string CurrencyName { get; set; }
        }
    }
}
