/*
 * Request logging acknowledgement of an alert. It carries the AlertId, answers that reuse the
 * alert maintainer's QuestionDetailsResponse type, the vessel, PosId, RnkId, and a flag for the
 * vessel view.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Maintainer.PortOrLocationMaintainer
{
    [DataContract]
    public class PortAlertAcknowledgementLogRequest
    {
        [DataMember]
        public string AlertId { get; set; }
        [DataMember]
        public List<EvraTo.Framework.Common.Model.AlertMaintainer.QuestionDetailsResponse> AnswerList { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool IsVesselView { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string RnkId { get; set; }
    }
}
