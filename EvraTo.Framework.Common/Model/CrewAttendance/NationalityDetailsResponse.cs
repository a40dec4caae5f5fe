/*
 * Reply describing one nationality by id and description text, both plain strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewAttendance
{
    [DataContract]
    public class NationalityDetailsResponse
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string NationalityId { get; set; }
    }
}
