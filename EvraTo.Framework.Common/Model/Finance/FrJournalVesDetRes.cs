/*
 * Describes one vessel row for fund request journals: FrdId and FrmId, fleet id and name, the
 * ReqFrom to ReqTo span and an outstanding amount. The dates and the amount are all nullable.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FrJournalVesDetRes
    {
        [DataMember]
        public string FrdId { get; set; }
        [DataMember]
        public string FleetId { get; set; }
        [DataMember]
        public string FleetName { get; set; }
        [DataMember]
        public string FrmId { get; set; }
        [DataMember]
        public DateTime? ReqFrom { get; set; }
        [DataMember]
        public DateTime? ReqTo { get; set; }
        [DataMember]
        public decimal? OutstandingAmt { get; set; }
    }
}
