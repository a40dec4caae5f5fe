/*
 * Request carrying a single SearchText string, which deserializes as null when absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewExpenses
{
    [DataContract]
    public class ExpenseLinkedCrewsRequest
    {
        [DataMember]
        public string SearchText { get; set; }
    }
}
