/*
 * Checks whether a payscale template description already exists, passing the template id alongside
 * it.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CheckPaysacleTmpltDescExistsRequest
    {
        [DataMember]
        public string PayscaleTemplateDescription { get; set; }
        [DataMember]
        public string PayscaleTemplateId { get; set; }
    }
}
