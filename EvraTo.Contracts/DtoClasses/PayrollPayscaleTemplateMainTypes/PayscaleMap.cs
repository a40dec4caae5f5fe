/*
 * Links a payscale item to a template through PayscaleMapId. PayscaleMapSequence is a long that is
 * separate from list order, and nothing here keeps the two in step.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.PayrollPayscaleTemplateMainTypes
{
    [DataContract]
    public class PayscaleMap
    {
        [DataMember]
        public string PayscaleItemDescription { get; set; }
        [DataMember]
        public string PayscaleItemId { get; set; }
        [DataMember]
        public long PayscaleMapSequence { get; set; }
        [DataMember]
        public string PayscaleMapId { get; set; }
    }
}
