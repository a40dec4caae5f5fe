/*
 * Collects the data sent with a close request: the job id, status, completion time, comment,
 * remark, a reason for extension, the crew entries, the permit attributes and the nullable
 * adequacy answer.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.JobSafetyAnalysis
{
    [DataContract]
    public class JSAJobDetailCloseRequest
    {
        [DataMember]
        public string Comment { get; set; }
        /// <summary>
        /// Nullable, so a missing completion time stays null.
        /// </summary>
        [DataMember]
        public DateTime? CompletionDateTime { get; set; }
        [DataMember]
        public List<JSACrewDetail> CrewDetail { get; set; }
        [DataMember]
        public bool? IsRaAdquatelyDefined { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public List<JSAAttributeDetail> JsaPermitList { get; set; }
        [DataMember]
        public string ReasonForExtension { get; set; }
        [DataMember]
        public string Remark { get; set; }
        [DataMember]
        public string Status { get; set; }
    }
}
