/*
 * Carries the values for an API template as strings: vessel, approval and planning details, crew
 * names and a signing URL. Dates are strings too, so they arrive as text rather than as DateTime
 * values.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class ApiTemplateData
    {
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string DateOfApproval { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string ApprovedBy { get; set; }
        [DataMember]
        public string PlannedDate { get; set; }
        [DataMember]
        public string PlannedBy { get; set; }
        /// <summary>
        /// CrewName sits beside separate fore, middle and last name fields, and nothing here keeps
        /// them in step.
        /// </summary>
        [DataMember]
        public string CrewName { get; set; }
        [DataMember]
        public string SigningURL { get; set; }
        [DataMember]
        public string CrewForeName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
    }
}
