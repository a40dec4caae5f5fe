/*
 * One inspection or vetting entry for a vessel as a data contract on BaseViewModel: inspection and
 * vessel ids, the vessel name and nullable from, due and to dates, any of which may be absent.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Dashboards.TechnicalManager
{
    [DataContract]
    public class InspectionAndVettingDetails : BaseViewModel
    {
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string InspectionId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
