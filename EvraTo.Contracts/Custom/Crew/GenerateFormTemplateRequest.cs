/*
 * Carries what a form template generation needs as a data contract: the template, file name,
 * scanned group, lineup and notification type ids, and three bool options.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class GenerateFormTemplateRequest
    {
        [DataMember]
        public string DocumentFileName { get; set; }
        [DataMember]
        public string DocumentScannedGroupId { get; set; }
        [DataMember]
        public string DocumentTemplateId { get; set; }
        [DataMember]
        public string LineUpId { get; set; }
        [DataMember]
        public string NotificationTypeId { get; set; }
        /// <summary>
        /// Preview, print and send-mail flags are independent and all default to false.
        /// </summary>
        [DataMember]
        public bool PreviewTemplate { get; set; }
        [DataMember]
        public bool PrintTemplate { get; set; }
        [DataMember]
        public bool SendMailAndNotify { get; set; }
    }
}
