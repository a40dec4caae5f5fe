/*
 * Wraps a new-mapping request and a movement update in one message. Nothing here requires either
 * part, so each may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DaughterCraft
{
    [DataContract]
    public class MovementDetailsRequest
    {
        [DataMember]
        public MapUnassignedCraftRequest UnassignedCraftRequest { get; set; }
        [DataMember]
        public UpdateMovementDetailsRequest UpdateMovementDetailsRequest { get; set; }
    }
}
