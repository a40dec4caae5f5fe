/*
 * Data contract for one lookup entry: an identifier, its description and an IsCancelled flag that
 * defaults to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewAttributeLookupDetail
    {
        [DataMember]
        public string AttributeLookupId { get; set; }
        [DataMember]
        public string AttributeLookupDesc { get; set; }
        [DataMember]
        public bool IsCancelled { get; set; }
    }
}
