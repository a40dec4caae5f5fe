/*
 * Response data contract pairing a PsnId with its PsnName.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewPayscaleItemNamesResponseV2
    {
        [DataMember]
        public string PsnId { get; set; }
        [DataMember]
        public string PsnName { get; set; }
    }
}
