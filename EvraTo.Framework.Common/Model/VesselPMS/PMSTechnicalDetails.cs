/*
 * Serializable row of a vessel's maintenance figures: due date, vessel id and name, a work order
 * id and an overdue count held as a string rather than a number. DueDate is a non-nullable
 * DateTime, so an unset value arrives as DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.VesselPMS
{
    [DataContract]
    public class PMSTechnicalDetails : BaseViewModel
    {
        [DataMember]
        public DateTime DueDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string OverdueMaintenanceCount { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
    }
}
