/*
 * Status option holding the HdsId and HdsName strings, both null when absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewHOB
{
    [DataContract]
    public class HobCrewReportStatusResponse
    {
        [DataMember]
        public string HdsId { get; set; }
        [DataMember]
        public string HdsName { get; set; }
    }
}
