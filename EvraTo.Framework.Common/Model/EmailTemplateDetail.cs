/*
 * Holds an email template's id, description, subject and body as plain strings in a data contract;
 * no placeholders are filled in here.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model
{
    [DataContract]
    public class EmailTemplateDetail
    {
        [DataMember]
        public string EmailBody { get; set; }
        [DataMember]
        public string EmailSubject { get; set; }
        [DataMember]
        public string EmtId { get; set; }
        [DataMember]
        public string Description { get; set; }
    }
}
