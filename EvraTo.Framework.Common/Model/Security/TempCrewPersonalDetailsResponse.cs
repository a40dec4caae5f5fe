/*
 * A temporary crew member's ForeName and SurName; the response holds no id field.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Security
{
    [DataContract]
    public class TempCrewPersonalDetailsResponse
    {
        [DataMember]
        public string ForeName { get; set; }
        [DataMember]
        public string SurName { get; set; }
    }
}
