/*
 * Summarises a master chart for preview: the header identifier, the description, the company and
 * chart types, and a deleted flag.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    public class MasterChartPreview
    {
        [DataMember]
        public string ChartHeaderId { get; set; }
        [DataMember]
        public string ChartDescription { get; set; }
        [DataMember]
        public string CoyType { get; set; }
        [DataMember]
        public string ChartType { get; set; }
        /// <summary>
        /// Non-nullable, so a chart reads as not deleted unless the flag is set.
        /// </summary>
        [DataMember]
        public bool ChartDeleted { get; set; }

    }
}
