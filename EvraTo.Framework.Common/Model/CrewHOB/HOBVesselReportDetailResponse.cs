/*
 * Vessel row within a HOB report, keyed by HobGroupId, HrpId and VesselId, with the invoice type
 * id and text and a nullable VesselBudgetCount. HobReportsVesselDetailsResponse repeats every
 * member here with the same name and type.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewHOB
{
    [DataContract]
    public class HOBVesselReportDetailResponse
    {
        [DataMember]
        public string HobGroupId { get; set; }
        [DataMember]
        public string HrpId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselInvoiceTypeId { get; set; }
        [DataMember]
        public string VesselInvoiceType { get; set; }
        [DataMember]
        public int? VesselBudgetCount { get; set; }
    }
}
