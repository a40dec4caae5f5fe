/*
 * Crew details report request: a list of HVS ids and an IsExcel flag that is false by default.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class HobCrewDetailsReportRequest
    {
        [DataMember]
        public List<string> HvsId { get; set; }
        [DataMember]
        public bool IsExcel { get; set; }
    }
}
