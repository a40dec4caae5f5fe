/*
 * Serializable header-report request holding a company-or-fleet id, a chart id, a report master
 * type, a vessel flag and an optional quarterly flag.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class HeaderReportsRequest
    {
        /// <summary>
        /// Null means the quarterly choice was not made, which is distinct from false.
        /// </summary>
        [DataMember]
        public bool? IsFetchForQuarterly { get; set; }
        [DataMember]
        public string CoyOrFleetId { get; set; }
        [DataMember]
        public bool isVessel { get; set; }
        [DataMember]
        public string ChartId { get; set; }
        [DataMember]
        public ReportMasterType MasterReportsType { get; set; }
    }
}
