/*
 * Wraps a single SvlId value so a list of them can serialize as objects.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOBTeamStructure
{
    [DataContract]
    public class TeamBerthDetail
    {
        [DataMember]
        public string SvlId { get; set; }
    }
}
