/*
 * One crew record for environmental training compliance as a data contract on BaseViewModel: crew
 * and vessel ids, a CrdId, and nullable sign-on and due relief dates.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Dashboards.TechnicalManager
{
    [DataContract]
    public class EnvironmentalTrainingComplianceDetail : BaseViewModel
    {
        [DataMember]
        public string CrdId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public DateTime? SignOnDate { get; set; }
        [DataMember]
        public DateTime? DueRelief { get; set; }
    }
}
