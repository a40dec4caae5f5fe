/*
 * Office type description with a nullable primary flag that can be true, false or unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselDetails
{
    [DataContract]
    public class VesselOfficeTypeDetails
    {
        [DataMember]
        public string VotDesc { get; set; }
        [DataMember]
        public bool? VotPrimary { get; set; }
    }
}
