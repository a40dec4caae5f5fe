/*
 * Holds a PvmId and description, used as VesselReportParameter.ValueSetMode.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Reporting
{
    [DataContract]
    public class VesselValueSetMode
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string PvmId { get; set; }
    }
}
