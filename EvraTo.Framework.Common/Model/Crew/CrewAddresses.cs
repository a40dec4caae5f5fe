/*
 * Data contract for one address link entry with two plain bools, CadCancelled and
 * CadPrimaryAddress, that default to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewAddresses
    {
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public bool CadCancelled { get; set; }
        [DataMember]
        public bool CadPrimaryAddress { get; set; }
        [DataMember]
        public string LanId { get; set; }
    }
}
