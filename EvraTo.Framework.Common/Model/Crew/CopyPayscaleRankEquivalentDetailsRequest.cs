/*
 * Names a source PhaId and a target PhaId for copying payscale rank equivalent details.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CopyPayscaleRankEquivalentDetailsRequest
    {
        [DataMember]
        public string SourcePhaId { get; set; }
        [DataMember]
        public string TargetPhaId { get; set; }
    }
}
