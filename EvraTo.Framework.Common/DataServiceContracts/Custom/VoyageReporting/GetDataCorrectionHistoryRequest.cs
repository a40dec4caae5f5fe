/*
 * Queries data correction history by record id, vessel id, action type and PDASource. All four are
 * strings that may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.VoyageReporting
{
    [DataContract]
    public class GetDataCorrectionHistoryRequest
    {
        [DataMember]
        public string ActionType { get; set; }
        [DataMember]
        public string PDASource { get; set; }
        [DataMember]
        public string RecId { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
