/*
 * One vessel's line in a fund request: its company, management office and type, client type and
 * name, and nullable funded and received amounts, so a missing figure stays distinct from zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FundReqVesselDetails
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public decimal? FundAmount { get; set; }
        [DataMember]
        public decimal? FundReceived { get; set; }
        [DataMember]
        public string MgmtOffice { get; set; }
        [DataMember]
        public string MgmtType { get; set; }
        [DataMember]
        public string TypeOfClient { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
