/*
 * Holds an input control type's IctId and description. VesselReportParameter.InputControlType uses
 * this type.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Reporting
{
    [DataContract]
    public class VesselInputControlType
    {
        [DataMember]
        public string IctDescription { get; set; }
        [DataMember]
        public string IctId { get; set; }
    }
}
