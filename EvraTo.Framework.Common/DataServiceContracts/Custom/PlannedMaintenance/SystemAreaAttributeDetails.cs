/*
 * Contract carrying a name and two flags: IsCOCRequired is nullable and can be unknown, while
 * IsDualFuelTypesApplicable reads as false when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class SystemAreaAttributeDetails
    {
        [DataMember]
        public bool IsDualFuelTypesApplicable { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public bool? IsCOCRequired { get; set; }
    }
}
