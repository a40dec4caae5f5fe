/*
 * Asks for one page of a craft's movement history. PageNumber is a plain int and is 0 if not
 * supplied.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DaughterCraft
{
    [DataContract]
    public class DaughterCraftMovementRequest
    {
        [DataMember]
        public string CraftId { get; set; }
        [DataMember]
        public int PageNumber { get; set; }
    }
}
