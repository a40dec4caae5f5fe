/*
 * Data contract returning one owner value in its single WELNEREN_Owner member.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class VesselOwnerResponse
    {
        [DataMember]
        public string WELNEREN_Owner { get; set; }
    }
}
