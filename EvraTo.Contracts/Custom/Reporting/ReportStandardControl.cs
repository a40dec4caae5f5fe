/*
 * Describes a standard report control by id, title and description.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Reporting
{
    [DataContract]
    public class ReportStandardControl
    {
        [DataMember]
        public string ControlTitle { get; set; }
        /// <summary>
        /// This is nullable, so the requirement can be left unset instead of being false.
        /// </summary>
        [DataMember]
        public bool? IsFetchImplementationRequired { get; set; }
        [DataMember]
        public string ControlId { get; set; }
        [DataMember]
        public string ControlDescription { get; set; }
    }
}
