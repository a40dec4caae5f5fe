/*
 * Serializable report setup record: setup ID, office company ID, report type, report file name and
 * a user email, all held as strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class ReportSetupDetail
    {
        [DataMember]
        public string ReportSetupId { get; set; }

        [DataMember]
        public string OfficeCompanyID { get; set; }

        [DataMember]
        public string ReportType { get; set; }

        [DataMember]
        public string ReportFileName { get; set; }

        [DataMember]
        public string UserEmail { get; set; }
    }
}
