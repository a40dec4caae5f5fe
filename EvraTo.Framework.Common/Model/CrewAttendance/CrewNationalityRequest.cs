/*
 * Request carrying a list of nationality ids, which is null until a caller assigns it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewAttendance
{
    [DataContract]
    public class CrewNationalityRequest
    {
        [DataMember]
        public List<string> NationalityIDs { get; set; }
    }
}
