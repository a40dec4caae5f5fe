/*
 * Data contract for reopen details: comment text, who reopened as a string, and a nullable
 * ReopenDate that is nil when not set.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DefectManager
{
    [DataContract]
    public class ReportWorkDoneReopenDetail
    {
        [DataMember]
        public string ReopenComments { get; set; }
        [DataMember]
        public string ReopenedBy { get; set; }
        [DataMember]
        public DateTime? ReopenDate { get; set; }
    }
}
