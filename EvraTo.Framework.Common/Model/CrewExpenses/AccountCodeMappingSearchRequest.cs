/*
 * Carries one vessel id as the filter of an account code mapping search.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewExpenses
{
    [DataContract]
    public class AccountCodeMappingSearchRequest
    {
        [DataMember]
        public string VesselId { get; set; }
    }
}
