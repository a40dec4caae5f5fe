/*
 * Describes a mapping chart: its description, header company type, optional chart type and master
 * account.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class MappingChartResponse
    {
        [DataMember]
        public string ChartDescription { get; set; }
        [DataMember]
        public string ChartHeaderCoyType { get; set; }
        /// <summary>
        /// A nullable enum, so null means no chart type was given, distinct from the enum's zero
        /// value.
        /// </summary>
        [DataMember]
        public VesselTypeAttribute? ChartType { get; set; }
        [DataMember]
        public string MasterAccDescription { get; set; }
        [DataMember]
        public string MasterAccId { get; set; }
    }
}
