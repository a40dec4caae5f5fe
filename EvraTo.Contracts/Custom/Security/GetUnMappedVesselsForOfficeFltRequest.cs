/*
 * Asks for vessels not mapped to a fleet for one office. The department is a Departments enum
 * value, while the fleet and office are string ids.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Contracts.Custom.Security
{
    [DataContract]
    public class GetUnMappedVesselsForOfficeFltRequest
    {
        [DataMember]
        public Departments DepId { get; set; }
        [DataMember]
        public string FleetId { get; set; }
        [DataMember]
        public string OfficeId { get; set; }
    }
}
