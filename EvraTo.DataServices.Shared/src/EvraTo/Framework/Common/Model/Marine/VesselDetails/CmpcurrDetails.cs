/*
 * Pairs a CurId with a CmpId as a two-field data contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselDetails
{
    [DataContract]
    public class CmpcurrDetails
    {
        [DataMember]
        public string CurId { get; set; }
        [DataMember]
        public string CmpId { get; set; }
    }
}
