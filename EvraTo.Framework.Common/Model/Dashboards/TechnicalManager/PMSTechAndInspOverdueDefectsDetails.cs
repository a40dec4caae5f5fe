/*
 * One overdue defect on a vessel as a data contract on BaseViewModel: defect and vessel ids, the
 * vessel name and a nullable due date.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Dashboards.TechnicalManager
{
    [DataContract]
    public class PMSTechAndInspOverdueDefectsDetails : BaseViewModel
    {
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string DefectId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
