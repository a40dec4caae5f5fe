/*
 * Holds one crew identity row: CrewId, first and last name, PersonalCompanyNumber, Nationality and
 * CrewStatus. Every member is a string, so any absent member arrives as null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewExpenses
{
    [DataContract]
    public class ExpenseLinkedCrewsResponse
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string PersonalCompanyNumber { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string CrewStatus { get; set; }
    }
}
