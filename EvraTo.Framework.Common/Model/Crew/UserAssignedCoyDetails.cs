/*
 * Data contract naming one Coy by id and name, with a flag for whether it is a vessel Coy.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class UserAssignedCoyDetails
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CoyName { get; set; }
        [DataMember]
        public bool IsVesselCoy { get; set; }
    }
}
