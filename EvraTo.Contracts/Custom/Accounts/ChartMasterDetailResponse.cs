/*
 * Describes one account in a chart master: its code, description, parent and level, posting and
 * chart description. DoesNotExistInChart marks whether the account is missing from a chart.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class ChartMasterDetailResponse
    {
        [DataMember]
        public string CmhId { get; set; }
        [DataMember]
        public string ChartMasterDetailId { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string CmdParent { get; set; }
        [DataMember]
        public int? CmdLevel { get; set; }
        [DataMember]
        public string Posting { get; set; }
        [DataMember]
        public string ChartDescription { get; set; }
        /// <summary>
        /// Nullable, so the flag may be left unset.
        /// </summary>
        [DataMember]
        public bool? DoesNotExistInChart { get; set; }
    }
}
