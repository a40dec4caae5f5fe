using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.Email
{
    /// <summary>
    /// The mail the email dialog composes. It is handed to the mail service as the service's own
    /// <see cref="ShipSureEmail"/>, with the same recipients, attachments, subject and body.
    /// </summary>
    public class Message
    {
        public Message()
        {
            ToRecipients = new List<string>();
            CCRecipients = new List<string>();
            BCCRecipients = new List<string>();
            Attachements = new List<string>();
        }

        public List<string> ToRecipients { get; private set; }

        public List<string> CCRecipients { get; private set; }

        public List<string> BCCRecipients { get; private set; }

        /// <summary>
        /// Gets the paths of the files to attach.
        /// </summary>
        public List<string> Attachements { get; private set; }

        public string Subject { get; set; }

        public string Body { get; set; }

        public EmailBodyType BodyType { get; set; }

        public static implicit operator ShipSureEmail(Message message)
        {
            if (message == null)
            {
                return null;
            }

            return new ShipSureEmail
            {
                Recipients = new List<string>(message.ToRecipients),
                CcRecipients = new List<string>(message.CCRecipients),
                BccRecipients = new List<string>(message.BCCRecipients),
                Attachements = new List<string>(message.Attachements),
                Subject = message.Subject,
                EmailBody = message.Body,
                BodyType = message.BodyType
            };
        }
    }
}
