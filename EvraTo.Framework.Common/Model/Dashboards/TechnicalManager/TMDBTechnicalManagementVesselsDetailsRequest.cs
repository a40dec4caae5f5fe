/*
 * Requests technical management vessel details for an office and user; the in-management and
 * left-management flags are independent bools, so both or neither may be set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.TechnicalManager
{
    [DataContract]
    public class TMDBTechnicalManagementVesselsDetailsRequest
    {
        [DataMember]
        public bool IsInManagement { get; set; }
        [DataMember]
        public bool IsLeftManagement { get; set; }
        [DataMember]
        public string OfficeId { get; set; }
        [DataMember]
        public string UserId { get; set; }
    }
}
