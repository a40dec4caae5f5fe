/*
 * Carries a service note's text, along with integer type and cancelled values, as a serializable
 * data contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewServiceNoteDetailsEntity
    {
        [DataMember]
        public string SntText { get; set; }
        [DataMember]
        public int SntType { get; set; }
        [DataMember]
        public int SntCancelled { get; set; }
    }
}
