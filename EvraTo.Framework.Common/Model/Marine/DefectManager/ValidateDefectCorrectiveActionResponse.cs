/*
 * Data contract holding an IsValid flag with Alert and ButtonContent strings; IsValid reads false
 * when it is omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DefectManager
{
    [DataContract]
    public class ValidateDefectCorrectiveActionResponse
    {
        [DataMember]
        public string Alert { get; set; }
        [DataMember]
        public bool IsValid { get; set; }
        [DataMember]
        public string ButtonContent { get; set; }
    }
}
