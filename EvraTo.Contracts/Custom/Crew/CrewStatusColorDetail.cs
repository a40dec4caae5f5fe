/*
 * Describes one color code entry as a data contract, with its type, category, description, match
 * id and background color, all held as plain strings with no validation.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewStatusColorDetail
    {
        [DataMember]
        public string ColorCodeType { get; set; }
        [DataMember]
        public string BackgroundColor { get; set; }
        [DataMember]
        public string ColorCodeDescription { get; set; }
        [DataMember]
        public string ColorCodeMatchId { get; set; }
        [DataMember]
        public string ColorCodeCategory { get; set; }
    }
}
