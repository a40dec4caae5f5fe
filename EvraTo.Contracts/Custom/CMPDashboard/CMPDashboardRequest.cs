/*
 * Filters a dashboard by lists of client, technical fleet and technical office ids. Each list is
 * null unless the sender sets it, since none is initialized.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CMPDashboard
{
    [DataContract]
    public class CMPDashboardRequest
    {
        [DataMember]
        public List<string> ClientIds { get; set; }
        [DataMember]
        public List<string> TechnicalFleetIds { get; set; }
        [DataMember]
        public List<string> TechnicalOfficeIds { get; set; }
    }
}
