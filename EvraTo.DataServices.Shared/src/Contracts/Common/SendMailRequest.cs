/*
 * Holds what a mail send needs. It carries template data with a template ID and an explicit
 * ShipSureEmail message. It also has flags for template sending and SendGrid delivery, plus the
 * SendGrid API access key.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class SendMailRequest
    {
        [DataMember]
        public ApiTemplateData TemplateData { get; set; }

        /// <summary>
        /// Not a data member, so it is dropped on serialization and exists only in-process.
        /// </summary>
        public object TemplateDataInternal { get; set; }

        [DataMember]
        public ShipSureEmail ShipSureEmail { get; set; }

        [DataMember]
        public string TemplateId { get; set; }

        [DataMember]
        public bool IsMailSendUsingSendGrid { get; set; }

        [DataMember]
        public bool IsSendUsingTemplate { get; set; }

        [DataMember]
        public string SendGridApiAccessKey { get; set; }
    }

    /// <summary>
    /// Has no DataContract attribute, so the data contract serializer treats all its public
    /// read/write properties as members.
    /// </summary>
    public class ShipSureEmail
    {
        public List<string> Recipients { get; set; }

        public List<string> CcRecipients { get; set; }

        public List<string> BccRecipients { get; set; }

        public List<string> Attachements { get; set; }

        public List<EmailDocumentAttachment> AttachmentsDocuments { get; set; }

        public string UserEmail { get; set; }

        /// <summary>
        /// Use either mail body or email template 
        /// </summary>
        public string Subject { get; set; }

        public EmailBodyType BodyType { get; set; }

        public string EmailBody { get; set; }

        public bool CcUser { get; set; }

        public EmailTemplate? EmailTemplate { get; set; }

        /// <summary>
        /// Only Recipients and CcRecipients start as empty lists. BccRecipients, Attachements and
        /// AttachmentsDocuments stay null until assigned.
        /// </summary>
        public ShipSureEmail()
        {
            Recipients = new List<string>();
            CcRecipients = new List<string>();
        }
    }

}
