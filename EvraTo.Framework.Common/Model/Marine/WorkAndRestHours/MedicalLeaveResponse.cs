/*
 * Returns one medical leave record keyed by VesselId and ImrId, with its related ImvId, ImcId and
 * ImdId plus class, report type, severity and ship reference strings.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkAndRestHours
{
    [DataContract]
    public class MedicalLeaveResponse
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ImrId { get; set; }
        /// <summary>
        /// ImrIncDate and ImrRepDate are nullable, so a missing date arrives as null rather than
        /// DateTime.MinValue; check HasValue before use.
        /// </summary>
        [DataMember]
        public DateTime? ImrIncDate { get; set; }
        [DataMember]
        public DateTime? ImrRepDate { get; set; }
        [DataMember]
        public string ImvId { get; set; }
        [DataMember]
        public string ImcClass { get; set; }
        [DataMember]
        public string ImdRepType { get; set; }
        [DataMember]
        public string ImvSeverity { get; set; }
        [DataMember]
        public string ImrShipRefNo { get; set; }
        [DataMember]
        public string ImcId { get; set; }
        [DataMember]
        public string ImdId { get; set; }
    }
}
