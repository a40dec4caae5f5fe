/*
 * Carries the vessel master's name and an optional date the portage was signed.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PortageSignedStampDetails
    {
        [DataMember]
        public string VesselMasterName { get; set; }
        [DataMember]
        public DateTime? PortageSignedDate { get; set; }
    }
}
