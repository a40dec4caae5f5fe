/*
 * Minimal company reference nested in CharterCruiseListItem, holding only an id and a name as
 * strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DataServices.Queries.VesselOperations.CharterCruiseListItemTypes
{
    [DataContract]
    public class Company
    {
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string CmpName { get; set; }
    }
}
