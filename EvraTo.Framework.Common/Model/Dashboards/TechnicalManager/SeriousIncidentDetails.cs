/*
 * One serious incident as a data contract on BaseViewModel: incident, category, status, severity
 * and vessel ids plus a nullable incident date; category, status and severity travel as ids only,
 * with no descriptions.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Dashboards.TechnicalManager
{
    [DataContract]
    public class SeriousIncidentDetails : BaseViewModel
    {
        [DataMember]
        public DateTime? IncidentDate { get; set; }
        [DataMember]
        public string IncidentId { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string IncidentStatusId { get; set; }
        [DataMember]
        public string SeverityId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
