/*
 * Data contract with the progress state of a web worker request. Every member is nullable, so any
 * unset value, IsSuccess included, arrives as null rather than false or 0.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class WebWorkerRequestDetail
    {
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public bool? IsSuccess { get; set; }
        [DataMember]
        public DateTime? LastUpdatedOn { get; set; }
        [DataMember]
        public decimal? ProgPercent { get; set; }
    }
}
