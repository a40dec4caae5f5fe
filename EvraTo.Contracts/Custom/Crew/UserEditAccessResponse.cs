/*
 * Reports an edit-access flag together with a planning cell manager string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class UserEditAccessResponse
    {
        [DataMember]
        public bool HasEditAccess { get; set; }
        [DataMember]
        public string PlanningCellManager { get; set; }
    }
}
