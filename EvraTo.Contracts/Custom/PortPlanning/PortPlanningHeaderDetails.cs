/*
 * Small header for a vessel's port call, holding port, office and activity names and two dates,
 * each paired with a display label.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PortPlanning
{
    [DataContract]
    public class PortPlanningHeaderDetails
    {
        /// <summary>
        /// Needed because declaring the three-argument constructor removes the implicit
        /// parameterless one, so any code that writes new PortPlanningHeaderDetails() depends on
        /// it.
        /// </summary>
        public PortPlanningHeaderDetails()
        {
        }

        /// <summary>
        /// The header of a vessel's port call; the navigation context of the view that shows it is
        /// not kept.
        /// </summary>
        public PortPlanningHeaderDetails(object navigationContext, string vesselId, string posId)
        {
            // DataContractSerializer does not run constructors when deserializing, so these two
            // assignments only take effect for objects built in code.
            VesselId = vesselId;
            PosId = posId;
        }

        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string ActivityName { get; set; }
        [DataMember]
        public string FullPortName { get; set; }
        [DataMember]
        public string OfficeName { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string EndDateLabel { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public string StartDateLabel { get; set; }
    }
}
